/*
 * Writes the command sequence that routes instrument channels for one setup: current load with
 * high current, resistive load with high current, or high voltage. Each sequence starts with In,
 * then writes Cnx and Fl Off for the channels in use and Cl for those left out; outside the
 * current-load setup a load gate channel gets Cl only when present. For the two high-current
 * setups, a Uhcu unit also gets Sovc and Sopc with 0.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
	using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

	public static class GateChargeUnitSetExtensions {
		public static void ChannelCurrentLoadHighCurrent(this GateChargeSetup.UnitSet x, IControlUnitIO cuio) {
			Verify.NotNull(cuio);
			// The current-load setup needs a load gate channel, so it throws before any command is
			// written.
			if(IsNull(x.LoadGate.Channel)) {
				throw new GateChargeNoLoadGateSmuException();
			}
			cuio.Write(new In());
			cuio.Write(new Cnx(x.Gate.Channel));
			cuio.Write(new Cnx(x.HighCurrent.Channel));
			cuio.Write(new Cnx(x.LoadGate.Channel));
			cuio.Write(new Fl(Switch.Off, x.Gate.Channel));
			cuio.Write(new Fl(Switch.Off, x.HighCurrent.Channel));
			cuio.Write(new Fl(Switch.Off, x.LoadGate.Channel));
			cuio.Write(new Cl(x.HighVoltage.Channel));
			if(x.HighCurrent is Uhcu) {
				cuio.Write(new Sovc(x.HighCurrent.Channel, 0));
				cuio.Write(new Sopc(x.HighCurrent.Channel, 0));
			}
		}

		public static void ChannelResistiveLoadHighCurrent(this GateChargeSetup.UnitSet x, IControlUnitIO cuio) {
			Verify.NotNull(cuio);
			cuio.Write(new In());
			cuio.Write(new Cnx(x.Gate.Channel));
			cuio.Write(new Cnx(x.HighCurrent.Channel));
			cuio.Write(new Fl(Switch.Off, x.Gate.Channel));
			cuio.Write(new Fl(Switch.Off, x.HighCurrent.Channel));
			if(!IsNull(x.LoadGate.Channel)) {
				cuio.Write(new Cl(x.LoadGate.Channel));
			}
			cuio.Write(new Cl(x.HighVoltage.Channel));
			if(x.HighCurrent is Uhcu) {
				cuio.Write(new Sovc(x.HighCurrent.Channel, 0));
				cuio.Write(new Sopc(x.HighCurrent.Channel, 0));
			}
		}

		public static void ChannelHighVoltage(this GateChargeSetup.UnitSet x, IControlUnitIO cuio) {
			Verify.NotNull(cuio);
			cuio.Write(new In());
			cuio.Write(new Cnx(x.Gate.Channel));
			cuio.Write(new Cnx(x.HighVoltage.Channel));
			cuio.Write(new Fl(Switch.Off, x.Gate.Channel));
			cuio.Write(new Fl(Switch.Off, x.HighVoltage.Channel));
			cuio.Write(new Cl(x.HighCurrent.Channel));
			if(!IsNull(x.LoadGate.Channel)) {
				cuio.Write(new Cl(x.LoadGate.Channel));
			}
		}

		/// <summary>
		/// A channel counts as absent when null or when its number equals that of Channel.Null.
		/// </summary>
		static bool IsNull(Channel channel) {
			return channel == null || channel.Number == Channel.Null.Number;
		}
	}
}
