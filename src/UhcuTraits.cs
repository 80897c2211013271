using System;
using System.Collections.Generic;
using Bc = Agilent.B1500.DataModels;
using Is = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Ss = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;
using Ps = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Represents hardware spec of UHCU.
    /// </summary>
    public class UhcuTraits : SmuTraits
    {
        /// <summary>
        /// Pulsed peak voltage limit in volts, on the 100 V source range. It bounds the typical
        /// voltage peaks and the voltage side of the pulsed-peak power entry for voltage pulses.
        /// </summary>
        private const double Vs60VOfVs100V1ppm = 60.0;
        /// <summary>
        /// The wider voltage limit in volts, also on the 100 V range. It is used for current
        /// pulses, bipolar pulsed sweeps and the top of output voltage comparison.
        /// </summary>
        private const double Vs63VOfVs100V1ppm = 63.0;
        /// <summary>
        /// Upper current bound, in amperes, of the lower pulse timing class. See iPulsePeakTimings.
        /// </summary>
        private const double Is500AOfIs500A1ppm = 500.0;
        /// <summary>
        /// Highest pulsed current in amperes, taken from the 2000 A range. Any |current| above it
        /// makes the timing and base lookups throw.
        /// </summary>
        private const double Is1500AOfIs2000A1ppm = 1500.0;

        /// <summary>
        /// Every static table below is built once and shared by all instances. The typical-value
        /// getters return these arrays themselves, so a caller that writes into one changes it for
        /// every user.
        /// </summary>
        private static readonly Ps.UhcuQualifier qualifier;
        private static readonly Is.SmuIsRangingSet isRangings;
        private static readonly Ss.ResolutionTable isResolutionTable;
        private static readonly Is.SmuIsRangingSet pulsedIsRangings;
        private static readonly Ss.ResolutionTable pulsedIsResolutionTable;
        private static readonly Is.SmuVsRangingSet vsRangings;
        private static readonly Ss.ResolutionTable vsResolutionTable;
        private static readonly Is.SmuImRangingSet imRangings;
        private static readonly Is.SmuVmRangingSet vmRangings;
        private static readonly IsPair[] isRangeMap;
        private static readonly IsPair[] pulsedIsRangeMap;
        private static readonly VsPair[] vsRangeMap;
        private static readonly PowerRange[] powerRanges;
        private static readonly PowerRange[] vPulseBasePowerRanges;
        private static readonly PowerRange[] iPulseBasePowerRanges;
        private static readonly PowerRange[] vPulsePeakPowerRanges;
        private static readonly PowerRange[] iPulsePeakPowerRanges;
        private static readonly KeyValuePair<double, double>[] iPulsePeakBases;
        private static readonly KeyValuePair<double, Is.SmuPulseTimingTraits>[] iPulsePeakTimings;
        private static readonly Bc.IQualifiedDouble[] typicalISources;
        private static readonly Bc.IQualifiedDouble[] typicalVSources;
        private static readonly Bc.IQualifiedDouble[] typicalICompliances;
        private static readonly Bc.IQualifiedDouble[] typicalVCompliances;
        private static readonly Bc.IQualifiedDouble[] typicalPowerCompliances;
        private static readonly Bc.IQualifiedDouble[] typicalIPulsePeaks;
        private static readonly Bc.IQualifiedDouble[] typicalVPulsePeaks;
        private static readonly Bc.IQualifiedDouble[] typicalPulsedICompliances;
        private static readonly Bc.IQualifiedDouble[] typicalPulsedVCompliances;
        private static readonly Bc.IQualifiedDouble[] typicalPulsedPowerCompliances;
        private static readonly Bc.IQualifiedDouble[] typicalOutputVoltageComparisons;

        static UhcuTraits()
        {
            qualifier = new Ps.UhcuQualifier();

            // Pulsed and non-pulsed current ranging offer the same choices. The two sets are still
            // kept apart so that the pulsed getters can differ from the DC ones.
            isRangings = new Is.SmuIsRangingSet(Is.SmuIsRanging.IsAuto,
                                                Is.SmuIsRanging.Is500ALimitedAuto,
                                                Is.SmuIsRanging.Is2000ALimitedAuto);

            isResolutionTable = CreateResolutionTable(
                                    Is.SmuIsRange.Is500AMax1ppm,
                                    Is.SmuIsRange.Is2000AMax1ppm);

            pulsedIsRangings = new Is.SmuIsRangingSet(Is.SmuIsRanging.IsAuto,
                                                      Is.SmuIsRanging.Is500ALimitedAuto,
                                                      Is.SmuIsRanging.Is2000ALimitedAuto);

            pulsedIsResolutionTable = CreateResolutionTable(
                                          Is.SmuIsRange.Is500AMax1ppm,
                                          Is.SmuIsRange.Is2000AMax1ppm);

            vsRangings = new Is.SmuVsRangingSet(Is.SmuVsRanging.VsAuto,
                                                Is.SmuVsRanging.Vs100VLimitedAuto);

            vsResolutionTable = CreateResolutionTable(
                                        Is.SmuVsRange.Vs100V1ppm);

            imRangings = new Is.SmuImRangingSet(Is.SmuImRanging.ImAuto);
            vmRangings = new Is.SmuVmRangingSet(Is.SmuVmRanging.VmAuto);

            // Each limited-auto ranging maps to exactly one fixed range. These pairs also drive
            // GetImFixedRanging, so an entry added here changes the current measure ranging too.
            isRangeMap = new IsPair[] {
                new IsPair(Is.SmuIsRanging.Is500ALimitedAuto, Is.SmuIsRange.Is500AMax1ppm),
                new IsPair(Is.SmuIsRanging.Is2000ALimitedAuto, Is.SmuIsRange.Is2000AMax1ppm)
            };

            pulsedIsRangeMap = new IsPair[] {
                new IsPair(Is.SmuIsRanging.Is500ALimitedAuto, Is.SmuIsRange.Is500AMax1ppm),
                new IsPair(Is.SmuIsRanging.Is2000ALimitedAuto, Is.SmuIsRange.Is2000AMax1ppm)
            };

            // The only voltage range is 100 V. GetVmFixedRanging can therefore only resolve to
            // that range or to Invalid.
            vsRangeMap = new VsPair[] {
                new VsPair(Is.SmuVsRanging.Vs100VLimitedAuto, Is.SmuVsRange.Vs100V1ppm)
            };

            // Both limits of the single DC entry are zero, which matches MaxPower returning 0.
            // GetMaxVsFor and GetMaxIsFor look up only this entry.
            powerRanges = new PowerRange[] {
                new PowerRange(0, 0)
            };

            // The voltage pulse base is limited to 0 V, while current may reach 1500 A. The same
            // entry also answers GetMaxIComplianceForVPulseBase.
            vPulseBasePowerRanges = new PowerRange[] {
                new PowerRange(0, Is1500AOfIs2000A1ppm)
            };

            // The current pulse base is limited to 0 A, while voltage may reach 63 V.
            iPulseBasePowerRanges = new PowerRange[] {
                new PowerRange(Vs63VOfVs100V1ppm, 0)
            };

            // Voltage-pulse peaks allow 60 V, which is less than the 63 V allowed for
            // current-pulse peaks below.
            vPulsePeakPowerRanges = new PowerRange[] {
                new PowerRange(Vs60VOfVs100V1ppm, Is1500AOfIs2000A1ppm)
            };

            iPulsePeakPowerRanges = new PowerRange[] {
                new PowerRange(Vs63VOfVs100V1ppm, Is1500AOfIs2000A1ppm)
            };

            // Key is the upper limit of |peak current|, and value is the largest base current
            // allowed. For any peak up to 1500 A the base must be 0 A.
            iPulsePeakBases = new KeyValuePair<double, double>[] {
                new KeyValuePair<double, double>(Is1500AOfIs2000A1ppm, 0)
            };

            // Entries must be in ascending key order, because SearchIPulsePeakTiming returns the
            // first key that is not below |value|. For example, |I| ≤ 500 A uses the 7500 W timing
            // class, and 500 A < |I| ≤ 1500 A uses the 22500 W class.
            iPulsePeakTimings = new KeyValuePair<double, Is.SmuPulseTimingTraits>[] {
                new KeyValuePair<double, Is.SmuPulseTimingTraits>(
                    Is500AOfIs500A1ppm,
                    Is.SmuPulseTimingTraits.Uhcu7500WRange
                ),
                new KeyValuePair<double, Is.SmuPulseTimingTraits>(
                    Is1500AOfIs2000A1ppm,
                    Is.SmuPulseTimingTraits.Uhcu22500WRange
                )
            };

            // The DC typical lists hold only 0, because the DC power envelope allows nothing else.
            // They are also reused as the typical pulse bases.
            typicalISources = new Bc.IQualifiedDouble[] {
                new Bc.FullScaleQualifiedDouble(0)
            };

            typicalVSources = new Bc.IQualifiedDouble[] {
                new Bc.FullScaleQualifiedDouble(0)
            };

            typicalICompliances = new Bc.IQualifiedDouble[] {
                new Bc.FullScaleQualifiedDouble(0)
            };

            typicalVCompliances = new Bc.IQualifiedDouble[] {
                new Bc.FullScaleQualifiedDouble(0)
            };

            typicalPowerCompliances = new Bc.IQualifiedDouble[] {
                CreatePowerComplianceOff()
            };

            // Symmetric and ascending from -1500 A to +1500 A. The named constants keep the end
            // points equal to the pulse limits.
            typicalIPulsePeaks = new Bc.IQualifiedDouble[] {
                new Bc.FullScaleQualifiedDouble(-Is1500AOfIs2000A1ppm),
                new Bc.FullScaleQualifiedDouble(-1000),
                new Bc.FullScaleQualifiedDouble(-Is500AOfIs500A1ppm),
                new Bc.FullScaleQualifiedDouble(-200),
                new Bc.FullScaleQualifiedDouble(-100),
                new Bc.FullScaleQualifiedDouble(-50),
                new Bc.FullScaleQualifiedDouble(-20),
                new Bc.FullScaleQualifiedDouble(-10),
                new Bc.FullScaleQualifiedDouble(0),
                new Bc.FullScaleQualifiedDouble(10),
                new Bc.FullScaleQualifiedDouble(20),
                new Bc.FullScaleQualifiedDouble(50),
                new Bc.FullScaleQualifiedDouble(100),
                new Bc.FullScaleQualifiedDouble(200),
                new Bc.FullScaleQualifiedDouble(Is500AOfIs500A1ppm),
                new Bc.FullScaleQualifiedDouble(1000),
                new Bc.FullScaleQualifiedDouble(Is1500AOfIs2000A1ppm)
            };

            // Ends at ±60 V, which is the voltage-pulse peak limit and not the 63 V used
            // elsewhere.
            typicalVPulsePeaks = new Bc.IQualifiedDouble[] {
                new Bc.FullScaleQualifiedDouble(-Vs60VOfVs100V1ppm),
                new Bc.FullScaleQualifiedDouble(-40),
                new Bc.FullScaleQualifiedDouble(-20),
                new Bc.FullScaleQualifiedDouble(-10),
                new Bc.FullScaleQualifiedDouble(-1),
                new Bc.FullScaleQualifiedDouble(0),
                new Bc.FullScaleQualifiedDouble(1),
                new Bc.FullScaleQualifiedDouble(10),
                new Bc.FullScaleQualifiedDouble(20),
                new Bc.FullScaleQualifiedDouble(40),
                new Bc.FullScaleQualifiedDouble(Vs60VOfVs100V1ppm),
            };

            typicalPulsedICompliances = new Bc.IQualifiedDouble[] {
                new Bc.FullScaleQualifiedDouble(0),
                new Bc.FullScaleQualifiedDouble(10),
                new Bc.FullScaleQualifiedDouble(20),
                new Bc.FullScaleQualifiedDouble(50),
                new Bc.FullScaleQualifiedDouble(100),
                new Bc.FullScaleQualifiedDouble(200),
                new Bc.FullScaleQualifiedDouble(Is500AOfIs500A1ppm),
                new Bc.FullScaleQualifiedDouble(1000),
                new Bc.FullScaleQualifiedDouble(Is1500AOfIs2000A1ppm)
            };

            // Runs up to 63 V, which is the current-pulse peak limit. Compliance for current
            // pulses can therefore exceed the 60 V voltage-peak limit.
            typicalPulsedVCompliances = new Bc.IQualifiedDouble[] {
                new Bc.FullScaleQualifiedDouble(0),
                new Bc.FullScaleQualifiedDouble(1),
                new Bc.FullScaleQualifiedDouble(10),
                new Bc.FullScaleQualifiedDouble(20),
                new Bc.FullScaleQualifiedDouble(40),
                new Bc.FullScaleQualifiedDouble(Vs60VOfVs100V1ppm),
                new Bc.FullScaleQualifiedDouble(Vs63VOfVs100V1ppm)
            };

            // 7500 W and 22500 W match the power names of the two pulse timing classes. 22500 W is
            // also MaxPulsedPower.
            typicalPulsedPowerCompliances = new Bc.IQualifiedDouble[] {
                CreatePowerComplianceOff(),
                new Bc.FullScaleQualifiedDouble(7500),
                new Bc.FullScaleQualifiedDouble(22500)
            };

            // The off entry comes first, and the voltages are positive only, up to 60 V.
            typicalOutputVoltageComparisons = new Bc.IQualifiedDouble[] {
                SetupIntrinsic.CreateOutputVoltageComparisonOff(),
                new Bc.FullScaleQualifiedDouble(1),
                new Bc.FullScaleQualifiedDouble(10),
                new Bc.FullScaleQualifiedDouble(20),
                new Bc.FullScaleQualifiedDouble(40),
                new Bc.FullScaleQualifiedDouble(Vs60VOfVs100V1ppm)
            };
        }

        /// <summary>
        /// Gets qualifier corresponded to this traits.
        /// </summary>
        /// <value>
        /// See base implementation.
        /// </value>
        public override Ps.SmuQualifier Qualifier
        {
            get { return qualifier; }
        }

        /// <summary>
        /// Gets if this SMU has a direct sampling capability.
        /// </summary>
        /// <value>
        /// See base implementation.
        /// </value>
        public override bool SupportingDirectSampling
        {
            get { return true; }
        }

        /// <summary>
        /// Gets direct sampling resolution.
        /// Time unit is second. When this SMU does not hold direct sampling capability,
        /// this property returns MinValue of double.
        /// </summary>
        /// <value>
        /// See base implementation.
        /// </value>
        public override double DirectSamplingResolution
        {
            // Seconds per sample. With 2001 samples, a full record spans 2000 × 2 µs = 4 ms.
            get { return 2e-6; }
        }

        /// <summary>
        /// Gets maximum number of direct sampling data. When this SMU does not
        /// hold direct sampling capability, this property returns 1.
        /// </summary>
        /// <value>
        /// See base implementation.
        /// </value>
        public override int MaxDirectSamplingCount
        {
            get { return 2001; }
        }

        /// <summary>
        /// Gets IS ranging set. When this instrument has no IS range, it returns
        /// empty set.
        /// </summary>
        /// <value>
        /// See base implementation.
        /// </value>
        public override Is.SmuIsRangingSet IsRangings
        {
            get { return isRangings; }
        }

        /// <summary>
        /// Gets pulsed IS ranging set. When this instrument has no pulsed IS range,
        /// it returns empty set.
        /// </summary>
        /// <value>
        /// See base implementation.
        /// </value>
        public override Is.SmuIsRangingSet PulsedIsRangings
        {
            get { return pulsedIsRangings; }
        }

        /// <summary>
        /// Gets VS ranging set. When this instrument has no VS range, it returns
        /// empty set.
        /// </summary>
        /// <value>
        /// See base implementation.
        /// </value>
        public override Is.SmuVsRangingSet VsRangings
        {
            get { return vsRangings; }
        }

        /// <summary>
        /// Gets IM ranging set. When this instrument has no IM range, it returns
        /// empty set.
        /// </summary>
        /// <value>
        /// See base implementation.
        /// </value>
        public override Is.SmuImRangingSet ImRangings
        {
            get { return imRangings; }
        }

        /// <summary>
        /// Gets VM ranging set. When this instrument has no VM range, it returns
        /// empty set.
        /// </summary>
        /// <value>
        /// See base implementation.
        /// </value>
        public override Is.SmuVmRangingSet VmRangings
        {
            get { return vmRangings; }
        }

        /// <summary>
        /// Gets maximum power limitation.
        /// Power unit is watt.
        /// </summary>
        /// <value>
        /// See base implementation.
        /// </value>
        public override double MaxPower
        {
            // Zero, consistent with the all-zero DC power entry.
            get { return 0; }
        }

        /// <summary>
        /// Gets maximum power limitation in pulsed setup.
        /// Power unit is watt.
        /// </summary>
        /// <value>
        /// See base implementation.
        /// </value>
        public override double MaxPulsedPower
        {
            get { return 22500; }
        }

        /// <summary>
        /// Gets power compliance resolution.
        /// Power unit is watt.
        /// </summary>
        /// <value>
        /// See base implementation.
        /// </value>
        public override double PowerResolution
        {
            get { return 0.001; }
        }

        /// <summary>
        /// Gets power compliance is applicable or not.
        /// </summary>
        /// <value>
        /// See base implementation.
        /// </value>
        public override bool PowerComplianceApplicable
        {
            get { return true; }
        }

        /// <summary>
        /// Gets if output voltage comparison hardware function for conventional VI mode is
        /// applicable for this SMU.
        /// </summary>
        /// <value>
        /// See base implementation.
        /// </value>
        public override bool OutputVoltageComparisonApplicable
        {
            get { return true; }
        }

        /// <summary>
        /// Gets maximum absolute value of VS when bipolar pulsed sweep is applied.
        /// Voltage unit is volt.
        /// </summary>
        /// <value>
        /// See base implementation.
        /// </value>
        public override double MaxBipolarPulsedVs
        {
            // The bipolar pulsed sweep limit is 63 V, the same as the output voltage comparison
            // maximum.
            get { return Vs63VOfVs100V1ppm; }
        }

        /// <summary>
        /// Gets pulse timing trait.
        /// </summary>
        /// <value>
        /// See base implementation.
        /// </value>
        public override Is.SmuPulseTimingTraits PulseTiming
        {
            // This is the class for currents up to 500 A. The current-dependent class comes from
            // GetPulseTimingForIPulsePeak.
            get { return Is.SmuPulseTimingTraits.Uhcu7500WRange; }
        }

        /// <summary>
        /// Gets IS range corresponding to the specified IS ranging and source value.
        /// </summary>
        /// <param name="ranging">IS ranging.</param>
        /// <param name="source">Source value. Ampare.</param>
        /// <returns>See base implementation.</returns>
        public override Is.SmuIsRange GetIsRange(Is.SmuIsRanging ranging, double source)
        {
            return SearchIsRange(isRangings, ranging, source, isRangeMap);
        }

        /// <summary>
        /// Gets pulsed IS range corresponding to the specified pulsed IS ranging
        /// and source value.
        /// </summary>
        /// <param name="ranging">Pulsed IS ranging.</param>
        /// <param name="source">Source value. Ampare.</param>
        /// <returns>See base implementation.</returns>
        public override Is.SmuIsRange GetPulsedIsRange(Is.SmuIsRanging ranging, double source)
        {
            return SearchIsRange(pulsedIsRangings, ranging, source, pulsedIsRangeMap);
        }

        /// <summary>
        /// Gets VS range corresponding to the specified VS ranging and source value.
        /// </summary>
        /// <param name="ranging">VS ranging.</param>
        /// <param name="source">Source value. Volt.</param>
        /// <returns>See base implementation.</returns>
        public override Is.SmuVsRange GetVsRange(Is.SmuVsRanging ranging, double source)
        {
            return SearchVsRange(vsRangings, ranging, source, vsRangeMap);
        }

        /// <summary>
        /// Gets maximum Vs for the specified Is.
        /// </summary>
        /// <param name="isrc">Is value. Ampare.</param>
        /// <returns>Maximum Vs. Volt.</returns>
        public override double GetMaxVsFor(double isrc)
        {
            // Only the single zero entry in powerRanges is consulted here.
            return SearchMaxVs(powerRanges, isrc);
        }

        /// <summary>
        /// Gets maximum Is for the specified Vs.
        /// </summary>
        /// <param name="vsrc">Vs value. Volt.</param>
        /// <returns>Maximum Is. Ampare.</returns>
        public override double GetMaxIsFor(double vsrc)
        {
            return SearchMaxIs(powerRanges, vsrc);
        }

        /// <summary>
        /// Gets maximum Vs of pulsed bias for the specified pulsed IC.
        /// </summary>
        /// <param name="value">IC. Ampare.</param>
        /// <returns>Maximum Vs of pulsed bias. Volt.</returns>
        public override double GetMaxVPulseBaseForICompliance(double value)
        {
            // Only the single entry in vPulseBasePowerRanges is consulted, so the result does not
            // depend on which of its values applies.
            return SearchMaxVs(vPulseBasePowerRanges, value);
        }

        /// <summary>
        /// Gets maximum Vs of pulsed peak for the specified pulsed IC.
        /// </summary>
        /// <param name="value">IC. Ampare.</param>
        /// <returns>Maximum Vs of pulsed peak. Volt.</returns>
        public override double GetMaxVPulsePeakForICompliance(double value)
        {
            return SearchMaxVs(vPulsePeakPowerRanges, value);
        }

        /// <summary>
        /// Gets maximum Is of pulsed bias for the specified pulsed VC.
        /// </summary>
        /// <param name="value">VC. Volt.</param>
        /// <returns>Maximum Is of pulsed bias. Amper.</returns>
        public override double GetMaxIPulseBaseForVCompliance(double value)
        {
            return SearchMaxIs(iPulseBasePowerRanges, value);
        }

        /// <summary>
        /// Gets maximum Is of pulsed peak for the specified pulsed VC.
        /// </summary>
        /// <param name="value">VC. Volt.</param>
        /// <returns>Maximum Is of pulsed peak. Amper.</returns>
        public override double GetMaxIPulsePeakForVCompliance(double value)
        {
            return SearchMaxIs(iPulsePeakPowerRanges, value);
        }

        /// <summary>
        /// Gets maximum Vs of pulsed bias for the specified pulsed peak.
        /// </summary>
        /// <param name="value">Pulsed peak. Volt or Ampere.</param>
        /// <returns>Maximum Vs of pulsed peak. Volt.</returns>
        public override double GetMaxVPulseBaseForVPulsePeak(double value)
        {
            // The argument is ignored. The lookup is always made with 0, so every peak gets the
            // same base limit.
            return SearchMaxVs(vPulseBasePowerRanges, 0);
        }

        /// <summary>
        /// Gets maximum Is of pulsed bias for the specified pulsed peak.
        /// </summary>
        /// <param name="value">Pulsed peak. Volt or Ampere.</param>
        /// <returns>Maximum Is of pulsed peak. Ampere.</returns>
        public override double GetMaxIPulseBaseForIPulsePeak(double value)
        {
            // The table is keyed by magnitude, so -1000 A and +1000 A give the same result.
            value = Math.Abs(value);

            foreach (KeyValuePair<double, double> entry in iPulsePeakBases) {

                // The first entry whose key is at least |value| wins. With one entry, any peak up
                // to 1500 A returns a base of 0.
                if (value <= entry.Key) {
                    return entry.Value;
                }
            }

            // Reached when |value| exceeds the last key, for example 1600 A.
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Gets maximum IC of pulsed bias for the specified pulsed base.
        /// </summary>
        /// <param name="value">Pulsed base. Volt.</param>
        /// <returns>Maximum IC. Ampere.</returns>
        public override double GetMaxIComplianceForVPulseBase(double value)
        {
            // Uses the same single base entry as GetMaxVPulseBaseForICompliance, looked up in the
            // other direction.
            return SearchMaxIs(vPulseBasePowerRanges, value);
        }

        /// <summary>
        /// Gets maximum VC of pulsed bias for the specified pulsed base.
        /// </summary>
        /// <param name="value">Pulsed base. Ampere.</param>
        /// <returns>Maximum VC. Volt.</returns>
        public override double GetMaxVComplianceForIPulseBase(double value)
        {
            return SearchMaxVs(iPulseBasePowerRanges, value);
        }

        /// <summary>
        /// Gets maximum IC of pulsed peak for the specified pulsed peak.
        /// </summary>
        /// <param name="value">Pulsed peak. Volt.</param>
        /// <returns>Maximum IC of pulsed peak. Ampere.</returns>
        public override double GetMaxIComplianceForVPulsePeak(double value)
        {
            return SearchMaxIs(vPulsePeakPowerRanges, value);
        }

        /// <summary>
        /// Gets maximum VC of pulsed peak for the specified pulsed peak.
        /// </summary>
        /// <param name="value">Pulsed peak. Ampere.</param>
        /// <returns>Maximum VC of pulsed peak. Volt.</returns>
        public override double GetMaxVComplianceForIPulsePeak(double value)
        {
            return SearchMaxVs(iPulsePeakPowerRanges, value);
        }

        /// <summary>
        /// Gets maximum value of output voltage comparison.
        /// Voltage unit is volt.
        /// </summary>
        /// <returns>See base implementation.</returns>
        public override double GetMaxOutputVoltageComparison()
        {
            // 63 V is above the 60 V top value in typicalOutputVoltageComparisons.
            return Vs63VOfVs100V1ppm;
        }

        /// <summary>
        /// Gets pulse timing for the specified IPulsePeak.
        /// </summary>
        /// <param name="value">
        /// IPulsePeak. Ampere.
        /// It can be positive value or negative value.
        /// </param>
        /// <returns>
        /// Tuple of upper limit of IPulsePeak, and pulse timing
        /// for the specified IPulsePeak.
        /// </returns>
        public override KeyValuePair<double, Is.SmuPulseTimingTraits> GetPulseTimingForIPulsePeak(double value)
        {
            // Peak and compliance share one lookup, so a compliance selects the timing class in
            // the same way a peak of equal magnitude does.
            return SearchIPulsePeakTiming(value);
        }

        /// <summary>
        /// Gets pulse timing for the specified IC.
        /// </summary>
        /// <param name="value">
        /// IC. Ampere. It can be positive value or negative value.
        /// </param>
        /// <returns>
        /// Tuple of upper limit of IC, and pulse timing for
        /// the specified IC.
        /// </returns>
        public override KeyValuePair<double, Is.SmuPulseTimingTraits> GetPulseTimingForICompliance(double value)
        {
            return SearchIPulsePeakTiming(value);
        }

        /// <summary>
        /// Creates qualified double for "IS auto ranging" scheme.
        /// </summary>
        /// <param name="value">
        /// Value. Unit depends on your context.
        /// </param>
        /// <returns>
        /// Value associated with the very narrow range which can hold the specified 
        /// value on the ranging scheme.
        /// </returns>
        public override Bc.IQualifiedDouble CreateAutoRangingIsValue(
                                                double value)
        {
            // Auto ranging chooses between the 500 A and 2000 A resolution tables built in the
            // static constructor.
            return new Ss.ResolutionRangingQualifiedDouble(isResolutionTable,
                                                            value);
        }

        /// <summary>
        /// Creates qualified double for "pulsed IS auto ranging" scheme.
        /// </summary>
        /// <param name="value">
        /// Value. Unit depends on your context.
        /// </param>
        /// <returns>
        /// Value associated with the very narrow range which can hold the specified 
        /// value on the ranging scheme.
        /// </returns>
        public override Bc.IQualifiedDouble CreateAutoRangingPulsedIsValue(
                                                double value)
        {
            return new Ss.ResolutionRangingQualifiedDouble(
                        pulsedIsResolutionTable,
                        value);
        }

        /// <summary>
        /// Creates qualified double for "VS auto ranging" scheme.
        /// </summary>
        /// <param name="value">
        /// Value. Unit depends on your context.
        /// </param>
        /// <returns>
        /// Value associated with the very narrow range which can hold the specified 
        /// value on the ranging scheme.
        /// </returns>
        public override Bc.IQualifiedDouble CreateAutoRangingVsValue(
                                                double value)
        {
            return new Ss.ResolutionRangingQualifiedDouble(vsResolutionTable,
                                                           value);
        }

        /// <summary>
        /// Gets typical ISource value. This never be in auto ranging.
        /// </summary>
        /// <returns>See base implementation.</returns>
        public override Bc.IQualifiedDouble[] GetTypicalISources()
        {
            return typicalISources;
        }

        /// <summary>
        /// Gets typical VCompliance value. This never be in auto ranging.
        /// </summary>
        /// <returns>See base implementation.</returns>
        public override Bc.IQualifiedDouble[] GetTypicalVCompliances()
        {
            return typicalVCompliances;
        }

        /// <summary>
        /// Gets typical VSource value. This can be in auto ranging.
        /// </summary>
        /// <returns>See base implementation.</returns>
        public override Bc.IQualifiedDouble[] GetTypicalVSources()
        {
            return typicalVSources;
        }

        /// <summary>
        /// Gets typical ICompliance value. This can be in auto ranging.
        /// </summary>
        /// <returns>See base implementation.</returns>
        public override Bc.IQualifiedDouble[] GetTypicalICompliances()
        {
            return typicalICompliances;
        }

        /// <summary>
        /// Gets typical PowerCompliance value. This can be off.
        /// </summary>
        /// <returns>See base implementation.</returns>
        public override Bc.IQualifiedDouble[] GetTypicalPowerCompliances()
        {
            return typicalPowerCompliances;
        }

        /// <summary>
        /// Gets typical PulsedISourceBase value. This never be in pulsed auto
        /// ranging.
        /// </summary>
        /// <returns>See base implementation.</returns>
        public override Bc.IQualifiedDouble[] GetTypicalIPulseBases()
        {
            // The pulse bases reuse the DC typical array, which holds only 0 and matches the 0 V
            // and 0 A base limits.
            return typicalISources;
        }

        /// <summary>
        /// Gets typical PulsedISourcePeak value. This can be in pulsed auto
        /// ranging.
        /// </summary>
        /// <returns>See base implementation.</returns>
        public override Bc.IQualifiedDouble[] GetTypicalIPulsePeaks()
        {
            return typicalIPulsePeaks;
        }

        /// <summary>
        /// Gets typical PulsedVCompliance value. This can be in pulsed auto
        /// ranging.
        /// </summary>
        /// <returns>See base implementation.</returns>
        public override Bc.IQualifiedDouble[] GetTypicalPulsedVCompliances()
        {
            return typicalPulsedVCompliances;
        }

        /// <summary>
        /// Gets typical PulsedVSourceBase value. This never be in pulsed auto
        /// ranging.
        /// </summary>
        /// <returns>See base implementation.</returns>
        public override Bc.IQualifiedDouble[] GetTypicalVPulseBases()
        {
            return typicalVSources;
        }

        /// <summary>
        /// Gets typical PulsedVSourcePeak value. This can be in pulsed auto
        /// ranging.
        /// </summary>
        /// <returns>See base implementation.</returns>
        public override Bc.IQualifiedDouble[] GetTypicalVPulsePeaks()
        {
            return typicalVPulsePeaks;
        }

        /// <summary>
        /// Gets typical PulsedICompliance value. This can be in pulsed auto
        /// ranging.
        /// </summary>
        /// <returns>See base implementation.</returns>
        public override Bc.IQualifiedDouble[] GetTypicalPulsedICompliances()
        {
            return typicalPulsedICompliances;
        }

        /// <summary>
        /// Gets typical PulsedPowerCompliance value. This can be off.
        /// </summary>
        /// <returns>See base implementation.</returns>
        public override Bc.IQualifiedDouble[] GetTypicalPulsedPowerCompliances()
        {
            return typicalPulsedPowerCompliances;
        }

        /// <summary>
        /// Gets typical output voltage comparison value. This can be off.
        /// </summary>
        /// <returns>See base implementation.</returns>
        public override Bc.IQualifiedDouble[] GetTypicalOutputVoltageComparisons()
        {
            return typicalOutputVoltageComparisons;
        }

        /// <summary>
        /// Gets readable ADC type set. Common HS ADC is regarded as readable
        /// ADC in conventional VI mode.
        /// </summary>
        /// <returns>See base implementation.</returns>
        public override Is.AdcTypeSet GetAdcTypes()
        {
            // Only the high-speed ADC is reported as readable in this mode.
            return Is.AdcType.HsAdcSingleton;
        }

        /// <summary>
        /// Gets monitorable item set.
        /// </summary>
        /// <returns>See base implementation.</returns>
        public override Bc.ISet<Is.Cmm.Modes> GetMonitorables()
        {
            return Is.Cmm.AllModes;
        }

        /// <summary>
        /// Gets default monitorable item.
        /// </summary>
        /// <returns>See base implementation.</returns>
        public override Is.Cmm.Modes GetDefaultMonitorable()
        {
            return Is.Cmm.Modes.CurrentMonitor;
        }

        /// <summary>
        /// Gets IM default ranging.
        /// </summary>
        /// <returns>See base implementation.</returns>
        public override Is.SmuImRanging GetDefaultImRanging()
        {
            return Is.SmuImRanging.ImAuto;
        }

        /// <summary>
        /// Gets series resistor switch set.
        /// </summary>
        /// <returns>See base implementation.</returns>
        public override Is.SwitchSet GetSeriesResistorSwitches()
        {
            // Only Off is offered, so no series resistor can be selected.
            return Is.Switch.OffSingleton;
        }

        /// <summary>
        /// Gets default pulse filter switch.
        /// </summary>
        /// <returns>See base implementation. Always returns Off.</returns>
        public override Is.Switch GetDefaultPulseFilterSwitch()
        {
            return Is.Switch.Off;
        }

        private KeyValuePair<double, Is.SmuPulseTimingTraits>
                            SearchIPulsePeakTiming(double value)
        {
            // Works on magnitude, so negative peaks and compliances choose the same class as
            // positive ones.
            value = Math.Abs(value);

            // The first class has no lower bound, so a value in it comes back with NaN as the key.
            double prevUpperLimit = Double.NaN;

            foreach (KeyValuePair<double, Is.SmuPulseTimingTraits> entry in
                                                    iPulsePeakTimings) {
                
                // The returned key is the upper limit of the previous class, which is the lower
                // bound of the class found. For example, 300 A returns (NaN, 7500 W class), and
                // -1200 A returns (500, 22500 W class).
                if (value <= entry.Key) {
                    return new KeyValuePair<double, Is.SmuPulseTimingTraits>(
                                prevUpperLimit, entry.Value);
                }

                prevUpperLimit = entry.Key;
            }

            // Thrown when |value| exceeds 1500 A, the last key.
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Gets an IM ranging that matches best to the specified source.
        /// </summary>
        /// <param name="source">Sourcing value. Ampare.</param>
        /// <returns>IM ranging. If there is no such range, returns Invalid.</returns>
        public override Is.SmuImRanging GetImFixedRanging(double source)
        {
            // Reuses the source range map, so current measure ranging can only land on the 500 A
            // or 2000 A range, or on Invalid.
            return SearchImFixedRanging(isRangeMap, source);
        }

        /// <summary>
        /// Gets a VM ranging that matches best to the specified source.
        /// </summary>
        /// <param name="source">Sourcing value. Volt.</param>
        /// <returns>VM ranging. If there is no such range returns Invalid.</returns>
        public override Is.SmuVmRanging GetVmFixedRanging(double source)
        {
            return SearchVmFixedRanging(vsRangeMap, source);
        }
    }
}
