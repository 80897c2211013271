/*
 * Describes the limits and choices of one SMU model: which source and measurement rangings it
 * accepts, which ranges those rangings resolve to, DC and pulsed power limits, pulse-timing tiers
 * by current, typical value lists and fixed defaults. All data sits in static readonly tables
 * built once per type and shared by every instance. The overrides either return those tables
 * directly or pass them to search helpers inherited from SmuTraits. Pulsed lookups use parallel
 * tables that extend the DC ones with a 40 A entry, so the same helper gives wider limits when a
 * pulsed getter is called. No method keeps state between calls, so call order does not matter.
 */
using System;
using System.Collections.Generic;
using TYPE = System.Double;

using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Concrete SmuTraits whose overrides only return or search the static tables below. Because
    /// every table is static, all instances of this class report identical limits.
    /// </summary>
    public class DualHcSmuTraits : SmuTraits
    {
        /// <summary>
        /// Single shared instance returned by Qualifier, so every instance hands out the same
        /// qualifier object.
        /// </summary>
        private static readonly DualHcSmuQualifier qualifier = new DualHcSmuQualifier();

        /// <summary>
        /// DC source-current rangings are auto plus limited-auto up to 2 A. There is no 40 A entry
        /// here, so DC sourcing can never select the 40 A range; that range exists only in the
        /// pulsed set.
        /// </summary>
        private static readonly SmuIsRangingSet isRangings = new SmuIsRangingSet(new[]
                                                                             {
                                                                                 SmuIsRanging.IsAuto,
                                                                                 SmuIsRanging.Is10uALimitedAuto,
                                                                                 SmuIsRanging.Is100uALimitedAuto,
                                                                                 SmuIsRanging.Is1mALimitedAuto,
                                                                                 SmuIsRanging.Is10mALimitedAuto,
                                                                                 SmuIsRanging.Is100mALimitedAuto,
                                                                                 SmuIsRanging.Is1ALimitedAuto,
                                                                                 SmuIsRanging.Is2ALimitedAuto,
                                                                             });
        /// <summary>
        /// Used by CreateAutoRangingIsValue. The ranges ascend in the same order as the ranges in
        /// isRangeMap, one per limited-auto ranging in isRangings.
        /// </summary>
        private static readonly ResolutionTable isResolutionTable = CreateResolutionTable(
            new[]
            {
                SmuIsRange.Is10uA1ppm,
                SmuIsRange.Is100uA1ppm,
                SmuIsRange.Is1mA1ppm,
                SmuIsRange.Is10mA1ppm,
                SmuIsRange.Is100mA1ppm,

                SmuIsRange.Is1AMax1ppm,
                SmuIsRange.Is2AMax1ppm,
            });

        /// <summary>
        /// The same as isRangings plus Is40ALimitedAuto. It is kept as a separate set so that
        /// pulsed sourcing can reach 40 A while DC sourcing stays capped at 2 A.
        /// </summary>
        private static readonly SmuIsRangingSet pulsedIsRangings = new SmuIsRangingSet(new[]
                                                                                   {
                                                                                       SmuIsRanging.IsAuto,
                                                                                       SmuIsRanging.Is10uALimitedAuto,
                                                                                       SmuIsRanging.Is100uALimitedAuto,
                                                                                       SmuIsRanging.Is1mALimitedAuto,
                                                                                       SmuIsRanging.Is10mALimitedAuto,
                                                                                       SmuIsRanging.Is100mALimitedAuto,
                                                                                       SmuIsRanging.Is1ALimitedAuto,
                                                                                       SmuIsRanging.Is2ALimitedAuto,
                                                                                       SmuIsRanging.Is40ALimitedAuto,
                                                                                   });
        /// <summary>
        /// Pulsed counterpart of isResolutionTable with the 40 A range added last. Used by
        /// CreateAutoRangingPulsedIsValue.
        /// </summary>
        private static readonly ResolutionTable pulsedIsResolutionTable = CreateResolutionTable(
            new[]
            {
                SmuIsRange.Is10uA1ppm,
                SmuIsRange.Is100uA1ppm,
                SmuIsRange.Is1mA1ppm,
                SmuIsRange.Is10mA1ppm,
                SmuIsRange.Is100mA1ppm,

                SmuIsRange.Is1AMax1ppm,
                SmuIsRange.Is2AMax1ppm,
                SmuIsRange.Is40AMax1ppm,
            });

        /// <summary>
        /// Voltage source rangings are auto plus limited-auto from 200 mV to 40 V. Each
        /// limited-auto entry has a matching pair in vsRangeMap.
        /// </summary>
        private static readonly SmuVsRangingSet vsRangings = new SmuVsRangingSet(new[]
                                                                             {
                                                                                 SmuVsRanging.VsAuto,

                                                                                 SmuVsRanging.Vs200mVLimitedAuto,
                                                                                 SmuVsRanging.Vs2VLimitedAuto,
                                                                                 SmuVsRanging.Vs20VLimitedAuto,
                                                                                 SmuVsRanging.Vs40VLimitedAuto,
                                                                             });
        /// <summary>
        /// Used by CreateAutoRangingVsValue. The top range, 40 V, is also the range whose
        /// AbsMaxValue sets MaxBipolarPulsedVs.
        /// </summary>
        private static readonly ResolutionTable vsResolutionTable = CreateResolutionTable(
            new[]
            {
                SmuVsRange.Vs200mV1ppm,
                SmuVsRange.Vs2V1ppm,
                SmuVsRange.Vs20V1ppm,
                SmuVsRange.Vs40V1ppm,
            });

        /// <summary>
        /// Current measurement rangings include limited-auto and fixed variants, both capped at 2
        /// A, so no 40 A measurement ranging is offered. The default from GetDefaultImRanging,
        /// Im10uALimitedAuto, is a member of this set.
        /// </summary>
        private static readonly SmuImRangingSet imRangings = new SmuImRangingSet(new[]
                                                                             {
                                                                                 SmuImRanging.ImAuto,
                                                                                 SmuImRanging.Im10uALimitedAuto,
                                                                                 SmuImRanging.Im100uALimitedAuto,
                                                                                 SmuImRanging.Im1mALimitedAuto,
                                                                                 SmuImRanging.Im10mALimitedAuto,
                                                                                 SmuImRanging.Im100mALimitedAuto,
                                                                                 SmuImRanging.Im1ALimitedAuto,
                                                                                 SmuImRanging.Im2ALimitedAuto,
                                                                                 SmuImRanging.Im10uAFixed,
                                                                                 SmuImRanging.Im100uAFixed,
                                                                                 SmuImRanging.Im1mAFixed,
                                                                                 SmuImRanging.Im10mAFixed,
                                                                                 SmuImRanging.Im100mAFixed,
                                                                                 SmuImRanging.Im1AFixed,
                                                                                 SmuImRanging.Im2AFixed,
                                                                             });
        /// <summary>
        /// Voltage measurement rangings mirror vsRangings and add a fixed ranging for each of the
        /// four voltage ranges.
        /// </summary>
        private static readonly SmuVmRangingSet vmRangings = new SmuVmRangingSet(new[]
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

        /// <summary>
        /// Pairs each DC limited-auto ranging with its range, smallest first. It feeds both
        /// GetIsRange and GetImFixedRanging, so editing it changes DC source ranging and fixed
        /// measurement ranging together.
        /// </summary>
        private static readonly IsPair[] isRangeMap =
            new[] {
                new IsPair(SmuIsRanging.Is10uALimitedAuto, SmuIsRange.Is10uA1ppm),
                new IsPair(SmuIsRanging.Is100uALimitedAuto, SmuIsRange.Is100uA1ppm),
                new IsPair(SmuIsRanging.Is1mALimitedAuto, SmuIsRange.Is1mA1ppm),
                new IsPair(SmuIsRanging.Is10mALimitedAuto, SmuIsRange.Is10mA1ppm),
                new IsPair(SmuIsRanging.Is100mALimitedAuto, SmuIsRange.Is100mA1ppm),
                new IsPair(SmuIsRanging.Is1ALimitedAuto, SmuIsRange.Is1AMax1ppm),
                new IsPair(SmuIsRanging.Is2ALimitedAuto, SmuIsRange.Is2AMax1ppm),
            };

        /// <summary>
        /// Pulsed map: isRangeMap plus the 40 A pair. Only GetPulsedIsRange uses it.
        /// </summary>
        private static readonly IsPair[] pulsedIsRangeMap =
            new[] {
                new IsPair(SmuIsRanging.Is10uALimitedAuto, SmuIsRange.Is10uA1ppm),
                new IsPair(SmuIsRanging.Is100uALimitedAuto, SmuIsRange.Is100uA1ppm),
                new IsPair(SmuIsRanging.Is1mALimitedAuto, SmuIsRange.Is1mA1ppm),
                new IsPair(SmuIsRanging.Is10mALimitedAuto, SmuIsRange.Is10mA1ppm),
                new IsPair(SmuIsRanging.Is100mALimitedAuto, SmuIsRange.Is100mA1ppm),
                new IsPair(SmuIsRanging.Is1ALimitedAuto, SmuIsRange.Is1AMax1ppm),
                new IsPair(SmuIsRanging.Is2ALimitedAuto, SmuIsRange.Is2AMax1ppm),
                new IsPair(SmuIsRanging.Is40ALimitedAuto, SmuIsRange.Is40AMax1ppm),
            };

        /// <summary>
        /// Shared by GetVsRange and GetVmFixedRanging, so voltage source ranging and fixed voltage
        /// measurement ranging resolve through the same four pairs.
        /// </summary>
        private static readonly VsPair[] vsRangeMap =
            new[] {
                new VsPair(SmuVsRanging.Vs200mVLimitedAuto, SmuVsRange.Vs200mV1ppm),
                new VsPair(SmuVsRanging.Vs2VLimitedAuto, SmuVsRange.Vs2V1ppm),
                new VsPair(SmuVsRanging.Vs20VLimitedAuto, SmuVsRange.Vs20V1ppm),
                new VsPair(SmuVsRanging.Vs40VLimitedAuto, SmuVsRange.Vs40V1ppm),
            };

        /// <summary>
        /// Single-entry DC power envelope searched by both GetMaxVsFor and GetMaxIsFor. Its numbers
        /// 40.0 and 2.0 equal the top DC voltage range (40 V) and top DC current range (2 A) above;
        /// what each argument means is fixed by PowerRange.
        /// </summary>
        private static readonly PowerRange[] powerRanges =
            new[] {
                new PowerRange(40.0, 2.0),
            };

        /// <summary>
        /// Adds a (20.0, 40.0) entry ahead of the DC entry, so voltage pulse-base lookups can reach
        /// 40 for lower values. It is searched for base voltage against current compliance and the
        /// reverse.
        /// </summary>
        private static readonly PowerRange[] vPulseBasePowerRanges =
            new[] {
                new PowerRange(20.0, 40.0),
                new PowerRange(40.0, 2.0),
            };

        /// <summary>
        /// Only the DC entry, so current pulse-base lookups are bounded exactly as DC sourcing is.
        /// </summary>
        private static readonly PowerRange[] iPulseBasePowerRanges =
            new[] {
                new PowerRange(40.0, 2.0),
            };

        /// <summary>
        /// Same entries as vPulseBasePowerRanges but a separate array, so peak and base limits can
        /// be edited independently. All four pulse-peak and compliance lookups in both directions
        /// search it.
        /// </summary>
        private static readonly PowerRange[] pulsePeakPowerRanges =
            new[] {
                new PowerRange(20.0, 40.0),
                new PowerRange(40.0, 2.0),
            };

        /// <summary>
        /// Key is an upper bound on the absolute pulse peak and value is the largest allowed base.
        /// Keys must ascend because GetMaxIPulseBaseForIPulsePeak returns the first key that covers
        /// the peak.
        /// </summary>
        private static readonly KeyValuePair<double, double>[] iPulsePeakBases =
            new[] {
                new KeyValuePair<double, double>(2.0, 2.0),
                new KeyValuePair<double, double>(40.0, 0.2),
            };

        /// <summary>
        /// Timing tiers keyed by an ascending absolute-current upper bound: up to 2 uses DualHcSmu
        /// and up to 40 uses DualHcSmu40ARange. SearchIPulsePeakTiming depends on this ascending
        /// order.
        /// </summary>
        private static readonly KeyValuePair<double, SmuPulseTimingTraits>[] iPulsePeakTimings =
            new[] {
                new KeyValuePair<double, SmuPulseTimingTraits>(2.0, SmuPulseTimingTraits.DualHcSmu),
                new KeyValuePair<double, SmuPulseTimingTraits>(40.0, SmuPulseTimingTraits.DualHcSmu40ARange),
            };

        /// <summary>
        /// Decade steps from 10 µA to 1 A on each side of zero, with ±2 A at the ends, matching the
        /// 2 A top DC range. GetTypicalISources and GetTypicalIPulseBases both return this same
        /// array.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalISources =
            new[] {
                new FullScaleQualifiedDouble(-2.0),

                new FullScaleQualifiedDouble(-1.0),
                new FullScaleQualifiedDouble(-0.1),
                new FullScaleQualifiedDouble(-0.01),
                new FullScaleQualifiedDouble(-0.001),
                new FullScaleQualifiedDouble(-0.0001),
                new FullScaleQualifiedDouble(-0.00001),
                new FullScaleQualifiedDouble(0.0),
                new FullScaleQualifiedDouble(+0.00001),
                new FullScaleQualifiedDouble(+0.0001),
                new FullScaleQualifiedDouble(+0.001),
                new FullScaleQualifiedDouble(+0.01),
                new FullScaleQualifiedDouble(+0.1),
                new FullScaleQualifiedDouble(+1.0),

                new FullScaleQualifiedDouble(2.0),
            };

        /// <summary>
        /// Steps from 0.1 V to 20 V on each side of zero, with ±40 V at the ends, matching the 40 V
        /// top range. Returned for V sources, V pulse bases and V pulse peaks.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalVSources =
            new[] {
                new FullScaleQualifiedDouble(-40.0),

                new FullScaleQualifiedDouble(-20.0),
                new FullScaleQualifiedDouble(-10.0),
                new FullScaleQualifiedDouble(-1.0),
                new FullScaleQualifiedDouble(-0.1),
                new FullScaleQualifiedDouble(0.0),
                new FullScaleQualifiedDouble(+0.1),
                new FullScaleQualifiedDouble(+1.0),
                new FullScaleQualifiedDouble(+10.0),
                new FullScaleQualifiedDouble(+20.0),

                new FullScaleQualifiedDouble(40.0),
            };

        /// <summary>
        /// Zero first, then decades up to 1 A, with 2 A last, the top DC current range.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalICompliances =
            new[] {
                new FullScaleQualifiedDouble(0.0),

                new FullScaleQualifiedDouble(0.00001),
                new FullScaleQualifiedDouble(0.0001),
                new FullScaleQualifiedDouble(0.001),
                new FullScaleQualifiedDouble(0.01),
                new FullScaleQualifiedDouble(0.1),
                new FullScaleQualifiedDouble(1.0),

                new FullScaleQualifiedDouble(2.0),
            };

        /// <summary>
        /// Zero first, then up to 40 V. It is returned for both DC and pulsed voltage compliances.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalVCompliances =
            new[] {
                new FullScaleQualifiedDouble(0.0),

                new FullScaleQualifiedDouble(0.1),
                new FullScaleQualifiedDouble(1.0),
                new FullScaleQualifiedDouble(10.0),
                new FullScaleQualifiedDouble(20.0),

                new FullScaleQualifiedDouble(40.0),
            };

        /// <summary>
        /// The first entry comes from CreatePowerComplianceOff. The last value, 80.0, equals
        /// MaxPower.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalPowerCompliances =
            new[] {
                CreatePowerComplianceOff(),

                new FullScaleQualifiedDouble(0.01),
                new FullScaleQualifiedDouble(0.1),
                new FullScaleQualifiedDouble(1.0),
                new FullScaleQualifiedDouble(10.0),
                new FullScaleQualifiedDouble(20.0),

                new FullScaleQualifiedDouble(40.0),
                new FullScaleQualifiedDouble(80.0),
            };

        /// <summary>
        /// Mirrors typicalISources but extends to ±40, matching the 40 A pulsed range, with extra
        /// ±10 and ±20 steps above 2.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalIPulsePeaks =
            new[] {
                new FullScaleQualifiedDouble(-40.0),

                new FullScaleQualifiedDouble(-20.0),
                new FullScaleQualifiedDouble(-10.0),
                new FullScaleQualifiedDouble(-2.0),
                new FullScaleQualifiedDouble(-1.0),
                new FullScaleQualifiedDouble(-0.1),
                new FullScaleQualifiedDouble(-0.01),
                new FullScaleQualifiedDouble(-0.001),
                new FullScaleQualifiedDouble(-0.0001),
                new FullScaleQualifiedDouble(+0.0),
                new FullScaleQualifiedDouble(+0.0001),
                new FullScaleQualifiedDouble(+0.001),
                new FullScaleQualifiedDouble(+0.01),
                new FullScaleQualifiedDouble(+0.1),
                new FullScaleQualifiedDouble(+1.0),
                new FullScaleQualifiedDouble(+2.0),
                new FullScaleQualifiedDouble(+10.0),
                new FullScaleQualifiedDouble(+20.0),

                new FullScaleQualifiedDouble(40.0),
            };

        /// <summary>
        /// Like typicalICompliances but reaching 40, the top pulsed current range. The 10 µA step
        /// is not included here.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalPulsedICompliances =
            new[] {
                new FullScaleQualifiedDouble(0.0),

                new FullScaleQualifiedDouble(0.0001),
                new FullScaleQualifiedDouble(0.001),
                new FullScaleQualifiedDouble(0.01),
                new FullScaleQualifiedDouble(0.1),
                new FullScaleQualifiedDouble(1.0),
                new FullScaleQualifiedDouble(2.0),
                new FullScaleQualifiedDouble(10.0),
                new FullScaleQualifiedDouble(20.0),

                new FullScaleQualifiedDouble(40.0),
            };

        /// <summary>
        /// Same start as typicalPowerCompliances but continues from 40 up to 800.0, which equals
        /// MaxPulsedPower.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalPulsedPowerCompliances =
            new[] {
                CreatePowerComplianceOff(),

                new FullScaleQualifiedDouble(0.01),
                new FullScaleQualifiedDouble(0.1),
                new FullScaleQualifiedDouble(1.0),
                new FullScaleQualifiedDouble(10.0),
                new FullScaleQualifiedDouble(20.0),

                new FullScaleQualifiedDouble(40.0),

                new FullScaleQualifiedDouble(100.0),
                new FullScaleQualifiedDouble(200.0),
                new FullScaleQualifiedDouble(400.0),
                new FullScaleQualifiedDouble(800.0),
            };

        /// <summary>
        /// Returns the shared static qualifier.
        /// </summary>
        public override SmuQualifier Qualifier { get { return qualifier; } }

        /// <summary>
        /// Direct-sampling capability is fixed: supported, with the resolution and maximum count
        /// given by these constants.
        /// </summary>
        public override bool SupportingDirectSampling { get { return true; } }
        public override double DirectSamplingResolution { get { return 2e-6; } }
        public override int MaxDirectSamplingCount { get { return 2001; } }
        /// <summary>
        /// Each ranging property returns the shared static set, so all callers see one instance per
        /// set.
        /// </summary>
        public override SmuIsRangingSet IsRangings { get { return isRangings; } }
        public override SmuIsRangingSet PulsedIsRangings { get { return pulsedIsRangings; } }
        public override SmuVsRangingSet VsRangings { get { return vsRangings; } }
        public override SmuImRangingSet ImRangings { get { return imRangings; } }
        public override SmuVmRangingSet VmRangings { get { return vmRangings; } }

        /// <summary>
        /// The DC and pulsed power limits equal the last entries of typicalPowerCompliances and
        /// typicalPulsedPowerCompliances. Keep them aligned when editing either side.
        /// </summary>
        public override double MaxPower { get { return 80.0; } }
        public override double MaxPulsedPower { get { return 800.0; } }
        public override double PowerResolution { get { return 0.002; } }
        public override bool PowerComplianceApplicable { get { return true; } }

        /// <summary>
        /// Derived from the 40 V range's AbsMaxValue rather than a literal, so it follows that
        /// range's definition.
        /// </summary>
        public override double MaxBipolarPulsedVs { get { return SmuVsRange.Vs40V1ppm.AbsMaxValue; } }
        /// <summary>
        /// Default timing is the DualHcSmu tier, which is also the tier for pulse currents up to 2
        /// in iPulsePeakTimings.
        /// </summary>
        public override SmuPulseTimingTraits PulseTiming { get { return SmuPulseTimingTraits.DualHcSmu; } }

        /// <summary>
        /// Hands the DC ranging set and DC map to the inherited SearchIsRange, which resolves the
        /// ranging and source value to a range.
        /// </summary>
        public override SmuIsRange GetIsRange(SmuIsRanging ranging, TYPE source)
        {
            return SearchIsRange(isRangings, ranging, source,
                                 isRangeMap);
        }

        /// <summary>
        /// Same search as GetIsRange, but with the pulsed set and map, so Is40ALimitedAuto can
        /// resolve to Is40AMax1ppm here.
        /// </summary>
        public override SmuIsRange GetPulsedIsRange(SmuIsRanging ranging, TYPE source)
        {
            return SearchIsRange(pulsedIsRangings, ranging, source,
                                 pulsedIsRangeMap);
        }

        /// <summary>
        /// Voltage counterpart of GetIsRange, using vsRangings and vsRangeMap.
        /// </summary>
        public override SmuVsRange GetVsRange(SmuVsRanging ranging, TYPE source)
        {
            return SearchVsRange(vsRangings, ranging, source,
                                 vsRangeMap);
        }

        /// <summary>
        /// GetMaxVsFor and GetMaxIsFor both search the single-entry powerRanges table, in opposite
        /// directions.
        /// </summary>
        public override TYPE GetMaxVsFor(TYPE isrc)
        {
            return SearchMaxVs(powerRanges, isrc);
        }

        public override TYPE GetMaxIsFor(TYPE vsrc)
        {
            return SearchMaxIs(powerRanges, vsrc);
        }

        /// <summary>
        /// Base voltage allowed for a given current compliance, searched in the two-entry base
        /// table.
        /// </summary>
        public override TYPE GetMaxVPulseBaseForICompliance(TYPE value)
        {
            return SearchMaxVs(vPulseBasePowerRanges, value);
        }

        /// <summary>
        /// Peak voltage for a current compliance, searched in the peak table.
        /// </summary>
        public override TYPE GetMaxVPulsePeakForICompliance(TYPE value)
        {
            return SearchMaxVs(pulsePeakPowerRanges, value);
        }

        /// <summary>
        /// Current pulse base is searched in the DC-only table, unlike the peak lookup below.
        /// </summary>
        public override TYPE GetMaxIPulseBaseForVCompliance(TYPE value)
        {
            return SearchMaxIs(iPulseBasePowerRanges, value);
        }

        /// <summary>
        /// Peak current for a voltage compliance, searched in the two-entry peak table.
        /// </summary>
        public override TYPE GetMaxIPulsePeakForVCompliance(TYPE value)
        {
            return SearchMaxIs(pulsePeakPowerRanges, value);
        }

        public override TYPE GetMaxVPulseBaseForVPulsePeak(TYPE value)
        {
            return SearchMaxVs(vPulseBasePowerRanges, 0.0);
        }

        /// <summary>
        /// Looks up the largest base current for a pulse peak of either sign.
        /// </summary>
        public override TYPE GetMaxIPulseBaseForIPulsePeak(TYPE value)
        {
            // The absolute value is taken so negative peaks share the positive breakpoints.
            value = Math.Abs(value);
            // The first breakpoint whose key is at least the peak wins. For example, -1.5 gives
            // 1.5 ≤ 2.0, so the result is 2.0, and 5.0 skips 2.0 and matches 40.0, giving 0.2.
            foreach (var pair in iPulsePeakBases)
                if (value <= pair.Key)
                    return pair.Value;

            // Reached for peaks above 40, and also for NaN, because every comparison with NaN is
            // false.
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// The four compliance-for-pulse lookups below mirror the ones above, using the same tables
        /// with the searched quantity reversed.
        /// </summary>
        public override TYPE GetMaxIComplianceForVPulseBase(TYPE value)
        {
            return SearchMaxIs(vPulseBasePowerRanges, value);
        }

        public override TYPE GetMaxVComplianceForIPulseBase(TYPE value)
        {
            return SearchMaxVs(iPulseBasePowerRanges, value);
        }

        public override TYPE GetMaxIComplianceForVPulsePeak(TYPE value)
        {
            return SearchMaxIs(pulsePeakPowerRanges, value);
        }

        public override TYPE GetMaxVComplianceForIPulsePeak(TYPE value)
        {
            return SearchMaxVs(pulsePeakPowerRanges, value);
        }

        /// <summary>
        /// Peak current and current compliance share one search, so both map to the same timing
        /// tier.
        /// </summary>
        public override KeyValuePair<double, SmuPulseTimingTraits> GetPulseTimingForIPulsePeak(TYPE value)
        {
            return SearchIPulsePeakTiming(value);
        }

        public override KeyValuePair<double, SmuPulseTimingTraits> GetPulseTimingForICompliance(TYPE value)
        {
            return SearchIPulsePeakTiming(value);
        }

        /// <summary>
        /// Wraps the value with the DC current resolution table; the wrapper takes its resolution
        /// from that table.
        /// </summary>
        public override IQualifiedDouble CreateAutoRangingIsValue(TYPE value)
        {
            return new ResolutionRangingQualifiedDouble(isResolutionTable, value);
        }

        /// <summary>
        /// Uses the pulsed table, so values above 2 can resolve against the 40 A range.
        /// </summary>
        public override IQualifiedDouble CreateAutoRangingPulsedIsValue(TYPE value)
        {
            return new ResolutionRangingQualifiedDouble(pulsedIsResolutionTable, value);
        }

        public override IQualifiedDouble CreateAutoRangingVsValue(TYPE value)
        {
            return new ResolutionRangingQualifiedDouble(vsResolutionTable, value);
        }

        /// <summary>
        /// These getters return the static arrays themselves, not copies. Changing an element
        /// through a returned array changes it for every caller and every instance.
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
        /// Current pulse bases reuse the DC source list, so they stay capped at ±2.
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
        /// Voltage pulse bases and peaks both reuse the DC voltage source list.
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

        /// <summary>
        /// Returns AdcType.HsAdcSingleton as this model's ADC type set.
        /// </summary>
        public override AdcTypeSet GetAdcTypes()
        {
            return AdcType.HsAdcSingleton;
        }

        /// <summary>
        /// Every mode in Cmm.AllModes is reported as monitorable.
        /// </summary>
        public override Agilent.B1500.DataModels.ISet<Cmm.Modes> GetMonitorables()
        {
            return Cmm.AllModes;
        }

        public override Cmm.Modes GetDefaultMonitorable()
        {
            return Cmm.Modes.CmuOrHrsmu1a;
        }

        public override SmuImRanging GetDefaultImRanging() { return SmuImRanging.Im10uALimitedAuto; }

        /// <summary>
        /// Returns Switch.OffSingleton as the series resistor switch set.
        /// </summary>
        public override SwitchSet GetSeriesResistorSwitches()
        {
            return Switch.OffSingleton;
        }

        public override Switch GetDefaultPulseFilterSwitch() { return Switch.Off; }

        /// <summary>
        /// Fixed measurement ranging searches the DC maps, so no 40 A fixed current ranging can
        /// come back. This matches imRangings.
        /// </summary>
        public override SmuImRanging GetImFixedRanging(TYPE source) { return SearchImFixedRanging(isRangeMap, source); }
        public override SmuVmRanging GetVmFixedRanging(TYPE source) { return SearchVmFixedRanging(vsRangeMap, source); }
        
        /// <summary>
        /// Returns a pair of the previous tier's bound and the matching tier's timing. The key is
        /// the lower edge of the range that was matched, not the threshold that matched.
        /// </summary>
        private KeyValuePair<double, SmuPulseTimingTraits> SearchIPulsePeakTiming(TYPE value)
        {
            // Negative currents are matched by magnitude.
            value = Math.Abs(value);
            // NaN marks that no lower tier exists, so a match in the first tier returns NaN as its
            // key.
            TYPE lvalue = TYPE.NaN;
            foreach (var pair in iPulsePeakTimings) {
                // For example, 1.0 matches the 2.0 tier and returns (NaN, DualHcSmu), while 10.0
                // passes 2.0, matches 40.0, and returns (2.0, DualHcSmu40ARange).
                if (value <= pair.Key)
                    return new KeyValuePair<double, SmuPulseTimingTraits>(lvalue, pair.Value);
                
                // Remembers this tier's bound so the next tier can report it as its lower edge.
                lvalue = pair.Key;
            }

            // Reached for magnitudes above 40, and for NaN input.
            throw new ArgumentOutOfRangeException();
        }
    }
}
