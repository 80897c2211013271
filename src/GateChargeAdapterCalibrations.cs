/*
 * Defines two calibrator bases, each holding a residual-resistance correction item and a
 * parasitic-capacitance correction item for one adapter. It also defines five adapter classes that
 * only choose a base and pass their own GateChargeAdapter value. In both bases, each item receives
 * the adapter and a measurement object of its own, built from the shared context and configurator.
 * The items are created once per calibrator, so any state they keep lasts for the calibrator's
 * lifetime.
 */
using Agilent.B1500.ObjectModels;
using System.Runtime.Serialization.Json;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// <para type="description">
	/// Calibrator of monotype adapter.
	/// </para>
	/// </summary>
	public class MonoResistanceCapacitance : GateChargeAdapterCalibrator
	{
		/// <summary>
		/// Readonly and set only in the constructor, so Resistance and Capacitance always hand out
		/// these same instances.
		/// </summary>
		private readonly GateChargeAdapterResidualResistance resistance;
		private readonly GateChargeAdapterParasiticCapacitance capacitance;

		public MonoResistanceCapacitance(ISetupContext context, GateChargeAdapterConfigurator config, GateChargeAdapter adapter)
			: base(context)
		{
			// The two items do not share a measurement object. Each builds its own from the same
			// context and configurator.
			this.resistance = new GateChargeAdapterResidualResistance(adapter, new GateChargeAdapterResidualResistanceMeasurement(context, config));
			this.capacitance = new GateChargeAdapterParasiticCapacitance(adapter, new GateChargeAdapterParasiticCapacitanceMeasurement(context, config));
		}

		/// <summary>
		/// Exposes the field directly rather than a copy, so changes made through the item affect
		/// this calibrator.
		/// </summary>
		public override IGateChargeAdapterCorrectionItem Resistance { get { return resistance; } }

		public override IGateChargeAdapterCorrectionItem Capacitance { get { return capacitance; } }
	}

	/// <summary>
	/// <para type="description">
	/// Calibrator of residual-restistance-capacitance adapter.
	/// </para>
	/// </summary>
	public class ResidualResistanceCapacitance : GateChargeAdapterCalibrator
	{
		/// <summary>
		/// Same pair of item types as MonoResistanceCapacitance, built the same way.
		/// </summary>
		private readonly GateChargeAdapterResidualResistance resistance;
		private readonly GateChargeAdapterParasiticCapacitance capacitance;

		public ResidualResistanceCapacitance(ISetupContext context, GateChargeAdapterConfigurator config, GateChargeAdapter adapter)
			: base(context)
		{
			// The adapter value given by the subclass is passed into both items.
			this.resistance = new GateChargeAdapterResidualResistance(adapter, new GateChargeAdapterResidualResistanceMeasurement(context, config));
			this.capacitance = new GateChargeAdapterParasiticCapacitance(adapter, new GateChargeAdapterParasiticCapacitanceMeasurement(context, config));
		}

		public override IGateChargeAdapterCorrectionItem Resistance { get { return resistance; } }

		public override IGateChargeAdapterCorrectionItem Capacitance { get { return capacitance; } }
	}

	/// <summary>
	/// <para type="description">
	/// Calibration setup of N1259A-014
	/// </para>
	/// </summary>
	public class N1259AOpt014Calibration : MonoResistanceCapacitance
	{
		/// <summary>
		/// Fixes the adapter to N1259A_Opt014 on the MonoResistanceCapacitance base.
		/// </summary>
		public N1259AOpt014Calibration(ISetupContext context, GateChargeAdapterConfigurator config)
			: base(context, config, GateChargeAdapter.N1259A_Opt014) { }
	}

	/// <summary>
	/// <para type="description">
	/// Calibration setup of N1265A-014
	/// </para>
	/// </summary>
	public class N1265AOpt014Calibration : ResidualResistanceCapacitance
	{
		/// <summary>
		/// Fixes the adapter to N1265A_Opt014 on the ResidualResistanceCapacitance base.
		/// </summary>
		public N1265AOpt014Calibration(ISetupContext context, GateChargeAdapterConfigurator config)
			: base(context, config, GateChargeAdapter.N1265A_Opt014) { }
	}

	/// <summary>
	/// <para type="description">
	/// Calibration setup of N1274A
	/// </para>
	/// </summary>
	public class N1274ACalibration : MonoResistanceCapacitance
	{
		public N1274ACalibration(ISetupContext context, GateChargeAdapterConfigurator config)
			: base(context, config, GateChargeAdapter.N1274A) { }
	}

	/// <summary>
	/// <para type="description">
	/// Calibration setup of N1275A
	/// </para>
	/// </summary>
	public class N1275ACalibration : MonoResistanceCapacitance
	{
		public N1275ACalibration(ISetupContext context, GateChargeAdapterConfigurator config)
			: base(context, config, GateChargeAdapter.N1275A) { }
	}

	/// <summary>
	/// <para type="description">
	/// Calibration setup of B1506A-DCDC power adapter w/DC connector kit
	/// </para>
	/// </summary>
	public class B1506AOptF14Calibration : ResidualResistanceCapacitance
	{
		/// <summary>
		/// Fixes the adapter to B1506A_OptF14 on the ResidualResistanceCapacitance base.
		/// </summary>
		public B1506AOptF14Calibration(ISetupContext context, GateChargeAdapterConfigurator config)
			: base(context, config, GateChargeAdapter.B1506A_OptF14) { }
	}
}
