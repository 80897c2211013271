/*
 * Inclusive containment, clipping and linear interpolation over ranges given by end A and end B; a
 * range with A above B contains nothing.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	using System;

	public static partial class GateChargeSetupRangeExtensions {
		public static bool Contains(this GateChargeSetup.Range<int> range, int value) {
			return range.A <= value && value <= range.B;
		}

		public static bool Contains(this GateChargeSetup.Range<double> range, double value) {
			return range.A <= value && value <= range.B;
		}

		public static bool Contains(this GateChargeSetup.Range<GateChargeSetup.Point<double>> range, GateChargeSetup.Point<double> point) {
			return new GateChargeSetup.Range<double>(range.A.X, range.B.X).Contains(point.X)
				&& new GateChargeSetup.Range<double>(range.A.Y, range.B.Y).Contains(point.Y);
		}

		public static double Clip(this GateChargeSetup.Range<double> range, double value) {
			// Returns A for values below A and B for values above B.
			return Math.Max(range.A, Math.Min(value, range.B));
		}

		public static double InterpolateX(this GateChargeSetup.Range<GateChargeSetup.Point<double>> range, double y) {
			// Example: points (0, 0) and (40, 20) with y 10 give x 20; a flat segment returns the
			// midpoint of the two x values instead of dividing by zero.
			var dy = range.B.Y-range.A.Y;
			return dy == 0? (range.B.X+range.A.X)/2 : ((range.B.Y-y)*range.A.X+(y-range.A.Y)*range.B.X)/dy;
		}

		public static double InterpolateY(this GateChargeSetup.Range<GateChargeSetup.Point<double>> range, double x) {
			var dx = range.B.X-range.A.X;
			return dx == 0? (range.B.Y+range.A.Y)/2 : ((range.B.X-x)*range.A.Y+(x-range.A.X)*range.B.Y)/dx;
		}
	}
}
