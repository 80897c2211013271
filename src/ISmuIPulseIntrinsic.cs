using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Holds only the base level of a current pulse.
    /// </summary>
    public interface ISmuIPulseIntrinsic
    {
        DataModels.IQualifiedDouble PulseBase { get; set; }
    }
}
