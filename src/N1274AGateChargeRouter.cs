/*
 * Provides an IGateChargeRouter whose Route call wraps two command pairs for the given cuio in an
 * Allocation. The on writes set Erhpe before Erhpqg, and the off writes use Erhpqg's Disable mode
 * rather than an Off mode.
 */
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
            // Disposing the allocation turns both switches off again, in reverse order.
            return new Allocation(() =>
                {
                    cuio.Write(new Erhpe(IO.Switch.On));
                    cuio.Write(new Erhpqg(Erhpqg.ModeOption.On));
                }, () =>
                {
                    cuio.Write(new Erhpqg(Erhpqg.ModeOption.Disable));
                    cuio.Write(new Erhpe(IO.Switch.Off));
                });
        }
    }
}
