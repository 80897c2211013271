/*
 * Port for an MfCmu channel. Its overrides make channel inactivation do nothing and never report
 * zero bias.
 */
using System.Xml.Serialization;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
    using ServiceInterface;
    [XmlRoot("MfCmuStandbyPort", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class MfCmuStandbyPort : ChannelUnitPort {
        public MfCmuStandbyPort() {
        }
        /// <summary>
        /// A null unit is rejected, and the port is bound to the unit's channel.
        /// </summary>
        public MfCmuStandbyPort(MfCmu unit)
            : base(Verify.NotNull(unit).Channel) {
        }
        protected override void InactivateChannel(IControlUnitIO cuio) {
        }
        protected override bool PredicateZeroBias() {
            return false;
        }
    }
}
