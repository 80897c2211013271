using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Synchronous current sweep, set by Offset and Ratio; Start and Stop are read-only, so they
    /// are worked out rather than set.
    /// </summary>
    public interface ISmuSyncISweepIntrinsic
    {
        Intrinsics.SmuIsRanging Ranging { get; set; }
        Intrinsics.SmuIsRangingSet Rangings { get; }
        DataModels.IQualifiedDouble Offset { get; set; }
        DataModels.IQualifiedDouble Ratio { get; set; }
        DataModels.IQualifiedDouble Start { get; }
        DataModels.IQualifiedDouble Stop { get; }
        DataModels.IQualifiedDouble Compliance { get; set; }
        DataModels.IQualifiedDouble PowerCompliance { get; set; }

        /// <summary>
        /// The Value members give plain numbers used for parameters.
        /// </summary>
        Intrinsics.SmuIsRanging RangingValue { get; }
        double StartValue { get; }
        double StopValue { get; }
        double ComplianceValue { get; }
        double PowerComplianceValue { get; }

        ISmuIsRangePredicate CreateRangePredicate();
        SmuIBiasIntrinsic CreateLeadBias();
    }
}
