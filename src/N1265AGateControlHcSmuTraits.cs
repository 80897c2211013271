/*
 * Describes one source-measure unit model to the rest of the program through static lookup tables.
 * It covers which ranging choices exist for forced and measured current and voltage, and which
 * output range each choice maps to. It also gives the power envelopes used to cap voltage or
 * current, the pulse-timing bands, and the lists of typical values offered for sources and
 * compliances. The SmuTraits overrides either return these tables directly or pass them to
 * inherited search helpers such as SearchIsRange, SearchMaxVs and SearchMaxIs. The only searches
 * done locally are the two ascending scans over the pulse-peak tables. All state is static and
 * readonly, is shared by every instance, and needs no call order.
 */
using System;
using System.Collections.Generic;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.N1265AGateControlHcSmuTraits クラスは、 このアセンブリ内での 1265A 型 HC-SMU の特性を取得するための実装を公開します。
	/// </summary>
	public class N1265AGateControlHcSmuTraits : SmuTraits
	{
		/// <summary>
		/// A single qualifier instance is shared by every instance of this class and is handed out
		/// unchanged by the Qualifier property.
		/// </summary>
		private static readonly HcSmuQualifier qualifier = new HcSmuQualifier();

		/// <summary>
		/// Ranging choices offered for DC current forcing are automatic plus limited-auto from 10
		/// uA up to 100 mA, with no 1 A option. The pulsed set below adds the 1 A option.
		/// GetIsRange passes this set to SearchIsRange together with isRangeMap, so both must list
		/// the same limited-auto entries.
		/// </summary>
		private static readonly SmuIsRangingSet isRangings = new SmuIsRangingSet(
			SmuIsRanging.IsAuto,
			SmuIsRanging.Is10uALimitedAuto,
			SmuIsRanging.Is100uALimitedAuto,
			SmuIsRanging.Is1mALimitedAuto,
			SmuIsRanging.Is10mALimitedAuto,
			SmuIsRanging.Is100mALimitedAuto);

		/// <summary>
		/// The resolution table behind CreateAutoRangingIsValue lists the same five ranges, in the
		/// same ascending order, that isRangeMap pairs with the limited-auto choices. Only the top
		/// entry uses the Max variant, Is100mAMax1ppm. If a range is added or removed, this table
		/// and the map must change together.
		/// </summary>
		private static readonly ResolutionTable isResolutionTable = CreateResolutionTable(
			SmuIsRange.Is10uA1ppm,
			SmuIsRange.Is100uA1ppm,
			SmuIsRange.Is1mA1ppm,
			SmuIsRange.Is10mA1ppm,
			SmuIsRange.Is100mAMax1ppm);

		/// <summary>
		/// Pulsed current ranging is the DC set plus Is1ALimitedAuto, which makes seven choices in
		/// all. GetPulsedIsRange searches this set together with pulsedIsRangeMap.
		/// </summary>
		private static readonly SmuIsRangingSet pulsedIsRangings = new SmuIsRangingSet(
			SmuIsRanging.IsAuto,
			SmuIsRanging.Is10uALimitedAuto,
			SmuIsRanging.Is100uALimitedAuto,
			SmuIsRanging.Is1mALimitedAuto,
			SmuIsRanging.Is10mALimitedAuto,
			SmuIsRanging.Is100mALimitedAuto,
			SmuIsRanging.Is1ALimitedAuto);

		/// <summary>
		/// In the pulsed resolution table the 100 mA step is the plain Is100mA1ppm, and the Max
		/// variant moves up to the new 1 A top range. This matches the pairs in pulsedIsRangeMap.
		/// </summary>
		private static readonly ResolutionTable pulsedIsResolutionTable = CreateResolutionTable(
			SmuIsRange.Is10uA1ppm,
			SmuIsRange.Is100uA1ppm,
			SmuIsRange.Is1mA1ppm,
			SmuIsRange.Is10mA1ppm,
			SmuIsRange.Is100mA1ppm,
			SmuIsRange.Is1AMax1ppm);

		/// <summary>
		/// Voltage forcing offers automatic plus limited-auto from 200 mV up to 40 V, with four
		/// fixed steps. Pulsed voltage forcing uses no separate set.
		/// </summary>
		private static readonly SmuVsRangingSet vsRangings = new SmuVsRangingSet(
			SmuVsRanging.VsAuto,
			SmuVsRanging.Vs200mVLimitedAuto,
			SmuVsRanging.Vs2VLimitedAuto,
			SmuVsRanging.Vs20VLimitedAuto,
			SmuVsRanging.Vs40VLimitedAuto);

		/// <summary>
		/// The voltage resolution table used by CreateAutoRangingVsValue has the same four ranges,
		/// in the same order, as vsRangeMap.
		/// </summary>
		private static readonly ResolutionTable vsResolutionTable = CreateResolutionTable(
			SmuVsRange.Vs200mV1ppm,
			SmuVsRange.Vs2V1ppm,
			SmuVsRange.Vs20V1ppm,
			SmuVsRange.Vs40V1ppm);

		/// <summary>
		/// Current measurement ranging has an automatic option, six limited-auto steps and six
		/// fixed steps from 10 uA to 1 A. The 1 A steps are included here even though DC forcing
		/// stops at 100 mA.
		/// </summary>
		private static readonly SmuImRangingSet imRangings = new SmuImRangingSet(
			SmuImRanging.ImAuto,
			SmuImRanging.Im10uALimitedAuto,
			SmuImRanging.Im100uALimitedAuto,
			SmuImRanging.Im1mALimitedAuto,
			SmuImRanging.Im10mALimitedAuto,
			SmuImRanging.Im100mALimitedAuto,
			SmuImRanging.Im1ALimitedAuto,
			
			SmuImRanging.Im10uAFixed,
			SmuImRanging.Im100uAFixed,
			SmuImRanging.Im1mAFixed,
			SmuImRanging.Im10mAFixed,
			SmuImRanging.Im100mAFixed,
			SmuImRanging.Im1AFixed);

		/// <summary>
		/// Voltage measurement ranging has an automatic option, four limited-auto steps and four
		/// fixed steps from 200 mV to 40 V. These mirror the forcing ranges one for one.
		/// </summary>
		private static readonly SmuVmRangingSet vmRangings = new SmuVmRangingSet(
			SmuVmRanging.VmAuto,
			SmuVmRanging.Vm200mVLimitedAuto,
			SmuVmRanging.Vm2VLimitedAuto,
			SmuVmRanging.Vm20VLimitedAuto,
			SmuVmRanging.Vm40VLimitedAuto,
			
			SmuVmRanging.Vm200mVFixed,
			SmuVmRanging.Vm2VFixed,
			SmuVmRanging.Vm20VFixed,
			SmuVmRanging.Vm40VFixed);

		/// <summary>
		/// Pairs each DC limited-auto current ranging with its output range, smallest first. IsAuto
		/// has no pair here. The same map is also passed to SearchImFixedRanging by
		/// GetImFixedRanging.
		/// </summary>
		private static readonly IsPair[] isRangeMap = new IsPair[]
		{
			new IsPair(SmuIsRanging.Is10uALimitedAuto, SmuIsRange.Is10uA1ppm),
			new IsPair(SmuIsRanging.Is100uALimitedAuto, SmuIsRange.Is100uA1ppm),
			new IsPair(SmuIsRanging.Is1mALimitedAuto, SmuIsRange.Is1mA1ppm),
			new IsPair(SmuIsRanging.Is10mALimitedAuto, SmuIsRange.Is10mA1ppm),
			new IsPair(SmuIsRanging.Is100mALimitedAuto, SmuIsRange.Is100mAMax1ppm),
		};

		/// <summary>
		/// The pulsed counterpart of isRangeMap pairs 100 mA with the non-Max range and adds the 1
		/// A pair. It must stay in step with pulsedIsRangings and pulsedIsResolutionTable.
		/// </summary>
		private static readonly IsPair[] pulsedIsRangeMap = new IsPair[]
		{
			new IsPair(SmuIsRanging.Is10uALimitedAuto, SmuIsRange.Is10uA1ppm),
			new IsPair(SmuIsRanging.Is100uALimitedAuto, SmuIsRange.Is100uA1ppm),
			new IsPair(SmuIsRanging.Is1mALimitedAuto, SmuIsRange.Is1mA1ppm),
			new IsPair(SmuIsRanging.Is10mALimitedAuto, SmuIsRange.Is10mA1ppm),
			new IsPair(SmuIsRanging.Is100mALimitedAuto, SmuIsRange.Is100mA1ppm),
			new IsPair(SmuIsRanging.Is1ALimitedAuto, SmuIsRange.Is1AMax1ppm),
		};

		/// <summary>
		/// Pairs each limited-auto voltage ranging with its range, ascending. GetVsRange uses this
		/// map, and so does GetVmFixedRanging through SearchVmFixedRanging.
		/// </summary>
		private static readonly VsPair[] vsRangeMap = new VsPair[]
		{
			new VsPair(SmuVsRanging.Vs200mVLimitedAuto, SmuVsRange.Vs200mV1ppm),
			new VsPair(SmuVsRanging.Vs2VLimitedAuto, SmuVsRange.Vs2V1ppm),
			new VsPair(SmuVsRanging.Vs20VLimitedAuto, SmuVsRange.Vs20V1ppm),
			new VsPair(SmuVsRanging.Vs40VLimitedAuto, SmuVsRange.Vs40V1ppm),
		};

		/// <summary>
		/// DC power envelope used by GetMaxVsFor and GetMaxIsFor. Its two arguments multiply to 4,
		/// the same figure MaxPower returns.
		/// </summary>
		private static readonly PowerRange[] powerRanges = new PowerRange[] { new PowerRange(40, 0.1) };
		/// <summary>
		/// Envelope for pulse base values driven by voltage. It is used for the V pulse base limit
		/// under a current compliance, the base-versus-peak voltage query, and the current
		/// compliance allowed for a given V pulse base.
		/// </summary>
		private static readonly PowerRange[] vPulseBasePowerRanges = new PowerRange[] { new PowerRange(40, 1) };
		/// <summary>
		/// Envelope for the current-pulse base, used only by GetMaxIPulseBaseForVCompliance and
		/// GetMaxVComplianceForIPulseBase. It has the same arguments as the DC envelope.
		/// </summary>
		private static readonly PowerRange[] iPulseBasePowerRanges = new PowerRange[] { new PowerRange(40, 0.1) };
		/// <summary>
		/// Envelope for pulse peaks in both directions and for the compliances paired with peaks.
		/// Its arguments multiply to 40, the figure MaxPulsedPower returns.
		/// </summary>
		private static readonly PowerRange[] pulsePeakPowerRanges = new PowerRange[] { new PowerRange(40, 1) };

		/// <summary>
		/// The base-current cap for a given current pulse peak, scanned by
		/// GetMaxIPulseBaseForIPulsePeak. Each key is an inclusive upper bound on the peak's
		/// magnitude, and the value is the largest base allowed. With one entry, every peak up to 1
		/// A gets a base cap of 0.1, and anything larger throws.
		/// </summary>
		private static readonly KeyValuePair<double, double>[] iPulsePeakBases =
			new KeyValuePair<double, double>[]
			{
				new KeyValuePair<double, double>(1, 0.1),
			};

		/// <summary>
		/// Timing bands for current pulse peaks and compliances, kept in ascending key order
		/// because SearchIPulsePeakTiming returns the first key not below the value. Magnitudes up
		/// to 0.1 use the default timing that PulseTiming also returns. Magnitudes above 0.1 and up
		/// to 1 use the 1 A range timing.
		/// </summary>
		private static readonly KeyValuePair<double, SmuPulseTimingTraits>[] iPulsePeakTimings =
			new KeyValuePair<double, SmuPulseTimingTraits>[]
			{
				new KeyValuePair<double, SmuPulseTimingTraits>(0.1, SmuPulseTimingTraits.N1265AGateControlHcSmu),
				new KeyValuePair<double, SmuPulseTimingTraits>(1, SmuPulseTimingTraits.N1265AGateControlHcSmu1ARange),
			};

		/// <summary>
		/// Typical current source values, symmetric around zero in decades from 1 uA to 100 mA: 13
		/// entries including 0. Each divisor is a double literal, so the division is floating
		/// point; for example, -100 / 1000.0 gives -0.1 A rather than an integer zero. The same
		/// array is also returned as the typical current pulse base values.
		/// </summary>
		private static readonly IQualifiedDouble[] typicalISources =
			new IQualifiedDouble[]
			{
				new FullScaleQualifiedDouble(-100 / 1000.0),
				new FullScaleQualifiedDouble(-10 / 1000.0),
				new FullScaleQualifiedDouble(-1 / 1000.0),
				new FullScaleQualifiedDouble(-100 / 1000000.0),
				new FullScaleQualifiedDouble(-10 / 1000000.0),
				new FullScaleQualifiedDouble(-1 / 1000000.0),
				new FullScaleQualifiedDouble(0 / 1000000.0),
				new FullScaleQualifiedDouble(1 / 1000000.0),
				new FullScaleQualifiedDouble(10 / 1000000.0),
				new FullScaleQualifiedDouble(100 / 1000000.0),
				new FullScaleQualifiedDouble(1 / 1000.0),
				new FullScaleQualifiedDouble(10 / 1000.0),
				new FullScaleQualifiedDouble(100 / 1000.0),
			};

		/// <summary>
		/// Typical voltage source values from -40 V to 40 V, 11 entries including 0. The same array
		/// instance is returned for typical sources, V pulse bases and V pulse peaks, so a caller
		/// that wrote into it would change all three.
		/// </summary>
		private static readonly IQualifiedDouble[] typicalVSources =
			new IQualifiedDouble[]
			{
				new FullScaleQualifiedDouble(-40),
				new FullScaleQualifiedDouble(-20),
				new FullScaleQualifiedDouble(-10),
				new FullScaleQualifiedDouble(-1),
				new FullScaleQualifiedDouble(-0.1),
				new FullScaleQualifiedDouble(0),
				new FullScaleQualifiedDouble(0.1),
				new FullScaleQualifiedDouble(1),
				new FullScaleQualifiedDouble(10),
				new FullScaleQualifiedDouble(20),
				new FullScaleQualifiedDouble(40),
			};

		/// <summary>
		/// Typical DC current compliances, with only non-negative values from 0 to 100 mA. The
		/// pulsed list adds 1 A on top of these.
		/// </summary>
		private static readonly IQualifiedDouble[] typicalICompliances =
			new IQualifiedDouble[]
			{
				new FullScaleQualifiedDouble(0 / 1000000.0),
				new FullScaleQualifiedDouble(1 / 1000000.0),
				new FullScaleQualifiedDouble(10 / 1000000.0),
				new FullScaleQualifiedDouble(100 / 1000000.0),
				new FullScaleQualifiedDouble(1 / 1000.0),
				new FullScaleQualifiedDouble(10 / 1000.0),
				new FullScaleQualifiedDouble(100 / 1000.0),
			};

		/// <summary>
		/// Typical voltage compliances from 0 to 40 V. This array is returned for both DC and
		/// pulsed voltage compliance.
		/// </summary>
		private static readonly IQualifiedDouble[] typicalVCompliances =
			new IQualifiedDouble[]
			{
				new FullScaleQualifiedDouble(0),
				new FullScaleQualifiedDouble(0.1),
				new FullScaleQualifiedDouble(1),
				new FullScaleQualifiedDouble(10),
				new FullScaleQualifiedDouble(20),
				new FullScaleQualifiedDouble(40),
			};

		/// <summary>
		/// Typical DC power compliances. They start with the value built by
		/// CreatePowerComplianceOff and then rise from 1 mW to 4, which is the same figure as
		/// MaxPower.
		/// </summary>
		private static readonly IQualifiedDouble[] typicalPowerCompliances =
			new IQualifiedDouble[]
			{
				CreatePowerComplianceOff(),
				new FullScaleQualifiedDouble(1 / 1000.0),
				new FullScaleQualifiedDouble(10 / 1000.0),
				new FullScaleQualifiedDouble(100 / 1000.0),
				new FullScaleQualifiedDouble(1),
				new FullScaleQualifiedDouble(2),
				new FullScaleQualifiedDouble(4),
			};

		/// <summary>
		/// Typical current pulse peaks. This is the current source list widened to plus and minus 1
		/// A, 15 entries in all, matching the 1 A top of pulsedIsRangings.
		/// </summary>
		private static readonly IQualifiedDouble[] typicalIPulsePeaks =
			new IQualifiedDouble[]
			{
				new FullScaleQualifiedDouble(-1),
				new FullScaleQualifiedDouble(-100 / 1000.0),
				new FullScaleQualifiedDouble(-10 / 1000.0),
				new FullScaleQualifiedDouble(-1 / 1000.0),
				new FullScaleQualifiedDouble(-100 / 1000000.0),
				new FullScaleQualifiedDouble(-10 / 1000000.0),
				new FullScaleQualifiedDouble(-1 / 1000000.0),
				new FullScaleQualifiedDouble(0 / 1000000.0),
				new FullScaleQualifiedDouble(1 / 1000000.0),
				new FullScaleQualifiedDouble(10 / 1000000.0),
				new FullScaleQualifiedDouble(100 / 1000000.0),
				new FullScaleQualifiedDouble(1 / 1000.0),
				new FullScaleQualifiedDouble(10 / 1000.0),
				new FullScaleQualifiedDouble(100 / 1000.0),
				new FullScaleQualifiedDouble(1),
			};

		/// <summary>
		/// Typical pulsed current compliances. These are the DC compliance values with 1 A
		/// appended, eight entries.
		/// </summary>
		private static readonly IQualifiedDouble[] typicalPulsedICompliances =
			new IQualifiedDouble[]
			{
				new FullScaleQualifiedDouble(0 / 1000000.0),
				new FullScaleQualifiedDouble(1 / 1000000.0),
				new FullScaleQualifiedDouble(10 / 1000000.0),
				new FullScaleQualifiedDouble(100 / 1000000.0),
				new FullScaleQualifiedDouble(1 / 1000.0),
				new FullScaleQualifiedDouble(10 / 1000.0),
				new FullScaleQualifiedDouble(100 / 1000.0),
				new FullScaleQualifiedDouble(1),
			};

		/// <summary>
		/// Typical pulsed power compliances, rising from the off entry up to 40, which is the
		/// figure MaxPulsedPower returns. They go through 10 and 20, where the DC list uses 2 and
		/// 4.
		/// </summary>
		private static readonly IQualifiedDouble[] typicalPulsedPowerCompliances =
			new IQualifiedDouble[]
			{
				CreatePowerComplianceOff(),
				new FullScaleQualifiedDouble(1 / 1000.0),
				new FullScaleQualifiedDouble(10 / 1000.0),
				new FullScaleQualifiedDouble(100 / 1000.0),
				new FullScaleQualifiedDouble(1),
				new FullScaleQualifiedDouble(10),
				new FullScaleQualifiedDouble(20),
				new FullScaleQualifiedDouble(40),
			};

		/// <summary>
		/// この SMU の修飾子を取得します。
		/// </summary>
		public override SmuQualifier Qualifier { get { return qualifier; } }

		/// <summary>
		/// SMU の密な波形測定がサポートされているかどうかを参照します。サポートされている場合は true、サポートされていない場合は false になります。
		/// </summary>
		public override bool SupportingDirectSampling { get { return true; } }

		/// <summary>
		/// SMU の密な波形測定がサポートされている場合に、測定分解能を取得します。
		/// </summary>
		public override double DirectSamplingResolution { get { return 2e-06; } }

		/// <summary>
		/// SMU の密な波形測定における測定点の最大数を取得します。
		/// </summary>
		public override int MaxDirectSamplingCount { get { return 2001; } }

		/// <summary>
		/// 定電流印加時の出力レンジを取得します。
		/// </summary>
		public override SmuIsRangingSet IsRangings => isRangings;

		/// <summary>
		/// 定電流パルス印加時の出力レンジを取得します。
		/// </summary>
		public override SmuIsRangingSet PulsedIsRangings => pulsedIsRangings;

		/// <summary>
		/// 定電圧印加時の出力レンジを取得します。
		/// </summary>
		public override SmuVsRangingSet VsRangings => vsRangings;

		/// <summary>
		/// 定電流測定時の測定レンジを取得します。
		/// </summary>
		public override SmuImRangingSet ImRangings => imRangings;

		/// <summary>
		/// 定電圧測定時の測定レンジを取得します。
		/// </summary>
		public override SmuVmRangingSet VmRangings => vmRangings;

		/// <summary>
		/// 直流出力モード時の最大出力を取得します。
		/// </summary>
		public override double MaxPower => 4; // [V x A]

		/// <summary>
		/// パルス出力モード時の最大出力を取得します。
		/// </summary>
		public override double MaxPulsedPower => 40; // [V x A]

		/// <summary>
		/// 電力制限値の分解能を取得します。
		/// </summary>
		public override double PowerResolution => 0.001;

		/// <summary>
		/// 電力制限値がこの SMU の対象であるかどうかを参照します。対象の場合は true、対象外の場合は false になります。
		/// </summary>
		public override bool PowerComplianceApplicable => true;

		/// <summary>
		/// バイポーラパルスを印加する時の Vs Range の最大値を取得します。
		/// 単位は [V] です。
		/// </summary>
		public override double MaxBipolarPulsedVs =>
			SmuVsRange.Vs40V1ppm.AbsMaxValue;

		/// <summary>
		/// Default pulse timing for this unit. It is the same value SearchIPulsePeakTiming returns
		/// for current magnitudes up to 0.1.
		/// </summary>
		public override SmuPulseTimingTraits PulseTiming => SmuPulseTimingTraits.N1265AGateControlHcSmu;

		/// <summary>
		/// 定電流印加時の出力レンジを取得します。
		/// </summary>
		/// <param name="ranging">SMU の定電流印加レンジ。</param> 
		/// <param name="source">SMU の定電流印加値。単位は [A]。</param>
		/// <returns>出力レンジを表す値。</returns>
		public override SmuIsRange GetIsRange(SmuIsRanging ranging, double source) =>
			SearchIsRange(isRangings, ranging, source, isRangeMap);

		/// <summary>
		/// 定電流パルス印加時の出力レンジを取得します。
		/// </summary>
		/// <param name="ranging">SMU の定電流印加レンジ。</param> 
		/// <param name="source">SMU の定電流パルス印加値。単位は [A]。</param>
		/// <returns>出力レンジを表す値。</returns>
		public override SmuIsRange GetPulsedIsRange(SmuIsRanging ranging, double source) =>
			SearchIsRange(pulsedIsRangings, ranging, source, pulsedIsRangeMap);

		/// <summary>
		/// 定電圧印加時の出力レンジを取得します。
		/// </summary>
		/// <param name="ranging">SMU の定電圧印加レンジ。</param> 
		/// <param name="source">SMU の定電圧印加値。単位は [V]。</param>
		/// <returns>出力レンジを表す値。</returns>
		public override SmuVsRange GetVsRange(SmuVsRanging ranging, double source) =>
			SearchVsRange(vsRangings, ranging, source, vsRangeMap);

		/// <summary>
		/// 直流印加時の指定された印加値に対する定電圧印加時の最大出力電圧値を参照します。
		/// </summary>
		/// <param name="isrc">SMU の定電流印加値。単位は [A]。</param>
		/// <returns>SMU の電力制限と定電流印加値から判定した SMU の定電圧印加値。単位は [V]。</returns>
		public override double GetMaxVsFor(double isrc) =>
			SearchMaxVs(powerRanges, isrc);

		/// <summary>
		/// 直流印加時の指定された印加値に対する定電流印加時の最大出力電流値を参照します。
		/// </summary>
		/// <param name="vsrc">SMU の定電圧印加値。単位は [V]。</param>
		/// <returns>SMU の電力制限と定電圧印加値から判定した SMU の定電流印加値。単位は [A]。</returns>
		public override double GetMaxIsFor(double vsrc) => SearchMaxIs(powerRanges, vsrc);

		/// <summary>
		/// 指定した定電流値に対するパルス印加時の最大ベース電圧値を参照します。
		/// </summary>
		/// <param name="value">定電流値。単位は [A]。</param>
		/// <returns>SMU の最大電圧値。単位は [V]。</returns>
		/// <remarks>
		/// 算出には内蔵測定値を使用しません。
		/// </remarks>
		public override double GetMaxVPulseBaseForICompliance(double value) =>
			SearchMaxVs(vPulseBasePowerRanges, value);

		/// <summary>
		/// 指定した定電流値に対するパルス印加時の最大ピーク電圧値を参照します。
		/// </summary>
		/// <param name="value">定電流値。単位は [A]。</param>
		/// <returns>SMU の最大電圧値。単位は [V]。</returns>
		/// <remarks>
		/// 算出には内蔵測定値を使用しません。
		/// </remarks>
		public override double GetMaxVPulsePeakForICompliance(double value) =>
			SearchMaxVs(pulsePeakPowerRanges, value);

		/// <summary>
		/// 指定した定電圧値に対するパルス印加時の最大ベース電流値を参照します。
		/// </summary>
		/// <param name="value">定電圧値。単位は [V]。</param>
		/// <returns>SMU の最大電流値。単位は [A]。</returns>
		/// <remarks>
		/// 算出には内蔵測定値を使用しません。
		/// </remarks>
		public override double GetMaxIPulseBaseForVCompliance(double value) =>
			SearchMaxIs(iPulseBasePowerRanges, value);

		/// <summary>
		/// 指定した定電圧値に対するパルス印加時の最大ピーク電流値を参照します。
		/// </summary>
		/// <param name="value">定電圧値。単位は [V]。</param>
		/// <returns>SMU の最大電流値。単位は [A]。</returns>
		/// <remarks>
		/// 算出には内蔵測定値を使用しません。
		/// </remarks>
		public override double GetMaxIPulsePeakForVCompliance(double value) =>
			SearchMaxIs(pulsePeakPowerRanges, value);

		/// <summary>
		/// 指定したパルス定電圧ピーク値に対するパルス印加時の最大ベース電圧値を参照します。
		/// </summary>
		/// <param name="value">パルス定電圧ピーク値。単位は [V]。</param>
		/// <returns>SMU の最大電圧値。単位は [V]。</returns>
		/// <remarks>
		/// 算出には内蔵測定値を使用しません。
		/// </remarks>
		public override double GetMaxVPulseBaseForVPulsePeak(double value) =>
			SearchMaxVs(vPulseBasePowerRanges, 0);

		/// <summary>
		/// 指定したパルス定電流ピーク値に対するパルス印加時の最大ベース電流値を参照します。
		/// </summary>
		/// <param name="value">パルス定電流ピーク値。単位は [A]。</param>
		/// <returns>SMU の最大電流値。単位は [A]。</returns>
		/// <remarks>
		/// 算出には内蔵測定値を使用しません。
		/// </remarks>
		public override double GetMaxIPulseBaseForIPulsePeak(double value)
		{
			// Only the magnitude is compared, so a negative peak is treated like its positive
			// counterpart: -0.5 becomes 0.5.
			value = Math.Abs(value);

			// The first entry whose key is at least the magnitude wins, which is why
			// iPulsePeakBases must stay in ascending key order.
			foreach (var pair in iPulsePeakBases)
			{
				// The bound is inclusive: a peak of exactly 1 still returns 0.1, while 1.5 falls
				// through. A NaN argument also falls through, because every comparison with NaN is
				// false.
				if (value <= pair.Key) return pair.Value;
			}

			// Reached when the magnitude exceeds every key in iPulsePeakBases, or when the
			// argument is NaN.
			throw new ArgumentOutOfRangeException();
		}

		/// <summary>
		/// 指定したパルス定電圧ベース値に対するパルス印加時の最大コンプライアンス値を参照します。
		/// </summary>
		/// <param name="value">パルス定電圧ベース値。単位は [V]。</param>
		/// <returns>SMU の最大コンプライアンス。単位は [A]。</returns>
		/// <remarks>
		/// 算出には内蔵測定値を使用しません。
		/// </remarks>
		public override double GetMaxIComplianceForVPulseBase(double value) =>
			SearchMaxIs(vPulseBasePowerRanges, value);

		/// <summary>
		/// 指定したパルス定電流ベース値に対するパルス印加時の最大コンプライアンス値を参照します。
		/// </summary>
		/// <param name="value">パルス定電流ベース値。単位は [A]。</param>
		/// <returns>SMU の最大コンプライアンス。単位は [V]。</returns>
		/// <remarks>
		/// 算出には内蔵測定値を使用しません。
		/// </remarks>
		public override double GetMaxVComplianceForIPulseBase(double value) =>
			SearchMaxVs(iPulseBasePowerRanges, value);

		/// <summary>
		/// 指定したパルス定電圧ピーク値に対するパルス印加時の最大コンプライアンス値を参照します。
		/// </summary>
		/// <param name="value">パルス定電圧ピーク値。単位は [V]。</param>
		/// <returns>SMU の最大コンプライアンス。単位は [A]。</returns>
		/// <remarks>
		/// 算出には内蔵測定値を使用しません。
		/// </remarks>
		public override double GetMaxIComplianceForVPulsePeak(double value) =>
			SearchMaxIs(pulsePeakPowerRanges, value);

		/// <summary>
		/// 指定したパルス定電流ピーク値に対するパルス印加時の最大コンプライアンス値を参照します。
		/// </summary>
		/// <param name="value">パルス定電流ピーク値。単位は [A]。</param>
		/// <returns>SMU の最大コンプライアンス。単位は [V]。</returns>
		/// <remarks>
		/// 算出には内蔵測定値を使用しません。
		/// </remarks>
		public override double GetMaxVComplianceForIPulsePeak(double value) =>
			SearchMaxVs(pulsePeakPowerRanges, value);

		/// <summary>
		/// パルス定電流ピーク印加時のタイミングモードを取得します。
		/// </summary>
		/// <param name="value">パルス定電流ピーク値。単位は [A]。</param>
		/// <returns>
		/// パルス定電流ピーク印加時のタイミングモード。
		/// Key が下限値、Value がタイミングモードです。
		/// </returns>
		public override KeyValuePair<double, SmuPulseTimingTraits> GetPulseTimingForIPulsePeak(double value) =>
			SearchIPulsePeakTiming(value);

		/// <summary>
		/// 定電流コンプライアンス指定時のタイミングモードを取得します。
		/// </summary>
		/// <param name="value">定電流コンプライアンス値。単位は [A]。</param>
		/// <returns>
		/// 定電流コンプライアンス指定時のタイミングモード。
		/// Key が下限値、Value がタイミングモードです。
		/// </returns>
		public override KeyValuePair<double, SmuPulseTimingTraits> GetPulseTimingForICompliance(double value) =>
			SearchIPulsePeakTiming(value);

		/// <summary>
		/// 値から自動レンジング対応定電流出力オブジェクトを構築します。
		/// </summary>
		/// <param name="value">値。</param>
		/// <returns>値と単位を持つ、自動レンジング対応の状態を持った定電流出力オブジェクト。</returns>
		public override IQualifiedDouble CreateAutoRangingIsValue(double value) =>
			new ResolutionRangingQualifiedDouble(isResolutionTable, value);

		/// <summary>
		/// 値から自動レンジング対応定電流パルス出力オブジェクトを構築します。
		/// </summary>
		/// <param name="value">値。</param>
		/// <returns>値と単位を持つ、自動レンジング対応の状態を持った定電流パルス出力オブジェクト。</returns>
		public override IQualifiedDouble CreateAutoRangingPulsedIsValue(double value) =>
			new ResolutionRangingQualifiedDouble(pulsedIsResolutionTable, value);

		/// <summary>
		/// 値から自動レンジング対応定電圧出力オブジェクトを構築します。
		/// </summary>
		/// <param name="value">値。</param>
		/// <returns>値と単位を持つ、自動レンジング対応の状態を持った定電圧出力オブジェクト。</returns>
		public override IQualifiedDouble CreateAutoRangingVsValue(double value) =>
			new ResolutionRangingQualifiedDouble(vsResolutionTable, value);

		/// <summary>
		/// 試験機器の種類ごとの一般的な定電流印加値の集合を参照します。
		/// </summary>
		/// <returns>
		/// 試験機器の種類ごとの一般的な定電流印加値の集合。要素は正負に関係なく、単位は [A]。返却値に含まれる要素の並びは不定になります。
		/// </returns>
		public override IQualifiedDouble[] GetTypicalISources() => typicalISources;

		/// <summary>
		/// 試験機器の種類ごとの一般的な定電圧コンプライアンスの集合を参照します。
		/// </summary>
		/// <returns>
		/// 試験機器の種類ごとの一般的な定電圧コンプライアンスの集合。要素は正負に関係なく、単位は [V]。返却値に含まれる要素の並びは不定になります。
		/// </returns>
		public override IQualifiedDouble[] GetTypicalVCompliances() => typicalVCompliances;

		/// <summary>
		/// 試験機器の種類ごとの一般的な定電圧印加値の集合を参照します。
		/// </summary>
		/// <returns>
		/// 試験機器の種類ごとの一般的な定電圧印加値の集合。要素は正負に関係なく、単位は [V]。返却値に含まれる要素の並びは不定になります。
		/// </returns>
		public override IQualifiedDouble[] GetTypicalVSources() => typicalVSources;

		/// <summary>
		/// 試験機器の種類ごとの一般的な定電流コンプライアンスの集合を参照します。
		/// </summary>
		/// <returns>
		/// 試験機器の種類ごとの一般的な定電流コンプライアンスの集合。要素は正負に関係なく、単位は [A]。返却値に含まれる要素の並びは不定になります。
		/// </returns>
		public override IQualifiedDouble[] GetTypicalICompliances() => typicalICompliances;

		/// <summary>
		/// 試験機器の種類ごとの一般的な電力制限値の集合を参照します。
		/// </summary>
		/// <returns>
		/// 試験機器の種類ごとの一般的な電力制限値の集合。単位は [V × A]。返却値に含まれる要素の並びは不定になります。
		/// </returns>
		public override IQualifiedDouble[] GetTypicalPowerCompliances() => typicalPowerCompliances;

		/// <summary>
		/// 試験機器の種類ごとの一般的なパルス定電流ベース値の集合を参照します。
		/// </summary>
		/// <returns>
		/// 試験機器の種類ごとの一般的なパルス定電流ベース値の集合。単位は [A]。返却値に含まれる要素の並びは不定になります。
		/// </returns>
		public override IQualifiedDouble[] GetTypicalIPulseBases() => typicalISources;

		/// <summary>
		/// 試験機器の種類ごとの一般的なパルス定電流ピーク値の集合を参照します。
		/// </summary>
		/// <returns>
		/// 試験機器の種類ごとの一般的なパルス定電流ピーク値の集合。単位は [A]。返却値に含まれる要素の並びは不定になります。
		/// </returns>
		public override IQualifiedDouble[] GetTypicalIPulsePeaks() => typicalIPulsePeaks;

		/// <summary>
		/// 試験機器の種類ごとの一般的なパルス定電圧コンプライアンスの集合を参照します。
		/// </summary>
		/// <returns>
		/// 試験機器の種類ごとの一般的な定電圧コンプライアンスの集合。単位は [V]。返却値に含まれる要素の並びは不定になります。
		/// </returns>
		public override IQualifiedDouble[] GetTypicalPulsedVCompliances() => typicalVCompliances;

		/// <summary>
		/// 試験機器の種類ごとの一般的なパルス定電圧ベース値の集合を参照します。
		/// </summary>
		/// <returns>
		/// 試験機器の種類ごとの一般的なパルス定電圧ベース値の集合。単位は [V]。返却値に含まれる要素の並びは不定になります。
		/// </returns>
		public override IQualifiedDouble[] GetTypicalVPulseBases() => typicalVSources;

		/// <summary>
		/// 試験機器の種類ごとの一般的なパルス定電圧ピーク値の集合を参照します。
		/// </summary>
		/// <returns>
		/// 試験機器の種類ごとの一般的なパルス定電圧ピーク値の集合。単位は [V]。返却値に含まれる要素の並びは不定になります。
		/// </returns>
		public override IQualifiedDouble[] GetTypicalVPulsePeaks() => typicalVSources;

		/// <summary>
		/// 試験機器の種類ごとの一般的なパルス定電流コンプライアンスの集合を参照します。
		/// </summary>
		/// <returns>
		/// 試験機器の種類ごとの一般的なパルス定電流コンプライアンスの集合。単位は [A]。返却値に含まれる要素の並びは不定になります。
		/// </returns>
		public override IQualifiedDouble[] GetTypicalPulsedICompliances() => typicalPulsedICompliances;

		/// <summary>
		/// 試験機器の種類ごとの一般的なパルス電力制限値の集合を参照します。
		/// </summary>
		/// <returns>
		/// 試験機器の種類ごとの一般的なパルス電力制限値の集合。単位は [V × A]。返却値に含まれる要素の並びは不定になります。
		/// </returns>
		public override IQualifiedDouble[] GetTypicalPulsedPowerCompliances() => typicalPulsedPowerCompliances;

		/// <summary>
		/// ADC の種別の集合を参照します。
		/// </summary>
		/// <returns>
		/// ADC の種別の集合。返却値に含まれる要素の並びは不定になります。
		/// </returns>
		public override AdcTypeSet GetAdcTypes() => AdcType.HsAdcSingleton;

		/// <summary>
		/// 計測対象の集合を参照します。
		/// </summary>
		/// <returns>
		/// 計測対象の集合。返却値に含まれる要素の並びは不定になります。
		/// </returns>
		public override Agilent.B1500.DataModels.ISet<Cmm.Modes> GetMonitorables()
			=> Cmm.AllModes;

		/// <summary>
		/// 計測対象のデフォルト値を参照します。
		/// </summary>
		/// <returns>計測対象のデフォルト値。</returns>
		public override Cmm.Modes GetDefaultMonitorable()
			=> Cmm.Modes.IMeasured;

		/// <summary>
		/// SMU の電流測定レンジのデフォルト値を参照します。
		/// </summary>
		/// <returns>SMU の電流測定レンジのデフォルト値。</returns>
		public override SmuImRanging GetDefaultImRanging()
			=> SmuImRanging.Im10uALimitedAuto;

		/// <summary>
		/// このモデルで利用可能なシリーズ抵抗を参照します。
		/// </summary>
		/// <returns>このモデルで利用可能なシリーズ抵抗。</returns>
		public override SwitchSet GetSeriesResistorSwitches()
			=> Switch.OffSingleton;

		/// <summary>
		/// パルスフィルタのスイッチのデフォルト値を参照します。
		/// </summary>
		/// <returns>パルスフィルタのスイッチのデフォルト値。</returns>
		public override Switch GetDefaultPulseFilterSwitch()
			=> Switch.Off;

		///<exclude/>
		public override SmuImRanging GetImFixedRanging(double source)
			=> SearchImFixedRanging(isRangeMap, source);

		///<exclude/>
		public override SmuVmRanging GetVmFixedRanging(double source)
			=> SearchVmFixedRanging(vsRangeMap, source);

		/// <summary>
		/// Shared by GetPulseTimingForIPulsePeak and GetPulseTimingForICompliance, so peaks and
		/// compliances are banded the same way. It returns the timing of the band that holds the
		/// value's magnitude, with the band's exclusive lower bound as the key.
		/// </summary>
		private KeyValuePair<double, SmuPulseTimingTraits> SearchIPulsePeakTiming(double value)
		{
			// A negative current is banded by its magnitude, so -0.05 and 0.05 get the same
			// timing.
			value = Math.Abs(value);
			// The first band has no lower bound, so its returned key is NaN. Callers must test it
			// with double.IsNaN, because == against NaN is always false.
			double lower = Double.NaN;

			// Walks iPulsePeakTimings in array order, which must be ascending by key for the bands
			// to be contiguous.
			foreach (var pair in iPulsePeakTimings)
			{
				// Inclusive upper bound. For example, 0.1 returns (NaN, N1265AGateControlHcSmu),
				// and 0.5 passes the first band and returns (0.1, N1265AGateControlHcSmu1ARange).
				if (value <= pair.Key)
					return new KeyValuePair<double, SmuPulseTimingTraits>(lower, pair.Value);

				// The key just passed becomes the lower bound reported for the next band.
				lower = pair.Key;
			}

			// Reached for magnitudes above 1 and for NaN input, since no band accepts them.
			throw new ArgumentOutOfRangeException();
		}
	}
}
