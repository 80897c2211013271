using Ag_Intrinsics = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Primary voltage sweep, the voltage twin of the primary current sweep.
    /// </summary>
    public interface ISmuPrimVSweepIntrinsic
    {
        Intrinsics.SweepMode Mode { get; }
        DataModels.IDescriptor Locus { get; set; }
        DataModels.IDescriptorSet Loci { get; }
        Series Scale { get; set; }
        SeriesSet Scales { get; }
        Intrinsics.SmuVsRanging Ranging { get; set; }
        Intrinsics.SmuVsRangingSet Rangings { get; }
        DataModels.IQualifiedDouble Start { get; set; }
        DataModels.IQualifiedDouble Stop { get; set; }
        /// <summary>
        /// Step is the number of sweep points.
        /// </summary>
        int Step { get; set; }

        DataModels.IQualifiedDouble Compliance { get; set; }
        DataModels.IQualifiedDouble PowerCompliance { get; set; }
        /// <summary>
        /// The Value members give plain numbers taken from the qualified settings above.
        /// </summary>
        Intrinsics.SmuVsRanging RangingValue { get; }
        double StartValue { get; }
        double StopValue { get; }
        double ComplianceValue { get; }
        double PowerComplianceValue { get; }

        ISmuVsRangePredicate CreateRangePredicate();
        SmuVBiasIntrinsic CreateLeadBias();
    }
}
