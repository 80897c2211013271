namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Current list sweep; SourcesRange gives the span of the Sources table.
    /// </summary>
    public interface ISmuIListSweepIntrinsic
    {
        Intrinsics.SmuIsRanging Ranging { get; set; }
        Intrinsics.SmuIsRangingSet Rangings { get; }
        DataModels.QualifiedDoubleTable Sources { get; set; }
        DataModels.IQualifiedDoubleRange SourcesRange { get; }
        DataModels.IQualifiedDouble Compliance { get; set; }
        DataModels.IQualifiedDouble PowerCompliance { get; set; }

        /// <summary>
        /// Picks a source range for each swept value; CreateLeadBias builds a single bias from the
        /// sweep's first point.
        /// </summary>
        ISmuIsRangePredicate CreateRangePredicate();
        SmuIBiasIntrinsic CreateLeadBias();
    }
}
