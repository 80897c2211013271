/*
 * Describes a 20 kV source-measure unit to the framework through UniformSmuTraits overrides, all
 * backed by static tables built once per type. Range queries pass the requested ranging and source
 * value to base-class search helpers, together with the matching ranging set and pair map, and
 * keep DC and pulsed current tables apart. Voltage and current limits come from two single-entry
 * power tables: one for DC and one shared by every pulse base and peak query. The Typical arrays
 * supply preset values, and auto-ranging values are wrapped over resolution tables built from the
 * same ranges.
 */
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
    public class Uhvu20kVTraits : UniformSmuTraits {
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
        /// Matches the DC power table: 2e4 V × 1e-2 A = 200.
        /// </summary>
        public override double MaxPower { get { return 200; } }
        public override double PowerResolution { get { return 1e-3; } }
        public override bool PowerComplianceApplicable { get { return true; } }
        public override bool OutputVoltageComparisonApplicable { get { return true; } }
        /// <summary>
        /// Zero bipolar pulsed voltage is reported for this unit.
        /// </summary>
        public override double MaxBipolarPulsedVs { get { return 0; } }
        public override SmuPulseTimingTraits PulseTiming { get { return SmuPulseTimingTraits.Uhvu; } }

        public override SmuIsRange GetIsRange(SmuIsRanging ranging, double source) {
            return SearchIsRange(isRangings, ranging, source, isRangeMap);
        }
        /// <summary>
        /// Differs from GetIsRange only in its tables, which add the Is100mALimitedAuto ranging
        /// mapped to the 20 mA-capped range.
        /// </summary>
        public override SmuIsRange GetPulsedIsRange(SmuIsRanging ranging, double source) {
            return SearchIsRange(pulsedIsRangings, ranging, source, pulsedIsRangeMap);
        }
        public override SmuVsRange GetVsRange(SmuVsRanging ranging, double source) {
            return SearchVsRange(vsRangings, ranging, source, vsRangeMap);
        }
        /// <summary>
        /// Both DC limits search powerRanges: SearchMaxVs is given a current and SearchMaxIs a
        /// voltage.
        /// </summary>
        public override double GetMaxVsFor(double isrc) {
            return SearchMaxVs(powerRanges, isrc);
        }
        public override double GetMaxIsFor(double vsrc) {
            return SearchMaxIs(powerRanges, vsrc);
        }
        /// <summary>
        /// Pulse base and pulse peak queries share pulsePeakPowerRanges, so the same argument gets
        /// the same limit from either.
        /// </summary>
        public override double GetMaxVPulseBaseForICompliance(double value) {
            return SearchMaxVs(pulsePeakPowerRanges, value);
        }
        public override double GetMaxVPulsePeakForICompliance(double value) {
            return SearchMaxVs(pulsePeakPowerRanges, value);
        }
        public override double GetMaxIPulsePeakForVCompliance(double value) {
            return SearchMaxIs(pulsePeakPowerRanges, value);
        }
        public override double GetMaxIComplianceForVPulseBase(double value) {
            return SearchMaxIs(pulsePeakPowerRanges, value);
        }
        public override double GetMaxIComplianceForVPulsePeak(double value) {
            return SearchMaxIs(pulsePeakPowerRanges, value);
        }
        public override double GetMaxVComplianceForIPulsePeak(double value) {
            return SearchMaxVs(pulsePeakPowerRanges, value);
        }
        /// <summary>
        /// Equals the last entry of typicalOutputVoltageComparisons and the 20 kV top of the
        /// voltage range.
        /// </summary>
        public override double GetMaxOutputVoltageComparison() {
            return 20000.0;
        }

        public override IQualifiedDouble CreateAutoRangingIsValue(double value) {
            return new ResolutionRangingQualifiedDouble(isResolutionTable, value);
        }
        /// <summary>
        /// Uses the pulsed resolution table, so pulsed auto-ranging values can reach the 100 mA
        /// range that CreateAutoRangingIsValue lacks.
        /// </summary>
        public override IQualifiedDouble CreateAutoRangingPulsedIsValue(double value) {
            return new ResolutionRangingQualifiedDouble(pulsedIsResolutionTable, value);
        }
        public override IQualifiedDouble CreateAutoRangingVsValue(double value) {
            return new ResolutionRangingQualifiedDouble(vsResolutionTable, value);
        }

        /// <summary>
        /// Each Typical getter returns the shared static array itself, so every instance and caller
        /// sees the same elements.
        /// </summary>
        public override IQualifiedDouble[] GetTypicalISources() {
            return typicalISources;
        }

        public override IQualifiedDouble[] GetTypicalVCompliances() {
            return typicalVCompliances;
        }

        public override IQualifiedDouble[] GetTypicalVSources() {
            return typicalVSources;
        }

        public override IQualifiedDouble[] GetTypicalICompliances() {
            return typicalICompliances;
        }

        public override IQualifiedDouble[] GetTypicalPowerCompliances() {
            return typicalPowerCompliances;
        }

        public override IQualifiedDouble[] GetTypicalIPulsePeaks() {
            return typicalIPulsePeaks;
        }

        public override IQualifiedDouble[] GetTypicalPulsedICompliances() {
            return typicalPulsedICompliances;
        }

        public override IQualifiedDouble[] GetTypicalPulsedPowerCompliances() {
            return typicalPulsedPowerCompliances;
        }

        public override IQualifiedDouble[] GetTypicalOutputVoltageComparisons() {
            return typicalOutputVoltageComparisons;
        }

        public override AdcTypeSet GetAdcTypes() {
            return AdcType.HsAdcSingleton;
        }

        /// <summary>
        /// All Cmm modes are offered for monitoring, with Direct as the default.
        /// </summary>
        public override ISet<Cmm.Modes> GetMonitorables() {
            return Cmm.AllModes;
        }

        public override Cmm.Modes GetDefaultMonitorable() {
            return Cmm.Modes.Direct;
        }

        /// <summary>
        /// The default is the smallest limited auto range in imRangings.
        /// </summary>
        public override SmuImRanging GetDefaultImRanging() {
            return SmuImRanging.Im10uALimitedAuto;
        }

        /// <summary>
        /// Off is the only series-resistor setting offered.
        /// </summary>
        public override SwitchSet GetSeriesResistorSwitches() {
            return Switch.OffSingleton;
        }

        public override Switch GetDefaultPulseFilterSwitch() {
            return Switch.Off;
        }

        /// <summary>
        /// Searches the DC map, so the pulsed 100 mA pair is not among its input.
        /// </summary>
        public override SmuImRanging GetImFixedRanging(double source) {
            return SearchImFixedRanging(isRangeMap, source);
        }

        public override SmuVmRanging GetVmFixedRanging(double source) {
            return SearchVmFixedRanging(vsRangeMap, source);
        }

        private static readonly Uhvu20kVQualifier qualifier = new Uhvu20kVQualifier();
        /// <summary>
        /// Apart from IsAuto, each ranging here has one pair in isRangeMap and one range in
        /// isResolutionTable; adding a range means updating all three.
        /// </summary>
        private static readonly SmuIsRangingSet isRangings = new SmuIsRangingSet(
            SmuIsRanging.IsAuto, 
            SmuIsRanging.Is10uALimitedAuto, 
            SmuIsRanging.Is100uALimitedAuto, 
            SmuIsRanging.Is1mALimitedAuto, 
            SmuIsRanging.Is10mALimitedAuto
            );
        /// <summary>
        /// Ranges are listed from smallest to largest, the same order as isRangings.
        /// </summary>
        private static readonly ResolutionTable isResolutionTable = CreateResolutionTable(
            SmuIsRange.Is10uA1ppm,
            SmuIsRange.Is100uA1ppm,
            SmuIsRange.Is1mA1ppm,
            SmuIsRange.Is10mA1ppm
            );

        /// <summary>
        /// Same as isRangings plus the 100 mA limited auto ranging used only for pulses.
        /// </summary>
        private static readonly SmuIsRangingSet pulsedIsRangings = new SmuIsRangingSet(
            SmuIsRanging.IsAuto,
            SmuIsRanging.Is10uALimitedAuto,
            SmuIsRanging.Is100uALimitedAuto,
            SmuIsRanging.Is1mALimitedAuto,
            SmuIsRanging.Is10mALimitedAuto,
            SmuIsRanging.Is100mALimitedAuto
            );

        /// <summary>
        /// Its last range is the 100 mA one capped at 20 mA, the same limit as the pulsed power
        /// table's current.
        /// </summary>
        private static readonly ResolutionTable pulsedIsResolutionTable = CreateResolutionTable(
            SmuIsRange.Is10uA1ppm,
            SmuIsRange.Is100uA1ppm,
            SmuIsRange.Is1mA1ppm,
            SmuIsRange.Is10mA1ppm,
            SmuIsRange.Is100mA1ppm20mAMax
            );
        
        /// <summary>
        /// A single 20 kV range, so VsAuto and Vs20kVLimitedAuto both resolve to the only entry in
        /// vsRangeMap.
        /// </summary>
        private static readonly SmuVsRangingSet vsRangings = new SmuVsRangingSet(
            SmuVsRanging.VsAuto,
            SmuVsRanging.Vs20kVLimitedAuto
            );

        private static readonly ResolutionTable vsResolutionTable = CreateResolutionTable(
            SmuVsRange.Vs20kV1ppm
            );

        /// <summary>
        /// Limited auto and fixed settings for each of the four current ranges from 10 uA to 10 mA;
        /// no 100 mA setting is offered for measurement.
        /// </summary>
        private static readonly SmuImRangingSet imRangings = new SmuImRangingSet(
            SmuImRanging.ImAuto,
            SmuImRanging.Im10uALimitedAuto,
            SmuImRanging.Im100uALimitedAuto,
            SmuImRanging.Im1mALimitedAuto,
            SmuImRanging.Im10mALimitedAuto,
            SmuImRanging.Im10uAFixed,
            SmuImRanging.Im100uAFixed,
            SmuImRanging.Im1mAFixed,
            SmuImRanging.Im10mAFixed
            );

        /// <summary>
        /// Measurement choices mirror the single 20 kV source range.
        /// </summary>
        private static readonly SmuVmRangingSet vmRangings = new SmuVmRangingSet(
            SmuVmRanging.VmAuto,
            SmuVmRanging.Vm20kVLimitedAuto,
            SmuVmRanging.Vm20kVFixed
            );

        /// <summary>
        /// Links each limited auto ranging to its concrete range; used both by GetIsRange and by
        /// GetImFixedRanging.
        /// </summary>
        private static readonly IsPair[] isRangeMap = new IsPair[] {
            new IsPair(SmuIsRanging.Is10uALimitedAuto, SmuIsRange.Is10uA1ppm),
            new IsPair(SmuIsRanging.Is100uALimitedAuto, SmuIsRange.Is100uA1ppm),
            new IsPair(SmuIsRanging.Is1mALimitedAuto, SmuIsRange.Is1mA1ppm),
            new IsPair(SmuIsRanging.Is10mALimitedAuto, SmuIsRange.Is10mA1ppm),
        };

        /// <summary>
        /// The pulsed map also has a 100 mA entry that is capped at 20 mA, which pulsedIsRangings
        /// offers as Is100mALimitedAuto.
        /// </summary>
        private static readonly IsPair[] pulsedIsRangeMap = new IsPair[] {
            new IsPair(SmuIsRanging.Is10uALimitedAuto, SmuIsRange.Is10uA1ppm),
            new IsPair(SmuIsRanging.Is100uALimitedAuto, SmuIsRange.Is100uA1ppm),
            new IsPair(SmuIsRanging.Is1mALimitedAuto, SmuIsRange.Is1mA1ppm),
            new IsPair(SmuIsRanging.Is10mALimitedAuto, SmuIsRange.Is10mA1ppm),
            new IsPair(SmuIsRanging.Is100mALimitedAuto, SmuIsRange.Is100mA1ppm20mAMax),
        };

        /// <summary>
        /// Also used by GetVmFixedRanging to choose a voltage measurement ranging.
        /// </summary>
        private static readonly VsPair[] vsRangeMap = new VsPair[] {
            new VsPair(SmuVsRanging.Vs20kVLimitedAuto, SmuVsRange.Vs20kV1ppm),
        };

        /// <summary>
        /// One entry pairing 2e4 V with 1e-2 A; their product, 200, equals MaxPower.
        /// </summary>
        private static readonly PowerRange[] powerRanges = new PowerRange[] {
            new PowerRange(  2e4, 1e-2),
        };

        /// <summary>
        /// Doubles the current to 2e-2 A for pulses, so 2e4 V × 2e-2 A = 400.
        /// </summary>
        private static readonly PowerRange[] pulsePeakPowerRanges = new PowerRange[] { 
            new PowerRange(  2e4, 2e-2),
        };

        /// <summary>
        /// Zero is the only preset current source.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalISources = new IQualifiedDouble[] {
            new FullScaleQualifiedDouble(             0.0),
        };

        /// <summary>
        /// Symmetric presets in 1-2-5 steps from ±100 to ±2e4 V around 0, seventeen values in all,
        /// ending at the 20 kV range limit.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalVSources = new IQualifiedDouble[] {
            new FullScaleQualifiedDouble(-2e4),
            new FullScaleQualifiedDouble(-1e4),
            new FullScaleQualifiedDouble(-5e3),
            new FullScaleQualifiedDouble(-2e3),
            new FullScaleQualifiedDouble(-1e3),
            new FullScaleQualifiedDouble(-500.0),
            new FullScaleQualifiedDouble(-200.0),
            new FullScaleQualifiedDouble(-100.0),
            new FullScaleQualifiedDouble(             0.0),
            new FullScaleQualifiedDouble(+100.0),
            new FullScaleQualifiedDouble(+200.0),
            new FullScaleQualifiedDouble(+500.0),
            new FullScaleQualifiedDouble(+1e3),
            new FullScaleQualifiedDouble(+2e3),
            new FullScaleQualifiedDouble(+5e3),
            new FullScaleQualifiedDouble(+1e4),
            new FullScaleQualifiedDouble(+2e4),
        };

        /// <summary>
        /// Runs from 0 up to 1e-2 A, the current in the DC power table.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalICompliances = new IQualifiedDouble[] {
            new FullScaleQualifiedDouble(   0),
            new FullScaleQualifiedDouble(1e-5),
            new FullScaleQualifiedDouble(1e-4),
            new FullScaleQualifiedDouble(2e-4),
            new FullScaleQualifiedDouble(5e-4),
            new FullScaleQualifiedDouble(1e-3),
            new FullScaleQualifiedDouble(2e-3),
            new FullScaleQualifiedDouble(5e-3),
            new FullScaleQualifiedDouble(1e-2),
        };

        /// <summary>
        /// Zero is the only preset voltage compliance.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalVCompliances = new IQualifiedDouble[] {
            new FullScaleQualifiedDouble(   0),
        };

        /// <summary>
        /// The only preset is power compliance off.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalPowerCompliances = new IQualifiedDouble[] {
            SmuTraits.CreatePowerComplianceOff(),
        };

        private static readonly IQualifiedDouble[] typicalIPulsePeaks = new IQualifiedDouble[] {
            new FullScaleQualifiedDouble(0.0),
        };

        /// <summary>
        /// The DC list plus 2e-2 A, the current in the pulsed power table.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalPulsedICompliances = new IQualifiedDouble[] {
            new FullScaleQualifiedDouble(   0),
            new FullScaleQualifiedDouble(1e-5),
            new FullScaleQualifiedDouble(1e-4),
            new FullScaleQualifiedDouble(2e-4),
            new FullScaleQualifiedDouble(5e-4),
            new FullScaleQualifiedDouble(1e-3),
            new FullScaleQualifiedDouble(2e-3),
            new FullScaleQualifiedDouble(5e-3),
            new FullScaleQualifiedDouble(1e-2),
            new FullScaleQualifiedDouble(2e-2),
        };

        /// <summary>
        /// As for DC, power compliance off is the only pulsed preset.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalPulsedPowerCompliances = new IQualifiedDouble[] {
            SmuTraits.CreatePowerComplianceOff(),
        };
        /// <summary>
        /// Starts with the off value, followed by positive presets only, from +100 up to the +2e4
        /// maximum.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalOutputVoltageComparisons = new IQualifiedDouble[] {
            SetupIntrinsic.CreateOutputVoltageComparisonOff(),
            new FullScaleQualifiedDouble(+100),
            new FullScaleQualifiedDouble(+200),
            new FullScaleQualifiedDouble(+500),
            new FullScaleQualifiedDouble(+1e+3),
            new FullScaleQualifiedDouble(+2e+3),
            new FullScaleQualifiedDouble(+5e+3),
            new FullScaleQualifiedDouble(+1e+4),
            new FullScaleQualifiedDouble(+2e+4),
        };
    }
}
