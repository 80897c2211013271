/*
 * Abstract base for adapter calibrators, where subclasses supply the resistance and capacitance
 * correction items and Items returns them together for bulk operations such as setting defaults,
 * importing and exporting. SetUp does nothing.
 */
using Agilent.B1500.ObjectModels;
using System.Runtime.Serialization.Json;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// <para type="description">
	/// Calibrator of gate-charge adapter
	/// </para>
	/// </summary>
	public abstract class GateChargeAdapterCalibrator : Setup
	{
		public GateChargeAdapterCalibrator(ISetupContext context)
			: base(context) { }

		public override void SetUp() { }

		public abstract IGateChargeAdapterCorrectionItem Resistance { get; }

		public abstract IGateChargeAdapterCorrectionItem Capacitance { get; }

		/// <summary>
		/// Builds a new array on each call, always with Resistance first and Capacitance second.
		/// </summary>
		public IGateChargeAdapterCorrectionItem[] Items { get { return new IGateChargeAdapterCorrectionItem[] { Resistance, Capacitance }; } }
	}
}
