using System;

using Agilent.B1500.ObjectModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;


namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// Default gate charge router for N1265A bias tee and N1265AJ high voltage tee.
	/// </summary>
	public class N1265AGateChargeRouter : IGateChargeRouter
	{
		/// <summary>
		/// Gate channel.
		/// </summary>
		protected readonly Channel		gate;

		/// <summary>
		/// Route mode.
		/// </summary>
		protected Erpfgr.Route			route;

		/// <summary>
		/// Requested route mode.
		/// </summary>
		private Erpfgr.Route			requested;

		/// <summary>
		/// Drain resistor.
		/// </summary>
		protected int					drainR;


		/// <summary>
		/// <see cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.N1265AGateChargeRouter"/>.<see
		/// cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.N1265AGateChargeRouter.N1265AGateChargeRouter(Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Channel,System.Double)"/>
		/// constructor.
		/// </summary>
		/// <param name="gate">Gate channel.</param>
		/// <param name="gateR">Gate resistor to choose.</param>
		public N1265AGateChargeRouter(Channel gate, double gateR)
		{
			// The requested gate resistance is mapped to a route once, at construction;
			// ChangeRoute holds the route it finds on the instrument in it until RestoreRoute
			// puts the requested one back.
			this.gate	= Verify.NotNull(gate);
			route		= Erpfgr.Route.Gate1M.Map(gateR);
			drainR		= 0;
		}

		/// <seealso cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.IGateChargeRouter.Route()"/>
		public IDisposable Route(IControlUnitIO cuio)
		{
			// Disposing the result runs RestoreRoute, so callers wrap routed work in using to get
			// the prior state back.
			return new Allocation(() => ChangeRoute(cuio), () => RestoreRoute(cuio));
		}


		/// <summary>
		/// Changes the route without mistakes.
		/// </summary>
		protected virtual void ChangeRoute(IControlUnitIO cuio)
		{
			// Saves the present drain resistor so RestoreRoute can put it back; zero means the
			// resistor is off.
			drainR = QueryDrainR(cuio);

			if (drainR != 0)
			{
				// The drain resistor is switched off before the gate route is touched.
				SwitchDrainR(cuio, 0);
			}

			Erpfgr.Route temp = Query(cuio);
			requested = route;

			if (temp != route)
			{
				Switch(cuio);
				// After switching, route holds the route found before the change, which
				// RestoreRoute then treats as the state to go back to.
				route = temp;
			}
		}


		/// <summary>
		/// Restores the route without mistakes.
		/// </summary>
		protected virtual void RestoreRoute(IControlUnitIO cuio)
		{
			// Restores the drain resistor before the gate route, the reverse of the order
			// ChangeRoute used.
			if (QueryDrainR(cuio) != drainR)
			{
				SwitchDrainR(cuio, drainR);
			}

			Erpfgr.Route temp = Query(cuio);

			if (temp != route)
			{
				Switch(cuio);
			}

			route = requested;
		}


		/// <summary>
		/// Switch the connection.
		/// </summary>
		protected void Switch(IControlUnitIO cuio)
		{
			// The gate is disconnected while its route changes and is reconnected afterwards.
			cuio.Write(new Cl(gate));
			cuio.Write(new Erpfgr(route));
			cuio.Write(new Cnx(gate));
		}


		/// <summary>
		/// Switches the drain resistor to <paramref name="drainR"/>.
		/// </summary>
		/// <param name="drainR">New drain resistor.</param>
		protected void SwitchDrainR(IControlUnitIO cuio, int drainR)
		{
			// Reads the present drain path state so it can be put back after the switch below.
			cuio.Write(new ErpfdpQ());

			ErpfdpQR temp = ErpfdpQR.Parse(cuio.ReadAsString());

			// The path is made independent so the drain switch can be set, then the saved path
			// state is written back.
			cuio.Write(new Erpfdp(Erpfdp.Route.Independent));
			// Any nonzero value switches the drain resistor on; only zero switches it off.
			cuio.Write(new Erpfds(drainR == 0 ? Intrinsics.Switch.Off : Intrinsics.Switch.On));
			cuio.Write(new Erpfdp((Erpfdp.Route)temp.State));
		}


		/// <summary>
		/// Queries the current gate route.
		/// </summary>
		/// <returns>Current gate route.</returns>
		protected static Erpfgr.Route Query(IControlUnitIO cuio)
		{
			cuio.Write(new ErpfgrQ());

			ErpfgrQR temp = ErpfgrQR.Parse(cuio.ReadAsString());

			// Maps the reply state onto a route value, the counterpart of the mapping used in the
			// constructor.
			return Erpfgr.Route.CutGate.Map(temp.State);
		}


		/// <summary>
		/// Queries the current drain resistor.
		/// </summary>
		/// <returns>Current drain resistor.</returns>
		protected static int QueryDrainR(IControlUnitIO cuio)
		{
			cuio.Write(new ErpfdsQ());

			ErpfdsQR temp = ErpfdsQR.Parse(cuio.ReadAsString());

			return temp.State;
		}
	}
}
