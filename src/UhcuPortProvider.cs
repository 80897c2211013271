/*
 * Builds ports only for units that are Uhcu instances; for any other unit, or a null intrinsic,
 * each method returns null. The two standby-on methods wrap the intrinsic in a voltage or current
 * standby port, and the other three build a plain SmuPort, ignoring currentPort.
 */
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
    public class UhcuPortProvider : ISmuPortProvider {
        public ChannelUnitPort CreateStandbyOn(SmuVStepBiasIntrinsic intrinsic) {
            ISmuPort port = null;
            // The null check comes first, so a null intrinsic returns null instead of throwing
            // when Smu is read.
            if ((intrinsic != null) && intrinsic.Smu is Uhcu) {
                port = new SmuVStandbyPort(intrinsic.Smu as Uhcu, intrinsic);
            }
            return port as ChannelUnitPort;
        }

        public ChannelUnitPort CreateStandbyOn(SmuIStepBiasIntrinsic intrinsic) {
            ISmuPort port = null;
            if ((intrinsic != null) && intrinsic.Smu is Uhcu) {
                port = new SmuIStandbyPort(intrinsic.Smu as Uhcu, intrinsic);
            }
            return port as ChannelUnitPort;
        }

        /// <summary>
        /// currentPort is not consulted; a Uhcu always gets a new SmuPort.
        /// </summary>
        public ChannelUnitPort CreateNonStandbyOn(ChannelUnit unit, ChannelUnitPort currentPort) {
            ISmuPort port = null;
            if (unit is Uhcu) {
                port = new SmuPort(unit as Uhcu);
            }
            return port as ChannelUnitPort;
        }

        public ChannelUnitPort CreateStandbyOff(ChannelUnit unit) {
            ISmuPort port = null;
            if (unit is Uhcu) {
                port = new SmuPort(unit as Uhcu);
            }
            return port as ChannelUnitPort;
        }

        public ChannelUnitPort CreateNonStandbyOff(ChannelUnit unit, ChannelUnitPort currentPort) {
            ISmuPort port = null;
            if (unit is Uhcu) {
                port = new SmuPort(unit as Uhcu);
            }
            return port as ChannelUnitPort;
        }
    }
}
