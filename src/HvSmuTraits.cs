/*
 * Describes one kind of source/monitor unit to the generic SMU logic: the source and monitor
 * rangings it offers, how a ranging plus a source value resolves to an actual range, its voltage
 * and current limits, and lists of typical values. Nearly every member either returns a static
 * table or passes one to a search helper inherited from UniformSmuTraits, so all instances share
 * the same data. The only mutable state is the static Coexisting flag, which changes
 * GetIComplianceForCommonMode and nothing else, for every instance at once.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Nls;
using Agilent.B1500.Instrumentation.Models.AgB220xA.Primitives;

using ImRange = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.SmuImRanging;
using IsRange = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.SmuIsRanging;
using IsRangeSet = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.SmuIsRangingSet;
using VmRange = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.SmuVmRanging;
using VsRange = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.SmuVsRanging;
using VsRangeSet = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.SmuVsRangingSet;

using IsActualRange = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.SmuIsRange;
using IsfixedRange = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.SmuImRanging;
using VsActualRange = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.SmuVsRange;
using VmfixedRange = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.SmuVmRanging;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;


using QualifiedDouble = Agilent.B1500.DataModels.IQualifiedDouble;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class HvSmuTraits : UniformSmuTraits
	{
        /// <summary>
        /// One qualifier instance is shared by every HvSmuTraits object and returned from
        /// Qualifier.
        /// </summary>
        private readonly static ServiceInterface.HvSmuQualifier qualifier = new ServiceInterface.HvSmuQualifier();

        /// <summary>
        /// DC current-source rangings: automatic, plus one limited-auto choice per decade from 1 nA
        /// to 10 mA. isResolutionTable lists the actual range of each limited-auto entry in the
        /// same order.
        /// </summary>
        private readonly static IsRangeSet isRangings = new IsRangeSet(new IsRange[] {
			IsRange.IsAuto,
			IsRange.Is1nALimitedAuto,
			IsRange.Is10nALimitedAuto,
			IsRange.Is100nALimitedAuto,
			IsRange.Is1uALimitedAuto,
			IsRange.Is10uALimitedAuto,
			IsRange.Is100uALimitedAuto,
            IsRange.Is1mALimitedAuto,
			IsRange.Is10mALimitedAuto
		});
		/// <summary>
		/// Resolution data for CreateAutoRangingIsValue. The last entry, Is10mA1ppm8mAMax, matches
		/// the 8 mA ends of typicalISources and typicalICompliances.
		/// </summary>
		private readonly static Intrinsics.ServiceInterface.ResolutionTable isResolutionTable = SmuTraits.CreateResolutionTable(new IsActualRange[] {
			IsActualRange.Is1nA1ppm,
			IsActualRange.Is10nA1ppm,
			IsActualRange.Is100nA1ppm,
			IsActualRange.Is1uA1ppm,
			IsActualRange.Is10uA1ppm,
			IsActualRange.Is100uA1ppm,
			IsActualRange.Is1mA1ppm,
			IsActualRange.Is10mA1ppm8mAMax
		});
		/// <summary>
		/// Pulsed sourcing has no 1 nA choice, so its lowest limited-auto ranging is 10 nA.
		/// pulsedIsResolutionTable also starts at 10 nA to match.
		/// </summary>
		private readonly static IsRangeSet pulsedIsRangings = new IsRangeSet(new IsRange[] {
			IsRange.IsAuto,
			IsRange.Is10nALimitedAuto,
			IsRange.Is100nALimitedAuto,
			IsRange.Is1uALimitedAuto,
			IsRange.Is10uALimitedAuto,
			IsRange.Is100uALimitedAuto,
            IsRange.Is1mALimitedAuto,
			IsRange.Is10mALimitedAuto
		});
		private readonly static Intrinsics.ServiceInterface.ResolutionTable pulsedIsResolutionTable = SmuTraits.CreateResolutionTable(new IsActualRange[] {
			IsActualRange.Is10nA1ppm,
			IsActualRange.Is100nA1ppm,
			IsActualRange.Is1uA1ppm,
			IsActualRange.Is10uA1ppm,
			IsActualRange.Is100uA1ppm,
			IsActualRange.Is1mA1ppm,
			IsActualRange.Is10mA1ppm8mAMax
		});


		/// <summary>
		/// Voltage-source rangings: automatic, plus limited auto at 200 V, 500 V, 1500 V and 3 kV,
		/// in the same order as vsResolutionTable and vsRangeMap.
		/// </summary>
		private readonly static VsRangeSet vsRangings = new VsRangeSet(new VsRange[] {
			VsRange.VsAuto,
			VsRange.Vs200VLimitedAuto, 
            VsRange.Vs500VLimitedAuto, 
            VsRange.Vs1500VLimitedAuto, 
            VsRange.Vs3kVLimitedAuto
		});
		private readonly static Intrinsics.ServiceInterface.ResolutionTable vsResolutionTable = SmuTraits.CreateResolutionTable(new VsActualRange[] {
			VsActualRange.Vs200V1ppm,
			VsActualRange.Vs500V1ppm,
			VsActualRange.Vs1500V1ppm,
			VsActualRange.Vs3kV1ppm
		});


		/// <summary>
		/// Current-monitor rangings offer each range from 1 nA to 10 mA both as limited auto and as
		/// fixed, which with ImAuto makes 17 entries. GetDefaultImRanging picks the 10 nA
		/// limited-auto entry.
		/// </summary>
		private readonly static SmuImRangingSet imRangings = new SmuImRangingSet(new SmuImRanging[] {
			SmuImRanging.ImAuto,
			SmuImRanging.Im1nALimitedAuto,
			SmuImRanging.Im10nALimitedAuto,
			SmuImRanging.Im100nALimitedAuto,
			SmuImRanging.Im1uALimitedAuto,
			SmuImRanging.Im10uALimitedAuto,
			SmuImRanging.Im100uALimitedAuto,
			SmuImRanging.Im1mALimitedAuto,
			SmuImRanging.Im10mALimitedAuto,
			SmuImRanging.Im1nAFixed,
			SmuImRanging.Im10nAFixed,
			SmuImRanging.Im100nAFixed,
			SmuImRanging.Im1uAFixed,
			SmuImRanging.Im10uAFixed,
			SmuImRanging.Im100uAFixed,
			SmuImRanging.Im1mAFixed,
			SmuImRanging.Im10mAFixed
		});

		/// <summary>
		/// Voltage-monitor rangings mirror the four voltage-source ranges, each as limited auto and
		/// as fixed, plus VmAuto.
		/// </summary>
		private readonly static SmuVmRangingSet vmRangings = new SmuVmRangingSet(new SmuVmRanging[] {
			SmuVmRanging.VmAuto,
			SmuVmRanging.Vm200VLimitedAuto, 
            SmuVmRanging.Vm500VLimitedAuto, 
            SmuVmRanging.Vm1500VLimitedAuto, 
            SmuVmRanging.Vm3kVLimitedAuto,
			SmuVmRanging.Vm200VFixed, 
            SmuVmRanging.Vm500VFixed, 
            SmuVmRanging.Vm1500VFixed, 
            SmuVmRanging.Vm3kVFixed
		});


		/// <summary>
		/// Maps each limited-auto current ranging to its actual range. GetIsRange, GetPulsedIsRange
		/// and GetImFixedRanging all search this one map, so the DC and pulsed lookups differ only
		/// in the ranging set passed with it.
		/// </summary>
		private readonly static IsPair[] isRangeMap = new IsPair[] {
				new IsPair(IsRange.Is1nALimitedAuto,  IsActualRange.Is1nA1ppm),
				new IsPair(IsRange.Is10nALimitedAuto,  IsActualRange.Is10nA1ppm),
				new IsPair(IsRange.Is100nALimitedAuto,  IsActualRange.Is100nA1ppm),
				new IsPair(IsRange.Is1uALimitedAuto,  IsActualRange.Is1uA1ppm),
				new IsPair(IsRange.Is10uALimitedAuto,  IsActualRange.Is10uA1ppm),
				new IsPair(IsRange.Is100uALimitedAuto,  IsActualRange.Is100uA1ppm),
				new IsPair(IsRange.Is1mALimitedAuto, IsActualRange.Is1mA1ppm), 
				new IsPair(IsRange.Is10mALimitedAuto,  IsActualRange.Is10mA1ppm8mAMax),
				new IsPair(IsRange.Is100mALimitedAuto,  IsActualRange.Is100mA1ppm),
				new IsPair(IsRange.Is1ALimitedAuto,  IsActualRange.Is1AMax1ppm),
		};

		/// <summary>
		/// Maps each limited-auto voltage ranging to its actual range; GetVsRange and
		/// GetVmFixedRanging both search it.
		/// </summary>
		private readonly static VsPair[] vsRangeMap = new VsPair[] {
				new VsPair(VsRange.Vs200VLimitedAuto,  VsActualRange.Vs200V1ppm),
				new VsPair(VsRange.Vs500VLimitedAuto, VsActualRange.Vs500V1ppm),
				new VsPair(VsRange.Vs1500VLimitedAuto, VsActualRange.Vs1500V1ppm), 
				new VsPair(VsRange.Vs3kVLimitedAuto, VsActualRange.Vs3kV1ppm),
		};

		/// <summary>
		/// Limit pairs read by GetMaxVsFor and GetMaxIsFor. In both entries the two numbers
		/// multiply to 12 (1500 × 0.008 and 3000 × 0.004), which is the value MaxPower returns.
		/// </summary>
		private readonly static PowerRange[] powerRanges = new PowerRange[] {
			new PowerRange(1500.0, 8.0e-3),
			new PowerRange(3000.0, 4.0e-3),

		};



		/// <summary>
		/// Holds 13 typical current sources, symmetric about zero, with zero at index 6.
		/// </summary>
		private readonly static QualifiedDouble[] typicalISources = new QualifiedDouble[] {

			new FullScaleQualifiedDouble(-8.0e-3), // 0
			new FullScaleQualifiedDouble(-4.0e-3),
			new FullScaleQualifiedDouble(-1.0e-3),
			new FullScaleQualifiedDouble(-0.1e-3),
			new FullScaleQualifiedDouble(-10.0e-6),
			new FullScaleQualifiedDouble(-1.0e-6),
			new FullScaleQualifiedDouble(0.0),
			new FullScaleQualifiedDouble(1.0e-6),
			new FullScaleQualifiedDouble(10.0e-6), // 8
			new FullScaleQualifiedDouble(0.1e-3),
			new FullScaleQualifiedDouble(1.0e-3),
			new FullScaleQualifiedDouble(4.0e-3),
			new FullScaleQualifiedDouble(8.0e-3), // 12
		
		};

		/// <summary>
		/// Mirrors the current list with 13 values from -3 kV to 3 kV and zero at index 6.
		/// </summary>
		private readonly static QualifiedDouble[] typicalVSources = new QualifiedDouble[] {

			new FullScaleQualifiedDouble(-3.0e3), // 0
			new FullScaleQualifiedDouble(-1.5e3), 
			new FullScaleQualifiedDouble(-750.0), 
			new FullScaleQualifiedDouble(-500.0), 
			new FullScaleQualifiedDouble(-200.0), 
			new FullScaleQualifiedDouble(-100.0), 
			new FullScaleQualifiedDouble(0.0), 
			new FullScaleQualifiedDouble(100.0), 
			new FullScaleQualifiedDouble(200.0), // 8
			new FullScaleQualifiedDouble(500.0), 
			new FullScaleQualifiedDouble(750.0),
			new FullScaleQualifiedDouble(1500.0), 
			new FullScaleQualifiedDouble(3.0e3), // 12
		
		};

		/// <summary>
		/// Compliance lists hold only non-negative magnitudes. Each starts at zero and ends at the
		/// same maximum as its source list: 8 mA here and 3 kV for voltage.
		/// </summary>
		private readonly static QualifiedDouble[] typicalICompliances = new QualifiedDouble[] {

			new FullScaleQualifiedDouble(0.0), 
			new FullScaleQualifiedDouble(1.0e-6), 
			new FullScaleQualifiedDouble(10.0e-6), 
			new FullScaleQualifiedDouble(0.1e-3), 
			new FullScaleQualifiedDouble(1.0e-3), 
			new FullScaleQualifiedDouble(4.0e-3), 
			new FullScaleQualifiedDouble(8.0e-3),

		};

		private readonly static QualifiedDouble[] typicalVCompliances = new QualifiedDouble[] {

			new FullScaleQualifiedDouble(0.0), 
			new FullScaleQualifiedDouble(100.0), 
			new FullScaleQualifiedDouble(200.0), 
			new FullScaleQualifiedDouble(500.0), 
			new FullScaleQualifiedDouble(750.0), 
			new FullScaleQualifiedDouble(1.5e3),
			new FullScaleQualifiedDouble(3.0e3),

		};



		/// <summary>
		/// Holds only the power-compliance-off value, in line with PowerComplianceApplicable
		/// returning false.
		/// </summary>
		private readonly static QualifiedDouble[] typicalPowerCompliances = new QualifiedDouble[] {

			SmuTraits.CreatePowerComplianceOff(),

		};


        /// <summary>
        /// Because this field is static, setting Coexisting changes GetIComplianceForCommonMode for
        /// every instance. It starts false, which keeps the base-class behaviour.
        /// </summary>
        private static bool coexisting = false;
        public static bool Coexisting {
            get { return coexisting; }
            set { coexisting = value; }
        }


		public override ServiceInterface.SmuQualifier Qualifier {
			get { return qualifier; }
		}

		public override bool SupportingDirectSampling {
			get { return true; }
		}

		public override double DirectSamplingResolution {
			get { return 6.0e-6; }
		}

		public override int MaxDirectSamplingCount {
			get { return 4001; }
		}

		public override double DirectSamplingTimingResolution {
			get { return 2.0e-6; }
		}

		public override SmuIsRangingSet IsRangings {
			get { return isRangings; }
		}

		public override SmuIsRangingSet PulsedIsRangings {
			get { return pulsedIsRangings; }
		}

		public override SmuVsRangingSet VsRangings {
			get { return vsRangings; }
		}

		public override SmuImRangingSet ImRangings {
			get { return imRangings; }
		}

		public override SmuVmRangingSet VmRangings {
			get { return vmRangings; }
		}



		public override double MaxPower {
			get { return 12.0; }
		}

		public override double PowerResolution {
			get { return 1.0e-3; }
		}

		public override bool PowerComplianceApplicable {
			get { return false; }
		}

		/// <summary>
		/// Bipolar pulsed voltage is capped at the maximum of the 1500 V range, so the cap stays
		/// below the 3 kV range.
		/// </summary>
		public override double MaxBipolarPulsedVs {
			get { return VsActualRange.Vs1500V1ppm.AbsMaxValue; }
		}

		public override SmuPulseTimingTraits PulseTiming {
			get { return SmuPulseTimingTraits.HvSmu; }
		}


		/// <summary>
		/// Both current lookups use isRangeMap through the inherited SearchIsRange. The pulsed
		/// lookup passes a ranging set that has no 1 nA entry.
		/// </summary>
		public override IsActualRange GetIsRange(IsRange ranging, double source) {
			return SearchIsRange(isRangings, ranging, source, isRangeMap);
		}

		public override IsActualRange GetPulsedIsRange(IsRange ranging, double source) {
			return SearchIsRange(pulsedIsRangings, ranging, source, isRangeMap);
		}

        public override VsActualRange GetVsRange(VsRange ranging, double source) {
            return SearchVsRange(vsRangings, ranging, source, vsRangeMap);
        }

        /// <summary>
        /// Both limit lookups read the same powerRanges table through inherited helpers, and
        /// GetIComplianceForCommonMode chains them.
        /// </summary>
        public override double GetMaxVsFor(double isrc) {
			return SearchMaxVs(powerRanges, isrc);
		}

		public override double GetMaxIsFor(double vsrc) {
			return SearchMaxIs(powerRanges, vsrc);
		}

        /// <summary>
        /// When Coexisting is false, the base-class compliance applies. Otherwise the compliance is
        /// the maximum current allowed at the maximum voltage that is allowed for zero current,
        /// with both values found from powerRanges.
        /// </summary>
        public override double GetIComplianceForCommonMode() {
            if (! Coexisting) {
                return base.GetIComplianceForCommonMode();
            }
            return GetMaxIsFor(GetMaxVsFor(0.0));
        }

		/// <summary>
		/// Pairs the value with the DC resolution table. The pulsed variant uses
		/// pulsedIsResolutionTable, which has no 1 nA entry, and the voltage variant uses
		/// vsResolutionTable.
		/// </summary>
		public override QualifiedDouble CreateAutoRangingIsValue(double value) {
			return new Intrinsics.ServiceInterface.ResolutionRangingQualifiedDouble(isResolutionTable, value);
		}

		public override QualifiedDouble CreateAutoRangingPulsedIsValue(double value) {
			return new Intrinsics.ServiceInterface.ResolutionRangingQualifiedDouble(pulsedIsResolutionTable, value);
		}

		public override QualifiedDouble CreateAutoRangingVsValue(double value) {
			return new Intrinsics.ServiceInterface.ResolutionRangingQualifiedDouble(vsResolutionTable, value);
		}

		/// <summary>
		/// Each typical-value getter returns the shared static array itself, not a copy, so a
		/// caller that writes into it changes what every later caller receives.
		/// </summary>
		public override QualifiedDouble[] GetTypicalISources() {
			return typicalISources;
		}

		public override QualifiedDouble[] GetTypicalVCompliances() {
			return typicalVCompliances;
		}

		public override QualifiedDouble[] GetTypicalVSources() {
			return typicalVSources;
		}

		public override QualifiedDouble[] GetTypicalICompliances() {
			return typicalICompliances;
		}

		public override QualifiedDouble[] GetTypicalPowerCompliances() {
			return typicalPowerCompliances;
		}

		/// <summary>
		/// Reports the singleton ADC type set.
		/// </summary>
		public override AdcTypeSet GetAdcTypes() {
			return Intrinsics.AdcType.HsAdcSingleton;
		}

		/// <summary>
		/// All monitor modes are allowed, and current monitoring is the default.
		/// </summary>
		public override DataModels.ISet<Cmm.Modes> GetMonitorables() {
			return Cmm.AllModes;
		}

		public override Cmm.Modes GetDefaultMonitorable() {
			return Cmm.Modes.Im;
		}
		public override ImRange GetDefaultImRanging() {
			return ImRange.Im10nALimitedAuto;
		}


		/// <summary>
		/// Series-resistor and pulse-filter switches stay off: the offered switch set contains only
		/// Off, and Off is the default filter setting.
		/// </summary>
		public override SwitchSet GetSeriesResistorSwitches() {
			return Switch.OffSingleton;
		}

		public override Switch GetDefaultPulseFilterSwitch() {
			return Switch.Off;
		}

		// FixedRange

		public override IsfixedRange GetImFixedRanging(double source) {
            // Fixed rangings are resolved through the source range maps, isRangeMap for current
            // and vsRangeMap for voltage. The results are monitor rangings because the aliases
            // name SmuImRanging and SmuVmRanging.
            return SearchImFixedRanging(isRangeMap, source);
		}

		public override VmfixedRange GetVmFixedRanging(double source) {
            return SearchVmFixedRanging(vsRangeMap, source);
		}
	}

}
