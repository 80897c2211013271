/*
 * Floating current-range predicate for spot values: it passes traits and ranging to the base
 * unchanged, and its Confine returns every value as given.
 */
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
    /// <summary>
    /// Description of SmuISpotRangePredicate.
    /// </summary>
    public class SmuISpotRangePredicate : SmuFloatingIsRangePredicate {
        public SmuISpotRangePredicate(SmuTraits traits, SmuIsRanging ranging)
        :base(traits, ranging) {}

        // IMPLEMENT: Confiner
        protected override double Confine(double value) { return value; }
    }
}
