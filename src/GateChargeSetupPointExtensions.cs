/*
 * Reports a point as NaN when either coordinate is NaN.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	public static class GateChargeSetupPointExtensions {
		public static bool IsNaN(this GateChargeSetup.Point<double> p) {
			return double.IsNaN(p.X) || double.IsNaN(p.Y);
		}
	}
}
