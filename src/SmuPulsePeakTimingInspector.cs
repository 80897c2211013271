/*
 * Checks that each channel's pulse delay fits within a user-set pulse period of a multi-channel
 * pulse setup, using limits from each channel's SMU timing traits. The maximum delay comes from
 * the channel's duration and the period. A delay above that maximum throws, and the exception
 * carries the minimum period the traits report. An automatic (zero) period skips every check.
 */
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using DI = global::Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public static class SmuPulsePeakTimingInspector
	{
		public static void Inspect(ISetupContext context, MultiChannelIvPulseSetup pulse)
		{
			Throw.ForNull(context);
			Throw.ForNull(pulse);
			double period = pulse.Period.Value;
			// With an automatic period there is no fixed period to test against, so nothing is
			// checked.
			if (period == 0) { return; }
			SmuIvPulseChannelSetupSequence channels = pulse.Sequence;
			for (int i = 0; i < channels.Count; i++)
			{
				SmuPulseChannelSetup channel = channels[i].Pulse;
				double delay = channel.DelayTime.Value;
				double duration = channel.Duration.Value;
				AssertConformity(context, channel.SmuDscr, delay, duration, period);
			}
		}
		static void AssertConformity(ISetupContext context, DI.SmuDescriptor unit, double delay, double duration, double period)
		{
			SmuPulseTimingTraits traits = GetConcreteSmu(context, unit).Traits.PulseTiming;
			double minPeriod;
			// The traits also return the minimum period through the out parameter. It is used only
			// in the exception message.
			var max = traits.GetMaxPulseDelay(duration, period, out minPeriod);
			// Equality passes, and only a delay strictly above the maximum throws.
			if (delay > max.Value)
			{
				throw new SmuPulsePeakTimingOutOfRangeException(unit.ToString(), delay, duration, minPeriod, period);
			}
		}
		static Smu GetConcreteSmu(ISetupContext context, DI.SmuDescriptor smuDscr)
		{
			return context.Configuration.Map[smuDscr];
		}
	}
}
