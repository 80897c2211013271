/*
 * Checks pulse width and duty cycle for pulsed SMUs against timing traits chosen from the current
 * each SMU must carry. For every pulsing SMU, the code looks for a primary sweep, synchronous
 * sweep, secondary sweep or bias entry that drives the same SMU in pulsed mode. Each match gets
 * traits from the SMU's configuration, keyed by the peak of a current sweep or bias, or else by
 * the current compliance. With a zero (automatic) pulse period only the width is tested. With a
 * user period the duty cycle is tested as well, together with the duration and gap against that
 * period. The first failing check throws, and nothing is returned.
 */
using System;
using System.Collections.Generic;

using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using DI = global::Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// Holds only static members, and its instances carry no state.
	/// </summary>
	public class SmuPulseDutyCycleInspector
	{
		#region Static
		/// <summary>
		/// Single-SMU entry point. It does no null checks, so the setups and their Primary and
		/// Secondary parts must be non-null.
		/// </summary>
		public static void Inspect(ISetupContext context, SmuIvPulseSetup pulseSetup, IvSweepSourceSetup sweepSetup, MultiChannelBiasSetup biasSetup)
		{
			DI.SmuDescriptor smuDscr = pulseSetup.Pulse.SmuDscr;
			double pulseWidth = pulseSetup.Pulse.Duration.Value;
			double pulsePeriod = pulseSetup.Pulse.Period.Value;
			// A zero period selects the overloads without a period argument, which test pulse
			// width alone.
			if (pulsePeriod == 0)
			{
				// Auto Period: Don't Care Duty Cycle.
				Inspect(context, smuDscr, sweepSetup.Primary, pulseWidth);
				Inspect(context, smuDscr, sweepSetup.Secondary, pulseWidth);
				Inspect(context, smuDscr, biasSetup, pulseWidth);
			}
			else
			{
				// User Period: Inspect Duty Cycle.
				Inspect(context, smuDscr, sweepSetup.Primary, pulseWidth, pulsePeriod);
				Inspect(context, smuDscr, sweepSetup.Secondary, pulseWidth, pulsePeriod);
				Inspect(context, smuDscr, biasSetup, pulseWidth, pulsePeriod);
			}
		}
		/// <summary>
		/// Multi-channel entry point. Every channel in the pulse sequence is checked against the
		/// same primary, secondary and bias setups in turn.
		/// </summary>
		public static void Inspect(ISetupContext context, MultiChannelIvPulseSetup pulseSetup, MultiChannelIvSweepSourceSetup sweepSetup, MultiChannelBiasSetup biasSetup)
		{
			double pulsePeriod = pulseSetup.Period.Value;
			if (pulsePeriod == 0)
			{
				// Auto Period: Don't Care Duty Cycle.
				for (int i = 0; i < pulseSetup.Sequence.Count; i++)
				{
					var seg = pulseSetup.Sequence[i];
					var smuDscr = seg.Pulse.SmuDscr;
					var pulseWidth = seg.Pulse.Duration.Value;
					Inspect(context, smuDscr, sweepSetup.Primary, pulseWidth);
					Inspect(context, smuDscr, sweepSetup.Secondary, pulseWidth);
					Inspect(context, smuDscr, biasSetup, pulseWidth);
				}
			}
			else
			{
				// User Period: Inspect Duty Cycle.
				for (int i = 0; i < pulseSetup.Sequence.Count; i++)
				{
					var seg = pulseSetup.Sequence[i];
					var smuDscr = seg.Pulse.SmuDscr;
					var pulseWidth = seg.Pulse.Duration.Value;
					Smu smuSetup = GetConcreteSmu(context, seg.SmuDscr);
					SmuPulseTimingTraits traits = smuSetup.Traits.PulseTiming;
					// Only in the user-period branch, each channel is first checked for duration
					// and gap against its SMU's general traits, before any range-specific check.
					InspectDutyCycle(traits, pulseWidth, pulsePeriod);
					Inspect(context, smuDscr, sweepSetup.Primary, pulseWidth, pulsePeriod);
					Inspect(context, smuDscr, sweepSetup.Secondary, pulseWidth, pulsePeriod);
					Inspect(context, smuDscr, biasSetup, pulseWidth, pulsePeriod);
				}
			}
		}
		/// <summary>
		/// The primary and synchronous checks are independent. If both drive this SMU in pulsed
		/// mode, both are tested and either can throw.
		/// </summary>
		static void Inspect(ISetupContext context, DI.SmuDescriptor smuDscr, PrimaryIvSweepSetup primary, double duration, double period)
		{
			// Primary Inspection
			if (primary.Sweep.PrimaryPulsed == true)
			{
				if (primary.Sweep.SmuDscr.Equals(smuDscr) == true)
				{
					var timing = GetCurrentPulseTiming(context, primary);
					InspectDutyCycleForIRange(smuDscr.Qualifier.Name, timing, duration, period);
					InspectWidthForIRange(smuDscr.Qualifier.Name, timing, duration, period);
				}
			}
			// Synchronous Inspection
			if (primary.Sweep.SynchronousPulsed == true)
			{
				if (primary.Sweep.Synchronous.SmuDscr.Equals(smuDscr) == true)
				{
					// When the primary sweep is the current sweep, the synchronous traits are
					// chosen by its peak (start or stop). Otherwise they are chosen by its
					// compliance.
					var timing = (primary.Sweep == primary.ISweep) ? GetCurrentPulseTimingForPeak(context, primary.Sweep.Synchronous) : GetCurrentPulseTimingForCompliance(context, primary.Sweep.Synchronous);
					InspectDutyCycleForIRange(smuDscr.Qualifier.Name, timing, duration, period);
					InspectWidthForIRange(smuDscr.Qualifier.Name, timing, duration, period);
				}
			}
		}
		/// <summary>
		/// Same matching as the period overload, but each match only gets the range-specific width
		/// test.
		/// </summary>
		static void Inspect(ISetupContext context, DI.SmuDescriptor smuDscr, PrimaryIvSweepSetup primary, double duration)
		{
			// Primary Inspection
			if (primary.Sweep.PrimaryPulsed == true)
			{
				if (primary.Sweep.SmuDscr.Equals(smuDscr) == true)
				{
					var timing = GetCurrentPulseTiming(context, primary);
					InspectWidthForIRange(smuDscr.Qualifier.Name, timing, duration);
				}
			}
			// Synchronous Inspection
			if (primary.Sweep.SynchronousPulsed == true)
			{
				if (primary.Sweep.Synchronous.SmuDscr.Equals(smuDscr) == true)
				{
					var timing = (primary.Sweep == primary.ISweep) ? GetCurrentPulseTimingForPeak(context, primary.Sweep.Synchronous) : GetCurrentPulseTimingForCompliance(context, primary.Sweep.Synchronous);
					InspectWidthForIRange(smuDscr.Qualifier.Name, timing, duration);
				}
			}
		}
		static void Inspect(ISetupContext context, DI.SmuDescriptor smuDscr, PrimaryMultiChannelIvSweepSetup primary, double duration, double period)
		{
			// An SMU that has no entry in the multi-channel primary sequence is skipped without a
			// check.
			SmuIvSweepRangeSetup range = Find(primary, smuDscr);
			if (range == null) { return; }
			if (range.Sweep.MultiChannelPulsed == true)
			{
				var timing = GetCurrentPulseTiming(context, range);
				InspectDutyCycleForIRange(smuDscr.Qualifier.Name, timing, duration, period);
				InspectWidthForIRange(smuDscr.Qualifier.Name, timing, duration, period);
			}
		}
		static void Inspect(ISetupContext context, DI.SmuDescriptor smuDscr, PrimaryMultiChannelIvSweepSetup primary, double duration)
		{
			SmuIvSweepRangeSetup range = Find(primary, smuDscr);
			if (range == null) { return; }
			if (range.Sweep.MultiChannelPulsed == true)
			{
				var timing = GetCurrentPulseTiming(context, range);
				InspectWidthForIRange(smuDscr.Qualifier.Name, timing, duration);
			}
		}
		static void Inspect(ISetupContext context, DI.SmuDescriptor smuDscr, SecondaryIvSweepSetup secondary, double duration, double period)
		{
			if (secondary.Sweep.Enabled == true)
			{
				// Either pulsed flag is enough, but the sweep must also be enabled and drive this
				// same SMU.
				if (secondary.Sweep.MultiChannelPulsed == true || secondary.Sweep.Pulsed == true)
				{
					if (secondary.Sweep.SmuDscr.Equals(smuDscr) == true)
					{
						var timing = GetCurrentPulseTiming(context, secondary);
						InspectDutyCycleForIRange(smuDscr.Qualifier.Name, timing, duration, period);
						InspectWidthForIRange(smuDscr.Qualifier.Name, timing, duration, period);
					}
				}
			}
		}
		static void Inspect(ISetupContext context, DI.SmuDescriptor smuDscr, SecondaryIvSweepSetup secondary, double duration)
		{
			if (secondary.Sweep.Enabled == true)
			{
				if (secondary.Sweep.MultiChannelPulsed == true || secondary.Sweep.Pulsed == true)
				{
					if (secondary.Sweep.SmuDscr.Equals(smuDscr) == true)
					{
						var timing = GetCurrentPulseTiming(context, secondary);
						InspectWidthForIRange(smuDscr.Qualifier.Name, timing, duration);
					}
				}
			}
		}
		static void Inspect(ISetupContext context, DI.SmuDescriptor smuDscr, MultiChannelBiasSetup biasSet, double duration, double period)
		{
			SmuIvBiasSetup bias = Find(biasSet, smuDscr);
			if (bias == null) { return; }
			// A bias entry is checked only when it is pulsed in either mode. A bias that is not
			// found or not pulsed is skipped.
			if (bias.Bias.Pulsed == true || bias.Bias.MultiChannelPulsed == true)
			{
				var timing = GetCurrentPulseTiming(context, bias);
				InspectDutyCycleForIRange(smuDscr.Qualifier.Name, timing, duration, period);
				InspectWidthForIRange(smuDscr.Qualifier.Name, timing, duration, period);
			}
		}
		static void Inspect(ISetupContext context, DI.SmuDescriptor smuDscr, MultiChannelBiasSetup biasSet, double duration)
		{
			SmuIvBiasSetup bias = Find(biasSet, smuDscr);
			if (bias == null) { return; }
			if (bias.Bias.Pulsed == true || bias.Bias.MultiChannelPulsed == true)
			{
				var timing = GetCurrentPulseTiming(context, bias);
				InspectWidthForIRange(smuDscr.Qualifier.Name, timing, duration);
			}

		}
		/// <summary>
		/// Returns the traits for the SMU's configured current level as a pair. Its Key is carried
		/// into the range exceptions, and its Value holds the timing traits the tests run against.
		/// </summary>
		static KeyValuePair<double, SmuPulseTimingTraits> GetCurrentPulseTiming(ISetupContext context, PrimaryIvSweepSetup sweep)
		{
			if (sweep.Sweep == sweep.ISweep)
			{
				// I-Pulsed, current pulse peak.
				Smu smuSetup = GetConcreteSmu(context, sweep.Sweep.SmuDscr);
				// The endpoint of larger magnitude keeps its sign. For example, start -0.5 and
				// stop 0.2 give -0.5.
				var peakCurrent = AbsMax(sweep.Sweep.Start.Value, sweep.Sweep.Stop.Value);
				return smuSetup.Traits.GetPulseTimingForIPulsePeak(peakCurrent);
			}
			else
			{
				// V-Pulsed, current compliance.
				Smu smuSetup = GetConcreteSmu(context, sweep.Sweep.SmuDscr);
				var compliance = sweep.Sweep.Compliance.Value;
				return smuSetup.Traits.GetPulseTimingForICompliance(compliance);
			}
		}
		static KeyValuePair<double, SmuPulseTimingTraits> GetCurrentPulseTimingForPeak(ISetupContext context, SmuSynchronousSweepSetup sweep)
		{
			Smu smuSetup = GetConcreteSmu(context, sweep.SmuDscr);
			var peakCurrent = AbsMax(sweep.Start.Value, sweep.Stop.Value);
			return smuSetup.Traits.GetPulseTimingForIPulsePeak(peakCurrent);
		}
		static KeyValuePair<double, SmuPulseTimingTraits> GetCurrentPulseTimingForCompliance(ISetupContext context, SmuSynchronousSweepSetup sweep)
		{
			Smu smuSetup = GetConcreteSmu(context, sweep.SmuDscr);
			var compliance = sweep.Compliance.Value;
			return smuSetup.Traits.GetPulseTimingForICompliance(compliance);
		}
		static KeyValuePair<double, SmuPulseTimingTraits> GetCurrentPulseTiming(ISetupContext context, SmuIvSweepRangeSetup sweep)
		{
			if (sweep.Sweep == sweep.ISweep)
			{
				// I-Pulsed, current pulse peak.
				Smu smuSetup = GetConcreteSmu(context, sweep.SmuDscr);
				var peakCurrent = AbsMax(sweep.Sweep.Start.Value, sweep.Sweep.Stop.Value);
				return smuSetup.Traits.GetPulseTimingForIPulsePeak(peakCurrent);
			}
			else
			{
				// V-Pulsed, current compliance.
				Smu smuSetup = GetConcreteSmu(context, sweep.SmuDscr);
				var compliance = sweep.Sweep.Compliance.Value;
				return smuSetup.Traits.GetPulseTimingForICompliance(compliance);
			}
		}
		static KeyValuePair<double, SmuPulseTimingTraits> GetCurrentPulseTiming(ISetupContext context, SecondaryIvSweepSetup sweep)
		{
			if (sweep.Sweep == sweep.ISweep)
			{
				// I-Pulsed, current pulse peak.
				Smu smuSetup = GetConcreteSmu(context, sweep.Sweep.SmuDscr);
				// The secondary stop value comes from GetStopValue rather than a Stop property.
				var peakCurrent = AbsMax(sweep.Sweep.Start.Value, sweep.Sweep.GetStopValue());
				return smuSetup.Traits.GetPulseTimingForIPulsePeak(peakCurrent);
			}
			else
			{
				// V-Pulsed, current compliance.
				Smu smuSetup = GetConcreteSmu(context, sweep.Sweep.SmuDscr);
				var compliance = sweep.Sweep.Compliance.Value;
				return smuSetup.Traits.GetPulseTimingForICompliance(compliance);
			}
		}
		static KeyValuePair<double, SmuPulseTimingTraits> GetCurrentPulseTiming(ISetupContext context, SmuIvBiasSetup bias)
		{
			if (bias.Bias == bias.IBias)
			{
				// I-Pulsed.
				Smu smuSetup = GetConcreteSmu(context, bias.SmuDscr);
				// A bias has a single source value, so that value is the peak itself and no AbsMax
				// is needed.
				var pulseCurrent = bias.Bias.Source.Value;
				return smuSetup.Traits.GetPulseTimingForIPulsePeak(pulseCurrent);
			}
			else
			{
				// V-Pulsed, current compliance.
				Smu smuSetup = GetConcreteSmu(context, bias.SmuDscr);
				var compliance = bias.Bias.Compliance.Value;
				return smuSetup.Traits.GetPulseTimingForICompliance(compliance);
			}
		}
		/// <summary>
		/// Returns the first sequence entry for the SMU, or null when none matches.
		/// </summary>
		static SmuIvSweepRangeSetup Find(PrimaryMultiChannelIvSweepSetup primary, DI.SmuDescriptor smuDscr)
		{
			for (int i = 0; i < primary.Sequence.Count; i++)
			{
				if (primary.Sequence[i].SmuDscr.Equals(smuDscr) == true)
				{
					return primary.Sequence[i];
				}
			}
			return null;
		}
		static SmuIvBiasSetup Find(MultiChannelBiasSetup biasSet, DI.SmuDescriptor smuDscr)
		{
			for (int i = 0; i < biasSet.Sequence.Count; i++)
			{
				// Entries that are not SmuIvBiasSetup are passed over, so other bias kinds never
				// match.
				var bias = biasSet.Sequence[i] as SmuIvBiasSetup;
				if (bias != null && bias.SmuDscr.Equals(smuDscr) == true)
				{
					return bias;
				}
			}
			return null;
		}
		/// <summary>
		/// Duration and gap test against the SMU's general traits. The exception reports the
		/// duty-cycle thresholds instead of a current range.
		/// </summary>
		static void InspectDutyCycle(SmuPulseTimingTraits traits, double duration, double period)
		{
			if (traits.TestDurationGapConformity(duration, period) == false)
			{
				throw new SmuPulseDutyCycleOutOfRangeException(traits.DutyCycle.DurationThreshold, traits.DutyCycle.MinGapSubthreshold, traits.DutyCycle.MinGapThreshold);
			}
		}
		static void InspectDutyCycleForIRange(string smu, KeyValuePair<double, SmuPulseTimingTraits> timing, double duration, double period)
		{
			if (timing.Value.TestDutyCycleConformity(duration, period) == false)
			{
				// A NaN key is reported as 0 so the exception always carries a number.
				throw new SmuPulseDutyCycleOutOfRangeForIRangeException(smu, double.IsNaN(timing.Key)?0d:timing.Key, timing.Value.DutyCycle.MaxValue);
			}
		}
		static void InspectWidthForIRange(string smu, KeyValuePair<double, SmuPulseTimingTraits> timing, double duration, double period)
		{
			// With a period, the width check goes through the duration-and-gap test rather than a
			// plain duration bounds test.
			if (timing.Value.TestDurationGapConformity(duration, period) == false)
			{
				throw new SmuPulseWidthOutOfRangeForIRangeException(smu, timing.Key, timing.Value.Duration.MinValue, timing.Value.Duration.MaxValue);
			}
		}
		/// <summary>
		/// Without a period only TestDuration applies, so the gap to the next pulse is never
		/// checked.
		/// </summary>
		static void InspectWidthForIRange(string smu, KeyValuePair<double, SmuPulseTimingTraits> timing, double duration)
		{
			if (timing.Value.TestDuration(duration) == false)
			{
				throw new SmuPulseWidthOutOfRangeForIRangeException(smu, timing.Key, timing.Value.Duration.MinValue, timing.Value.Duration.MaxValue);
			}
		}
		static Smu GetConcreteSmu(ISetupContext context, DI.SmuDescriptor smuDscr)
		{
			return context.Configuration.Map[smuDscr];
		}
		static double AbsMax(double a, double b)
		{
			// On equal magnitudes b is returned. For example, AbsMax(-1, 1) gives 1.
			return (Math.Abs(a) > Math.Abs(b)) ? a : b;
		}
		#endregion
	}
}
