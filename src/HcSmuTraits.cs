/*
 * Supplies the fixed capability data for one SMU kind to shared SmuTraits code: which source and
 * measure rangings exist, power, pulse and direct-sampling limits, and lists of typical setting
 * values. Every public override reads one of the private static tables declared below the methods,
 * so all instances share the same data and carry no state of their own. Range and limit lookups
 * pass the matching table to SmuTraits search helpers. Pulse-timing and pulse-base limits instead
 * use local linear scans over thresholds kept in ascending order. The tables are static readonly
 * fields built once in textual order when the type is first initialised.
 */
using System;
using System.Collections.Generic;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
  public class HcSmuTraits : SmuTraits
  {
    /// <summary>
    /// Returns one shared static qualifier instance, so every HcSmuTraits object reports the same
    /// qualifier object.
    /// </summary>
    public override SmuQualifier Qualifier { get { return qualifier; } }
    public override bool SupportingDirectSampling { get { return true; } }
    public override double DirectSamplingResolution { get { return 2e-6; } }
    public override int MaxDirectSamplingCount { get { return 2001; } }
    public override SmuIsRangingSet IsRangings { get { return isRangings; } }
    public override SmuIsRangingSet PulsedIsRangings { get { return pulsedIsRangings; } }
    public override SmuVsRangingSet VsRangings { get { return vsRangings; } }
    public override SmuImRangingSet ImRangings { get { return imRangings; } }
    public override SmuVmRangingSet VmRangings { get { return vmRangings; } }
    /// <summary>
    /// These two limits match the largest entries of typicalPowerCompliances (40) and
    /// typicalPulsedPowerCompliances (400), so the typical lists stay inside the allowed power.
    /// </summary>
    public override double MaxPower { get { return 40.0; } }
    public override double MaxPulsedPower { get { return 400.0; } }
    public override double PowerResolution { get { return 1e-3; } }
    public override bool PowerComplianceApplicable { get { return true; } }
    /// <summary>
    /// Derived from the 40 V source range rather than stored as a number, so it follows whatever
    /// AbsMaxValue that range reports.
    /// </summary>
    public override double MaxBipolarPulsedVs { get { return SmuVsRange.Vs40V1ppm.AbsMaxValue; } }
    public override SmuPulseTimingTraits PulseTiming { get { return SmuPulseTimingTraits.HcSmu; } }
    /// <summary>
    /// Each lookup passes both the allowed rangings and a ranging-to-range map; the maps hold only
    /// limited-auto entries, and IsAuto has no pair in them. The pulsed variant uses the tables
    /// that add the 20 A range.
    /// </summary>
    public override SmuIsRange GetIsRange(SmuIsRanging ranging, double source) { return SmuTraits.SearchIsRange(isRangings, ranging, source, isRangeMap); }
    public override SmuIsRange GetPulsedIsRange(SmuIsRanging ranging, double source) { return SmuTraits.SearchIsRange(pulsedIsRangings, ranging, source, pulsedIsRangeMap); }
    public override SmuVsRange GetVsRange(SmuVsRanging ranging, double source) { return SmuTraits.SearchVsRange(vsRangings, ranging, source, vsRangeMap); }
    /// <summary>
    /// DC limits in both directions come from the single-entry powerRanges table.
    /// </summary>
    public override double GetMaxVsFor(double isrc) { return SmuTraits.SearchMaxVs(powerRanges, isrc); }
    public override double GetMaxIsFor(double vsrc) { return SmuTraits.SearchMaxIs(powerRanges, vsrc); }
    /// <summary>
    /// Pulse-base limits use separate tables for voltage and current bases, while both peak lookups
    /// below share pulsePeakPowerRanges.
    /// </summary>
    public override double GetMaxVPulseBaseForICompliance(double value) { return SmuTraits.SearchMaxVs(vPulseBasePowerRanges, value); }
    public override double GetMaxVPulsePeakForICompliance(double value) { return SmuTraits.SearchMaxVs(pulsePeakPowerRanges, value); }
    public override double GetMaxIPulseBaseForVCompliance(double value) { return SmuTraits.SearchMaxIs(iPulseBasePowerRanges, value); }
    public override double GetMaxIPulsePeakForVCompliance(double value) { return SmuTraits.SearchMaxIs(pulsePeakPowerRanges, value); }
    public override double GetMaxVPulseBaseForVPulsePeak(double value) { return SmuTraits.SearchMaxVs(vPulseBasePowerRanges, 0.0); }
    /// <summary>
    /// Looks up the largest allowed current pulse base for a given peak by scanning iPulsePeakBases
    /// for the first threshold at or above the peak's magnitude.
    /// </summary>
    public override double GetMaxIPulseBaseForIPulsePeak(double value)
    {
      // Magnitude only, so a negative peak of −5 A is treated like +5 A.
      value = Math.Abs(value);
      // Relies on ascending keys: the first key that is large enough wins. Example: a peak of 0.5
      // A returns 1, and a peak of 5 A passes the 1 key and returns 0.1.
      foreach (var range in iPulsePeakBases)
      {
        if (value <= range.Key)
        {
          return range.Value;
        }
      }
      // Reached when the magnitude exceeds the last key, for example a 25 A peak, or when the
      // value is NaN, because every comparison with NaN is false.
      throw new ArgumentOutOfRangeException();
    }
    /// <summary>
    /// These reverse lookups reuse the same tables as the forward pulse-limit methods above, so
    /// compliance-from-source and source-from-compliance draw on one data set.
    /// </summary>
    public override double GetMaxIComplianceForVPulseBase(double value) { return SmuTraits.SearchMaxIs(vPulseBasePowerRanges, value); }
    public override double GetMaxVComplianceForIPulseBase(double value) { return SmuTraits.SearchMaxVs(iPulseBasePowerRanges, value); }
    public override double GetMaxIComplianceForVPulsePeak(double value) { return SmuTraits.SearchMaxIs(pulsePeakPowerRanges, value); }
    public override double GetMaxVComplianceForIPulsePeak(double value) { return SmuTraits.SearchMaxVs(pulsePeakPowerRanges, value); }

    /// <summary>
    /// Peak current and current compliance both select timing from the same iPulsePeakTimings
    /// table.
    /// </summary>
    public override KeyValuePair<double, SmuPulseTimingTraits> GetPulseTimingForIPulsePeak(double value)
    {
      return SearchIPulsePeakTiming(value);
    }
    public override KeyValuePair<double, SmuPulseTimingTraits> GetPulseTimingForICompliance(double value)
    {
      return SearchIPulsePeakTiming(value);
    }

    /// <summary>
    /// Each auto-ranging value wraps the input together with the resolution table of the ranges
    /// that auto ranging may pick. The pulsed current table also includes the 20 A range.
    /// </summary>
    public override IQualifiedDouble CreateAutoRangingIsValue(double value)
    {
      return new ResolutionRangingQualifiedDouble(isResolutionTable, value);
    }
    public override IQualifiedDouble CreateAutoRangingPulsedIsValue(double value)
    {
      return new ResolutionRangingQualifiedDouble(pulsedIsResolutionTable, value);
    }
    public override IQualifiedDouble CreateAutoRangingVsValue(double value)
    {
      return new ResolutionRangingQualifiedDouble(vsResolutionTable, value);
    }
    /// <summary>
    /// Each getter returns the same static array instance on every call. Several pulse getters
    /// reuse the DC lists: current pulse bases reuse the source currents, and voltage bases and
    /// peaks reuse the source voltages.
    /// </summary>
    public override IQualifiedDouble[] GetTypicalISources() { return typicalISources; }
    public override IQualifiedDouble[] GetTypicalVCompliances() { return typicalVCompliances; }
    public override IQualifiedDouble[] GetTypicalVSources() { return typicalVSources; }
    public override IQualifiedDouble[] GetTypicalICompliances() { return typicalICompliances; }
    public override IQualifiedDouble[] GetTypicalPowerCompliances() { return typicalPowerCompliances; }
    public override IQualifiedDouble[] GetTypicalIPulseBases() { return typicalISources; }
    /// <summary>
    /// Current pulse peaks use their own list, which extends to ±20 A, beyond the ±1 A of the DC
    /// current sources.
    /// </summary>
    public override IQualifiedDouble[] GetTypicalIPulsePeaks() { return typicalIPulsePeaks; }
    public override IQualifiedDouble[] GetTypicalPulsedVCompliances() { return typicalVCompliances; }
    public override IQualifiedDouble[] GetTypicalVPulseBases() { return typicalVSources; }
    public override IQualifiedDouble[] GetTypicalVPulsePeaks() { return typicalVSources; }
    public override IQualifiedDouble[] GetTypicalPulsedICompliances() { return typicalPulsedICompliances; }
    public override IQualifiedDouble[] GetTypicalPulsedPowerCompliances() { return typicalPulsedPowerCompliances; }
    /// <summary>
    /// The ADC set, monitor modes and series-resistor switches each return a single shared set. The
    /// only series-resistor choice offered is Off.
    /// </summary>
    public override AdcTypeSet GetAdcTypes() { return AdcType.HsAdcSingleton; }
    public override Agilent.B1500.DataModels.ISet<Cmm.Modes> GetMonitorables() { return Cmm.AllModes; }
    public override Cmm.Modes GetDefaultMonitorable() { return Cmm.Modes.HighMeasurementAccuracy; }
    public override SmuImRanging GetDefaultImRanging() { return SmuImRanging.Im10uALimitedAuto; }
    public override SwitchSet GetSeriesResistorSwitches() { return Switch.OffSingleton; }
    public override Switch GetDefaultPulseFilterSwitch() { return Switch.Off; }
    public override Switch GetDefaultFilterSwitch() { return Switch.Off; }
    /// <summary>
    /// Fixed measure ranging is looked up through the DC source maps, which have no 20 A entry, so
    /// pulsed 20 A sources are not mapped here.
    /// </summary>
    public override SmuImRanging GetImFixedRanging(double source) { return SearchImFixedRanging(isRangeMap, source); }
    public override SmuVmRanging GetVmFixedRanging(double source) { return SearchVmFixedRanging(vsRangeMap, source); }

    /// <summary>
    /// Returns the pulse timing for the band that contains the current magnitude, paired with the
    /// band's lower bound (the previous threshold).
    /// </summary>
    private KeyValuePair<double, SmuPulseTimingTraits> SearchIPulsePeakTiming(double value)
    {
      value = Math.Abs(value);
      // NaN marks that the first band has no lower threshold. Example: 0.5 A gives (NaN, HcSmu),
      // and 5 A gives (1, HcSmu20ARange).
      double prev = double.NaN;
      foreach (var timing in iPulsePeakTimings)
      {
        if (value <= timing.Key)
        {
          return new KeyValuePair<double, SmuPulseTimingTraits>(prev, timing.Value);
        }
        // The key is recorded after a failed test, so the next band reports this key as its lower
        // bound.
        prev = timing.Key;
      }
      // Thrown above the last threshold (20 A) or for NaN input.
      throw new ArgumentOutOfRangeException();
    }

    private readonly static HcSmuQualifier qualifier = new HcSmuQualifier();
    /// <summary>
    /// DC current rangings stop at 1 A, while the pulsed set below adds the 20 A limited-auto
    /// entry.
    /// </summary>
    private readonly static SmuIsRangingSet isRangings = new SmuIsRangingSet(
      SmuIsRanging.IsAuto, SmuIsRanging.Is10uALimitedAuto, SmuIsRanging.Is100uALimitedAuto,
      SmuIsRanging.Is1mALimitedAuto, SmuIsRanging.Is10mALimitedAuto,
      SmuIsRanging.Is100mALimitedAuto, SmuIsRanging.Is1ALimitedAuto);
    /// <summary>
    /// Resolution tables list ranges from smallest to largest, in the same order as the ranging
    /// sets.
    /// </summary>
    private readonly static ResolutionTable isResolutionTable = CreateResolutionTable(
      SmuIsRange.Is10uA1ppm, SmuIsRange.Is100uA1ppm, SmuIsRange.Is1mA1ppm,
      SmuIsRange.Is10mA1ppm, SmuIsRange.Is100mA1ppm, SmuIsRange.Is1AMax1ppm);
    private readonly static SmuIsRangingSet pulsedIsRangings = new SmuIsRangingSet(
      SmuIsRanging.IsAuto, SmuIsRanging.Is10uALimitedAuto, SmuIsRanging.Is100uALimitedAuto,
      SmuIsRanging.Is1mALimitedAuto, SmuIsRanging.Is10mALimitedAuto,
      SmuIsRanging.Is100mALimitedAuto, SmuIsRanging.Is1ALimitedAuto,
      SmuIsRanging.Is20ALimitedAuto);
    private readonly static ResolutionTable pulsedIsResolutionTable = CreateResolutionTable(
      SmuIsRange.Is10uA1ppm, SmuIsRange.Is100uA1ppm, SmuIsRange.Is1mA1ppm,
      SmuIsRange.Is10mA1ppm, SmuIsRange.Is100mA1ppm, SmuIsRange.Is1AMax1ppm,
      SmuIsRange.Is20AMax1ppm);
    private readonly static SmuVsRangingSet vsRangings = new SmuVsRangingSet(
      SmuVsRanging.VsAuto, SmuVsRanging.Vs200mVLimitedAuto, SmuVsRanging.Vs2VLimitedAuto,
      SmuVsRanging.Vs20VLimitedAuto, SmuVsRanging.Vs40VLimitedAuto);
    private readonly static ResolutionTable vsResolutionTable = CreateResolutionTable(
      SmuVsRange.Vs200mV1ppm, SmuVsRange.Vs2V1ppm, 
      SmuVsRange.Vs20V1ppm, SmuVsRange.Vs40V1ppm);
    /// <summary>
    /// Unlike the source rangings, the measure rangings also include Fixed variants alongside the
    /// limited-auto ones.
    /// </summary>
    private readonly static SmuImRangingSet imRangings = new SmuImRangingSet(
      SmuImRanging.ImAuto, SmuImRanging.Im10uALimitedAuto, SmuImRanging.Im100uALimitedAuto,
      SmuImRanging.Im1mALimitedAuto, SmuImRanging.Im10mALimitedAuto,
      SmuImRanging.Im100mALimitedAuto, SmuImRanging.Im1ALimitedAuto,
      SmuImRanging.Im10uAFixed, SmuImRanging.Im100uAFixed, SmuImRanging.Im1mAFixed,
      SmuImRanging.Im10mAFixed, SmuImRanging.Im100mAFixed, SmuImRanging.Im1AFixed);
    private readonly static SmuVmRangingSet vmRangings = new SmuVmRangingSet(
      SmuVmRanging.VmAuto, SmuVmRanging.Vm200mVLimitedAuto, SmuVmRanging.Vm2VLimitedAuto,
      SmuVmRanging.Vm20VLimitedAuto, SmuVmRanging.Vm40VLimitedAuto,
      SmuVmRanging.Vm200mVFixed, SmuVmRanging.Vm2VFixed, SmuVmRanging.Vm20VFixed,
      SmuVmRanging.Vm40VFixed);
    /// <summary>
    /// Each pair links a limited-auto ranging to its range, in ascending range order. A new range
    /// needs an entry here and in the matching ranging set and resolution table.
    /// </summary>
    private readonly static IsPair[] isRangeMap=
    {
      new IsPair(SmuIsRanging.Is10uALimitedAuto, SmuIsRange.Is10uA1ppm),
      new IsPair(SmuIsRanging.Is100uALimitedAuto, SmuIsRange.Is100uA1ppm),
      new IsPair(SmuIsRanging.Is1mALimitedAuto, SmuIsRange.Is1mA1ppm),
      new IsPair(SmuIsRanging.Is10mALimitedAuto, SmuIsRange.Is10mA1ppm),
      new IsPair(SmuIsRanging.Is100mALimitedAuto, SmuIsRange.Is100mA1ppm),
      new IsPair(SmuIsRanging.Is1ALimitedAuto, SmuIsRange.Is1AMax1ppm),
    };
    private readonly static IsPair[] pulsedIsRangeMap=
    {
      new IsPair(SmuIsRanging.Is10uALimitedAuto, SmuIsRange.Is10uA1ppm),
      new IsPair(SmuIsRanging.Is100uALimitedAuto, SmuIsRange.Is100uA1ppm),
      new IsPair(SmuIsRanging.Is1mALimitedAuto, SmuIsRange.Is1mA1ppm),
      new IsPair(SmuIsRanging.Is10mALimitedAuto, SmuIsRange.Is10mA1ppm),
      new IsPair(SmuIsRanging.Is100mALimitedAuto, SmuIsRange.Is100mA1ppm),
      new IsPair(SmuIsRanging.Is1ALimitedAuto, SmuIsRange.Is1AMax1ppm),
      new IsPair(SmuIsRanging.Is20ALimitedAuto, SmuIsRange.Is20AMax1ppm),
    };
    private readonly static VsPair[] vsRangeMap=
    {
      new VsPair(SmuVsRanging.Vs200mVLimitedAuto, SmuVsRange.Vs200mV1ppm),
      new VsPair(SmuVsRanging.Vs2VLimitedAuto, SmuVsRange.Vs2V1ppm),
      new VsPair(SmuVsRanging.Vs20VLimitedAuto, SmuVsRange.Vs20V1ppm),
      new VsPair(SmuVsRanging.Vs40VLimitedAuto, SmuVsRange.Vs40V1ppm),
    };
    /// <summary>
    /// The constructor arguments of PowerRange are interpreted by the SmuTraits search helpers.
    /// Tables with two entries keep them in the order written.
    /// </summary>
    private static readonly PowerRange[] powerRanges =
    {
      new PowerRange(40, 1),
    };
    /// <summary>
    /// Holds the same numbers as pulsePeakPowerRanges but as a separate array, so base and peak
    /// limits can be changed independently.
    /// </summary>
    private readonly static PowerRange[] vPulseBasePowerRanges =
    {
      new PowerRange(20, 20),
      new PowerRange(40, 1),
    };
    private readonly static PowerRange[] iPulseBasePowerRanges =
    {
      new PowerRange(40, 1),
    };
    private readonly static PowerRange[] pulsePeakPowerRanges =
    {
      new PowerRange(20, 20),
      new PowerRange(40, 1),
    };
    /// <summary>
    /// Each key is an upper bound on the peak-current magnitude, and its value is the allowed base
    /// for that band. Keys must stay ascending for the first-match scan.
    /// </summary>
    private readonly static KeyValuePair<double, double>[] iPulsePeakBases =
    {
      new KeyValuePair<double, double>(1, 1),
      new KeyValuePair<double, double>(20, 0.1),
    };
    /// <summary>
    /// Peaks up to 1 A use the general HcSmu timing, which PulseTiming also returns. Peaks above 1
    /// A up to 20 A use the 20 A range timing.
    /// </summary>
    private readonly static KeyValuePair<double, SmuPulseTimingTraits>[] iPulsePeakTimings =
    {
      new KeyValuePair<double, SmuPulseTimingTraits>(1, SmuPulseTimingTraits.HcSmu),
      new KeyValuePair<double, SmuPulseTimingTraits>(20, SmuPulseTimingTraits.HcSmu20ARange),
    };
    /// <summary>
    /// The list is symmetric around zero in decades up to the 1 A range limit.
    /// </summary>
    private static readonly IQualifiedDouble[] typicalISources =
    {
      new FullScaleQualifiedDouble(-1.0),
      new FullScaleQualifiedDouble(-0.1),
      new FullScaleQualifiedDouble(-0.01),
      new FullScaleQualifiedDouble(-0.001),
      new FullScaleQualifiedDouble(-0.0001),
      new FullScaleQualifiedDouble(-0.00001),
      new FullScaleQualifiedDouble(-0.000001),
      new FullScaleQualifiedDouble(0.0),
      new FullScaleQualifiedDouble(0.000001),
      new FullScaleQualifiedDouble(0.00001),
      new FullScaleQualifiedDouble(0.0001),
      new FullScaleQualifiedDouble(0.001),
      new FullScaleQualifiedDouble(0.01),
      new FullScaleQualifiedDouble(0.1),
      new FullScaleQualifiedDouble(1.0),
    };
    private readonly static IQualifiedDouble[] typicalVSources=
    {
      new FullScaleQualifiedDouble(-40.0),
      new FullScaleQualifiedDouble(-20.0),
      new FullScaleQualifiedDouble(-10.0),
      new FullScaleQualifiedDouble(-1.0),
      new FullScaleQualifiedDouble(-0.1),
      new FullScaleQualifiedDouble(0.0),
      new FullScaleQualifiedDouble(0.1),
      new FullScaleQualifiedDouble(1.0),
      new FullScaleQualifiedDouble(10.0),
      new FullScaleQualifiedDouble(20.0),
      new FullScaleQualifiedDouble(40.0),
    };
    /// <summary>
    /// Compliance lists hold only non-negative values, unlike the signed source lists.
    /// </summary>
    private readonly static IQualifiedDouble[] typicalICompliances=
    {
      new FullScaleQualifiedDouble(0.0),
      new FullScaleQualifiedDouble(0.000001),
      new FullScaleQualifiedDouble(0.00001),
      new FullScaleQualifiedDouble(0.0001),
      new FullScaleQualifiedDouble(0.001),
      new FullScaleQualifiedDouble(0.01),
      new FullScaleQualifiedDouble(0.1),
      new FullScaleQualifiedDouble(1.0),
    };
    private readonly static IQualifiedDouble[] typicalVCompliances=
    {
      new FullScaleQualifiedDouble(0.0),
      new FullScaleQualifiedDouble(0.1),
      new FullScaleQualifiedDouble(1.0),
      new FullScaleQualifiedDouble(10.0),
      new FullScaleQualifiedDouble(20.0),
      new FullScaleQualifiedDouble(40.0),
    };
    /// <summary>
    /// Starts with the value from CreatePowerComplianceOff, followed by increasing limits up to
    /// MaxPower.
    /// </summary>
    private readonly static IQualifiedDouble[] typicalPowerCompliances =
    {
      CreatePowerComplianceOff(),
      new FullScaleQualifiedDouble(0.001),
      new FullScaleQualifiedDouble(0.01),
      new FullScaleQualifiedDouble(0.1),
      new FullScaleQualifiedDouble(1.0),
      new FullScaleQualifiedDouble(10.0),
      new FullScaleQualifiedDouble(20.0),
      new FullScaleQualifiedDouble(40.0),
    };
    private readonly static IQualifiedDouble[] typicalIPulsePeaks =
    {
      new FullScaleQualifiedDouble(-20.0),
      new FullScaleQualifiedDouble(-10.0),
      new FullScaleQualifiedDouble(-1.0),
      new FullScaleQualifiedDouble(-0.1),
      new FullScaleQualifiedDouble(-0.01),
      new FullScaleQualifiedDouble(-0.001),
      new FullScaleQualifiedDouble(-0.0001),
      new FullScaleQualifiedDouble(-0.00001),
      new FullScaleQualifiedDouble(-0.000001),
      new FullScaleQualifiedDouble(0.0),
      new FullScaleQualifiedDouble(0.000001),
      new FullScaleQualifiedDouble(0.00001),
      new FullScaleQualifiedDouble(0.0001),
      new FullScaleQualifiedDouble(0.001),
      new FullScaleQualifiedDouble(0.01),
      new FullScaleQualifiedDouble(0.1),
      new FullScaleQualifiedDouble(1.0),
      new FullScaleQualifiedDouble(10.0),
      new FullScaleQualifiedDouble(20.0),
    };
    private readonly static IQualifiedDouble[] typicalPulsedICompliances =
    {
      new FullScaleQualifiedDouble(0.0),
      new FullScaleQualifiedDouble(0.000001),
      new FullScaleQualifiedDouble(0.00001),
      new FullScaleQualifiedDouble(0.0001),
      new FullScaleQualifiedDouble(0.001),
      new FullScaleQualifiedDouble(0.01),
      new FullScaleQualifiedDouble(0.1),
      new FullScaleQualifiedDouble(1.0),
      new FullScaleQualifiedDouble(10.0),
      new FullScaleQualifiedDouble(20.0),
    };
    /// <summary>
    /// Extends the DC power list up to MaxPulsedPower of 400.
    /// </summary>
    private readonly static IQualifiedDouble[] typicalPulsedPowerCompliances =
    {
      CreatePowerComplianceOff(),
      new FullScaleQualifiedDouble(0.001),
      new FullScaleQualifiedDouble(0.01),
      new FullScaleQualifiedDouble(0.1),
      new FullScaleQualifiedDouble(1.0),
      new FullScaleQualifiedDouble(10.0),
      new FullScaleQualifiedDouble(20.0),
      new FullScaleQualifiedDouble(40.0),
      new FullScaleQualifiedDouble(100.0),
      new FullScaleQualifiedDouble(200.0),
      new FullScaleQualifiedDouble(400.0),
    };
  }
}
