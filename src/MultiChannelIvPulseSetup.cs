using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

using SmuPulseTimingTraits = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.SmuPulseTimingTraits;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	using IMultiChannelIvPulseSetupSrvItf = IMultiChannelIvPulseSetup; 
	/// <summary>
	/// Pulsed IV setup for several SMU channels. Hold time, period, measurement delay and averaging
	/// count are shared by every channel in the sequence and are sent in one Mcpt command ahead of
	/// the per-channel setups.
	/// </summary>
	public class MultiChannelIvPulseSetup
		: Setup, IMultiChannelIvPulseSetupSrvItf {

		/// <summary>
		/// Suggested averaging counts for a picker. Every entry lies inside
		/// PulseAveragingCountTraits (1 to 1023), but a stored count need not be one of these.
		/// </summary>
		private static readonly IQualifiedDouble[] typicalPulseAveragingCounts = {
			new FullScaleQualifiedDouble(1),
			new FullScaleQualifiedDouble(2),
			new FullScaleQualifiedDouble(5),
			new FullScaleQualifiedDouble(10),
			new FullScaleQualifiedDouble(20),
			new FullScaleQualifiedDouble(50),
			new FullScaleQualifiedDouble(100),
			new FullScaleQualifiedDouble(200),
			new FullScaleQualifiedDouble(500),
			new FullScaleQualifiedDouble(1000)
		};

		/// <summary>
		/// Period and measurement delay are stored as raw seconds, and 0.0 means automatic
		/// selection. GetPeriod and GetMeasurementDelayTime turn that 0.0 back into the auto value.
		/// </summary>
		private SmuIvPulseChannelSetupSequence sequence;
		private double holdTime;
		private double period;
		private double measurementDelayTime;
		/// <summary>
		/// Kept as a double for the IO property. It is rounded to an int only when the command is
		/// built.
		/// </summary>
		private double pulseAveragingCount;

		/// <summary>
		/// 既定のコンストラクタです。
		/// </summary>
		public MultiChannelIvPulseSetup() : this(new NullSetupContext()) {}
		
		/// <summary>
		/// <see cref="ISetupContext"/> のインスタンスを使用して初期化を行います。
		/// </summary>
		/// <param name="context">
		/// セットアップが属するコンテキストです。
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="context"/> が null です。
		/// </exception>
		public MultiChannelIvPulseSetup(ISetupContext context) : base(context) {
			sequence              = new SmuIvPulseChannelSetupSequence();
			holdTime              = Default.HoldTime;
			period                = Default.Period;
			measurementDelayTime  = Default.MeasurementDelayTime;
			pulseAveragingCount   = Default.PulseAveragingCount;
		}

		/// <summary>
		/// <see cref="ISetupContext"/> と <see cref="SmuIvPulseChannelSetupSequence"/>
		/// のインスタンスを使用して初期化を行います。
		/// </summary>
		/// <param name="context">
		/// セットアップが属するコンテキストです。
		/// </param>
		/// <param name="sequence">
		/// SMU IV パルス・チャネル・セットアップのシーケンスです。
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="context"/> が null です。- または -
		/// <paramref name="sequence"/> が null です。
		/// </exception>
		protected MultiChannelIvPulseSetup(ISetupContext context,
			                               SmuIvPulseChannelSetupSequence sequence) : base(context) {
			// Only this overload checks the sequence for null. The public constructor always
			// creates its own sequence.
			Throw.ForNull(sequence);
			this.sequence         = sequence;
			this.holdTime         = Default.HoldTime;
			this.period           = Default.Period;
			this.measurementDelayTime
				                  = Default.MeasurementDelayTime;
			this.pulseAveragingCount = Default.PulseAveragingCount;
		}

		/// <summary>
		/// 複製コンストラクタです。
		/// </summary>
		/// <param name="x">
		/// 複製元の <see cref="MultiChannelIvPulseSetup"/>
		/// のインスタンスです。
		/// </param>
		protected MultiChannelIvPulseSetup(MultiChannelIvPulseSetup x) : base(x) {
			// The sequence is cloned so that changing the copy's channels never touches the
			// source. The scalar fields are plain values and need no clone.
			sequence             = (SmuIvPulseChannelSetupSequence) x.sequence.Clone();
			holdTime             = x.holdTime;
			period               = x.period;
			measurementDelayTime = x.measurementDelayTime;
			pulseAveragingCount  = x.pulseAveragingCount;
		}
		
		/// <summary>
		/// I/O 用にインスタンスを取得します。
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute]
		ISmuIvPulseChannelSetupSequence IMultiChannelIvPulseSetupSrvItf.Sequence {
			get { return sequence; }
		}

		/// <summary>
		/// シーケンスのインスタンスを取得します。取得のみ。
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public SmuIvPulseChannelSetupSequence Sequence {
			get { return sequence; }
		}
		
		/// <summary>
		/// I/O 用にシーケンスを取得/設定します。クライアントには非表示です。
		/// </summary>
		[System.Xml.Serialization.XmlArrayItemAttribute(typeof(SmuIvPulseChannelSetup))]
		public virtual SmuIvPulseChannelSetup[] SetupSequenceIO {
			// The serializer reads a snapshot array, not the live sequence. Changing the returned
			// array does nothing until it is assigned back through the setter.
			get { return sequence.ToArray(); }
			// Goes through the virtual CreateSequence so a derived class can return its own
			// sequence type on load. Nothing is verified here.
			set { sequence = CreateSequence(value); }
		}

		/// <summary>
		/// パルスが印加されているホールド、パルス、後待ち時間の長さの合計を取得/設定します。
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public virtual IQualifiedDouble Period {
			get { return GetPeriod(); }
			set { SetPeriod(value); }
		}

		/// <summary>
		/// I/O 用にパルス・ピリオドを取得/設定します。クライアントには非表示です。
		/// </summary>
		public double PeriodIO {
			// Raw field access for serialization. It skips VerifyPeriod, so any value can be
			// loaded here and is checked only later in SetUp.
			get { return period; }
			set { period = value; }
		}

		/// <summary>
		/// パルス・ピリオドの補助的な指定値の配列を取得します。取得のみ。
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public IQualifiedDouble[] Periods {
			// A new array on every read, so callers may change it without affecting the shared
			// traits.
			get { return SmuPulseTimingTraits.VirtualSmu.Period.TypicalValues.ToArray(); }
		}

		/// <summary>
		/// すべての SMU がゼロ・クロス操作を完了するまでパルスを再印加しない
		/// 時間を取得/設定します。特定の SMU のゼロ・クロス操作を完了するまで
		/// 再印加しない時間が取得/設定されたこの値より長い場合は、
		/// この値が優先されます。
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public virtual IQualifiedDouble MeasurementDelayTime {
			get { return GetMeasurementDelayTime(); }
			set { SetMeasurementDelayTime(value); }
		}

		/// <summary>
		/// I/O 用にすべての SMU がゼロ・クロス操作を完了するまでパルスを
		/// 再印加しない時間を取得/設定します。クライアントには非表示です。
		/// 特定の SMU のゼロ・クロス操作を完了するまで再印加しない
		/// 時間が取得/設定されたこの値より長い場合は、この値が優先されます。
		/// </summary>
		public double MeasurementDelayTimeIO {
			get { return measurementDelayTime; }
			// Not range-checked on load. SetUpForMultiChannel verifies it before anything is sent.
			set { measurementDelayTime = value; }
		}

		/// <summary>
		/// すべての SMU がゼロ・クロス操作を完了するまでパルスを再印加しない
		/// 時間の補助的な指定値の配列を取得します。取得のみ。
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public IQualifiedDouble[] MeasurementDelayTimes {
			get { return SmuPulseTimingTraits.VirtualSmu.MeasurementDelay.TypicalValues.ToArray(); }
		}

		/// <summary>
		/// パルスの平均化回数を取得/設定します。
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public virtual IQualifiedDouble PulseAveragingCount {
			get { return GetPulseAveragingCount(); }
			set { SetPulseAveragingCount(value); }
		}

		/// <summary>
		/// I/O 用にパルスの平均化回数を取得/設定します。クライアントには非表示です。
		/// </summary>
		public double PulseAveragingCountIO {
			get { return pulseAveragingCount; }
			// Not range-checked on load. A value outside 1 to 1023 is rejected later by
			// VerifyPulseAveragingCount in SetUp.
			set { pulseAveragingCount = value; }
		}

		/// <summary>
		/// パルスの平均化回数の補助的な指定値の配列を取得します。取得のみ。
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public IQualifiedDouble[] PulseAveragingCounts {
			// Returns the shared static array itself. A caller that writes into it changes the
			// list for every instance.
			get { return typicalPulseAveragingCounts; }
		}


		/// <summary>
		/// ホールド時間を設定します。
		/// </summary>
		/// <param name="value">
		/// ホールド・タイムです。
		/// null を指定した場合は、既定値が代入されます。
		/// </param>
		public void SetHoldTime(IQualifiedDouble value) {
			// Hold time has no range check of its own. It is sent to the instrument exactly as
			// stored.
			holdTime = (null == value)? Default.HoldTime: value.Value;
		}

		/// <summary>
		/// 複製コピーを作成します。
		/// </summary>
		/// <returns>
		/// 複製コピーのインスタンスです。
		/// </returns>
		public override object Clone() {
			return new MultiChannelIvPulseSetup(this);
		}
		
		/// <summary>
		/// 既定値にリセットします。
		/// </summary>
		/// <param name="context">
		/// セットアップが属するコンテキストです。
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="context"/> が null です。
		/// </exception>
		public override void Preset(ISetupContext context) {
			base.Preset(context);
			// The base class is preset first, then every channel, including NullSmu entries, with
			// the same context.
			for (int i = 0; i < sequence.Count; ++i) {
				sequence[i].Preset(context);
			}
		}

		/// <summary>
		/// セットアップ機器にセットアップを投入します。
		/// </summary>
		public override void SetUp() {
			switch (sequence.Count) {
				case 1:
					SetUpForSingleChannel();
					break;
				case 0:
					break;
				default:
					SetUpForMultiChannel();
					break;
			}
		}

		/// <summary>
		/// パルス・ピリオドが自動選択されることを示す文字列を解析します。
		/// </summary>
		/// <param name="value">
		/// 自動選択を示す文字列として解析する文字列です。
		/// </param>
		protected void ParseAsAutoPeriod(string value) {
			// Only "AUTO" is accepted, with surrounding whitespace trimmed and exact case. Null or
			// any other text throws ArgumentException without a message.
			if (null != value && "AUTO" == value.Trim()) {
				// Goes through the Period setter, so the auto value still passes VerifyPeriod.
				Period = SmuPulseTimingTraits.VirtualSmu.Period.CreateAutoPeriod();
			} else {
				throw new ArgumentException();
			}
		}

		/// <summary>
		/// すべての SMU がゼロ・クロス操作を完了するまでパルスを再印加しない時間を自動的に
		/// 選択するように構成された文字列を解析します。
		/// </summary>
		/// <param name="value">
		/// 測定遅延時間を自動的に選択するよう構成されていることを示す文字列です。
		/// </param>
		protected void ParseAsAutoMeasurementDelayTime(string value) {
			if (null != value && "AUTO" == value.Trim()) {
				MeasurementDelayTime = SmuPulseTimingTraits.VirtualSmu.
					MeasurementDelay.CreateAutoMeasurementDelay();
			} else {
				throw new ArgumentException();
			}
		}

		/// <summary>
		/// <see cref="SmuIvPulseChannelSetupSequence"/> のインスタンスを作成します。
		/// </summary>
		/// <param name="setups">
		/// 個々の SMU IV パルス・チャネル・セットアップの配列です。
		/// </param>
		/// <returns>
		/// 作成したインスタンスです。
		/// </returns>
		protected virtual SmuIvPulseChannelSetupSequence CreateSequence(SmuIvPulseChannelSetup[] setups) {
			return new SmuIvPulseChannelSetupSequence(setups);
		}

		/// <summary>
		/// <see cref="SetUp"/> での1チャネルの場合のセットアップです。
		/// </summary>
		private void SetUpForSingleChannel() {
			// The stored period is normalized first: it is replaced by its qualified value and
			// then range-checked. If the check throws, no command is written.
			VerifyPeriod(period = GetPeriod().Value);
			VerifyPulseAveragingCount(pulseAveragingCount = GetPulseAveragingCount().Value);

			Mcpt command        = new Mcpt();
			command.Hold        = holdTime;
			// A NaN period is sent as 0, the same code as auto. An explicit 0.0 is passed through
			// as it is.
			command.Period      = double.IsNaN(period)? 0: period;
			command.MeasurementDelay = 
				SmuPulseTimingTraits.VirtualSmu.MeasurementDelay.CreateAutoMeasurementDelay().Value;
			// Math.Round uses banker's rounding, so 2.5 becomes 2. Values within 1 to 1023 always
			// fit in an int.
			command.AveragingCount     = (int) Math.Round(pulseAveragingCount);
			Context.Cuio.Write(command);

			SetUpSequenceForSingleChannel();
		}
		
		/// <summary>
		/// <see cref="SetUp"/> での複数チャネルの場合のセットアップです。
		/// </summary>
		private void SetUpForMultiChannel() {
			// Unlike the single-channel path, the stored measurement delay is verified and sent as
			// it is. Order matters: all three values are checked before the Mcpt command is
			// written.
			VerifyPeriod(period = GetPeriod().Value);
			VerifyMeasurementDelayTime(measurementDelayTime = GetMeasurementDelayTime().Value);
			VerifyPulseAveragingCount(pulseAveragingCount = GetPulseAveragingCount().Value);

			Mcpt command        = new Mcpt();
			command.Hold        = holdTime;
			command.Period      = double.IsNaN(period)? 0.0: period;
			command.MeasurementDelay = measurementDelayTime;
			command.AveragingCount     = (int) Math.Round(pulseAveragingCount);
			Context.Cuio.Write(command);

			SetUpSequenceForMultiChannel();
		}

		/// <summary>
		/// <see cref="SetUp"/> での1チャネルの場合のシーケンス部分のセットアップです。
		/// </summary>
		private void SetUpSequenceForSingleChannel() {
			// Only the first entry is used. A NaN-free, non-empty sequence is assumed.
			SmuIvPulseChannelSetup setup = sequence[0];
			// A channel bound to NullSmu is unassigned. Nothing is preset or sent for it.
			if (setup.Pulse.ChannelUnit is NullSmu) {
				return;
			}
			setup.Preset(Context);
			setup.SetUpForSingle();
		}
		
		/// <summary>
		/// <see cref="SetUp"/> での複数チャネルの場合のシーケンス部分のセットアップです。
		/// </summary>
		private void SetUpSequenceForMultiChannel() {
			for (int i = 0; i < sequence.Count; ++i) {
				SmuIvPulseChannelSetup setup = sequence[i];
				if (setup.Pulse.ChannelUnit is NullSmu) {
					continue;
				}
				// Each channel is preset against this setup's Context just before its own SetUp.
				// This overrides any context it was preset with earlier.
				setup.Preset(Context);
				setup.SetUp();
			}
		}

		/// <summary>
		/// パルス・ピリオドを取得します。
		/// </summary>
		/// <returns>
		/// パルス・ピリオドです。
		/// </returns>
		private IQualifiedDouble GetPeriod() {
			// A stored 0.0 stands for auto. For example, period 0.0 yields CreateAutoPeriod(),
			// while 0.01 yields QualifyPeriod(0.01).
			return (0.0 != period)?
				   SmuPulseTimingTraits.VirtualSmu.QualifyPeriod(period):
				   SmuPulseTimingTraits.VirtualSmu.Period.CreateAutoPeriod();
		}

		/// <summary>
		/// パルス・ピリオドを更新します。
		/// </summary>
		/// <param name="value">
		/// 更新するパルス・ピリオドです。
		/// null を指定した場合は、既定値が代入されます。
		/// </param>
		/// <exception cref="SmuPulsePeriodOutOfRangeException">
		/// <paramref name="value"/> が設定可能な範囲を超えています。
		/// </exception>
		private void SetPeriod(IQualifiedDouble value) {
			// A null value resets to Default.Period. The stored value is the qualified one
			// returned by VerifyPeriod, not the raw input.
			period = VerifyPeriod((null == value)? Default.Period: value.Value);
		}

		/// <summary>
		/// すべての SMU がゼロ・クロス操作を完了するまで
		/// パルスを再印加しない時間を取得します。
		/// </summary>
		/// <returns>
		/// すべての SMU がゼロ・クロス操作を完了するまで
		/// パルスを再印加しない時間です。
		/// </returns>
		private IQualifiedDouble GetMeasurementDelayTime() {
			return (0.0 != measurementDelayTime)?
				   SmuPulseTimingTraits.VirtualSmu.QualifyMeasurementDelay(measurementDelayTime):
				   SmuPulseTimingTraits.VirtualSmu.MeasurementDelay.CreateAutoMeasurementDelay();
		}

		/// <summary>
		/// すべての SMU がゼロ・クロス操作を完了するまでパルスを再印加しない時間を更新します。
		/// </summary>
		/// <param name="value">
		/// 更新するすべての SMU がゼロ・クロス操作を完了するまでパルスを
		/// 再印加しない時間です。
		/// null を指定した場合は、既定値が代入されます。
		/// </param>
		/// <exception cref="SmuPulseMeasurementDelayTimeOutOfRangeException">
		/// <paramref name="value"/> が設定可能な範囲を超えています。
		/// </exception>
		private void SetMeasurementDelayTime(IQualifiedDouble value) {
			measurementDelayTime = VerifyMeasurementDelayTime((null == value)? 
											  Default.MeasurementDelayTime: value.Value);
		}

		/// <summary>
		/// パルスの平均化回数を取得します。
		/// </summary>
		/// <returns>
		/// パルスの平均化回数です。
		/// </returns>
		private IQualifiedDouble GetPulseAveragingCount() {
			// The value is qualified with a resolution of 1 count and always marked valid. No
			// range check happens on read.
			return CreateQualifiedDouble(pulseAveragingCount, PulseAveragingCountTraits.Resolution);
		}

		/// <summary>
		/// パルスの平均化回数を更新します。
		/// </summary>
		/// <param name="value">
		/// 更新するパルスの平均化回数です。
		/// null を指定した場合は、既定値が代入されます。
		/// </param>
		/// <exception cref="SmuPulseAveragingCountOutOfRangeException">
		/// <paramref name="value"/> が設定可能な範囲を超えています。
		/// </exception>
		private void SetPulseAveragingCount(IQualifiedDouble value) {
			pulseAveragingCount =
				VerifyPulseAveragingCount((null == value)?
								  PulseAveragingCountTraits.DefaultValue:
								  value.Value);
		}
		
		/// <summary>
		/// パルス・ピリオドを検証します。
		/// </summary>
		/// <param name="value">
		/// 検証するパルス・ピリオドです。NaN は不可。
		/// </param>
		/// <returns>
		/// 検証したパルス・ピリオドの値です。
		/// </returns>
		/// <exception cref="SmuPulsePeriodOutOfRangeException">
		/// <paramref name="value"/> が設定可能な範囲を超えています。
		/// </exception>
		private double VerifyPeriod(double value) {
			// Qualify first, so the range check sees the value as it will be used. A value of 0.0
			// (auto) skips the range check.
			value                   = SmuPulseTimingTraits.VirtualSmu.QualifyPeriod(value).Value;
			SmuPulseTimingTraits.PeriodTraits traits
									= GetPeriodTraits();
			if (0.0 != value) {
				if (value < traits.MinValue || traits.MaxValue < value) {
					throw new SmuPulsePeriodOutOfRangeException(traits.MinValue, traits.MaxValue);
				}
			}
			return value;
		}

		/// <summary>
		/// すべての SMU がゼロ・クロス操作を完了するまでパルスを再印加しない時間を検証します。
		/// </summary>
		/// <param name="value">
		/// 検証するすべての SMU がゼロ・クロス操作を完了するまで
		/// パルスを再印加しない時間です。NaN は不可。
		/// </param>
		/// <returns>
		/// 検証したすべての SMU がゼロ・クロス操作を完了するまで
		/// パルスを再印加しない時間の値です。
		/// </returns>
		/// <exception cref="SmuPulseMeasurementDelayTimeOutOfRangeException">
		/// <paramref name="value"/> が設定可能な範囲を超えています。
		/// </exception>
		private double VerifyMeasurementDelayTime(double value) {
			value                   = SmuPulseTimingTraits.VirtualSmu.QualifyMeasurementDelay(value).Value;
			SmuPulseTimingTraits.MeasurementDelayTraits traits
									= GetMeasurementDelayTraits();
			// A value of 0.0 means auto and bypasses the Min/Max check.
			if (0.0 != value) {
				if (value < traits.MinValue || traits.MaxValue < value) {
					throw new SmuPulseMeasurementDelayTimeOutOfRangeException(traits.MinValue, traits.MaxValue);
				}
			}
			return value;
		}

		/// <summary>
		/// パルスの平均化回数を検証します。
		/// </summary>
		/// <param name="count">
		/// 検証するパルスの平均化回数です。NaN は不可。
		/// </param>
		/// <returns>
		/// 検証したパルスの平均化回数です。
		/// </returns>
		/// <exception cref="SmuPulseAveragingCountOutOfRangeException">
		/// <paramref name="count"/> が設定可能な範囲を超えています。
		/// </exception>
		private double VerifyPulseAveragingCount(double count) {
			// The bounds are inclusive: 1 and 1023 are both accepted. A count of 0 is rejected,
			// because unlike the timings it has no auto meaning.
			if (count < PulseAveragingCountTraits.MinValue ||
				PulseAveragingCountTraits.MaxValue < count) {
				throw new SmuPulseAveragingCountOutOfRangeException(PulseAveragingCountTraits.MinValue,
																  PulseAveragingCountTraits.MaxValue);
			}
			return count;
		}

		/// <summary>
		/// パルス・ピリオドの性質を取得します。
		/// </summary>
		/// <returns>
		/// パルス・ピリオドの性質です。
		/// </returns>
		private SmuPulseTimingTraits.PeriodTraits GetPeriodTraits() {
			return SmuPulseTimingTraits.VirtualSmu.Period;
		}

		/// <summary>
		/// すべての SMU がゼロ・クロス操作を完了するまで
		/// パルスを再印加しない時間の性質を取得します。
		/// </summary>
		/// <returns>
		/// すべての SMU がゼロ・クロス操作を完了するまで
		/// パルスを再印加しない時間の性質です。
		/// </returns>
		private SmuPulseTimingTraits.MeasurementDelayTraits GetMeasurementDelayTraits() {
			return SmuPulseTimingTraits.VirtualSmu.MeasurementDelay;
		}
		
		/// <summary>
		/// <see cref="QualifiedDouble"/> のインスタンスを作成します。
		/// </summary>
		/// <param name="value">
		/// 値です。
		/// </param>
		/// <param name="resolution">
		/// 分解能です。
		/// </param>
		/// <returns>
		/// 作成したインスタンスです。
		/// </returns>
		private IQualifiedDouble CreateQualifiedDouble(double value, double resolution) {
			// int.MaxValue is passed for the second argument, and validity is always set to valid.
			return new QualifiedDouble(value, 
									   int.MaxValue, 
									   resolution, 
									   new ValidValidityQualifier());
		}

		/// <summary>
		/// パルスの平均化回数の性質を表します。
		/// </summary>
		public class PulseAveragingCountTraits {
			/// <summary>
			/// パルスの平均化回数の最小値を表します。
			/// </summary>
			public const double MinValue     = 1.0;
			
			/// <summary>
			/// パルスの平均化回数の最大値を表します。
			/// </summary>
			public const double MaxValue     = 1023.0;

			/// <summary>
			/// パルスの平均化回数の既定値を表します。
			/// </summary>
			public const double DefaultValue = 1.0;

			/// <summary>
			/// パルスの平均化回数の分解能を表します。
			/// </summary>
			public const double Resolution   = 1.0;
		}

		/// <summary>
		/// 既定値を保持します。
		/// </summary>
		public class Default {
			/// <summary>
			/// パルスの平均化回数の既定値を表します。
			/// </summary>
			public const double PulseAveragingCount = 1.0;

			/// <summary>
			/// ホールド・タイムの既定値を表します。
			/// </summary>
			public static readonly double HoldTime = SmuPulseTimingTraits.VirtualSmu.HoldTime.DefaultValue;

			/// <summary>
			/// パルス・ピリオドの既定値を表します。
			/// </summary>
			public static readonly double Period = SmuPulseTimingTraits.VirtualSmu.Period.DefaultValue;

			/// <summary>
			/// すべての SMU がゼロ・クロス操作を完了するまで
			/// パルスを再印加しない時間の既定値を表します。
			/// </summary>
			public static readonly double MeasurementDelayTime = SmuPulseTimingTraits.VirtualSmu.MeasurementDelay.DefaultValue;
		}

	}
}
