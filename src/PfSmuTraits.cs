/*
 * Describes one SMU model's capabilities to the instrumentation model: its source and measure
 * rangings, the fixed ranges behind them, power limits, pulse limits and timing, and typical
 * values to offer for sources and compliances. The static constructor builds every table once per
 * type, so all instances share the same data. Most overrides either return one of these tables or
 * pass it to an inherited search helper (SearchIsRange, SearchVsRange, SearchMaxVs, SearchMaxIs,
 * and the fixed-ranging searches). Two lookups are done locally, both by walking an ascending
 * table on the absolute pulse-peak current: GetMaxIPulseBaseForIPulsePeak and
 * SearchIPulsePeakTiming.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    using Agilent.B1500.DataModels;
    using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
    using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;
    using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Fills in the abstract SmuTraits members with constant tables and simple lookups. It holds no
    /// per-instance state, so any instance gives the same answers as any other.
    /// </summary>
    public class PfSmuTraits : SmuTraits
    {
        /// <summary>
        /// Shared by all four power-range tables and by MaxBipolarPulsedVs. Changing it moves the
        /// voltage argument of every PowerRange and the bipolar pulse limit together.
        /// </summary>
        private const double Vs30VOfVs40V1ppm = 30.000000000000004;

        /// <summary>
        /// Single qualifier instance, handed out by the Qualifier property.
        /// </summary>
        private static readonly PfSmuQualifier qualifier;

        /// <summary>
        /// Rangings allowed for DC current sourcing. The companion resolution table backs the
        /// values made by CreateAutoRangingIsValue.
        /// </summary>
        private static readonly SmuIsRangingSet isRangings;
        private static readonly ResolutionTable isResolutionTable;

        /// <summary>
        /// Same as the DC current tables, plus the 1 A limited-auto ranging and 1 A range, which
        /// exist only for pulsed current.
        /// </summary>
        private static readonly SmuIsRangingSet pulsedIsRangings;
        private static readonly ResolutionTable pulsedIsResolutionTable;

        /// <summary>
        /// Voltage-source rangings and the resolution table used by CreateAutoRangingVsValue.
        /// </summary>
        private static readonly SmuVsRangingSet vsRangings;
        private static readonly ResolutionTable vsResolutionTable;

        /// <summary>
        /// Measurement rangings offer both limited-auto and fixed variants; sourcing offers only
        /// auto and limited-auto.
        /// </summary>
        private static readonly SmuImRangingSet imRangings;
        private static readonly SmuVmRangingSet vmRangings;

        /// <summary>
        /// Each pair ties a limited-auto ranging to the fixed range with the same full scale. The
        /// auto rangings have no entry. isRangeMap and vsRangeMap also drive the fixed Im and Vm
        /// ranging searches.
        /// </summary>
        private static readonly IsPair[] isRangeMap;
        private static readonly IsPair[] pulsedIsRangeMap;
        private static readonly VsPair[] vsRangeMap;

        /// <summary>
        /// One-entry power tables consumed by SearchMaxVs and SearchMaxIs. The main and
        /// current-pulse-base tables use 0.1 as the second argument; the voltage-pulse-base and
        /// pulse-peak tables use 1.0.
        /// </summary>
        private static readonly PowerRange[] powerRanges;
        private static readonly PowerRange[] vPulseBasePowerRanges;
        private static readonly PowerRange[] iPulseBasePowerRanges;
        private static readonly PowerRange[] pulsePeakPowerRanges;

        /// <summary>
        /// Ascending by absolute pulse-peak current; each value is the largest base current allowed
        /// for peaks up to that key. Entries must stay in ascending key order, because the lookup
        /// returns the first key that is not exceeded.
        /// </summary>
        private static readonly KeyValuePair<double, double>[] iPulsePeakBases;
        /// <summary>
        /// Ascending by absolute current: peaks up to 0.1 use the ordinary timing, and peaks above
        /// 0.1 and up to 1.0 use the 1 A-range timing.
        /// </summary>
        private static readonly KeyValuePair<double, SmuPulseTimingTraits>[] iPulsePeakTimings;

        /// <summary>
        /// Arrays handed to callers to present as preset values. The getters return these arrays
        /// themselves, not copies, and several getters share one array.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalISources;
        private static readonly IQualifiedDouble[] typicalVSources;
        private static readonly IQualifiedDouble[] typicalICompliances;
        private static readonly IQualifiedDouble[] typicalVCompliances;
        private static readonly IQualifiedDouble[] typicalPowerCompliances;
        private static readonly IQualifiedDouble[] typicalIPulsePeaks;
        private static readonly IQualifiedDouble[] typicalPulsedICompliances;
        private static readonly IQualifiedDouble[] typicalPulsedPowerCompliances;

        /// <summary>
        /// Runs once, before first use of the type, and assigns every static readonly field; these
        /// fields are never reassigned afterwards.
        /// </summary>
        static PfSmuTraits()
        {
            qualifier = new PfSmuQualifier();

            // The limited-auto entries stop at 100 mA, matching the largest range in
            // isResolutionTable and isRangeMap.
            isRangings = new SmuIsRangingSet(new SmuIsRanging[]
            {
                SmuIsRanging.IsAuto,
                SmuIsRanging.Is10uALimitedAuto,
                SmuIsRanging.Is100uALimitedAuto,
                SmuIsRanging.Is1mALimitedAuto,
                SmuIsRanging.Is10mALimitedAuto,
                SmuIsRanging.Is100mALimitedAuto,
            });

            // Ranges listed from smallest to largest full scale, in the same order as the
            // limited-auto rangings above.
            isResolutionTable = CreateResolutionTable(new SmuIsRange[]
            {
                SmuIsRange.Is10uA1ppm,
                SmuIsRange.Is100uA1ppm,
                SmuIsRange.Is1mA1ppm,
                SmuIsRange.Is10mA1ppm,
                SmuIsRange.Is100mAMax1ppm,
            });

            // Same list as isRangings with Is1ALimitedAuto appended.
            pulsedIsRangings = new SmuIsRangingSet(new SmuIsRanging[]
            {
                SmuIsRanging.IsAuto,
                SmuIsRanging.Is10uALimitedAuto,
                SmuIsRanging.Is100uALimitedAuto,
                SmuIsRanging.Is1mALimitedAuto,
                SmuIsRanging.Is10mALimitedAuto,
                SmuIsRanging.Is100mALimitedAuto,
                SmuIsRanging.Is1ALimitedAuto,
            });

            // Adds Is1AMax1ppm so pulsed auto-ranging values can reach the 1 A range.
            pulsedIsResolutionTable = CreateResolutionTable(new SmuIsRange[]
            {
                SmuIsRange.Is10uA1ppm,
                SmuIsRange.Is100uA1ppm,
                SmuIsRange.Is1mA1ppm,
                SmuIsRange.Is10mA1ppm,
                SmuIsRange.Is100mAMax1ppm,
                SmuIsRange.Is1AMax1ppm,
            });

            // Voltage rangings reach 40 V, while typical voltage sources stop at ±30.
            vsRangings = new SmuVsRangingSet(new SmuVsRanging[]
            {
                SmuVsRanging.VsAuto,
                SmuVsRanging.Vs200mVLimitedAuto,
                SmuVsRanging.Vs2VLimitedAuto,
                SmuVsRanging.Vs20VLimitedAuto,
                SmuVsRanging.Vs40VLimitedAuto,
            });

            vsResolutionTable = CreateResolutionTable(new SmuVsRange[]
            {
                SmuVsRange.Vs200mV1ppm,
                SmuVsRange.Vs2V1ppm,
                SmuVsRange.Vs20V1ppm,
                SmuVsRange.Vs40V1ppm,
            });

            // Five fixed measurement rangings mirror the five limited-auto ones from 10 µA to 100
            // mA; there is no 1 A measurement ranging.
            imRangings = new SmuImRangingSet(new SmuImRanging[]
            {
                SmuImRanging.ImAuto,
                SmuImRanging.Im10uALimitedAuto,
                SmuImRanging.Im100uALimitedAuto,
                SmuImRanging.Im1mALimitedAuto,
                SmuImRanging.Im10mALimitedAuto,
                SmuImRanging.Im100mALimitedAuto,
                SmuImRanging.Im10uAFixed,
                SmuImRanging.Im100uAFixed,
                SmuImRanging.Im1mAFixed,
                SmuImRanging.Im10mAFixed,
                SmuImRanging.Im100mAFixed,
            });

            // Fixed voltage measurement rangings cover the same four ranges as vsRangeMap.
            vmRangings = new SmuVmRangingSet(new SmuVmRanging[]
            {
                SmuVmRanging.VmAuto,
                SmuVmRanging.Vm200mVLimitedAuto,
                SmuVmRanging.Vm2VLimitedAuto,
                SmuVmRanging.Vm20VLimitedAuto,
                SmuVmRanging.Vm40VLimitedAuto,
                SmuVmRanging.Vm200mVFixed,
                SmuVmRanging.Vm2VFixed,
                SmuVmRanging.Vm20VFixed,
                SmuVmRanging.Vm40VFixed,
            });

            // isRangeMap
            isRangeMap = new IsPair[]
            {
                new IsPair(SmuIsRanging.Is10uALimitedAuto, SmuIsRange.Is10uA1ppm),
                new IsPair(SmuIsRanging.Is100uALimitedAuto, SmuIsRange.Is100uA1ppm),
                new IsPair(SmuIsRanging.Is1mALimitedAuto, SmuIsRange.Is1mA1ppm),
                new IsPair(SmuIsRanging.Is10mALimitedAuto, SmuIsRange.Is10mA1ppm),
                new IsPair(SmuIsRanging.Is100mALimitedAuto, SmuIsRange.Is100mAMax1ppm),
            };

            // pulsedIsRangeMap
            pulsedIsRangeMap = new IsPair[]
            {
                new IsPair(SmuIsRanging.Is10uALimitedAuto, SmuIsRange.Is10uA1ppm),
                new IsPair(SmuIsRanging.Is100uALimitedAuto, SmuIsRange.Is100uA1ppm),
                new IsPair(SmuIsRanging.Is1mALimitedAuto, SmuIsRange.Is1mA1ppm),
                new IsPair(SmuIsRanging.Is10mALimitedAuto, SmuIsRange.Is10mA1ppm),
                new IsPair(SmuIsRanging.Is100mALimitedAuto, SmuIsRange.Is100mAMax1ppm),
                new IsPair(SmuIsRanging.Is1ALimitedAuto, SmuIsRange.Is1AMax1ppm),
            };

            // vsRangeMap
            vsRangeMap = new VsPair[]
            {
                new VsPair(SmuVsRanging.Vs200mVLimitedAuto, SmuVsRange.Vs200mV1ppm),
                new VsPair(SmuVsRanging.Vs2VLimitedAuto, SmuVsRange.Vs2V1ppm),
                new VsPair(SmuVsRanging.Vs20VLimitedAuto, SmuVsRange.Vs20V1ppm),
                new VsPair(SmuVsRanging.Vs40VLimitedAuto, SmuVsRange.Vs40V1ppm),
            };

            // Used by GetMaxVsFor and GetMaxIsFor for DC sourcing.
            powerRanges = new PowerRange[]
            {
                new PowerRange(Vs30VOfVs40V1ppm, 0.1),
            };

            // Used for voltage-pulse-base checks and for the maximum current compliance at a given
            // base voltage.
            vPulseBasePowerRanges = new PowerRange[]
            {
                new PowerRange(Vs30VOfVs40V1ppm, 1.0),
            };

            iPulseBasePowerRanges = new PowerRange[]
            {
                new PowerRange(Vs30VOfVs40V1ppm, 0.1),
            };

            pulsePeakPowerRanges = new PowerRange[]
            {
                new PowerRange(Vs30VOfVs40V1ppm, 1.0),
            };

            // Worked example: a peak of −0.5 A becomes 0.5, exceeds the 0.1 key, falls within 1.0,
            // and yields a base limit of 0.05 A.
            iPulsePeakBases = new KeyValuePair<double, double>[]
            {
                new KeyValuePair<double, double>(0.1, 0.1),
                new KeyValuePair<double, double>(1.0, 0.05),
            };

            // Read only through SearchIPulsePeakTiming, which reports the lower bound of the
            // matched bracket along with the timing.
            iPulsePeakTimings = new KeyValuePair<double, SmuPulseTimingTraits>[]
            {
                new KeyValuePair<double, SmuPulseTimingTraits>(0.1, SmuPulseTimingTraits.PfSmu),
                new KeyValuePair<double, SmuPulseTimingTraits>(1.0, SmuPulseTimingTraits.PfSmu1ARange),
            };

            // Symmetric around zero in decade steps, with ±50 mA added between 10 mA and 100 mA.
            // Also served as the typical current pulse bases.
            typicalISources = new IQualifiedDouble[]
            {
                new FullScaleQualifiedDouble(-0.1),

                new FullScaleQualifiedDouble(-0.05),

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

                new FullScaleQualifiedDouble(0.05),

                new FullScaleQualifiedDouble(0.1),
            };

            // Symmetric ±30 V presets; the same array also serves as typical voltage pulse bases
            // and peaks.
            typicalVSources = new IQualifiedDouble[]
            {
                new FullScaleQualifiedDouble(-30.0),

                new FullScaleQualifiedDouble(-20.0),

                new FullScaleQualifiedDouble(-10.0),

                new FullScaleQualifiedDouble(-1.0),

                new FullScaleQualifiedDouble(-0.1),

                new FullScaleQualifiedDouble(0.0),

                new FullScaleQualifiedDouble(0.1),

                new FullScaleQualifiedDouble(1.0),

                new FullScaleQualifiedDouble(10.0),

                new FullScaleQualifiedDouble(20.0),

                new FullScaleQualifiedDouble(30.0),
            };

            // DC current compliance presets from 0 to 100 mA.
            typicalICompliances = new IQualifiedDouble[]
            {
                new FullScaleQualifiedDouble(0.0),

                new FullScaleQualifiedDouble(0.000001),

                new FullScaleQualifiedDouble(0.00001),

                new FullScaleQualifiedDouble(0.0001),

                new FullScaleQualifiedDouble(0.001),

                new FullScaleQualifiedDouble(0.01),

                new FullScaleQualifiedDouble(0.1),
            };

            // Voltage compliance presets, also returned for pulsed voltage compliance.
            typicalVCompliances = new IQualifiedDouble[]
            {
                new FullScaleQualifiedDouble(0.0),

                new FullScaleQualifiedDouble(0.1),

                new FullScaleQualifiedDouble(1.0),

                new FullScaleQualifiedDouble(10.0),

                new FullScaleQualifiedDouble(20.0),

                new FullScaleQualifiedDouble(30.0),
            };

            // Starts with the off entry from CreatePowerComplianceOff; the largest numeric preset,
            // 3.0, equals MaxPower.
            typicalPowerCompliances = new IQualifiedDouble[]
            {
                CreatePowerComplianceOff(),

                new FullScaleQualifiedDouble(0.001),

                new FullScaleQualifiedDouble(0.01),

                new FullScaleQualifiedDouble(0.1),

                new FullScaleQualifiedDouble(1.0),

                new FullScaleQualifiedDouble(3.0),
            };

            // Extends the current-source presets to ±1 A for pulse peaks, and omits the ±50 mA
            // steps.
            typicalIPulsePeaks = new IQualifiedDouble[]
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

            // Same as typicalICompliances plus 1.0 A for pulsed operation.
            typicalPulsedICompliances = new IQualifiedDouble[]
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

            // Off entry first, then values up to 30.0, which equals MaxPulsedPower.
            typicalPulsedPowerCompliances = new IQualifiedDouble[]
            {
                CreatePowerComplianceOff(),

                new FullScaleQualifiedDouble(0.001),

                new FullScaleQualifiedDouble(0.01),

                new FullScaleQualifiedDouble(0.1),

                new FullScaleQualifiedDouble(1.0),

                new FullScaleQualifiedDouble(10.0),

                new FullScaleQualifiedDouble(20.0),

                new FullScaleQualifiedDouble(30.0),
            };
        }


        public override SmuQualifier Qualifier
        {
            get { return qualifier; }
        }

        public override bool SupportingDirectSampling
        {
            get { return true; }
        }

        /// <summary>
        /// Fixed values for direct sampling, not derived from any table above.
        /// </summary>
        public override double DirectSamplingResolution
        {
            get { return 2e-6; }
        }

        public override int MaxDirectSamplingCount
        {
            get { return 2001; }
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
        /// DC power limit; typicalPowerCompliances tops out at this value.
        /// </summary>
        public override double MaxPower
        {
            get { return 3.0; }
        }

        /// <summary>
        /// Pulsed power limit; typicalPulsedPowerCompliances tops out at this value.
        /// </summary>
        public override double MaxPulsedPower
        {
            get { return 30.0; }
        }

        public override double PowerResolution
        {
            get { return 1e-3; }
        }

        public override bool PowerComplianceApplicable
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the same constant that sets the voltage argument of every power range.
        /// </summary>
        public override double MaxBipolarPulsedVs
        {
            get { return Vs30VOfVs40V1ppm; }
        }

        public override SmuPulseTimingTraits PulseTiming
        {
            get { return SmuPulseTimingTraits.PfSmu; }
        }

        /// <summary>
        /// Passes the DC ranging set and map to the inherited search, so a request involving 1 A
        /// uses only tables that have no 1 A entry.
        /// </summary>
        public override SmuIsRange GetIsRange(SmuIsRanging ranging, double source)
        {
            return SearchIsRange(isRangings, ranging, source, isRangeMap);
        }

        /// <summary>
        /// Uses the pulsed set and map, the only ones that contain the 1 A ranging and range.
        /// </summary>
        public override SmuIsRange GetPulsedIsRange(SmuIsRanging ranging, double source)
        {
            return SearchIsRange(pulsedIsRangings, ranging, source, pulsedIsRangeMap);
        }

        public override SmuVsRange GetVsRange(SmuVsRanging ranging, double source)
        {
            return SearchVsRange(vsRangings, ranging, source, vsRangeMap);
        }

        /// <summary>
        /// DC power limits: maximum voltage for a given source current, and maximum current for a
        /// given source voltage.
        /// </summary>
        public override double GetMaxVsFor(double isrc)
        {
            return SearchMaxVs(powerRanges, isrc);
        }

        public override double GetMaxIsFor(double vsrc)
        {
            return SearchMaxIs(powerRanges, vsrc);
        }

        /// <summary>
        /// The base limit is read from vPulseBasePowerRanges; the peak limit is read from
        /// pulsePeakPowerRanges.
        /// </summary>
        public override double GetMaxVPulseBaseForICompliance(double value)
        {
            return SearchMaxVs(vPulseBasePowerRanges, value);
        }

        public override double GetMaxVPulsePeakForICompliance(double value)
        {
            return SearchMaxVs(pulsePeakPowerRanges, value);
        }

        public override double GetMaxIPulseBaseForVCompliance(double value)
        {
            return SearchMaxIs(iPulseBasePowerRanges, value);
        }

        public override double GetMaxIPulsePeakForVCompliance(double value)
        {
            return SearchMaxIs(pulsePeakPowerRanges, value);
        }

        public override double GetMaxVPulseBaseForVPulsePeak(double value)
        {
            return SearchMaxVs(vPulseBasePowerRanges, 0.0);
        }

        /// <summary>
        /// Gives the largest current pulse base allowed for a given peak, matching the absolute
        /// peak against iPulsePeakBases in ascending order.
        /// </summary>
        public override double GetMaxIPulseBaseForIPulsePeak(double value)
        {
            // Sign is dropped so negative and positive peaks share one table.
            value = Math.Abs(value);

            for (var index = 0; index < iPulsePeakBases.Length; index++)
            {
                var item = iPulsePeakBases[index];
                // The comparison is inclusive: a peak of exactly 0.1 matches the first entry and
                // gets a base limit of 0.1.
                if (value <= item.Key)
                {
                    return item.Value;
                }
            }

            // Reached for peaks above 1.0, and also for NaN, since every comparison with NaN is
            // false.
            throw new ArgumentOutOfRangeException();
        }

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
            return SearchMaxIs(pulsePeakPowerRanges, value);
        }

        public override double GetMaxVComplianceForIPulsePeak(double value)
        {
            return SearchMaxVs(pulsePeakPowerRanges, value);
        }

        /// <summary>
        /// Peak and compliance values go through the same bracket search, so a current compliance
        /// above 0.1 selects the 1 A-range timing just as a peak does.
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
        /// Each auto-ranging value is tied to the matching resolution table: DC current, pulsed
        /// current, or voltage.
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
        /// Returns the shared static array; writing to an element changes what every later caller,
        /// and every other getter sharing that array, sees.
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
        /// Current pulse bases reuse the DC current-source presets, not the ±1 A pulse-peak
        /// presets.
        /// </summary>
        public override IQualifiedDouble[] GetTypicalIPulseBases()
        {
            return typicalISources;
        }

        public override IQualifiedDouble[] GetTypicalIPulsePeaks()
        {
            return typicalIPulsePeaks;
        }

        public override IQualifiedDouble[] GetTypicalPulsedVCompliances()
        {
            return typicalVCompliances;
        }

        /// <summary>
        /// Voltage pulse bases and peaks both reuse typicalVSources.
        /// </summary>
        public override IQualifiedDouble[] GetTypicalVPulseBases()
        {
            return typicalVSources;
        }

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

        public override AdcTypeSet GetAdcTypes()
        {
            return AdcType.HsAdcSingleton;
        }

        public override Agilent.B1500.DataModels.ISet<Cmm.Modes> GetMonitorables()
        {
            return Cmm.AllModes;
        }

        public override Cmm.Modes GetDefaultMonitorable()
        {
            return Cmm.Modes.Im;
        }

        public override SmuImRanging GetDefaultImRanging()
        {
            return SmuImRanging.Im10uALimitedAuto;
        }

        public override SwitchSet GetSeriesResistorSwitches()
        {
            return Switch.OffSingleton;
        }

        public override Switch GetDefaultPulseFilterSwitch()
        {
            return Switch.Off;
        }

        public override Switch GetDefaultFilterSwitch()
        {
            return Switch.Off;
        }

        /// <summary>
        /// Uses the non-pulsed current map, so fixed measurement rangings are searched only up to
        /// 100 mA, consistent with imRangings.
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
        /// Finds the first timing entry whose key is not below the absolute value and returns the
        /// previous key as the lower bound of that bracket. Worked examples: 0.05 returns (NaN,
        /// PfSmu), 0.5 returns (0.1, PfSmu1ARange), and 2.0 throws.
        /// </summary>
        private KeyValuePair<double, SmuPulseTimingTraits> SearchIPulsePeakTiming(double value)
        {
            value = Math.Abs(value);

            // NaN marks the first bracket, which has no lower bound.
            var low = double.NaN;
            for (var index = 0; index < iPulsePeakTimings.Length; index++)
            {
                var item = iPulsePeakTimings[index];
                if (value <= item.Key)
                {
                    // The returned key is the lower bound of the bracket, not the matched upper
                    // key.
                    return new KeyValuePair<double, SmuPulseTimingTraits>(low, item.Value);
                }

                // Carried forward so the next match can report this entry's key as its lower
                // bound.
                low = item.Key;
            }

            // Values above the largest key, or NaN, match no bracket.
            throw new ArgumentOutOfRangeException();
        }
    }
}
