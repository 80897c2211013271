/*
 * Checks that the measurement timing of a pulsed SMU setup fits each SMU's pulse timing traits,
 * and throws a timing exception when it does not. Both entry points resolve each channel's SMU
 * through the setup context's configuration map to get its traits. A zero measurement delay is
 * treated as automatic: each channel must then admit an automatic delay for its own pulse delay,
 * duration and the ADC's equivalent aperture. A non-zero delay must instead not exceed the traits'
 * maximum for the aperture and the pulse period. A zero period is first replaced by the largest
 * per-channel minimum period.
 */
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using DI = global::Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public static class SmuPulseApertureTimingInspector
	{
		public static void Inspect(ISetupContext context, HsAdcSetup adc, MultiChannelIvPulseSetup pulse)
		{
			Throw.ForNull(context);
			Throw.ForNull(adc);
			Throw.ForNull(pulse);
			SmuIvPulseChannelSetupSequence channels = pulse.Sequence;
			// A zero period is resolved before any check so the explicit-delay branch always
			// compares against a non-zero period whenever any channel reports a positive minimum.
			double period = pulse.Period.Value == 0 ? GetAutoPeriod(context, channels) : pulse.Period.Value;
			double measDelay = pulse.MeasurementDelayTime.Value;
			double aperture = adc.EquivalentApertureTime;
			// Automatic delay: each channel is checked with its own pulse delay and duration, and
			// the period is not used on this path.
			if (measDelay == 0)
			{
				for (int i = 0; i < channels.Count; i++)
				{
					SmuPulseChannelSetup channel = channels[i].Pulse;
					SmuPulseTimingTraits traits = GetConcreteSmu(context, channel.SmuDscr).Traits.PulseTiming;
					AssertConformity(channel.SmuDscr, traits, aperture, channel.DelayTime.Value, channel.Duration.Value);
				}
			}
			else
			{
				// Explicit delay: the same delay, aperture and period are tested against every
				// channel's traits, so the strictest SMU decides.
				for (int i = 0; i < channels.Count; i++)
				{
					SmuPulseTimingTraits traits = GetConcreteSmu(context, channels[i].Pulse.SmuDscr).Traits.PulseTiming;
					AssertConformity(traits, measDelay, aperture, period);
				}
			}
		}
		public static void Inspect(ISetupContext context, HsAdcSetup adc, SmuIvPulseSetup pulse)
		{
			Throw.ForNull(context);
			Throw.ForNull(adc);
			Throw.ForNull(pulse);
			SmuPulseSetup channel = pulse.Pulse;
			SmuPulseTimingTraits traits = GetConcreteSmu(context, channel.SmuDscr).Traits.PulseTiming;
			double aperture = adc.EquivalentApertureTime;
			// A single-channel pulse carries no delay of its own here, so the automatic-delay
			// check runs with a pulse delay of 0.
			AssertConformity(channel.SmuDscr, traits, aperture, 0, channel.Duration.Value);
		}
		/// <summary>
		/// A NaN automatic delay from the traits means no delay fits the given pulse delay,
		/// duration and aperture. Any other value, including 0, passes.
		/// </summary>
		static void AssertConformity(DI.SmuDescriptor unit, SmuPulseTimingTraits traits, double aperture, double pulseDelay, double duration)
		{
			var result = traits.GetAutoMeasurementDelay(pulseDelay, duration, aperture);
			if (double.IsNaN(result.Value))
			{
				throw new SmuPulseApertureTimingNotAdjustableException(unit.ToString(), pulseDelay, duration, aperture);
			}
		}
		static void AssertConformity(SmuPulseTimingTraits traits, double delay, double aperture, double period)
		{
			var max = traits.GetMaxMeasurementDelay(aperture, period);
			// Strictly greater fails, so a delay exactly equal to the maximum is accepted.
			if (delay > max.Value)
			{
				throw new SmuPulseApertureTimingOutOfRangeException(delay, aperture, period, traits.DutyCycle.MinGapSubthreshold);
			}
		}
		/// <summary>
		/// Takes the largest minimum period over all channels. For example, channel minimums of 1
		/// ms and 2.5 ms give 2.5 ms. An empty sequence returns 0.
		/// </summary>
		static double GetAutoPeriod(ISetupContext context, SmuIvPulseChannelSetupSequence channels)
		{
			double period = 0;
			for (int i = 0; i < channels.Count; i++)
			{
				SmuPulseChannelSetup channel = channels[i].Pulse;
				SmuPulseTimingTraits traits = GetConcreteSmu(context, channel.SmuDscr).Traits.PulseTiming;
				double portion = traits.GetMinPeriod(channel.DelayTime.Value, channel.Duration.Value).Value;
				if (period < portion)
				{
					period = portion;
				}
			}
			return period;
		}
		static Smu GetConcreteSmu(ISetupContext context, DI.SmuDescriptor smuDscr)
		{
			return context.Configuration.Map[smuDscr];
		}
	}
}
