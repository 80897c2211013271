/*
 * Channel port for a NullSmu whose idle, activate, inactivate, damp, stabilize and resume steps do
 * nothing and which always reports zero bias. The unit constructor takes its channel from a
 * non-null unit, and the parameterless one lets XmlSerializer create it.
 */
using System.Xml.Serialization;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	[XmlRoot(Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class NullSmuPort : ChannelUnitPort
	{
		public NullSmuPort() {}

		public NullSmuPort(NullSmu unit) : base(Verify.NotNull(unit).Channel) {}

		protected override void IdleChannel(IControlUnitIO cuio) {}

		protected override void ActivateChannel(IControlUnitIO cuio) {}

		protected override void InactivateChannel(IControlUnitIO cuio) {}

		protected override void DampChannel(IControlUnitIO cuio) {}

		protected override void StabilizeChannel(IControlUnitIO cuio) {}

		protected override void ResumeChannel(IControlUnitIO cuio) {}

		protected override bool PredicateZeroBias()
		{
			return true;
		}
	}
}
