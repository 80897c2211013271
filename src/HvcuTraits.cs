/*
 * Describes an HVCU-type channel for the SmuTraits contract through static read-only tables:
 * ranging sets, maps from limited-auto rangings to fixed ranges, resolution tables,
 * voltage/current envelopes, pulse-timing bands and lists of typical setup values. Each override
 * either returns a constant, hands back one of these tables, or passes a table to a base-class
 * search helper such as SearchIsRange, SearchMaxVs or SearchMaxIs. All state is static and shared
 * by every instance, so no call order is needed. The only private helper, SearchIPulsePeakTiming,
 * backs both pulse-timing lookups.
 */
using System;
using System.Collections.Generic;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	//
	// HvcuTraits
	//
	public class HvcuTraits : SmuTraits {
		//
		// HvcuTraits
		//
		private const double Vs2200VOf3000V1ppm = 2199.9990000000003d;
		//
		// HvcuTraits
		//
		private static readonly HvcuQualifier qualifier = new HvcuQualifier ();
		/// <summary>
		/// DC and pulsed current rangings list the same four members but are kept as separate sets.
		/// This lets either one be changed without affecting the other.
		/// </summary>
		private static readonly SmuIsRangingSet isRangings = new SmuIsRangingSet (
			SmuIsRanging.IsAuto,
			SmuIsRanging.Is100mALimitedAuto,
			SmuIsRanging.Is1ALimitedAuto,
			SmuIsRanging.Is2ALimitedAuto);
		/// <summary>
		/// Built from the three current ranges in ascending order. CreateAutoRangingIsValue wraps a
		/// value with this table; the pulsed variant uses its own copy below.
		/// </summary>
		private static readonly ResolutionTable isResolutionTable = CreateResolutionTable (
			SmuIsRange.Is100mA1ppm110mAMax,
			SmuIsRange.Is1A1ppm1100mAMax,
			SmuIsRange.Is2A1ppm2500mAMax);
		private static readonly SmuIsRangingSet pulsedIsRangings = new SmuIsRangingSet (
			SmuIsRanging.IsAuto,
			SmuIsRanging.Is100mALimitedAuto,
			SmuIsRanging.Is1ALimitedAuto,
			SmuIsRanging.Is2ALimitedAuto);
		private static readonly ResolutionTable pulsedIsResolutionTable = CreateResolutionTable (
			SmuIsRange.Is100mA1ppm110mAMax,
			SmuIsRange.Is1A1ppm1100mAMax,
			SmuIsRange.Is2A1ppm2500mAMax);
		/// <summary>
		/// The voltage side offers only auto and two limited-auto rangings, matching the two
		/// entries of vsRangeMap and vsResolutionTable.
		/// </summary>
		private static readonly SmuVsRangingSet vsRangings = new SmuVsRangingSet (
			SmuVsRanging.VsAuto,
			SmuVsRanging.Vs1500VLimitedAuto,
			SmuVsRanging.Vs3kVLimitedAuto);
		private static readonly ResolutionTable vsResolutionTable = CreateResolutionTable (
			SmuVsRange.Vs1500V1ppm,
			SmuVsRange.Vs3kV1ppm);
		/// <summary>
		/// Measurement ranging for current and voltage allows auto only. GetDefaultImRanging
		/// returns that same member.
		/// </summary>
		private static readonly SmuImRangingSet imRangings = new SmuImRangingSet (
			SmuImRanging.ImAuto);
		private static readonly SmuVmRangingSet vmRangings = new SmuVmRangingSet (
			SmuVmRanging.VmAuto);
		/// <summary>
		/// Maps each limited-auto current ranging to its fixed range. IsAuto has no entry here.
		/// GetImFixedRanging also searches this DC map, not the pulsed one.
		/// </summary>
		private static readonly IsPair[] isRangeMap = new [] {
			new IsPair (SmuIsRanging.Is100mALimitedAuto, SmuIsRange.Is100mA1ppm110mAMax),
			new IsPair (SmuIsRanging.Is1ALimitedAuto, SmuIsRange.Is1A1ppm1100mAMax),
			new IsPair (SmuIsRanging.Is2ALimitedAuto, SmuIsRange.Is2A1ppm2500mAMax)};
		private static readonly IsPair[] pulsedIsRangeMap = new [] {
			new IsPair (SmuIsRanging.Is100mALimitedAuto, SmuIsRange.Is100mA1ppm110mAMax),
			new IsPair (SmuIsRanging.Is1ALimitedAuto, SmuIsRange.Is1A1ppm1100mAMax),
			new IsPair(SmuIsRanging.Is2ALimitedAuto, SmuIsRange.Is2A1ppm2500mAMax)};
		private static readonly VsPair[] vsRangeMap = new [] {
			new VsPair (SmuVsRanging.Vs1500VLimitedAuto, SmuVsRange.Vs1500V1ppm),
			new VsPair (SmuVsRanging.Vs3kVLimitedAuto, SmuVsRange.Vs3kV1ppm)};
		/// <summary>
		/// A single entry with both limits zero is the only DC envelope. GetMaxVsFor and
		/// GetMaxIsFor search it, which matches MaxPower returning 0.
		/// </summary>
		private static readonly PowerRange[] powerRanges = new[] {
			new PowerRange (0, 0)};
		/// <summary>
		/// The pulse-base envelope pairs a zero voltage limit with the 2 A range maximum.
		/// Base-related voltage and current lookups, and GetMaxVPulseBaseForVPulsePeak, search it.
		/// </summary>
		private static readonly PowerRange[] vPulseBasePowerRanges = new[] {
			new PowerRange (0, SmuIsRange.Is2A1ppm2500mAMax.AbsMaxValue)};
		/// <summary>
		/// The current-pulse base envelope pairs 2199.999 with a zero current limit. Both
		/// GetMaxIPulseBaseForVCompliance and GetMaxVComplianceForIPulseBase use it.
		/// </summary>
		private static readonly PowerRange[] iPulseBasePowerRanges = new[] {
			new PowerRange (Vs2200VOf3000V1ppm, 0)};
		/// <summary>
		/// The peak envelope has two entries: the 1500 V range maximum with the 2 A range maximum,
		/// and 2199.999 with the 1 A range maximum. All four peak-versus-compliance lookups search
		/// this same table in either direction.
		/// </summary>
		private static readonly PowerRange[] pulsePeakPowerRanges = new[] {
			new PowerRange (SmuVsRange.Vs1500V1ppm.AbsMaxValue, SmuIsRange.Is2A1ppm2500mAMax.AbsMaxValue),
			new PowerRange (Vs2200VOf3000V1ppm, SmuIsRange.Is1A1ppm1100mAMax.AbsMaxValue)
		};
		/// <summary>
		/// With one entry, the base limit is 0 for any peak up to the 2 A range maximum.
		/// GetMaxIPulseBaseForIPulsePeak throws above that.
		/// </summary>
		private static readonly KeyValuePair<double, double>[] iPulsePeakBases = new [] {
			new KeyValuePair<double, double> (SmuIsRange.Is2A1ppm2500mAMax.AbsMaxValue, 0)};
		/// <summary>
		/// Keys must stay in ascending order, because SearchIPulsePeakTiming returns the first key
		/// not below the value. Reordering the keys would hand out a wider band's timing for small
		/// peaks.
		/// </summary>
		private static readonly KeyValuePair<double, SmuPulseTimingTraits>[] iPulsePeakTimings = new [] {
			new KeyValuePair<double, SmuPulseTimingTraits> (SmuIsRange.Is100mA1ppm110mAMax.AbsMaxValue, SmuPulseTimingTraits.Hvcu60r5WRange),
			new KeyValuePair<double, SmuPulseTimingTraits> (SmuIsRange.Is1A1ppm1100mAMax.AbsMaxValue, SmuPulseTimingTraits.Hvcu605WRange),
			new KeyValuePair<double, SmuPulseTimingTraits> (SmuIsRange.Is2A1ppm2500mAMax.AbsMaxValue, SmuPulseTimingTraits.Hvcu937r5WRange)};
		/// <summary>
		/// The four non-pulsed typical lists hold only zero. GetTypicalIPulseBases and
		/// GetTypicalVPulseBases return the current-source and voltage-source arrays themselves.
		/// </summary>
		private static readonly IQualifiedDouble[] typicalISources = new IQualifiedDouble[] {
			new FullScaleQualifiedDouble (0)};
		private static readonly IQualifiedDouble[] typicalVSources = new IQualifiedDouble[] {
			new FullScaleQualifiedDouble (0)};
		private static readonly IQualifiedDouble[] typicalICompliances = new IQualifiedDouble[] {
			new FullScaleQualifiedDouble (0)};
		private static readonly IQualifiedDouble[] typicalVCompliances = new IQualifiedDouble[] {
			new FullScaleQualifiedDouble (0)};
		private static readonly IQualifiedDouble[] typicalPowerCompliances = new [] {
			CreatePowerComplianceOff ()};
		/// <summary>
		/// Symmetric list running from -2.5 to 2.5, with the same magnitudes on both sides of zero.
		/// </summary>
		private static readonly IQualifiedDouble[] typicalIPulsePeaks = new IQualifiedDouble[] {
			new FullScaleQualifiedDouble (-2.5),
			new FullScaleQualifiedDouble (-2),
			new FullScaleQualifiedDouble (-1.1),
			new FullScaleQualifiedDouble (-1),
			new FullScaleQualifiedDouble (-0.5),
			new FullScaleQualifiedDouble (-0.2),
			new FullScaleQualifiedDouble (-0.11),
			new FullScaleQualifiedDouble (-0.1),
			new FullScaleQualifiedDouble (-0.05),
			new FullScaleQualifiedDouble (-0.02),
			new FullScaleQualifiedDouble (-0.01),
			new FullScaleQualifiedDouble (0),
			new FullScaleQualifiedDouble (0.01),
			new FullScaleQualifiedDouble (0.02),
			new FullScaleQualifiedDouble (0.05),
			new FullScaleQualifiedDouble (0.1),
			new FullScaleQualifiedDouble (0.11),
			new FullScaleQualifiedDouble (0.2),
			new FullScaleQualifiedDouble (0.5),
			new FullScaleQualifiedDouble (1),
			new FullScaleQualifiedDouble (1.1),
			new FullScaleQualifiedDouble (2),
			new FullScaleQualifiedDouble (2.5)};
		/// <summary>
		/// The outer values are ±2199.999 via the constant, not ±2200. They reuse the same bound
		/// that MaxBipolarPulsedVs and GetMaxOutputVoltageComparison report.
		/// </summary>
		private static readonly IQualifiedDouble[] typicalVPulsePeaks = new IQualifiedDouble[] {
			new FullScaleQualifiedDouble (-Vs2200VOf3000V1ppm),
			new FullScaleQualifiedDouble (-2000),
			new FullScaleQualifiedDouble (-1500),
			new FullScaleQualifiedDouble (-1000),
			new FullScaleQualifiedDouble (-500),
			new FullScaleQualifiedDouble (-200),
			new FullScaleQualifiedDouble (-100),
			new FullScaleQualifiedDouble (-50),
			new FullScaleQualifiedDouble (-20),
			new FullScaleQualifiedDouble (-10),
			new FullScaleQualifiedDouble (0),
			new FullScaleQualifiedDouble (10),
			new FullScaleQualifiedDouble (20),
			new FullScaleQualifiedDouble (50),
			new FullScaleQualifiedDouble (100),
			new FullScaleQualifiedDouble (200),
			new FullScaleQualifiedDouble (500),
			new FullScaleQualifiedDouble (1000),
			new FullScaleQualifiedDouble (1500),
			new FullScaleQualifiedDouble (2000),
			new FullScaleQualifiedDouble (Vs2200VOf3000V1ppm)};
		/// <summary>
		/// Only non-negative values are listed for pulsed compliances, while the pulse peak lists
		/// are signed.
		/// </summary>
		private static readonly IQualifiedDouble[] typicalPulsedICompliances = new IQualifiedDouble[] {
			new FullScaleQualifiedDouble (0),
			new FullScaleQualifiedDouble (0.01),
			new FullScaleQualifiedDouble (0.02),
			new FullScaleQualifiedDouble (0.05),
			new FullScaleQualifiedDouble (0.1),
			new FullScaleQualifiedDouble (0.11),
			new FullScaleQualifiedDouble (0.2),
			new FullScaleQualifiedDouble (0.5),
			new FullScaleQualifiedDouble (1),
			new FullScaleQualifiedDouble (1.1),
			new FullScaleQualifiedDouble (2),
			new FullScaleQualifiedDouble (2.5)};
		private static readonly IQualifiedDouble[] typicalPulsedVCompliances = new IQualifiedDouble[] {
			new FullScaleQualifiedDouble (0),
			new FullScaleQualifiedDouble (10),
			new FullScaleQualifiedDouble (20),
			new FullScaleQualifiedDouble (50),
			new FullScaleQualifiedDouble (100),
			new FullScaleQualifiedDouble (200),
			new FullScaleQualifiedDouble (500),
			new FullScaleQualifiedDouble (1000),
			new FullScaleQualifiedDouble (1500),
			new FullScaleQualifiedDouble (2000),
			new FullScaleQualifiedDouble (Vs2200VOf3000V1ppm)};
		/// <summary>
		/// Power compliance starts with the off value from CreatePowerComplianceOff. The largest
		/// entry, 937.5, equals MaxPulsedPower.
		/// </summary>
		private static readonly IQualifiedDouble[] typicalPulsedPowerCompliances = new [] {
			CreatePowerComplianceOff (),
			new FullScaleQualifiedDouble (60.5),
			new FullScaleQualifiedDouble (605),
			new FullScaleQualifiedDouble (937.5)};
		/// <summary>
		/// Begins with the off entry, then rises to the same 2199.999 upper bound that
		/// GetMaxOutputVoltageComparison returns.
		/// </summary>
		private static readonly IQualifiedDouble[] typicalOutputVoltageComparisons = new [] {
			SetupIntrinsic.CreateOutputVoltageComparisonOff (),
			new FullScaleQualifiedDouble (10),
			new FullScaleQualifiedDouble (20),
			new FullScaleQualifiedDouble (50),
			new FullScaleQualifiedDouble (100),
			new FullScaleQualifiedDouble (200),
			new FullScaleQualifiedDouble (500),
			new FullScaleQualifiedDouble (1000),
			new FullScaleQualifiedDouble (1500),
			new FullScaleQualifiedDouble (2000),
			new FullScaleQualifiedDouble (Vs2200VOf3000V1ppm)};
		//
		// HvcuTraits
		//
		public override SmuQualifier Qualifier {
			// Every instance returns the one static HvcuQualifier.
			get {
				return qualifier;
			}
		}
		/// <summary>
		/// Direct sampling is supported with a resolution of 2E-6 and up to 2001 samples.
		/// </summary>
		public override bool SupportingDirectSampling { get { return true; } }
		public override double DirectSamplingResolution { get { return 2E-6; } }
		public override int MaxDirectSamplingCount { get { return 2001; } }
		public override SmuIsRangingSet IsRangings { get { return isRangings; } }
		public override SmuIsRangingSet PulsedIsRangings { get { return pulsedIsRangings; } }
		public override SmuVsRangingSet VsRangings { get { return vsRangings; } }
		public override SmuImRangingSet ImRangings { get { return imRangings; } }
		public override SmuVmRangingSet VmRangings { get { return vmRangings; } }
		/// <summary>
		/// MaxPower is 0, so only pulsed output has a nonzero power limit (937.5).
		/// </summary>
		public override double MaxPower { get { return 0; } }
		public override double MaxPulsedPower { get { return 937.5; } }
		public override double PowerResolution { get { return 0.001; } }
		public override bool PowerComplianceApplicable { get { return true; } }
		public override bool OutputVoltageComparisonApplicable { get { return true; } }
		public override double MaxBipolarPulsedVs { get { return Vs2200VOf3000V1ppm; } }
		public override SmuPulseTimingTraits PulseTiming { get { return SmuPulseTimingTraits.Hvcu60r5WRange; } }
		/// <summary>
		/// Delegates to the base search with the DC ranging set and DC map. Out-of-range handling
		/// lives in SearchIsRange.
		/// </summary>
		public override SmuIsRange GetIsRange (SmuIsRanging ranging, double source)
		{
			return SearchIsRange (isRangings, ranging, source, isRangeMap);
		}
		/// <summary>
		/// Same as GetIsRange but uses the pulsed set and map, so the two can diverge if the tables
		/// differ.
		/// </summary>
		public override SmuIsRange GetPulsedIsRange (SmuIsRanging ranging, double source)
		{
			return SearchIsRange (pulsedIsRangings, ranging, source, pulsedIsRangeMap);
		}
		public override SmuVsRange GetVsRange (SmuVsRanging ranging, double source)
		{
			return SearchVsRange (vsRangings, ranging, source, vsRangeMap);
		}
		/// <summary>
		/// Both DC lookups search the zero-only envelope in powerRanges.
		/// </summary>
		public override double GetMaxVsFor (double isrc)
		{
			return SearchMaxVs (powerRanges, isrc);
		}
		public override double GetMaxIsFor (double vsrc)
		{
			return SearchMaxIs (powerRanges, vsrc);
		}
		public override double GetMaxVPulseBaseForICompliance (double value)
		{
			return SearchMaxVs (vPulseBasePowerRanges, value);
		}
		public override double GetMaxVPulsePeakForICompliance (double value)
		{
			return SearchMaxVs (pulsePeakPowerRanges, value);
		}
		public override double GetMaxIPulseBaseForVCompliance (double value)
		{
			return SearchMaxIs (iPulseBasePowerRanges, value);
		}
		public override double GetMaxIPulsePeakForVCompliance (double value)
		{
			return SearchMaxIs (pulsePeakPowerRanges, value);
		}
		/// <summary>
		/// The argument is not used: the search is always called with 0 on the base envelope, so
		/// every input gives the same result.
		/// </summary>
		public override double GetMaxVPulseBaseForVPulsePeak (double value)
		{
			return SearchMaxVs (vPulseBasePowerRanges, 0);
		}
		/// <summary>
		/// Compares the magnitude, so -2 and 2 give the same answer. A NaN input fails every
		/// comparison and reaches the throw. Any magnitude above the single key also throws.
		/// </summary>
		public override double GetMaxIPulseBaseForIPulsePeak (double value)
		{
			value = Math.Abs (value);
			foreach (var pair in iPulsePeakBases) {
				if (value <= pair.Key)
					return pair.Value;
			}
			throw new ArgumentOutOfRangeException ();
		}
		public override double GetMaxIComplianceForVPulseBase (double value)
		{
			return SearchMaxIs (vPulseBasePowerRanges, value);
		}
		public override double GetMaxVComplianceForIPulseBase (double value)
		{
			return SearchMaxVs (iPulseBasePowerRanges, value);
		}
		public override double GetMaxIComplianceForVPulsePeak (double value)
		{
			return SearchMaxIs (pulsePeakPowerRanges, value);
		}
		public override double GetMaxVComplianceForIPulsePeak (double value)
		{
			return SearchMaxVs (pulsePeakPowerRanges, value);
		}
		/// <summary>
		/// Returns the constant directly rather than reading the last entry of
		/// typicalOutputVoltageComparisons, so the two must be kept in step by hand.
		/// </summary>
		public override double GetMaxOutputVoltageComparison ()
		{
			return Vs2200VOf3000V1ppm;
		}
		/// <summary>
		/// Both timing overrides share one search, so a current compliance is classified into the
		/// same bands as a current pulse peak.
		/// </summary>
		public override KeyValuePair<double, SmuPulseTimingTraits> GetPulseTimingForIPulsePeak (double value)
		{
			return SearchIPulsePeakTiming (value);
		}
		public override KeyValuePair<double, SmuPulseTimingTraits> GetPulseTimingForICompliance (double value)
		{
			return SearchIPulsePeakTiming (value);
		}
		//
		// HvcuTraits
		//
		public override IQualifiedDouble CreateAutoRangingIsValue (double value)
		{
			return new ResolutionRangingQualifiedDouble (isResolutionTable, value);
		}
		public override IQualifiedDouble CreateAutoRangingPulsedIsValue (double value)
		{
			return new ResolutionRangingQualifiedDouble (pulsedIsResolutionTable, value);
		}
		public override IQualifiedDouble CreateAutoRangingVsValue (double value)
		{
			return new ResolutionRangingQualifiedDouble (vsResolutionTable, value);
		}
		/// <summary>
		/// These getters return the static arrays themselves, not copies. Any element a caller
		/// writes is seen by every later caller and every instance.
		/// </summary>
		public override IQualifiedDouble [] GetTypicalISources ()
		{
			return typicalISources;
		}
		public override IQualifiedDouble [] GetTypicalVCompliances ()
		{
			return typicalVCompliances;
		}
		public override IQualifiedDouble [] GetTypicalVSources ()
		{
			return typicalVSources;
		}
		public override IQualifiedDouble [] GetTypicalICompliances ()
		{
			return typicalICompliances;
		}
		public override IQualifiedDouble [] GetTypicalPowerCompliances ()
		{
			return typicalPowerCompliances;
		}
		public override IQualifiedDouble [] GetTypicalIPulseBases ()
		{
			return typicalISources;
		}
		public override IQualifiedDouble [] GetTypicalIPulsePeaks ()
		{
			return typicalIPulsePeaks;
		}
		public override IQualifiedDouble [] GetTypicalPulsedVCompliances ()
		{
			return typicalPulsedVCompliances;
		}
		public override IQualifiedDouble [] GetTypicalVPulseBases ()
		{
			return typicalVSources;
		}
		public override IQualifiedDouble [] GetTypicalVPulsePeaks ()
		{
			return typicalVPulsePeaks;
		}
		public override IQualifiedDouble [] GetTypicalPulsedICompliances ()
		{
			return typicalPulsedICompliances;
		}
		public override IQualifiedDouble [] GetTypicalPulsedPowerCompliances ()
		{
			return typicalPulsedPowerCompliances;
		}
		public override IQualifiedDouble [] GetTypicalOutputVoltageComparisons ()
		{
			return typicalOutputVoltageComparisons;
		}
		/// <summary>
		/// Only the single high-speed ADC set is offered. Monitorables cover every Cmm mode, with
		/// Mode1 as the default.
		/// </summary>
		public override AdcTypeSet GetAdcTypes ()
		{
			return AdcType.HsAdcSingleton;
		}
		public override DataModels.ISet<Cmm.Modes> GetMonitorables ()
		{
			return Cmm.AllModes;
		}
		public override Cmm.Modes GetDefaultMonitorable ()
		{
			return Cmm.Modes.Mode1;
		}
		public override SmuImRanging GetDefaultImRanging ()
		{
			return SmuImRanging.ImAuto;
		}
		public override SwitchSet GetSeriesResistorSwitches ()
		{
			// This method is for HRSMU.
			// HCSMU and HVCU do not need to use the series resistor.
			// This mothod should not be used.
			// HCSMU and HVCU must return Switch.OffSingleton.
			return Switch.OffSingleton;
		}
		public override Switch GetDefaultPulseFilterSwitch ()
		{
			// This method is for MPSMU, HRSMU, and HPSMU.
			// HCSMU and HVCU can not set the pulse filter switch.
			// This method should not be used.
			// HCSMU and HVCU must return Switch.Off.
			return Switch.Off;
		}
		/// <summary>
		/// Fixed measurement rangings are derived from the source-range maps, so adding a map entry
		/// also changes these results.
		/// </summary>
		public override SmuImRanging GetImFixedRanging (double source)
		{
			return SearchImFixedRanging (isRangeMap, source);
		}
		public override SmuVmRanging GetVmFixedRanging (double source)
		{
			return SearchVmFixedRanging (vsRangeMap, source);
		}
		//
		// HvcuTraits
		//
		private KeyValuePair<double, SmuPulseTimingTraits> SearchIPulsePeakTiming (double value)
		{
			value = Math.Abs (value);
			// The lower bound starts as NaN, so a value in the first band returns NaN as the key.
			// Example: a magnitude above the 100 mA range maximum but not above the 1 A maximum
			// returns that 100 mA maximum paired with Hvcu605WRange.
			double lower = double.NaN;
			foreach (var pair in iPulsePeakTimings) {
				if (value <= pair.Key)
					return new KeyValuePair<double, SmuPulseTimingTraits> (lower, pair.Value);
				lower = pair.Key;
			}
			// Reached when the magnitude exceeds the 2 A range maximum or the input is NaN.
			throw new ArgumentOutOfRangeException ();
		}
	}
}
