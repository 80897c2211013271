/*
 * Treats a null array and a zero-length array of qualified values alike as empty.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	using Agilent.B1500.DataModels;

	public static class GateChargeQualifiedArrayDoubleExtensions {
		public static bool IsNullOrEmpty(this IQualifiedDouble[] values) {
			return values == null || values.Length == 0;
		}
	}
}
