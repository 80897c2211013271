/*
 * Fixes the voltage range at the one the pulsed traits choose for the largest magnitude among
 * base, start and stop; for example, 1, -3 and 2 give 3.
 */
using System;

using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

using Math = System.Math;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class SmuVPulseSweepRangePredicate: SmuFixedVsRangePredicate
	{
		public SmuVPulseSweepRangePredicate(
			SmuTraits traits,
			SmuVsRanging ranging,
			Double pulseBase,
			Double peakStart,
			Double peakStop
			): base(new PulsedSmuTraits(traits)
				.GetVsRange(
					Verify.NotNull(ranging),
					Math.Max(Math.Abs(pulseBase), Math.Max(Math.Abs(peakStart), Math.Abs(peakStop)))))
		{}
	}
}
