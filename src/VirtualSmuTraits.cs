/*
 * Describes the capabilities of a virtual SMU as static, read-only lookup tables that override the
 * abstract members of SmuTraits. Range getters pass a ranging set and a ranging-to-range map to
 * base-class search helpers. Power-limit getters pass one of four PowerRange tables to SearchMaxVs
 * or SearchMaxIs. Pulse-peak getters walk two threshold arrays defined and searched in this file.
 * Typical-value getters hand out shared arrays. All state is static and built once during type
 * initialization, so every instance reports the same traits and no call order is required.
 */
using System;
using System.Collections.Generic;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Modes = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Cmm.Modes;


namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Every override returns a constant, one of the static tables, or the result of searching one.
    /// No instance fields exist, so separate instances behave identically.
    /// </summary>
    public class VirtualSmuTraits : SmuTraits
    {
        /// <summary>
        /// Named values reused across many tables below, where they serve as plain numbers (63,
        /// 500, 1500) for voltages as well as currents. Is1500AOfIs2000A1ppm alone appears in
        /// vPulseBasePowerRanges, pulsePeakPowerRanges, iPulsePeakBases, iPulsePeakTimings and four
        /// typical-value lists, so changing one constant shifts entries in all of them at once.
        /// </summary>
        private const Double Vs63VOfVs100V1ppm = 63.0;
        private const Double Is500AOfIs2000A1ppm = 500.0;
        private const Double Is1500AOfIs2000A1ppm = 1500.0;


        /// <summary>
        /// A single qualifier instance, created once and returned by Qualifier for every instance
        /// of this class.
        /// </summary>
        private static readonly
            VirtualSmuQualifier qualifier = new VirtualSmuQualifier();

        /// <summary>
        /// Current-source rangings offered for DC output: full auto plus limited-auto steps from 1
        /// pA to 2 A. GetIsRange searches this set together with isRangeMap.
        /// </summary>
        private static readonly
            SmuIsRangingSet isRangings = new SmuIsRangingSet(
                SmuIsRanging.IsAuto,
                SmuIsRanging.Is1pALimitedAuto,
                SmuIsRanging.Is10pALimitedAuto,
                SmuIsRanging.Is100pALimitedAuto,
                SmuIsRanging.Is1nALimitedAuto,
                SmuIsRanging.Is10nALimitedAuto,
                SmuIsRanging.Is100nALimitedAuto,
                SmuIsRanging.Is1uALimitedAuto,
                SmuIsRanging.Is10uALimitedAuto,
                SmuIsRanging.Is100uALimitedAuto,
                SmuIsRanging.Is1mALimitedAuto,
                SmuIsRanging.Is10mALimitedAuto,
                SmuIsRanging.Is100mALimitedAuto,
                SmuIsRanging.Is1ALimitedAuto,
                SmuIsRanging.Is2ALimitedAuto);

        /// <summary>
        /// Ascending DC current ranges turned into a resolution table by the base
        /// CreateResolutionTable. CreateAutoRangingIsValue wraps source values with this table.
        /// </summary>
        private static readonly
            ResolutionTable isResolutionTable =
                CreateResolutionTable
                (
                    SmuIsRange.Is1pA,
                    SmuIsRange.Is10pA,
                    SmuIsRange.Is1nA1ppm,
                    SmuIsRange.Is10nA1ppm,
                    SmuIsRange.Is100nA1ppm,
                    SmuIsRange.Is1uA1ppm,
                    SmuIsRange.Is10uA1ppm,
                    SmuIsRange.Is100uA1ppm,
                    SmuIsRange.Is1mA1ppm,
                    SmuIsRange.Is10mA1ppm,
                    SmuIsRange.Is100mA1ppm,
                    SmuIsRange.Is1AMax1ppm,
                    SmuIsRange.Is2AMax1ppm
                );

        /// <summary>
        /// Pulsed counterpart of isRangings. It starts at 10 nA instead of 1 pA and continues past
        /// 2 A to 20 A, 40 A and 2000 A limited auto. GetPulsedIsRange uses it with
        /// pulsedIsRangeMap.
        /// </summary>
        private static readonly
            SmuIsRangingSet pulsedIsRangings = new SmuIsRangingSet(
                SmuIsRanging.IsAuto,
                SmuIsRanging.Is10nALimitedAuto,
                SmuIsRanging.Is100nALimitedAuto,
                SmuIsRanging.Is1uALimitedAuto,
                SmuIsRanging.Is10uALimitedAuto,
                SmuIsRanging.Is100uALimitedAuto,
                SmuIsRanging.Is1mALimitedAuto,
                SmuIsRanging.Is10mALimitedAuto,
                SmuIsRanging.Is100mALimitedAuto,
                SmuIsRanging.Is1ALimitedAuto,
                SmuIsRanging.Is2ALimitedAuto,
                SmuIsRanging.Is20ALimitedAuto,
                SmuIsRanging.Is40ALimitedAuto,
                SmuIsRanging.Is2000ALimitedAuto);

        /// <summary>
        /// Covers the same span as pulsedIsRangeMap, from the 10 nA range to the 2000 A range, and
        /// is read by CreateAutoRangingPulsedIsValue.
        /// </summary>
        private static readonly
            ResolutionTable pulsedIsResolutionTable =
                CreateResolutionTable
                (
                    SmuIsRange.Is10nA1ppm,
                    SmuIsRange.Is100nA1ppm,
                    SmuIsRange.Is1uA1ppm,
                    SmuIsRange.Is10uA1ppm,
                    SmuIsRange.Is100uA1ppm,
                    SmuIsRange.Is1mA1ppm,
                    SmuIsRange.Is10mA1ppm,
                    SmuIsRange.Is100mA1ppm,
                    SmuIsRange.Is1AMax1ppm,
                    SmuIsRange.Is2AMax1ppm,
                    SmuIsRange.Is20AMax1ppm,
                    SmuIsRange.Is40AMax1ppm,
                    SmuIsRange.Is2000AMax1ppm
                );

        /// <summary>
        /// Voltage-source rangings: auto plus limited-auto steps from 200 mV to 20 kV. GetVsRange
        /// searches this set with vsRangeMap.
        /// </summary>
        private static readonly
            SmuVsRangingSet vsRangings = new SmuVsRangingSet(
                SmuVsRanging.VsAuto,
                SmuVsRanging.Vs200mVLimitedAuto,
                SmuVsRanging.Vs500mVLimitedAuto,
                SmuVsRanging.Vs2VLimitedAuto,
                SmuVsRanging.Vs5VLimitedAuto,
                SmuVsRanging.Vs20VLimitedAuto,
                SmuVsRanging.Vs40VLimitedAuto,
                SmuVsRanging.Vs100VLimitedAuto,
                SmuVsRanging.Vs200VLimitedAuto,
                SmuVsRanging.Vs500VLimitedAuto,
                SmuVsRanging.Vs1500VLimitedAuto,
                SmuVsRanging.Vs3kVLimitedAuto,
                SmuVsRanging.Vs10kVLimitedAuto,
                SmuVsRanging.Vs20kVLimitedAuto);

        /// <summary>
        /// The ten ascending voltage ranges that vsRangeMap also targets, used by
        /// CreateAutoRangingVsValue.
        /// </summary>
        private static readonly
            ResolutionTable vsResolutionTable =
                CreateResolutionTable
                (
                    SmuVsRange.Vs200mV1ppm,
                    SmuVsRange.Vs2V1ppm,
                    SmuVsRange.Vs20V1ppm,
                    SmuVsRange.Vs40V1ppm,
                    SmuVsRange.Vs200V1ppm,
                    SmuVsRange.Vs500V1ppm,
                    SmuVsRange.Vs1500V1ppm,
                    SmuVsRange.Vs3kV1ppm,
                    SmuVsRange.Vs10kV1ppm,
                    SmuVsRange.Vs20kV1ppm
                );

        /// <summary>
        /// Current-measure rangings: auto, limited auto from 1 pA to 1 A, and fixed from 1 pA to 2
        /// A. The 2 A step is therefore available only in fixed form.
        /// </summary>
        private static readonly
            SmuImRangingSet imRangings = new SmuImRangingSet(
                SmuImRanging.ImAuto,
                SmuImRanging.Im1pALimitedAuto,
                SmuImRanging.Im10pALimitedAuto,
                SmuImRanging.Im100pALimitedAuto,
                SmuImRanging.Im1nALimitedAuto,
                SmuImRanging.Im10nALimitedAuto,
                SmuImRanging.Im100nALimitedAuto,
                SmuImRanging.Im1uALimitedAuto,
                SmuImRanging.Im10uALimitedAuto,
                SmuImRanging.Im100uALimitedAuto,
                SmuImRanging.Im1mALimitedAuto,
                SmuImRanging.Im10mALimitedAuto,
                SmuImRanging.Im100mALimitedAuto,
                SmuImRanging.Im1ALimitedAuto,
                SmuImRanging.Im1pAFixed,
                SmuImRanging.Im10pAFixed,
                SmuImRanging.Im100pAFixed,
                SmuImRanging.Im1nAFixed,
                SmuImRanging.Im10nAFixed,
                SmuImRanging.Im100nAFixed,
                SmuImRanging.Im1uAFixed,
                SmuImRanging.Im10uAFixed,
                SmuImRanging.Im100uAFixed,
                SmuImRanging.Im1mAFixed,
                SmuImRanging.Im10mAFixed,
                SmuImRanging.Im100mAFixed,
                SmuImRanging.Im1AFixed,
                SmuImRanging.Im2AFixed);

        /// <summary>
        /// Voltage-measure rangings: auto plus the same thirteen steps from 200 mV to 20 kV, each
        /// listed once in limited-auto form and once in fixed form.
        /// </summary>
        private static readonly
            SmuVmRangingSet vmRangings = new SmuVmRangingSet(
                SmuVmRanging.VmAuto,
                SmuVmRanging.Vm200mVLimitedAuto,
                SmuVmRanging.Vm500mVLimitedAuto,
                SmuVmRanging.Vm2VLimitedAuto,
                SmuVmRanging.Vm5VLimitedAuto,
                SmuVmRanging.Vm20VLimitedAuto,
                SmuVmRanging.Vm40VLimitedAuto,
                SmuVmRanging.Vm100VLimitedAuto,
                SmuVmRanging.Vm200VLimitedAuto,
                SmuVmRanging.Vm500VLimitedAuto,
                SmuVmRanging.Vm1500VLimitedAuto,
                SmuVmRanging.Vm3kVLimitedAuto,
                SmuVmRanging.Vm10kVLimitedAuto,
                SmuVmRanging.Vm20kVLimitedAuto,
                SmuVmRanging.Vm200mVFixed,
                SmuVmRanging.Vm500mVFixed,
                SmuVmRanging.Vm2VFixed,
                SmuVmRanging.Vm5VFixed,
                SmuVmRanging.Vm20VFixed,
                SmuVmRanging.Vm40VFixed,
                SmuVmRanging.Vm100VFixed,
                SmuVmRanging.Vm200VFixed,
                SmuVmRanging.Vm500VFixed,
                SmuVmRanging.Vm1500VFixed,
                SmuVmRanging.Vm3kVFixed,
                SmuVmRanging.Vm10kVFixed,
                SmuVmRanging.Vm20kVFixed);

        /// <summary>
        /// Pairs each limited-auto current ranging with the range it resolves to, in ascending
        /// order. GetIsRange reads this map, and so does GetImFixedRanging. An entry added or
        /// removed here therefore changes both source ranging and fixed measure ranging.
        /// </summary>
        private static readonly
            IsPair[] isRangeMap
            = new[]
            {
                new IsPair(SmuIsRanging.Is1pALimitedAuto,    SmuIsRange.Is1pA),
                new IsPair(SmuIsRanging.Is10pALimitedAuto,   SmuIsRange.Is10pA),
                new IsPair(SmuIsRanging.Is1nALimitedAuto,    SmuIsRange.Is1nA1ppm),
                new IsPair(SmuIsRanging.Is10nALimitedAuto,   SmuIsRange.Is10nA1ppm),
                new IsPair(SmuIsRanging.Is100nALimitedAuto,  SmuIsRange.Is100nA1ppm),
                new IsPair(SmuIsRanging.Is1uALimitedAuto,    SmuIsRange.Is1uA1ppm),
                new IsPair(SmuIsRanging.Is10uALimitedAuto,   SmuIsRange.Is10uA1ppm),
                new IsPair(SmuIsRanging.Is100uALimitedAuto,  SmuIsRange.Is100uA1ppm),
                new IsPair(SmuIsRanging.Is1mALimitedAuto,    SmuIsRange.Is1mA1ppm),
                new IsPair(SmuIsRanging.Is10mALimitedAuto,   SmuIsRange.Is10mA1ppm),
                new IsPair(SmuIsRanging.Is100mALimitedAuto,  SmuIsRange.Is100mA1ppm),
                new IsPair(SmuIsRanging.Is1ALimitedAuto,     SmuIsRange.Is1AMax1ppm),
                new IsPair(SmuIsRanging.Is2ALimitedAuto,     SmuIsRange.Is2AMax1ppm),
            };

        /// <summary>
        /// Pulsed version of isRangeMap, ascending from 10 nA to 2000 A. Within this class only
        /// GetPulsedIsRange reads it.
        /// </summary>
        private static readonly
            IsPair[] pulsedIsRangeMap
            = new[]
            {
                new IsPair(SmuIsRanging.Is10nALimitedAuto,   SmuIsRange.Is10nA1ppm),
                new IsPair(SmuIsRanging.Is100nALimitedAuto,  SmuIsRange.Is100nA1ppm),
                new IsPair(SmuIsRanging.Is1uALimitedAuto,    SmuIsRange.Is1uA1ppm),
                new IsPair(SmuIsRanging.Is10uALimitedAuto,   SmuIsRange.Is10uA1ppm),
                new IsPair(SmuIsRanging.Is100uALimitedAuto,  SmuIsRange.Is100uA1ppm),
                new IsPair(SmuIsRanging.Is1mALimitedAuto,    SmuIsRange.Is1mA1ppm),
                new IsPair(SmuIsRanging.Is10mALimitedAuto,   SmuIsRange.Is10mA1ppm),
                new IsPair(SmuIsRanging.Is100mALimitedAuto,  SmuIsRange.Is100mA1ppm),
                new IsPair(SmuIsRanging.Is1ALimitedAuto,     SmuIsRange.Is1AMax1ppm),
                new IsPair(SmuIsRanging.Is2ALimitedAuto,     SmuIsRange.Is2AMax1ppm),
                new IsPair(SmuIsRanging.Is20ALimitedAuto,    SmuIsRange.Is20AMax1ppm),
                new IsPair(SmuIsRanging.Is40ALimitedAuto,    SmuIsRange.Is40AMax1ppm),
                new IsPair(SmuIsRanging.Is2000ALimitedAuto,  SmuIsRange.Is2000AMax1ppm),
            };

        /// <summary>
        /// Voltage ranging-to-range pairs, ascending from 200 mV to 20 kV. GetVsRange and
        /// GetVmFixedRanging share this map.
        /// </summary>
        private static readonly
            VsPair[] vsRangeMap
            = new[]
            {
                new VsPair(SmuVsRanging.Vs200mVLimitedAuto,  SmuVsRange.Vs200mV1ppm),
                new VsPair(SmuVsRanging.Vs2VLimitedAuto,     SmuVsRange.Vs2V1ppm),
                new VsPair(SmuVsRanging.Vs20VLimitedAuto,    SmuVsRange.Vs20V1ppm),
                new VsPair(SmuVsRanging.Vs40VLimitedAuto,    SmuVsRange.Vs40V1ppm),
                new VsPair(SmuVsRanging.Vs200VLimitedAuto,   SmuVsRange.Vs200V1ppm),
                new VsPair(SmuVsRanging.Vs500VLimitedAuto,   SmuVsRange.Vs500V1ppm),
                new VsPair(SmuVsRanging.Vs1500VLimitedAuto,  SmuVsRange.Vs1500V1ppm),
                new VsPair(SmuVsRanging.Vs3kVLimitedAuto,    SmuVsRange.Vs3kV1ppm),
                new VsPair(SmuVsRanging.Vs10kVLimitedAuto,   SmuVsRange.Vs10kV1ppm),
                new VsPair(SmuVsRanging.Vs20kVLimitedAuto,   SmuVsRange.Vs20kV1ppm)
            };

        /// <summary>
        /// DC limit table used by GetMaxVsFor and GetMaxIsFor, passed to SearchMaxVs and
        /// SearchMaxIs. Rows are listed in ascending order of the first value (40 to 20000), while
        /// the second value falls from 2.0 to 0.01.
        /// </summary>
        private static readonly
            PowerRange[] powerRanges
            = new[]
            {
                new PowerRange(40.0,    2.0),
                new PowerRange(100.0,   0.125),
                new PowerRange(200.0,   0.05),
                new PowerRange(10000.0, 0.01),
                new PowerRange(20000.0, 0.01),
            };

        /// <summary>
        /// The five rows of powerRanges with two rows in front, (0, 1500) and (20, 40). The
        /// voltage-pulse base lookups and GetMaxIComplianceForVPulseBase search it.
        /// </summary>
        private static readonly
            PowerRange[] vPulseBasePowerRanges
            = new[]
            {
                new PowerRange(0.0,     Is1500AOfIs2000A1ppm),
                new PowerRange(20.0,    40.0),
                new PowerRange(40.0,    2.0),
                new PowerRange(100.0,   0.125),
                new PowerRange(200.0,   0.05),
                new PowerRange(10000.0, 0.01),
                new PowerRange(20000.0, 0.01),
            };

        /// <summary>
        /// Holds the same five rows as powerRanges but as a separate array, so editing it leaves
        /// the DC limits unchanged. GetMaxIPulseBaseForVCompliance and
        /// GetMaxVComplianceForIPulseBase read it.
        /// </summary>
        private static readonly
            PowerRange[] iPulseBasePowerRanges
            = new[]
            {
                new PowerRange(40.0,    2.0),
                new PowerRange(100.0,   0.125),
                new PowerRange(200.0,   0.05),
                new PowerRange(10000.0, 0.01),
                new PowerRange(20000.0, 0.01),
            };

        /// <summary>
        /// Shared by the peak lookups in both directions and by the two peak-compliance lookups.
        /// The first value ascends 63, 100, 200, 1500, 2200, 10000, 20000. The second value is not
        /// monotonic: it falls to 0.05 at 200, then reads 2.5 at 1500 and 1.1 at 2200.
        /// </summary>
        private static readonly
            PowerRange[] pulsePeakPowerRanges
            = new[]
            {
                new PowerRange(Vs63VOfVs100V1ppm,   Is1500AOfIs2000A1ppm),
                new PowerRange(100.0,               0.125),
                new PowerRange(200.0,               0.05),
                new PowerRange(Is1500AOfIs2000A1ppm,2.5),
                new PowerRange(2200.0,              1.1),
                new PowerRange(10000.0,             0.01),
                new PowerRange(20000.0,             0.01),
            };

        /// <summary>
        /// Thresholds for GetMaxIPulseBaseForIPulsePeak. Each key is an upper bound on the absolute
        /// peak, and each value is the base returned for peaks up to that bound. Keys must stay
        /// ascending, because the first key not smaller than the value wins.
        /// </summary>
        private static readonly
            KeyValuePair<Double, Double>[] iPulsePeakBases
            = new[]
            {
                new KeyValuePair<Double, Double>(2.0,                       2.0),
                new KeyValuePair<Double, Double>(40.0,                      0.2),
                new KeyValuePair<Double, Double>(Is1500AOfIs2000A1ppm,      0.0)
            };

        /// <summary>
        /// Ascending absolute current bounds, each paired with timing traits.
        /// SearchIPulsePeakTiming returns the traits of the first bound the value fits under,
        /// together with the bound before it. The last key, 1500, is the largest value accepted.
        /// </summary>
        private static readonly
            KeyValuePair<Double, SmuPulseTimingTraits>[] iPulsePeakTimings
            = new[]
            {
                new KeyValuePair<Double, SmuPulseTimingTraits>
                    (0.11,                          SmuPulseTimingTraits.Hvcu60r5WRange),
                new KeyValuePair<Double, SmuPulseTimingTraits>
                    (1.1,                           SmuPulseTimingTraits.Hvcu605WRange),
                new KeyValuePair<Double, SmuPulseTimingTraits>
                    (2.5,                           SmuPulseTimingTraits.Hvcu937r5WRange),
                new KeyValuePair<Double, SmuPulseTimingTraits>
                    (40.0,                          SmuPulseTimingTraits.DualHcSmu40ARange),
                new KeyValuePair<Double, SmuPulseTimingTraits>
                    (Is500AOfIs2000A1ppm,           SmuPulseTimingTraits.Uhcu7500WRange),
                new KeyValuePair<Double, SmuPulseTimingTraits>
                    (Is1500AOfIs2000A1ppm,          SmuPulseTimingTraits.Uhcu22500WRange),
            };

        /// <summary>
        /// Nineteen values symmetric about zero, from -2 to 2 in decade steps. The same array is
        /// returned both as typical DC current sources and as typical current pulse bases.
        /// </summary>
        private static readonly
            IQualifiedDouble[] typicalISources
            = new IQualifiedDouble[]
            {
                new FullScaleQualifiedDouble(-2.0),
                new FullScaleQualifiedDouble(-1.0),
                new FullScaleQualifiedDouble(-0.1),
                new FullScaleQualifiedDouble(-0.01),
                new FullScaleQualifiedDouble(-0.001),
                new FullScaleQualifiedDouble(-0.0001),
                new FullScaleQualifiedDouble(-0.00001),
                new FullScaleQualifiedDouble(-0.000001),
                new FullScaleQualifiedDouble(-0.0000001),
                new FullScaleQualifiedDouble(0.0),
                new FullScaleQualifiedDouble(0.0000001),
                new FullScaleQualifiedDouble(0.000001),
                new FullScaleQualifiedDouble(0.00001),
                new FullScaleQualifiedDouble(0.0001),
                new FullScaleQualifiedDouble(0.001),
                new FullScaleQualifiedDouble(0.01),
                new FullScaleQualifiedDouble(0.1),
                new FullScaleQualifiedDouble(1.0),
                new FullScaleQualifiedDouble(2.0),
            }; 
        /// <summary>
        /// Voltage values symmetric about zero from -20000 to 20000. GetTypicalVSources,
        /// GetTypicalVPulseBases and GetTypicalVPulsePeaks all return this one array.
        /// </summary>
        private static readonly
            IQualifiedDouble[] typicalVSources
            = new IQualifiedDouble[]
            {
                new FullScaleQualifiedDouble(-20000.0),
                new FullScaleQualifiedDouble(-10000.0),
                new FullScaleQualifiedDouble(-5000.0),
                new FullScaleQualifiedDouble(-3000.0),
                new FullScaleQualifiedDouble(-1500.0),
                new FullScaleQualifiedDouble(-750.0),
                new FullScaleQualifiedDouble(-500.0),
                new FullScaleQualifiedDouble(-200.0),
                new FullScaleQualifiedDouble(-100.0),
                new FullScaleQualifiedDouble(-10.0),
                new FullScaleQualifiedDouble(-1.0),
                new FullScaleQualifiedDouble(-0.1),
                new FullScaleQualifiedDouble(0.0),
                new FullScaleQualifiedDouble(0.1),
                new FullScaleQualifiedDouble(1.0),
                new FullScaleQualifiedDouble(10.0),
                new FullScaleQualifiedDouble(100.0),
                new FullScaleQualifiedDouble(200.0),
                new FullScaleQualifiedDouble(Is500AOfIs2000A1ppm),
                new FullScaleQualifiedDouble(750.0),
                new FullScaleQualifiedDouble(Is1500AOfIs2000A1ppm),
                new FullScaleQualifiedDouble(3000.0),
                new FullScaleQualifiedDouble(5000.0),
                new FullScaleQualifiedDouble(10000.0),
                new FullScaleQualifiedDouble(20000.0),
            }; 
        /// <summary>
        /// Non-negative values: zero, decades from 1e-7 to 1, then 2. The top value matches the
        /// largest entry in isRangeMap.
        /// </summary>
        private static readonly
            IQualifiedDouble[] typicalICompliances
            = new IQualifiedDouble[]
            {
                new FullScaleQualifiedDouble(0.0),
                new FullScaleQualifiedDouble(0.0000001),
                new FullScaleQualifiedDouble(0.000001),
                new FullScaleQualifiedDouble(0.00001),
                new FullScaleQualifiedDouble(0.0001),
                new FullScaleQualifiedDouble(0.001),
                new FullScaleQualifiedDouble(0.01),
                new FullScaleQualifiedDouble(0.1),
                new FullScaleQualifiedDouble(1.0),
                new FullScaleQualifiedDouble(2.0),
            }; 
        /// <summary>
        /// Ten non-negative values up to 3000. The array is also returned for pulsed voltage
        /// compliances.
        /// </summary>
        private static readonly
            IQualifiedDouble[] typicalVCompliances
            = new IQualifiedDouble[]
            {
                new FullScaleQualifiedDouble(0.0),
                new FullScaleQualifiedDouble(0.1),
                new FullScaleQualifiedDouble(1.0),
                new FullScaleQualifiedDouble(10.0),
                new FullScaleQualifiedDouble(100.0),
                new FullScaleQualifiedDouble(200.0),
                new FullScaleQualifiedDouble(Is500AOfIs2000A1ppm),
                new FullScaleQualifiedDouble(750.0),
                new FullScaleQualifiedDouble(Is1500AOfIs2000A1ppm),
                new FullScaleQualifiedDouble(3000.0),
            };
        /// <summary>
        /// The first entry comes from the base CreatePowerComplianceOff and sits ahead of the
        /// numeric values 0.001 to 100. The largest numeric entry stays below the MaxPower of 200.
        /// Static initializers run in declaration order, and this one depends only on the base
        /// method.
        /// </summary>
        private static readonly
            IQualifiedDouble[] typicalPowerCompliances
            = new IQualifiedDouble[]
            {
                CreatePowerComplianceOff(),
                new FullScaleQualifiedDouble(0.001),
                new FullScaleQualifiedDouble(0.01),
                new FullScaleQualifiedDouble(0.1),
                new FullScaleQualifiedDouble(1.0),
                new FullScaleQualifiedDouble(4.0),
                new FullScaleQualifiedDouble(10.0),
                new FullScaleQualifiedDouble(20.0),
                new FullScaleQualifiedDouble(40.0),
                new FullScaleQualifiedDouble(80.0),
                new FullScaleQualifiedDouble(100.0),
            }; 
        /// <summary>
        /// Thirty-three values symmetric about zero, from -1500 to 1500. The largest magnitude
        /// equals the last key in both iPulsePeakBases and iPulsePeakTimings, so every listed peak
        /// is found by those lookups without throwing.
        /// </summary>
        private static readonly
            IQualifiedDouble[] typicalIPulsePeaks
            = new IQualifiedDouble[]
            {
                new FullScaleQualifiedDouble(-1500.0),
                new FullScaleQualifiedDouble(-1000.0),
                new FullScaleQualifiedDouble(-500.0),
                new FullScaleQualifiedDouble(-200.0),
                new FullScaleQualifiedDouble(-100.0),
                new FullScaleQualifiedDouble(-50.0),
                new FullScaleQualifiedDouble(-40.0),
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
                new FullScaleQualifiedDouble(40.0),
                new FullScaleQualifiedDouble(50.0),
                new FullScaleQualifiedDouble(100.0),
                new FullScaleQualifiedDouble(200.0),
                new FullScaleQualifiedDouble(Is500AOfIs2000A1ppm),
                new FullScaleQualifiedDouble(1000.0),
                new FullScaleQualifiedDouble(Is1500AOfIs2000A1ppm),
            }; 
        /// <summary>
        /// Seventeen values from 0 to 1500: zero followed by exactly the positive half of
        /// typicalIPulsePeaks.
        /// </summary>
        private static readonly
            IQualifiedDouble[] typicalPulsedICompliances
            = new IQualifiedDouble[]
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
                new FullScaleQualifiedDouble(40.0),
                new FullScaleQualifiedDouble(50.0),
                new FullScaleQualifiedDouble(100.0),
                new FullScaleQualifiedDouble(200.0),
                new FullScaleQualifiedDouble(Is500AOfIs2000A1ppm),
                new FullScaleQualifiedDouble(1000.0),
                new FullScaleQualifiedDouble(Is1500AOfIs2000A1ppm),
            }; 
        /// <summary>
        /// The off entry comes first, then values up to 22500, the same figure that MaxPulsedPower
        /// returns.
        /// </summary>
        private static readonly
            IQualifiedDouble[] typicalPulsedPowerCompliances
            = new IQualifiedDouble[]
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
                new FullScaleQualifiedDouble(600.0),
                new FullScaleQualifiedDouble(800.0),
                new FullScaleQualifiedDouble(22500.0),
            };


        /// <summary>
        /// Returns the shared static qualifier, so callers comparing by reference always see the
        /// same object.
        /// </summary>
        public override SmuQualifier Qualifier
        {
            get { return qualifier; }
        }

        /// <summary>
        /// Direct sampling is reported as available. The two properties below give its fixed
        /// resolution and its largest sample count.
        /// </summary>
        public override Boolean SupportingDirectSampling
        {
            get { return true; }
        }

        public override Double DirectSamplingResolution
        {
            get { return 2E-6; }
        }

        public override Int32 MaxDirectSamplingCount
        {
            get { return 4001; }
        }

        public override SmuIsRangingSet IsRangings
        {
            get { return isRangings; }
        }

        public override SmuIsRangingSet PulsedIsRangings
        {
            get { return pulsedIsRangings; }
        }

        public override SmuVsRangingSet VsRangings
        {
            get { return vsRangings; }
        }

        public override SmuImRangingSet ImRangings
        {
            get { return imRangings; }
        }

        public override SmuVmRangingSet VmRangings
        {
            get { return vmRangings; }
        }

        /// <summary>
        /// DC power ceiling of 200. The highest typical power compliance, 100, stays under it.
        /// </summary>
        public override Double MaxPower
        {
            get { return 200.0; }
        }

        /// <summary>
        /// Pulsed power ceiling. It equals the last entry of typicalPulsedPowerCompliances, so that
        /// list never offers more than this limit.
        /// </summary>
        public override Double MaxPulsedPower
        {
            get { return 22500.0; }
        }

        public override Double PowerResolution
        {
            get { return 0.001; }
        }

        public override Boolean PowerComplianceApplicable
        {
            get { return true; }
        }

        public override Boolean OutputVoltageComparisonApplicable
        {
            get { return true; }
        }

        /// <summary>
        /// Read from the absolute maximum of the 1500 V source range rather than written as a
        /// literal, so it follows any change to that range's definition.
        /// </summary>
        public override Double MaxBipolarPulsedVs
        {
            get { return SmuVsRange.Vs1500V1ppm.AbsMaxValue; }
        }

        public override SmuPulseTimingTraits PulseTiming
        {
            get { return SmuPulseTimingTraits.VirtualSmu; }
        }

        /// <summary>
        /// Hands the DC ranging set and isRangeMap to the base SearchIsRange. The pulsed getter
        /// below passes the pulsed pair instead, and each set must be kept matched with its own
        /// map.
        /// </summary>
        public override SmuIsRange GetIsRange(SmuIsRanging ranging, Double source)
        {
            return SearchIsRange(isRangings, ranging, source, isRangeMap);
        }

        public override SmuIsRange GetPulsedIsRange(SmuIsRanging ranging, Double source)
        {
            return SearchIsRange(pulsedIsRangings, ranging, source, pulsedIsRangeMap);
        }

        /// <summary>
        /// Voltage counterpart, searching vsRangings with vsRangeMap.
        /// </summary>
        public override SmuVsRange GetVsRange(SmuVsRanging ranging, Double source)
        {
            return SearchVsRange(vsRangings, ranging, source, vsRangeMap);
        }

        /// <summary>
        /// Both directions of the DC limit read the same powerRanges table, so one edit there
        /// changes GetMaxVsFor and GetMaxIsFor together.
        /// </summary>
        public override Double GetMaxVsFor(Double isrc)
        {
            return SearchMaxVs(powerRanges, isrc);
        }

        public override Double GetMaxIsFor(Double vsrc)
        {
            return SearchMaxIs(powerRanges, vsrc);
        }

        /// <summary>
        /// Voltage-pulse base limit for a given current compliance, searched in
        /// vPulseBasePowerRanges. Because that table starts with the row (0, 1500), even a zero
        /// argument finds a row.
        /// </summary>
        public override Double GetMaxVPulseBaseForICompliance(Double value)
        {
            return SearchMaxVs(vPulseBasePowerRanges, value);
        }

        /// <summary>
        /// The peak getters here and GetMaxIComplianceForVPulsePeak and
        /// GetMaxVComplianceForIPulsePeak all search pulsePeakPowerRanges. A change to that table
        /// moves peak and compliance limits together.
        /// </summary>
        public override Double GetMaxVPulsePeakForICompliance(Double value)
        {
            return SearchMaxVs(pulsePeakPowerRanges, value);
        }

        /// <summary>
        /// Current-pulse base limit for a voltage compliance, searched in iPulseBasePowerRanges,
        /// not in the DC table.
        /// </summary>
        public override Double GetMaxIPulseBaseForVCompliance(Double value)
        {
            return SearchMaxIs(iPulseBasePowerRanges, value);
        }

        public override Double GetMaxIPulsePeakForVCompliance(Double value)
        {
            return SearchMaxIs(pulsePeakPowerRanges, value);
        }

        public override Double GetMaxVPulseBaseForVPulsePeak(Double value)
        {
            return SearchMaxVs(vPulseBasePowerRanges, 0);
        }

        /// <summary>
        /// Takes the absolute peak and returns the value of the first iPulsePeakBases entry whose
        /// key is at least that large. Example: -30 becomes 30, is above 2.0, fits under 40.0, and
        /// returns 0.2. A peak of 1.5 returns 2.0, and 1000 returns 0.0.
        /// </summary>
        public override Double GetMaxIPulseBaseForIPulsePeak(Double value)
        {
            // The sign is dropped so that negative and positive peaks of the same size share one
            // limit.
            value = Math.Abs(value);

            foreach (var entry in iPulsePeakBases)
            {
                if (value <= entry.Key)
                {
                    return entry.Value;
                }
            }

            // Reached when the magnitude exceeds 1500, or when the value is NaN, since every
            // comparison with NaN is false.
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Reverse lookups on the pulse-base tables: this one on vPulseBasePowerRanges, the next
        /// one on iPulseBasePowerRanges.
        /// </summary>
        public override Double GetMaxIComplianceForVPulseBase(Double value)
        {
            return SearchMaxIs(vPulseBasePowerRanges, value);
        }

        public override Double GetMaxVComplianceForIPulseBase(Double value)
        {
            return SearchMaxVs(iPulseBasePowerRanges, value);
        }

        public override Double GetMaxIComplianceForVPulsePeak(Double value)
        {
            return SearchMaxIs(pulsePeakPowerRanges, value);
        }

        public override Double GetMaxVComplianceForIPulsePeak(Double value)
        {
            return SearchMaxVs(pulsePeakPowerRanges, value);
        }

        /// <summary>
        /// A fixed 10000, independent of range or mode.
        /// </summary>
        public override Double GetMaxOutputVoltageComparison()
        {
            return 10000;
        }

        /// <summary>
        /// The peak-current and current-compliance timing getters share SearchIPulsePeakTiming, so
        /// values of equal size get the same bounds and traits.
        /// </summary>
        public override KeyValuePair<Double, SmuPulseTimingTraits> GetPulseTimingForIPulsePeak(Double value)
        {
            return SearchIPulsePeakTiming(value);
        }

        public override KeyValuePair<Double, SmuPulseTimingTraits> GetPulseTimingForICompliance(Double value)
        {
            return SearchIPulsePeakTiming(value);
        }

        /// <summary>
        /// Wraps the value with the DC current resolution table. The pulsed and voltage variants
        /// below differ only in the table they pass.
        /// </summary>
        public override IQualifiedDouble CreateAutoRangingIsValue(Double value)
        {
            return new ResolutionRangingQualifiedDouble(isResolutionTable, value);
        }

        public override IQualifiedDouble CreateAutoRangingPulsedIsValue(Double value)
        {
            return new ResolutionRangingQualifiedDouble(pulsedIsResolutionTable, value);
        }

        public override IQualifiedDouble CreateAutoRangingVsValue(Double value)
        {
            return new ResolutionRangingQualifiedDouble(vsResolutionTable, value);
        }

        /// <summary>
        /// Returns the static array itself, not a copy. A caller writing into it changes what every
        /// later caller sees, including other getters that return the same array.
        /// </summary>
        public override IQualifiedDouble[] GetTypicalISources()
        {
            return typicalISources;
        }

        public override IQualifiedDouble[] GetTypicalVCompliances()
        {
            return typicalVCompliances;
        }

        public override IQualifiedDouble[] GetTypicalVSources()
        {
            return typicalVSources;
        }

        public override IQualifiedDouble[] GetTypicalICompliances()
        {
            return typicalICompliances;
        }

        public override IQualifiedDouble[] GetTypicalPowerCompliances()
        {
            return typicalPowerCompliances;
        }

        /// <summary>
        /// Current pulse bases reuse the DC current-source list, while peaks have their own wider
        /// list.
        /// </summary>
        public override IQualifiedDouble[] GetTypicalIPulseBases()
        {
            return typicalISources;
        }

        public override IQualifiedDouble[] GetTypicalIPulsePeaks()
        {
            return typicalIPulsePeaks;
        }

        /// <summary>
        /// Pulsed voltage compliances share the DC voltage compliance list.
        /// </summary>
        public override IQualifiedDouble[] GetTypicalPulsedVCompliances()
        {
            return typicalVCompliances;
        }

        public override IQualifiedDouble[] GetTypicalVPulseBases()
        {
            return typicalVSources;
        }

        /// <summary>
        /// Voltage peaks and bases both use typicalVSources, unlike the current side, which keeps a
        /// separate peak list.
        /// </summary>
        public override IQualifiedDouble[] GetTypicalVPulsePeaks()
        {
            return typicalVSources;
        }

        public override IQualifiedDouble[] GetTypicalPulsedICompliances()
        {
            return typicalPulsedICompliances;
        }

        public override IQualifiedDouble[] GetTypicalPulsedPowerCompliances()
        {
            return typicalPulsedPowerCompliances;
        }

        /// <summary>
        /// Returns AdcType.Set unchanged, with no filtering specific to this unit.
        /// </summary>
        public override AdcTypeSet GetAdcTypes()
        {
            return AdcType.Set;
        }

        /// <summary>
        /// Returns Cmm.AllModes as the monitorable set.
        /// </summary>
        public override Agilent.B1500.DataModels.ISet<Modes> GetMonitorables()
        {
            return Cmm.AllModes;
        }

        /// <summary>
        /// Returns default(Modes), the zero value of that type, rather than a named member.
        /// </summary>
        public override Modes GetDefaultMonitorable()
        {
            return default(Modes);
        }

        /// <summary>
        /// The default current-measure ranging is 1 nA limited auto, one of the entries in
        /// imRangings.
        /// </summary>
        public override SmuImRanging GetDefaultImRanging()
        {
            return SmuImRanging.Im1nALimitedAuto;
        }

        /// <summary>
        /// Returns Switch.Set unchanged. The pulse filter switch below defaults to Off.
        /// </summary>
        public override SwitchSet GetSeriesResistorSwitches()
        {
            return Switch.Set;
        }

        public override Switch GetDefaultPulseFilterSwitch()
        {
            return Switch.Off;
        }


        /// <summary>
        /// Walks iPulsePeakTimings in order using the absolute value and remembers the previous
        /// key. It returns that previous key paired with the traits of the first entry whose key is
        /// at least the value. Example: 0.5 is above 0.11, fits under 1.1, and returns (0.11,
        /// Hvcu605WRange). A value of 600 returns (500, Uhcu22500WRange).
        /// </summary>
        private KeyValuePair<Double, SmuPulseTimingTraits> SearchIPulsePeakTiming(Double value)
        {
            value = Math.Abs(value);

            // NaN stands in when no earlier entry exists. Values up to 0.11 therefore come back
            // with a NaN key, and callers must test it with Double.IsNaN, because an equality
            // check against NaN is always false.
            var last = Double.NaN;

            foreach (var entry in iPulsePeakTimings)
            {
                if (value <= entry.Key)
                {
                    return new KeyValuePair<Double, SmuPulseTimingTraits>(last, entry.Value);
                }

                // Updated only after a failed comparison, so it always holds the bound just below
                // the entry that matches.
                last = entry.Key;
            }
            
            // Thrown for magnitudes above 1500 or for NaN input, the same limits as
            // GetMaxIPulseBaseForIPulsePeak.
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Picks a fixed current-measure ranging through the base SearchImFixedRanging, using the
        /// DC isRangeMap. The pulsed ranges above 2 A do not appear in that map.
        /// </summary>
        public override SmuImRanging GetImFixedRanging(Double source)
        {
            return SearchImFixedRanging(isRangeMap, source);
        }

        /// <summary>
        /// Voltage counterpart, reading vsRangeMap through the base SearchVmFixedRanging.
        /// </summary>
        public override SmuVmRanging GetVmFixedRanging(Double source)
        {
            return SearchVmFixedRanging(vsRangeMap, source);
        }
    }
}
