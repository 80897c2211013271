/*
 * Builds one gate-charge measurement from a DUT parameter set, a switching parameter set, a
 * high-current part, a high-voltage part and a derived part that combines the DUT with both. The
 * two parameter objects are created here and handed to both measuring parts, and the Dut and
 * Switching properties expose those same instances. Abort and target callbacks set on this object
 * are forwarded to both measuring parts after the base class takes them.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	using System;

	public sealed class GateChargeMeasurement : GateChargeSetup,
		IGateChargeMeasurement, IGateChargeAbortable, IGateChargeRetrievable {
		#region Fields

		private readonly GateChargeAdapterConfiguration adapter;
		private readonly GateChargeAdapterCalibrationConfigurator calibration;
		private readonly IGateChargeDut dut;
		private readonly IGateChargeSwitching switching;
		private readonly HighCurrentGateCharge highCurrent;
		private readonly HighVoltageGateCharge highVoltage;
		private readonly DerivedGateCharge derived;

		#endregion

		#region Constructors

		public GateChargeMeasurement(ISetupContext context, GateChargeAdapterConfiguration adapter, GateChargeAdapterCalibrationConfigurator calibration)
			: base(context) {
			this.adapter = Verify.NotNull(adapter);
			this.calibration = Verify.NotNull(calibration);
			// Same values as the parameter defaults: VgsTh 3, Rg 0, then VdsOff 0, IdOn 10, VgsOff
			// 0, VgsOn 15.
			dut = new GateChargeDut(3, 0);
			switching = new GateChargeSwitching(0, 10, 0, 15);
			highCurrent = new HighCurrentGateCharge(context, this.adapter, this.calibration, dut, switching);
			highVoltage = new HighVoltageGateCharge(context, this.adapter, this.calibration, dut, switching);
			// Created last because it takes the two measuring parts built above.
			derived = new DerivedGateCharge(dut, highCurrent, highVoltage);
		}

		#endregion

		#region Properties

		public GateChargeAdapter Adapter {
			get {
				return adapter.Adapter;
			}
		}

		public IGateChargeDut Dut {
			get {
				return dut;
			}
		}

		public IGateChargeSwitching Switching {
			get {
				return switching;
			}
		}

		public IHighCurrentGateCharge HighCurrent {
			get {
				return highCurrent;
			}
		}

		public IHighVoltageGateCharge HighVoltage {
			get {
				return highVoltage;
			}
		}

		public IDerivedGateCharge Derived {
			get {
				return derived;
			}
		}

		#endregion

		#region Methods

		protected override void SetAborting(Func<bool> aborting) {
			base.SetAborting(aborting);
			highCurrent.Aborting = aborting;
			highVoltage.Aborting = aborting;
		}

		protected override void SetTargeting(Func<string> targeting) {
			base.SetTargeting(targeting);
			highCurrent.Targeting = targeting;
			highVoltage.Targeting = targeting;
		}

		#endregion
	}
}
