/*
 * Fixed current-range predicate for a pulsed sweep: it wraps the traits in PulsedSmuTraits and
 * picks the range for the given ranging at the largest magnitude among pulse base, start and stop,
 * rejecting a null ranging through Verify.NotNull.
 */
using System;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
    /// <summary>
    /// Description of SmuIPulseSweepRangePredicate.
    /// </summary>
    public class SmuIPulseSweepRangePredicate : SmuFixedIsRangePredicate {

        public SmuIPulseSweepRangePredicate(SmuTraits traits, SmuIsRanging ranging, double pulseBase, double peakStart, double peakStop)
        :base(new PulsedSmuTraits(traits).GetIsRange(Verify.NotNull(ranging), Math.Max(Math.Abs(pulseBase), Math.Max(Math.Abs(peakStart), Math.Abs(peakStop))))) {}
    }
}
