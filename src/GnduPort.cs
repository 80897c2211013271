/*
 * Port for the ground unit, built from a GnduSmu's channel. Every channel state transition is
 * overridden with an empty body, so idle, activate, inactivate, damp, stabilize and resume send
 * nothing through the control unit. PredicateZeroBias always reports true.
 */
using InterOp = Agilent.B1500.InterOpModels.TalroBex;
using TalroBex = Agilent.B1500.Instrumentation.Models.TalroBex;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.DataModels.ServiceInterface;
using System.Xml.Serialization;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    [XmlRoot("GnduPort", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class GnduPort : ChannelUnitPort
    {
        #region public methods

        public GnduPort() : base() { }

        /// <summary>
        /// unit goes through Verify.NotNull before its Channel is read for the base port.
        /// </summary>
        public GnduPort(GnduSmu unit) : base(Verify.NotNull(unit).Channel) { }

        #endregion

        #region protected methods

        protected override void IdleChannel(IControlUnitIO cuio)
        {
        }

        protected override void ActivateChannel(IControlUnitIO cuio)
        {
        }

        protected override void InactivateChannel(IControlUnitIO cuio)
        {
        }

        protected override void DampChannel(IControlUnitIO cuio)
        {
        }

        protected override void StabilizeChannel(IControlUnitIO cuio)
        {
        }

        protected override void ResumeChannel(IControlUnitIO cuio)
        {
        }

        protected override bool PredicateZeroBias() { return true; }

        #endregion
    }
}
