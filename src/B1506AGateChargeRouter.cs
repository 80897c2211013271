using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;


namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// Gate charge router for HPSMU with a gate resistor connected to a contact of B1506A.
	/// </summary>
	public sealed class B1506AGateChargeRouter : N1265AGateChargeRouter
	{
		/// <summary>
		/// <see cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.B1506AGateChargeRouter"/>.<see
		/// cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.B1506AGateChargeRouter.B1506AGateChargeRouter(Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Channel,System.Double)"/>
		/// constructor.
		/// </summary>
		/// <param name="gate">Gate channel.</param>
		/// <param name="resistor">Gate resistor.</param>
		public B1506AGateChargeRouter(Channel gate, double resistor) : base(gate, resistor) {}


		/// <summary>
		/// Changes the route without mistakes.
		/// </summary>
		protected override void ChangeRoute(IControlUnitIO cuio)
		{
			base.ChangeRoute(cuio);

			// Protection is turned on only after the base routing is complete.
			cuio.Write(new Erpfqg(Erpfqg.Operation.Protect));
		}

		/// <summary>
		/// Restores the route without mistakes.
		/// </summary>
		protected override void RestoreRoute(IControlUnitIO cuio)
		{
			// Protection is lifted before the base restore, so the order mirrors ChangeRoute.
			cuio.Write(new Erpfqg(Erpfqg.Operation.Unprotect));

			base.RestoreRoute(cuio);
		}
	}
}
