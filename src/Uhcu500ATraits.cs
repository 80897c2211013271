/*
 * Supplies fixed capability limits for a 500 A channel unit by overriding SmuTraits with constant
 * answers and shared lookup tables. Every table is built once in the static constructor and only
 * read afterwards. This covers ranging sets, range maps, resolution tables, power-range tables,
 * pulse tables and lists of typical values. Range and limit queries hand the matching table to the
 * base-class search helpers. The pulse-base and pulse-timing lookups scan their own single-entry
 * tables and throw ArgumentOutOfRangeException when the magnitude passes the last key.
 * Typical-value getters return the shared static arrays themselves, so every caller sees the same
 * instances.
 */
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using System.Collections.Generic;
using System;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class Uhcu500ATraits : SmuTraits
    {
        /// <summary>
        /// These three limits feed most of the tables below, so changing one here updates every
        /// table and getter built from it.
        /// </summary>
        private const double Vs60VOfVs100V1ppm = 60.0;
        private const double Vs63VOfVs100V1ppm = 63.0;
        private const double Is500AOfIs500A1ppm = 500.0;
        private static readonly Uhcu500AQualifier qualifier;
        /// <summary>
        /// The current-source ranging sets allow only full auto and limited auto, because the unit
        /// has the single 500 A range; the DC and pulsed sets hold the same values but are separate
        /// instances.
        /// </summary>
        private static readonly SmuIsRangingSet isRangings;
        private static readonly ResolutionTable isResolutionTable;
        private static readonly SmuIsRangingSet pulsedIsRangings;
        private static readonly ResolutionTable pulsedIsResolutionTable;
        private static readonly SmuVsRangingSet vsRangings;
        private static readonly ResolutionTable vsResolutionTable;
        private static readonly SmuImRangingSet imRangings;
        private static readonly SmuVmRangingSet vmRangings;
        /// <summary>
        /// Each map holds one pair, linking the limited-auto ranging to the only fixed range it can
        /// mean; the fixed measurement rangings further down are derived from these same maps.
        /// </summary>
        private static readonly IsPair[] isRangeMap;
        private static readonly IsPair[] pulsedIsRangeMap;
        private static readonly VsPair[] vsRangeMap;
        /// <summary>
        /// Tables passed to SearchMaxVs and SearchMaxIs; each holds one entry, and the DC table is
        /// built from zeros to match MaxPower of 0.0.
        /// </summary>
        private static readonly PowerRange[] powerRanges;
        private static readonly PowerRange[] vPulseBasePowerRanges;
        private static readonly PowerRange[] iPulseBasePowerRanges;
        private static readonly PowerRange[] vPulsePeakPowerRanges;
        private static readonly PowerRange[] iPulsePeakPowerRanges;
        /// <summary>
        /// Keys are upper bounds on the absolute peak and must be ascending, because
        /// GetMaxIPulseBaseForIPulsePeak returns the first entry whose key is not exceeded.
        /// </summary>
        private static readonly KeyValuePair<double, double>[] iPulsePeakBases;
        /// <summary>
        /// Same ascending-key rule as above; SearchIPulsePeakTiming also reports the previous key
        /// as the lower bound of the matched band.
        /// </summary>
        private static readonly KeyValuePair<double, SmuPulseTimingTraits>[] iPulsePeakTimings;
        /// <summary>
        /// Lists of suggested values that are offered as choices; they are handed out by reference,
        /// so no caller may modify them.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalISources;
        private static readonly IQualifiedDouble[] typicalVSources;
        private static readonly IQualifiedDouble[] typicalICompliances;
        private static readonly IQualifiedDouble[] typicalVCompliances;
        private static readonly IQualifiedDouble[] typicalPowerCompliances;
        private static readonly IQualifiedDouble[] typicalIPulsePeaks;
        private static readonly IQualifiedDouble[] typicalVPulsePeaks;
        private static readonly IQualifiedDouble[] typicalPulsedICompliances;
        private static readonly IQualifiedDouble[] typicalPulsedVCompliances;
        private static readonly IQualifiedDouble[] typicalPulsedPowerCompliances;
        private static readonly IQualifiedDouble[] typicalOutputVoltageComparisons;

        /// <summary>
        /// Runs once before first use and assigns every readonly field; the constants above are
        /// already set by then, so the tables can use them.
        /// </summary>
        static Uhcu500ATraits()
        {
            qualifier = new Uhcu500AQualifier();
            isRangings = new SmuIsRangingSet(new SmuIsRanging[] { SmuIsRanging.IsAuto, SmuIsRanging.Is500ALimitedAuto });
            isResolutionTable = CreateResolutionTable(new SmuIsRange[] { SmuIsRange.Is500AMax1ppm });
            pulsedIsRangings = new SmuIsRangingSet(new SmuIsRanging[] { SmuIsRanging.IsAuto, SmuIsRanging.Is500ALimitedAuto });
            pulsedIsResolutionTable = CreateResolutionTable(new SmuIsRange[] { SmuIsRange.Is500AMax1ppm });
            vsRangings = new SmuVsRangingSet(new SmuVsRanging[]{ SmuVsRanging.VsAuto, SmuVsRanging.Vs100VLimitedAuto });
            vsResolutionTable = CreateResolutionTable(new SmuVsRange[] { SmuVsRange.Vs100V1ppm });
            imRangings = new SmuImRangingSet(new SmuImRanging[] { SmuImRanging.ImAuto });
            vmRangings = new SmuVmRangingSet(new SmuVmRanging[] { SmuVmRanging.VmAuto });
            isRangeMap = new IsPair[] {
                new IsPair(SmuIsRanging.Is500ALimitedAuto, SmuIsRange.Is500AMax1ppm)
            };
            pulsedIsRangeMap = new IsPair[] {
                new IsPair(SmuIsRanging.Is500ALimitedAuto, SmuIsRange.Is500AMax1ppm)
            };
            vsRangeMap = new VsPair[] {
                new VsPair(SmuVsRanging.Vs100VLimitedAuto, SmuVsRange.Vs100V1ppm)
            };
            // The DC power table is all zeros, while the pulse-base and pulse-peak tables combine
            // the 60 V or 63 V limit with the 500 A limit.
            powerRanges = new PowerRange[] { new PowerRange(0.0, 0.0) };
            vPulseBasePowerRanges = new PowerRange[] { new PowerRange(0.0, Is500AOfIs500A1ppm) };
            iPulseBasePowerRanges = new PowerRange[] { new PowerRange(Vs63VOfVs100V1ppm, 0.0) };
            vPulsePeakPowerRanges = new PowerRange[] { new PowerRange(Vs60VOfVs100V1ppm, Is500AOfIs500A1ppm) };
            iPulsePeakPowerRanges = new PowerRange[] { new PowerRange(Vs63VOfVs100V1ppm, Is500AOfIs500A1ppm) };
            // Single band: any peak magnitude up to 500 allows a base of 0.0 only.
            iPulsePeakBases = new KeyValuePair<double, double>[] {
                new KeyValuePair<double, double>(Is500AOfIs500A1ppm, 0.0)
            };
            // One timing band covers every peak up to 500, using the same timing traits as
            // PulseTiming.
            iPulsePeakTimings = new KeyValuePair<double, SmuPulseTimingTraits>[] {
                new KeyValuePair<double, SmuPulseTimingTraits>(Is500AOfIs500A1ppm, SmuPulseTimingTraits.Uhcu7500WRange)
            };
            typicalISources = new IQualifiedDouble[] { new FullScaleQualifiedDouble(0.0) };
            typicalVSources = new IQualifiedDouble[] { new FullScaleQualifiedDouble(0.0) };
            typicalICompliances = new IQualifiedDouble[] { new FullScaleQualifiedDouble(0.0) };
            typicalVCompliances = new IQualifiedDouble[] { new FullScaleQualifiedDouble(0.0) };
            typicalPowerCompliances = new IQualifiedDouble[] { CreatePowerComplianceOff() };
            // Peaks run symmetrically from -500 to 500, while the pulsed compliance lists below
            // hold only non-negative values.
            typicalIPulsePeaks = new IQualifiedDouble[] {
                new FullScaleQualifiedDouble(-500.0),
                new FullScaleQualifiedDouble(-200.0),
                new FullScaleQualifiedDouble(-100.0),
                new FullScaleQualifiedDouble(-50.0),
                new FullScaleQualifiedDouble(-20.0),
                new FullScaleQualifiedDouble(-10.0),
                new FullScaleQualifiedDouble(0.0),
                new FullScaleQualifiedDouble(10.0),
                new FullScaleQualifiedDouble(20.0),
                new FullScaleQualifiedDouble(50.0),
                new FullScaleQualifiedDouble(100.0),
                new FullScaleQualifiedDouble(200.0),
                new FullScaleQualifiedDouble(Is500AOfIs500A1ppm)
            };
            // Voltage peaks run symmetrically to ±60; the 63 limit appears only among the pulsed
            // voltage compliances.
            typicalVPulsePeaks = new IQualifiedDouble[] {
                new FullScaleQualifiedDouble(-60.0),
                new FullScaleQualifiedDouble(-40.0),
                new FullScaleQualifiedDouble(-20.0),
                new FullScaleQualifiedDouble(-10.0),
                new FullScaleQualifiedDouble(-1.0),
                new FullScaleQualifiedDouble(0.0),
                new FullScaleQualifiedDouble(1.0),
                new FullScaleQualifiedDouble(10.0),
                new FullScaleQualifiedDouble(20.0),
                new FullScaleQualifiedDouble(40.0),
                new FullScaleQualifiedDouble(Vs60VOfVs100V1ppm)
            };
            typicalPulsedICompliances = new IQualifiedDouble[] {
                new FullScaleQualifiedDouble(0.0),
                new FullScaleQualifiedDouble(10.0),
                new FullScaleQualifiedDouble(20.0),
                new FullScaleQualifiedDouble(50.0),
                new FullScaleQualifiedDouble(100.0),
                new FullScaleQualifiedDouble(200.0),
                new FullScaleQualifiedDouble(Is500AOfIs500A1ppm)
            };
            // The list ends with 63 in addition to 60, the same value MaxBipolarPulsedVs returns.
            typicalPulsedVCompliances = new IQualifiedDouble[] {
                new FullScaleQualifiedDouble(0.0),
                new FullScaleQualifiedDouble(1.0),
                new FullScaleQualifiedDouble(10.0),
                new FullScaleQualifiedDouble(20.0),
                new FullScaleQualifiedDouble(40.0),
                new FullScaleQualifiedDouble(Vs60VOfVs100V1ppm),
                new FullScaleQualifiedDouble(Vs63VOfVs100V1ppm)
            };
            // Power compliance for pulses offers off or 7500, the figure MaxPulsedPower returns;
            // the DC list offers only off.
            typicalPulsedPowerCompliances = new IQualifiedDouble[] { CreatePowerComplianceOff(), new FullScaleQualifiedDouble(7500.0) };
            // The off entry comes first, followed by voltages up to 60.
            typicalOutputVoltageComparisons = new IQualifiedDouble[] {
                SetupIntrinsic.CreateOutputVoltageComparisonOff(),
                new FullScaleQualifiedDouble(1.0),
                new FullScaleQualifiedDouble(10.0),
                new FullScaleQualifiedDouble(20.0),
                new FullScaleQualifiedDouble(40.0),
                new FullScaleQualifiedDouble(Vs60VOfVs100V1ppm)
            };
        }

        public override SmuQualifier Qualifier
        {
            get
            {
                return qualifier;
            }
        }

        /// <summary>
        /// Direct sampling is supported at a resolution value of 2E-6 and up to 2001 samples, as
        /// the next two properties state.
        /// </summary>
        public override bool SupportingDirectSampling
        {
            get
            {
                return true;
            }
        }
        public override double DirectSamplingResolution
        {
            get
            {
                return 2E-6;
            }
        }

        public override int MaxDirectSamplingCount
        {
            get
            {
                return 2001;
            }
        }

        public override SmuIsRangingSet IsRangings
        {
            get
            {
                return isRangings;
            }
        }

        public override SmuIsRangingSet PulsedIsRangings
        {
            get
            {
                return pulsedIsRangings;
            }
        }

        public override SmuVsRangingSet VsRangings
        {
            get
            {
                return vsRangings;
            }
        }

        public override SmuImRangingSet ImRangings
        {
            get
            {
                return imRangings;
            }
        }

        public override SmuVmRangingSet VmRangings
        {
            get
            {
                return vmRangings;
            }
        }
        /// <summary>
        /// DC power is 0.0, while pulsed power goes up to 7500; this is consistent with the
        /// all-zero DC power table.
        /// </summary>
        public override double MaxPower
        {
            get
            {
                return 0.0;
            }
        }
        public override double MaxPulsedPower
        {
            get
            {
                return 7500.0;
            }
        }
        public override double PowerResolution
        {
            get
            {
                return 1E-3;
            }
        }

        public override bool PowerComplianceApplicable
        {
            get
            {
                return true;
            }
        }

        public override bool OutputVoltageComparisonApplicable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The value 63 is shared with GetMaxOutputVoltageComparison and with the top pulsed
        /// voltage compliance.
        /// </summary>
        public override double MaxBipolarPulsedVs
        {
            get
            {
                return Vs63VOfVs100V1ppm;
            }
        }

        public override SmuPulseTimingTraits PulseTiming
        {
            get
            {
                return SmuPulseTimingTraits.Uhcu7500WRange;
            }
        }

        /// <summary>
        /// Range selection is done by the base helper from the ranging set and the map; the pulsed
        /// variant below uses its own pulsed tables.
        /// </summary>
        public override SmuIsRange GetIsRange(SmuIsRanging ranging, double source)
        {
            return SearchIsRange(isRangings, ranging, source, isRangeMap);
        }

        public override SmuIsRange GetPulsedIsRange(SmuIsRanging ranging, double source)
        {
            return SearchIsRange(pulsedIsRangings, ranging, source, pulsedIsRangeMap);
        }

        public override SmuVsRange GetVsRange(SmuVsRanging ranging, double source)
        {
            return SearchVsRange(vsRangings, ranging, source, vsRangeMap);
        }

        /// <summary>
        /// DC limits both read the all-zero powerRanges table; the pulse limits below read the
        /// pulse tables instead.
        /// </summary>
        public override double GetMaxVsFor(double isrc)
        {
            return SearchMaxVs(powerRanges, isrc);
        }

        public override double GetMaxIsFor(double vsrc)
        {
            return SearchMaxIs(powerRanges, vsrc);
        }

        public override double GetMaxVPulseBaseForICompliance(double value)
        {
            return SearchMaxVs(vPulseBasePowerRanges, value);
        }

        public override double GetMaxVPulsePeakForICompliance(double value)
        {
            return SearchMaxVs(vPulsePeakPowerRanges, value);
        }

        public override double GetMaxIPulseBaseForVCompliance(double value)
        {
            return SearchMaxIs(iPulseBasePowerRanges, value);
        }

        public override double GetMaxIPulsePeakForVCompliance(double value)
        {
            return SearchMaxIs(iPulsePeakPowerRanges, value);
        }

        public override double GetMaxVPulseBaseForVPulsePeak(double value)
        {
            return SearchMaxVs(vPulseBasePowerRanges, 0.0);
        }

        /// <summary>
        /// Worked example: a peak of -300 becomes 300; 300 &lt;= 500 matches the only entry, so the
        /// allowed base is 0.0. A peak of 600 matches no entry and throws.
        /// </summary>
        public override double GetMaxIPulseBaseForIPulsePeak(double value)
        {
            // The sign is dropped, so negative and positive peaks of the same size share a band.
            value = Math.Abs(value);
            for (int i = 0; i < iPulsePeakBases.Length; ++i)
            {
                KeyValuePair<double, double> lim = iPulsePeakBases[i];
                if (value <= lim.Key)
                    return lim.Value;
            }
            // Reached when the magnitude is above the last key (500) or when the value is NaN,
            // since every comparison with NaN is false.
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// These are the reverse lookups: given a pulse base or peak, they find the largest
        /// compliance of the opposite quantity from the same tables.
        /// </summary>
        public override double GetMaxIComplianceForVPulseBase(double value)
        {
            return SearchMaxIs(vPulseBasePowerRanges, value);
        }

        public override double GetMaxVComplianceForIPulseBase(double value)
        {
            return SearchMaxVs(iPulseBasePowerRanges, value);
        }

        public override double GetMaxIComplianceForVPulsePeak(double value)
        {
            return SearchMaxIs(vPulsePeakPowerRanges, value);
        }

        public override double GetMaxVComplianceForIPulsePeak(double value)
        {
            return SearchMaxVs(iPulsePeakPowerRanges, value);
        }

        public override double GetMaxOutputVoltageComparison()
        {
            return Vs63VOfVs100V1ppm;
        }

        public override KeyValuePair<double, SmuPulseTimingTraits> GetPulseTimingForIPulsePeak(double value)
        {
            return SearchIPulsePeakTiming(value);
        }

        public override KeyValuePair<double, SmuPulseTimingTraits> GetPulseTimingForICompliance(double value)
        {
            return SearchIPulsePeakTiming(value);
        }

        /// <summary>
        /// The auto-ranging value is paired with a resolution table built from the one available
        /// range, so its resolution comes from that single range.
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
        /// Returns the shared array; the pulse-base getters below reuse the DC source lists instead
        /// of keeping their own.
        /// </summary>
        public override IQualifiedDouble[] GetTypicalISources()
        {
            return Uhcu500ATraits.typicalISources;
        }

        public override IQualifiedDouble[] GetTypicalVCompliances()
        {
            return Uhcu500ATraits.typicalVCompliances;
        }

        public override IQualifiedDouble[] GetTypicalVSources()
        {
            return Uhcu500ATraits.typicalVSources;
        }

        public override IQualifiedDouble[] GetTypicalICompliances()
        {
            return Uhcu500ATraits.typicalICompliances;
        }

        public override IQualifiedDouble[] GetTypicalPowerCompliances()
        {
            return Uhcu500ATraits.typicalPowerCompliances;
        }

        public override IQualifiedDouble[] GetTypicalIPulseBases()
        {
            return Uhcu500ATraits.typicalISources;
        }

        public override IQualifiedDouble[] GetTypicalIPulsePeaks()
        {
            return Uhcu500ATraits.typicalIPulsePeaks;
        }

        public override IQualifiedDouble[] GetTypicalPulsedVCompliances()
        {
            return Uhcu500ATraits.typicalPulsedVCompliances;
        }

        public override IQualifiedDouble[] GetTypicalVPulseBases()
        {
            return Uhcu500ATraits.typicalVSources;
        }

        public override IQualifiedDouble[] GetTypicalVPulsePeaks()
        {
            return Uhcu500ATraits.typicalVPulsePeaks;
        }

        public override IQualifiedDouble[] GetTypicalPulsedICompliances()
        {
            return Uhcu500ATraits.typicalPulsedICompliances;
        }

        public override IQualifiedDouble[] GetTypicalPulsedPowerCompliances()
        {
            return Uhcu500ATraits.typicalPulsedPowerCompliances;
        }

        public override IQualifiedDouble[] GetTypicalOutputVoltageComparisons()
        {
            return Uhcu500ATraits.typicalOutputVoltageComparisons;
        }

        /// <summary>
        /// Only the high-speed ADC is offered.
        /// </summary>
        public override AdcTypeSet GetAdcTypes()
        {
            return AdcType.HsAdcSingleton;
        }

        /// <summary>
        /// Every monitor mode is allowed, and current is the default.
        /// </summary>
        public override Agilent.B1500.DataModels.ISet<Cmm.Modes> GetMonitorables()
        {
            return Cmm.AllModes;
        }

        public override Cmm.Modes GetDefaultMonitorable()
        {
            return Cmm.Modes.Current;
        }

        public override SmuImRanging GetDefaultImRanging()
        {
            return SmuImRanging.ImAuto;
        }

        /// <summary>
        /// The series resistor can only be off, and the pulse filter defaults to off.
        /// </summary>
        public override SwitchSet GetSeriesResistorSwitches()
        {
            return Intrinsics.Switch.OffSingleton;
        }

        public override Intrinsics.Switch GetDefaultPulseFilterSwitch()
        {
            return Intrinsics.Switch.Off;
        }

        /// <summary>
        /// The fixed measurement ranging is derived from the source range maps, so it follows the
        /// source range in use.
        /// </summary>
        public override SmuImRanging GetImFixedRanging(double source)
        {
            return SearchImFixedRanging(isRangeMap, source);
        }

        public override SmuVmRanging GetVmFixedRanging(double source)
        {
            return SearchVmFixedRanging(vsRangeMap, source);
        }
        /// <summary>
        /// Worked example with the single timing entry: value -250 becomes 250, and 250 &lt;= 500
        /// on the first pass, so it returns (NaN, Uhcu7500WRange). A value of 600 throws.
        /// </summary>
        private KeyValuePair<double, SmuPulseTimingTraits> SearchIPulsePeakTiming(double value)
        {
            value = Math.Abs(value);
            // NaN marks the case where the first band matched and no lower bound exists.
            double prev = double.NaN;
            for (int i = 0; i < iPulsePeakTimings.Length; ++i)
            {
                KeyValuePair<double, SmuPulseTimingTraits> lim = iPulsePeakTimings[i];
                if (value <= lim.Key)
                    return new KeyValuePair<double, SmuPulseTimingTraits>(prev, lim.Value);
                // The key is recorded only after a miss, so a later match reports the upper key of
                // the band before it.
                prev = lim.Key;
            }
            throw new ArgumentOutOfRangeException();
        }
    }
}
