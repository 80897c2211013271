/*
 * Models a voltage-pulse list sweep on an SMU: a list of pulse peaks over one pulse base, with a
 * current compliance and a power compliance. Unset values are held as NaN, and the Secure methods
 * substitute a limit-derived default whenever a value is read. Inspect fixes those defaults into
 * the fields, checks each value against the pulsed traits, and then checks polarity and power
 * limits. ToCommand builds one pulse command for each list index, with both start and stop set to
 * that list entry.
 */
using System;
using System.Xml.Serialization;

using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Math = System.Math;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	[XmlRoot("SmuVPulseListSweepIntrinsic", Namespace="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class SmuVPulseListSweepIntrinsic : SmuVListSweepIntrinsic, ISmuVPulseIntrinsic
	{
		public class Default: SmuVListSweepIntrinsic.Default
		{
			public const Double PulseBase = 0;

		} // Default

		/// <summary>
		/// Each of these fields uses NaN to mean "not set yet"; code that reads them through
		/// Secure* sees a default instead.
		/// </summary>
		private SmuVsRanging ranging;
		private Double pulseBase;
		private Double[] sources;
		private Double compliance;
		private Double powerCompliance;

		public SmuVPulseListSweepIntrinsic(Smu smu): base(smu)
		{
			ranging = Default.Ranging;
			pulseBase = Double.NaN;

			// The list starts with one NaN entry per default source, so a fresh instance has the
			// default length but no chosen peaks.
			sources = new Double[Default.Sources.Length];
			for (Int32 i = 0; i < sources.Length; ++i)
				sources[i] = Double.NaN;

			compliance = Double.NaN;
			powerCompliance = Double.NaN;
		}

		/// <summary>
		/// Converts a plain list sweep. Each setting is copied separately and falls back to its
		/// default or NaN if validation throws, so one out-of-range value does not block the
		/// others; the pulse base has no counterpart and always starts unset.
		/// </summary>
		public SmuVPulseListSweepIntrinsic(SmuVListSweepIntrinsic x): base(x)
		{
			try
			{
				SetRanging(x.RangingValue);
			}
			catch
			{
				ranging = Default.Ranging;
			}

			pulseBase = Double.NaN;

			try
			{
				// This calls the pulse-peak check defined below, so every entry must fit the
				// pulsed peak limit.
				sources = VerifySources(x.SourcesValue);
			}
			catch
			{
				sources = new Double[Default.Sources.Length];

				for (Int32 i = 0; i < sources.Length; ++i)
					sources[i] = Double.NaN;
			}

			try
			{
				compliance = VerifyCompliance(x.ComplianceValue);
			}
			catch
			{
				compliance = Double.NaN;
			}

			try
			{
				powerCompliance = VerifyPowerCompliance(x.PowerComplianceValue);
			}
			catch
			{
				powerCompliance = Double.NaN;
			}
		}

		protected SmuVPulseListSweepIntrinsic(SmuVPulseListSweepIntrinsic x): base(x)
		{
			ranging = x.ranging;
			pulseBase = x.pulseBase;

			// The array is copied so that a clone and its source never share one sources buffer.
			sources = new Double[x.sources.Length];
			x.sources.CopyTo(sources, 0);

			compliance = x.compliance;
			powerCompliance = x.powerCompliance;
		}

		[XmlIgnore]
		public override SmuTraits Traits
		{
			// A new pulsed wrapper is made on every read, so callers get pulse limits rather than
			// the DC limits of the base traits.
			get { return new PulsedSmuTraits(base.Traits); }
		}

		[XmlIgnore]
		public DataModels.IQualifiedDouble PulseBase
		{
			get { return GetPulseBase(); }
			set { SetPulseBase(value); }
		}

		#region ModelObject Members

		/// <remarks>
		///	ust be overriden by derived class
		/// </remarks>
		public override Object Clone()
		{
			return new SmuVPulseListSweepIntrinsic(this);
		}

		#endregion
		#region Intrinsic Members

		/// <remarks>
		///	must be overriden by derived class
		/// </remarks>
		public override ISmuVsRangePredicate CreateRangePredicate()
		{
			// The predicate is built from the unwrapped base traits, together with the secured
			// pulse base so that an unset base still gives a number.
			return new SmuVPulseSpotRangePredicate(base.Traits, GetRanging(), SecurePulseBase());
		}

		/// <remarks>
		///	must be overriden by derived class
		/// </remarks>
		public override SmuVBiasIntrinsic CreateLeadBias()
		{
			// The lead bias holds the output at the pulse base. Its compliance is derived from
			// this sweep's current and power compliance for that base voltage.
			SmuVStepBiasIntrinsic x = new SmuVStepBiasIntrinsic(Smu);
			x.Source = GetPulseBase();
			x.Compliance = SetupIntrinsic.PredicatePulseBaseICompliance(base.Traits, x.Source, GetCompliance(), GetPowerCompliance());

			return x;
		}

		public override SmuVListSweepIntrinsic Inspect()
		{
			// Each getter returns a secured value, so assigning it to the field replaces NaN with
			// its default before the value is checked. Polarity and power checks come last because
			// they read the fields directly and need them set.
			VerifyPulseBase(pulseBase = GetPulseBase().Value);
			VerifySources(sources = SecureSources());
			VerifyCompliance(compliance = GetCompliance().Value);
			VerifyPowerCompliance(powerCompliance = GetPowerCompliance().Value);
			AssertVPulsePolarityConsistency();
			AssertPowerInRangeForPulseBase();
			AssertPowerInRangeForPulsePeak();

			return this;
		}

		/// <remarks>
		///	must be overriden by derived class
		/// </remarks>
		public override ICommand ToCommand(Int32 outputIndex)
		{
			// Only the overload with an output order can build a command.
			throw new NotSupportedException();
		}

		/// <remarks>
		///		must be overriden by derived class
		/// </remarks>
		public override ICommand ToCommand(Int32 outputIndex, Int32 outputOrder)
		{
			// GetValue picks the entry at outputIndex from the secured list, and AdjustSource
			// qualifies it with the resolution of the range that entry and the pulse base need.
			var value = AdjustSource(GetValue(SecureSources(), outputIndex));

			return new global::Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Mcpwnx
			{
				OutputOrder = outputOrder,
				Channel = Smu.Channel,
				OutputMode = Mcpwnx.OutputModes.VPulse,
				RangingCode = ranging.Code,
				PulseBase = SecurePulseBase(),
				Start = value,
				Stop = value,
				Compliance = SecureCompliance(),
				PowerCompliance = SecurePowerCompliance()
			};
		} // ToCommand(.)

		#endregion
		#region SmuVsListSweepIntrinsic Members

		#region Delegating

		protected override SmuVsRanging GetRanging()
		{
			return ranging;
		}

		protected override void SetRanging(SmuVsRanging value)
		{
			ranging = value == null ? SmuVsRanging.VsAuto : value;
		}

		protected override SmuVsRangingSet GetRangings()
		{
			return Traits.VsRangings;
		}

		protected override QualifiedDoubleTable GetSources()
		{
			return CreateTable();
		}

		protected override void SetSources(QualifiedDoubleTable value)
		{
			if (value == null)
			{	// that is, 'reset' the value
				// Null resets the list to its default length, with each entry set to the secured
				// default peak.
				sources = VerifySources(Clone(SecureDefaultSources()));
				return;
			}

			// The table depth must be within 1..10001, and only row value[0] is kept as the list.
			var lth = value.Depth;
			if (lth < 1 || lth > 10001)
				throw new IvListSweepPrimaryListLengthOutOfRangeException(lth, 1, 10001);

			sources = VerifySources(Clone(value[0]));
		}

		protected override IQualifiedDouble GetCompliance()
		{
			// The compliance is reported as an auto-ranging pulsed current, whatever voltage range
			// is chosen.
			return Traits.CreateAutoRangingPulsedIsValue(SecureCompliance());
		}

		protected override void SetCompliance(IQualifiedDouble value)
		{
			// A null value keeps the current secured compliance, but it is still checked again.
			compliance = VerifyCompliance(value == null ? SecureCompliance() : value.Value);
		}

		protected override IQualifiedDouble GetPowerCompliance()
		{
			return SetupIntrinsic.CreatePwrCmp(Smu, SecurePowerCompliance());
		}

		protected override void SetPowerCompliance(IQualifiedDouble value)
		{
			powerCompliance = VerifyPowerCompliance(value == null ? SecurePowerCompliance() : value.Value);
		}

		protected override Int32 GetCount()
		{
			return sources.Length;
		}

		protected override SmuVsRanging GetRangingValue()
		{
			return ranging;
		}

		protected override Double[] GetSourcesValue()
		{
			return sources;
		}

		protected override Double GetComplianceValue()
		{
			return compliance;
		}

		protected override Double GetPowerComplianceValue()
		{
			return powerCompliance;
		}

		#endregion

		private QualifiedDoubleTable CreateTable()
		{
			return new QualifiedDoubleTable(Clone(SecureSources()), GetSourceQualifier());
		}

		// to limit the H/W exposure to error out on the va range, select the MIN ics for the pair of sources
		private Double GetMaxIsForSources()
		{
			var ys = SecureSources();
			var max = Traits.GetMaxIsFor(ys[0]);
			for (var i = 1; i < ys.Length; ++i)
				max = Math.Min(max, Traits.GetMaxIsFor(ys[i]));

			return max;
		}

		// for 'vs' ...
		private SmuVsRange GetSourceRange()
		{
			try
			{
				// The range must cover both the largest peak and the magnitude of the pulse base.
				// If the fixed ranging cannot hold that, auto ranging at the zero-volt maximum is
				// used instead.
				return Traits.GetVsRange(ranging,
					Math.Max(GetPeak(SecureSources()), Math.Abs(SecurePulseBase())));
			}
			catch
			{
				return Traits.GetVsRange(SmuVsRanging.VsAuto, Traits.GetMaxVsFor(0));
			}
		}

		// for the given value ...
		private SmuVsRange GetSourceRange(Double value)
		{
			try
			{
				return Traits.GetVsRange(ranging, Math.Max(Math.Abs(value), Math.Abs(SecurePulseBase())));
			}
			catch
			{
				return Traits.GetVsRange(SmuVsRanging.VsAuto, Traits.GetMaxVsFor(0));
			}
		}

		private IQualifiedDouble GetSourceQualifier()
		{
			// With auto ranging there is no fixed resolution, so the qualifier comes from the
			// traits. A fixed range supplies its own resolution.
			if (ranging is SmuVsAutoRanging)
				return Traits.CreateAutoRangingVsValue(0);

			return SetupIntrinsic.CreateQualifiedDouble(0, GetSourceRange().Resolution);
		}

		private IQualifiedDouble GetPulseBase()
		{
			return SetupIntrinsic.CreateQualifiedDouble(SecurePulseBase(), GetSourceRange().Resolution);
		}

		private void SetPulseBase(IQualifiedDouble value)
		{
			pulseBase = VerifyPulseBase(value == null ? SecurePulseBase() : value.Value);
		}

		private Double AdjustSource(Double target)
		{
			// Only the value is returned. The qualified double carries the resolution of the range
			// chosen for this target and the base.
			return SetupIntrinsic.CreateQualifiedDouble(target, GetSourceRange(target).Resolution).Value;
		}

		/// <summary>
		/// This hides the base class VerifySources, so calls made inside this class check against
		/// the pulse-peak limit.
		/// </summary>
		private new Double[] VerifySources(Double[] values)
		{
			for (var i = 0; i < values.Length; ++i)
				VerifyPulsePeak(values[i]);

			return values;
		}

		private Double VerifyPulseBase(Double value)
		{
			// The limit is read at zero current compliance, which gives the widest voltage the
			// pulsed traits allow.
			var max = Traits.GetMaxVPulseBaseForICompliance(0);	// 0 <= I (assume at least 0 or else exception)
			if (Math.Abs(value) > max)
				throw new SmuVPulseOutOfRangeException(Traits.Qualifier.Name, -max, max);

			return value;
		}

		private Double VerifyPulsePeak(Double value)
		{
			var max = Traits.GetMaxVPulsePeakForICompliance(0);	// 0 <= I (assume at least 0 or else exception)
			if (Math.Abs(value) > max)
				throw new SmuVPulseOutOfRangeException(Traits.Qualifier.Name, -max, max);

			return value;
		}

		private Double VerifyCompliance(Double value)
		{
			var max = Traits.GetMaxIComplianceForVPulsePeak(0);	// 0 <= V (assume at least 0 or else exception)
			if (Math.Abs(value) > max)
				throw new SmuVPulsePeakICmpOutOfRangeException(Traits.Qualifier.Name, -max, max);
			
			return value;
		}

		private Double VerifyPowerCompliance(Double value)
		{
			return SetupIntrinsic.VerifyPowerCompliance(new PulsedSmuTraits(base.Traits), value);
		}

		// secure the 'actual' value (never expected to throw)
		private Double SecurePulseBase()
		{
			return SecurePulseBase(pulseBase, 0);
		}

		private Double[] SecureDefaultSources()
		{
			var xs = new Double[Default.Sources.Length];
			for (var i = 0; i < xs.Length; ++i)
				xs[i] = SecurePulsePeak(Double.NaN, 0);

			return xs;
		}

		private Double[] SecureSources()
		{
			var ys = new Double[sources.Length];
			for (var i = 0; i < ys.Length; ++i)
				ys[i] = SecurePulsePeak(sources[i], 0);

			return ys;
		}

		private Double SecureCompliance()
		{
			return SecureCompliance(compliance, 0.1);
		}

		private Double SecurePowerCompliance()
		{
			return SecurePowerCompliance(powerCompliance, 0);
		}

		/// <summary>
		/// NaN means unset. The substitute is AbsMin of the traits maximum and the fallback: 0 for
		/// voltages, 0.1 for compliance.
		/// </summary>
		private Double SecurePulseBase(Double value, Double fallback)
		{
			return Double.IsNaN(value)
				? SetupIntrinsic.AbsMin(Traits.GetMaxVPulseBaseForICompliance(0), fallback)
				: value;
		}

		private Double SecurePulsePeak(Double value, Double fallback)
		{
			return Double.IsNaN(value)
				? SetupIntrinsic.AbsMin(Traits.GetMaxVPulsePeakForICompliance(0), fallback)
				: value;
		}

		private Double SecureCompliance(Double value, Double fallback)
		{
			return Double.IsNaN(value)
				? SetupIntrinsic.AbsMin(Traits.GetMaxIComplianceForVPulsePeak(0), fallback)
				: value;
		}

		private Double SecurePowerCompliance(Double value, Double fallback)
		{
			return Double.IsNaN(value)
				? SetupIntrinsic.AbsMin(Traits.MaxPulsedPower, fallback)
				: value;
		}

		private void AssertVPulsePolarityConsistency()
		{
			for (var i = 0; i < sources.Length; ++i)
			{
				// A negative product means the base and the peak have opposite signs. For example,
				// base -2 and peak 3 give -6, and then the larger magnitude, 3, must not exceed
				// MaxBipolarPulsedVs. A zero base or peak gives a product of 0 and is never
				// checked.
				if (pulseBase * sources[i] < 0)
				{
					var bvs = Traits.MaxBipolarPulsedVs;
					if (Math.Max(Math.Abs(pulseBase), Math.Abs(sources[i])) > bvs)
					{
						throw new SmuPulsedVSrcPolarityException(Traits.Qualifier.Name, bvs);
					}
				}
			}
		}

		// should not occur
		private void AssertPowerInRangeForPulseBase()
		{
			// A positive power compliance skips this check; otherwise the pulse base must fit the
			// voltage that the current compliance allows.
			if (powerCompliance > 0)
				return;

			var vmax = Traits.GetMaxVPulseBaseForICompliance(compliance);
			if (Math.Abs(pulseBase) > vmax)
			{
				var imax = Traits.GetMaxIComplianceForVPulseBase(pulseBase);
				throw new SmuICmpOutOfPowerRangeException(Traits.Qualifier.Name, imax);
			}
		}

		// should not occur
		private void AssertPowerInRangeForPulsePeak()
		{
			if (powerCompliance > 0)
				return;

			// 'faillback' to the minimum (fastest change in ics vs a change in target) ...
			var imax = Traits.GetMaxIComplianceForVPulsePeak(sources[0]);
			for (var i = 1; i < sources.Length; ++i)
				imax = Math.Min(imax, Traits.GetMaxIComplianceForVPulsePeak(sources[i]));

			if (Math.Abs(compliance) > imax)
				throw new SmuVPulsePeakICmpOutOfPowerRangeException(Traits.Qualifier.Name, -imax, imax);
		}

		#endregion
	}
}
