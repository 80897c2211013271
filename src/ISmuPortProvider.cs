#region

using Ag_Intrinsics = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

#endregion

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Makes the port state for standby on or off, and for non-standby on or off based on the port
    /// as it currently stands.
    /// </summary>
    public interface ISmuPortProvider
    {
        ChannelUnitPort CreateStandbyOn(SmuVStepBiasIntrinsic intrinsic);
        ChannelUnitPort CreateStandbyOn(SmuIStepBiasIntrinsic intrinsic);

        ChannelUnitPort CreateNonStandbyOn(ChannelUnit unit, ChannelUnitPort currentPort);

        ChannelUnitPort CreateStandbyOff(ChannelUnit unit);

        ChannelUnitPort CreateNonStandbyOff(ChannelUnit unit, ChannelUnitPort currentPort);
    }
}
