/*
 * Provides a voltage-range predicate whose Confine returns any value unchanged, so ranging and all
 * other behaviour come from its floating base predicate.
 */
using System;

using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class SmuVSpotRangePredicate: SmuFloatingVsRangePredicate
	{
		public SmuVSpotRangePredicate(
			SmuTraits traits,
			SmuVsRanging ranging
			): base(traits, ranging)
		{}

		protected override Double Confine(Double value)
		{
			return value;
		} // Confine(.)

	} // SmuVSpotRangePredicate
}
