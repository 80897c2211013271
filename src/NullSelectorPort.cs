/*
 * A selector port bound to SelectorChannel.Null. Its idle, activate, inactivate, damp and
 * stabilize calls all return without using the control unit IO.
 */
using Agilent.B1500.Instrumentation.Models.Spa.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class NullSelectorPort : SelectorPort
	{
		public NullSelectorPort() : base(SelectorChannel.Null)
		{
		}
		public override void Idle(IControlUnitIO cuio)
		{
		}
		public override void Activate(IControlUnitIO cuio)
		{
		}
		public override void Inactivate(IControlUnitIO cuio)
		{
		}
		public override void Damp(IControlUnitIO cuio)
		{
		}
		public override void Stabilize(IControlUnitIO cuio)
		{
		}
	}
}
