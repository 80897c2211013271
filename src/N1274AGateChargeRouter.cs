using System;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.ObjectModels;
using IO = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// N1274AGateChargeRouter
    /// </summary>
    public sealed class N1274AGateChargeRouter : IGateChargeRouter
    {
        public IDisposable Route(IControlUnitIO cuio)
        {
            // The allocation has no release action, so disposing it leaves both switches on.
            return new Allocation(() =>
                {
                    cuio.Write(new Erhpe(IO.Switch.On));
                    cuio.Write(new Erhpqg(Erhpqg.ModeOption.On));
                }, null);
        }
    }
}
