/*
 * Creates channel ports only for HC-SMUs and returns null for any other unit. Standby-on requests
 * carrying a voltage or current step-bias intrinsic get a standby port that holds that intrinsic.
 * The non-standby and standby-off requests all get a plain SmuPort for the unit.
 */
using TalroBex = Agilent.B1500.Instrumentation.Models.TalroBex;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// An ISmuPortProvider interface implementation for HC-SMUs.
    /// </summary>
    /// <seealso cref="ISmuPortProvider"/>
    public class HcSmuPortProvider : ISmuPortProvider
    {
        #region public methods

        public ChannelUnitPort CreateStandbyOn(SmuVStepBiasIntrinsic intrinsic)
        {
            // A null intrinsic, or one whose Smu is not an HcSmu, yields null instead of throwing.
            if (intrinsic != null && intrinsic.Smu is HcSmu)
            {
                return new SmuVStandbyPort(intrinsic.Smu as HcSmu, intrinsic);
            }
            else return null;
        }

        public ChannelUnitPort CreateStandbyOn(SmuIStepBiasIntrinsic intrinsic)
        {
            if (intrinsic != null && intrinsic.Smu is HcSmu)
            {
                return new SmuIStandbyPort(intrinsic.Smu as HcSmu, intrinsic);
            }
            else return null;
        }

        public ChannelUnitPort CreateNonStandbyOn(
            ChannelUnit unit, ChannelUnitPort currentPort)
        {
            if (unit is HcSmu)
            {
                return new SmuPort(unit as HcSmu);
            }
            else return null;
        }

        public ChannelUnitPort CreateStandbyOff(ChannelUnit unit)
        {
            // Leaving standby produces the same plain SmuPort as the non-standby cases.
            if (unit is HcSmu)
            {
                return new SmuPort(unit as HcSmu);
            }
            else return null;
        }

        public ChannelUnitPort CreateNonStandbyOff(
            ChannelUnit unit, ChannelUnitPort currentPort)
        {
            if (unit is HcSmu)
            {
                return new SmuPort(unit as HcSmu);
            }
            else return null;
        }

        #endregion
    }
}
