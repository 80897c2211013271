using Ag_Intrinsics = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Primary current sweep: Locus and Scale must come from Loci and Scales.
    /// </summary>
    public interface ISmuPrimISweepIntrinsic
    {
        Intrinsics.SweepMode Mode { get; }
        DataModels.IDescriptor Locus { get; set; }
        DataModels.IDescriptorSet Loci { get; }
        Series Scale { get; set; }
        SeriesSet Scales { get; }
        Intrinsics.SmuIsRanging Ranging { get; set; }
        Intrinsics.SmuIsRangingSet Rangings { get; }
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
        Intrinsics.SmuIsRanging RangingValue { get; }
        double StartValue { get; }
        double StopValue { get; }
        double ComplianceValue { get; }
        double PowerComplianceValue { get; }

        ISmuIsRangePredicate CreateRangePredicate();
        SmuIBiasIntrinsic CreateLeadBias();
    }
}
