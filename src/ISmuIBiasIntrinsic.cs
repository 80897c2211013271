namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Current-source bias: Ranging must be one of the choices listed in Rangings.
    /// </summary>
    public interface ISmuIBiasIntrinsic
    {
        Intrinsics.SmuIsRanging Ranging { get; set; }
        Intrinsics.SmuIsRangingSet Rangings { get; }
        DataModels.IQualifiedDouble Source { get; set; }
        DataModels.IQualifiedDouble Compliance { get; set; }
    }
}
