/*
 * Holds the settings for a sampling measurement, keeps most of them in Ml, Mt and Msc objects plus
 * a few local fields, and writes them through the setup context's Cuio when SetUp runs. Property
 * setters check each value against a fixed range or option set as it arrives. Inspect then
 * re-checks the combined settings against the current scale, because some limits depend on the
 * mode and interval in effect at that moment. An associated MultiChannelBiasSetup is switched
 * between sequential and simultaneous stepping, and its SMU entries receive a step-index query
 * derived from a negative bias hold time. An optional index datum named by IndexName is offered to
 * data collection and selection, counting from 1 to the sample count.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {

    using System;
    using System.Xml.Serialization;
    using Agilent.B1500.DataModels;
    using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
    using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;
    using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
    using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
    using Agilent.B1500.Instrumentation.Bus;

    /// <summary>
    /// XmlSerializer uses the parameterless constructor and every public read/write property not
    /// marked XmlIgnore, so the persisted state this class adds is MlIO, MtIO, MscIO, IndexName,
    /// SteppingIO and BiasRetentive; the descriptor-typed properties are rebuilt from those.
    /// </summary>
    [XmlRoot("SmuSamplingSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class SmuSamplingSetup: Setup, ISmuSamplingSetup, IPostOutputSetup {
        public SmuSamplingSetup()
            : this(new NullSetupContext()) {
        }

        /// <summary>
        /// A new setup starts at the Default values (interval 0.004, count 101, both hold times 0),
        /// sequential stepping, bias retention off and no associated bias.
        /// </summary>
        public SmuSamplingSetup(ISetupContext context)
            : base(context) {
            this.ml = new Ml();
            this.mt = new Mt();
            this.mt.IntervalValue = Default.Interval;
            this.mt.Count = Default.Count;
            this.mt.BiasHoldTimeValue = Default.HoldTime;
            this.mt.BaseHoldTimeValue = Default.BaseHoldTime;
            this.msc = new Msc();
            this.indexName = string.Empty;
            this.stepping = StepMode.Sequential;
            this.biasRetention = Switch.Off;
            this.bias = null;
            this.monitorCountQuery = new MonitorCountQuery(Fallback);
        }

        /// <summary>
        /// The Ml, Mt and Msc parts are deep-cloned so the copy and the source never share them,
        /// but the bias association and any monitor-count query are not carried over: a copy must
        /// be re-associated with Associate and given SetMonitorCountQuery again if it needs them.
        /// </summary>
        protected SmuSamplingSetup(SmuSamplingSetup x)
            : base(x) {
            this.ml = (Ml)x.ml.Clone();
            this.mt = (Mt)x.mt.Clone();
            this.msc = (Msc)x.msc.Clone();
            this.indexName = x.indexName;
            this.stepping = x.stepping;
            this.biasRetention = x.biasRetention;
            this.bias = null;
            this.monitorCountQuery = new MonitorCountQuery(Fallback);
        }

        //
        // #Props
        //

        public Ml MlIO {
            // Both directions clone, so a caller editing the returned or supplied object cannot
            // change this setup without going through the setter again.
            get { return (Ml)this.ml.Clone(); }
            set { this.ml = (Ml)Verify.NotNull(value).Clone(); }
        }

        public Mt MtIO {
            get { return (Mt)this.mt.Clone(); }
            set { this.mt = (Mt)Verify.NotNull(value).Clone(); }
        }

        public Msc MscIO {
            get { return (Msc)this.msc.Clone(); }
            set { this.msc = (Msc)Verify.NotNull(value).Clone(); }
        }


        public string IndexName {
            get { return this.indexName; }
            // The value is trimmed, and null or whitespace-only input becomes the empty string,
            // for example "  Idx " is stored as "Idx" and "   " as "", which disables the index
            // datum.
            set { this.indexName = (value != null && (value=value.Trim()).Length > 0) ? value : string.Empty; }
        }

        public string SteppingIO {
            get { return this.stepping.ToString(); }
            // Matches the exact, case-sensitive descriptor text, and any unknown or null string
            // falls back to Sequential; unlike the Stepping setter this does not call
            // SwitchBiasStepping, so the bias must be resynced with SyncBiasStepping afterwards.
            set { this.stepping = StepMode.FindInSet(value) ?? Default.Stepping; }
        }

        public bool BiasRetentive {
            get { return (object)this.biasRetention == Switch.On; }
            set { this.biasRetention = value ? Switch.On : Switch.Off; }
        }

        //
        // #ISingleValueSetup
        //
        [XmlIgnore]
        public virtual IDescriptor Scale {
            get { return this.GetScale(); }
            // Null selects Linear. Changing the scale does not re-check the stored count or
            // interval against the new mode's limits; that happens only in Inspect.
            set { this.SetScale(value ?? SmuSamplingMode.Linear); }
        }

        [XmlIgnore]
        public IDescriptorSet Scales {
            get { return SmuSamplingMode.Set; }
        }

        [XmlIgnore]
        public virtual IQualifiedDouble Interval {
            get { return this.mt.Interval; }
            set { this.SetInterval(value); }
        }

        [XmlIgnore]
        public IQualifiedDouble[] Intervals {
            get { return SmuSamplingSetup.typicalIntervals; }
        }

        [XmlIgnore]
        public virtual IQualifiedDouble Count {
            // Mt keeps the count as an int, so it is wrapped here to satisfy the qualified-double
            // interface.
            get { return new IntegralQualifiedDouble(this.mt.Count); }
            set { this.SetCount(value); }
        }

        [XmlIgnore]
        public IQualifiedDouble[] Counts {
            get { return SmuSamplingSetup.typicalCounts; }
        }

        public int SampleCount {
            get { return this.mt.Count; }
        }

        [XmlIgnore]
        public virtual IQualifiedDouble Duration {
            // Computed on each read from the current mode, interval and count; it is never stored.
            get { return this.CalcDuration(); }
        }

        //
        // #IBiasHoldTimeSetup
        //
        [XmlIgnore]
        public virtual IQualifiedDouble HoldTime {
            get { return this.mt.BiasHoldTime; }
            set { this.SetBiasHoldTime(value); }
        }

        [XmlIgnore]
        public IQualifiedDouble[] HoldTimes {
            get { return SmuSamplingSetup.typicalHoldTimes; }
        }

        //
        // #IBaseHoldTimeSetup
        //
        [XmlIgnore]
        public virtual IQualifiedDouble BaseHoldTime {
            get { return this.mt.BaseHoldTime; }
            set { this.SetBaseHoldTime(value); }
        }

        [XmlIgnore]
        public IQualifiedDouble[] BaseHoldTimes {
            get { return SmuSamplingSetup.typicalBaseHoldTimes; }
        }

        //
        // #IPostOutputSetup
        //
        [XmlIgnore]
        public virtual IDescriptor PostOutput {
            get { return this.GetPostOutput(); }
            set { this.SetPostOutput(value ?? PostSamplingOutput.SourceValue); }
        }

        [XmlIgnore]
        public IDescriptorSet PostOutputs {
            get { return PostSamplingOutput.Set; }
        }

        //
        // #IBiasRetentionSetup
        //
        [XmlIgnore]
        public virtual IDescriptor BiasRetention {
            get { return this.GetBiasRetention(); }
            set { this.SetBiasRetention(value ?? Switch.Off); }
        }

        [XmlIgnore]
        public IDescriptorSet BiasRetentions {
            get { return Switch.Set; }
        }

        //
        // #ISmuSamplingSetup
        //
        [XmlIgnore]
        public virtual IDescriptor Stepping {
            get { return this.stepping; }
            // Setting the stepping also reconfigures the associated bias at once through
            // SwitchBiasStepping.
            set { this.SetStepping(value); }
        }

        [XmlIgnore]
        public IDescriptorSet Steppings {
            get { return StepMode.Set; }
        }

        // inherited from Setup
        public override object Clone() {
            return new SmuSamplingSetup(this);
        }

        //
        // #NonProps
        //

        public bool TestHighSpeedSampling() {
            // Uses the same 0.002 threshold that InspectHoldTime and InspectSpguBias use to pick
            // their high-speed rules.
            return this.mt.IntervalValue < 0.002;
        }

        public int GetSampleCount(IQualifiedDouble time) {
            return this.CalcSampleCount(time);
        }


        public void SetMonitorCountQuery(MonitorCountQuery query) {
            // Passing null restores Fallback, so monitorCountQuery is never null when
            // PredicateStepIndex calls it.
            this.monitorCountQuery = query ?? new MonitorCountQuery(Fallback);
        }

        // #implements
        public void Associate(MultiChannelBiasSetup bias) {
            // Storing the bias does not apply the current stepping to it; call SyncBiasStepping
            // afterwards. Null detaches it, and the bias-related steps then do nothing.
            this.bias = bias;
        }

        public void SyncBiasStepping() {
            this.SwitchBiasStepping();
        }

        /// <summary>
        /// Adds the index datum only when IndexName is non-empty, and rejects a name that the
        /// collection already holds instead of adding a second entry.
        /// </summary>
        public void CollectData(DatumDescriptorSet collection) {
            Throw.ForNull(collection);
            if (this.indexName.Length > 0) {
                DatumDescriptor index = this.CreateIndex();
                if (collection.IndexOf(index) >= 0) {
                    throw new DuplicateDataNameException(index.Name);
                }
                collection.Add((DatumDescriptor)index);
            }
        }

        /// <summary>
        /// Returns an empty generator set when there is no index name or the selection does not
        /// include the index; an ArgumentException from Add is reported as a duplicate data name.
        /// </summary>
        public IChannelDataReader SelectData(DatumDescriptorSet selection) {
            Throw.ForNull(selection);
            ChannelDataGeneratorSet selectedGenSet = new ChannelDataGeneratorSet();
            if (this.indexName.Length > 0) {
                DatumDescriptor index = this.CreateIndex();
                if (selection.IndexOf(index) >= 0) {
                    try {
                        selectedGenSet.Add(new IndexDataGenerator(index));
                    }
                    catch (System.ArgumentException) {
                        throw new DuplicateDataNameException(index.Name);
                    }
                }
            }
            return selectedGenSet;
        }

        /// <summary>
        /// The checks run in this order and the first failure throws, so later checks are not
        /// reached.
        /// </summary>
        public void Inspect() {
            this.InspectInterval();
            this.InspectCount();
            this.InspectHoldTime();
            this.InspectBaseHoldTime();
            this.InspectSpguBias();
        }

        // inherited from Setup
        public override void SetUp() {
            // Inspect runs before any write, so an invalid combination throws before anything
            // reaches Cuio; after it, a fresh Mcc is written, then ml, mt and msc in that order.
            this.Inspect();
            this.Context.Cuio.Write(new Mcc());
            this.Context.Cuio.Write(this.ml);
            this.Context.Cuio.Write(this.mt);
            this.Context.Cuio.Write(this.msc);
        }

        //
        // #Helpers
        //

        // Scale

        private IDescriptor GetScale() {
            return this.ml.Mode;
        }

        /// <summary>
        /// Stores the set's own instance rather than the caller's value, so later comparisons
        /// against the set's members, such as Linear, see the canonical object.
        /// </summary>
        private void SetScale(IDescriptor value) {
            int index = SmuSamplingMode.Set.IndexOf(value);
            if (index < 0) {
                throw new SmuSamplingModeOutOfOptionsException(value, SmuSamplingMode.Set);
            }
            this.ml.Mode = SmuSamplingMode.Set[index];
        }

        // Interval

        private void SetInterval(IQualifiedDouble value) {
            // Null means 0.002. This range (0.0001 to 65.535) does not depend on the mode;
            // InspectInterval later raises the lower bound to 0.002 for non-linear scales.
            IQualifiedDouble interval = Mt.IntervalTraits.CreateValue((value != null) ? value.Value : 0.002);
            if (SmuSamplingSetup.InRange(interval, Mt.IntervalTraits.CreateValue(0.0001), Mt.IntervalTraits.CreateValue(65.535))) {
                this.mt.Interval = interval;
            }
            else {
                throw new SmuSamplingIntervalOutOfRangeException(0.0001, 65.535);
            }
        }

        // Count

        private void SetCount(IQualifiedDouble value) {
            // Null means 1, and fractional input is rounded with Math.Round's default to-even
            // rule, so 2.5 becomes 2 and 3.5 becomes 4; the limits come from the scale in effect
            // at the moment of the call.
            int count = (value != null) ? (int)Math.Round(value.Value) : 1;
            if (SmuSamplingSetup.InRange(count, this.ml.Mode.MinNos, this.ml.Mode.MaxNos)) {
                this.mt.Count = count;
            }

            else {
                throw new SmuSamplingCountOutOfRangeException(this.ml.Mode.MinNos, this.ml.Mode.MaxNos, this.ml.Mode.Name);
            }
        }

        // Duration (read-only)

        private int CalcSampleCount(IQualifiedDouble time) {
            // Returns how many samples are needed to cover the given time, which GetSampleCount
            // exposes to callers.
            return (this.ml.Mode != SmuSamplingMode.Linear) ? this.CalcSampleCountOfLog(time) : this.CalcSampleCountOfLinear(time);
        }

        private int CalcSampleCountOfLinear(IQualifiedDouble time) {
            if (time.Value <= 0) {
                return 1;
            }
            // For a positive time the count is ceiling(time / interval) + 1, capped at 100001; for
            // example 1.0 s at 0.004 s gives 250 + 1 = 251. If the quotient is too large for
            // Int32, the overflow is swallowed and the cap is returned.
            int count = 100001;
            try {
                count = Math.Min(Convert.ToInt32(Math.Ceiling(time.Value / this.mt.Interval.Value) + 1), count);
            }
            catch (OverflowException) {
            }
            return count;
        }

        private int CalcSampleCountOfLog(IQualifiedDouble time) {
            // Starts the search at half of the mode's MaxNos; the search can return MaxNos + 1
            // when even MaxNos falls short, so the result is clamped back to MaxNos.
            return (time.Value > 0) ? Math.Min(this.BinarySearch(this.ml.Mode.MaxNos >> 1, this.ml.Mode.MaxNos, time.Value), this.ml.Mode.MaxNos) : 1;
        }

        /// <summary>
        /// Recursive search over sample counts that compares the mode's duration at the probe with
        /// the threshold. It returns the probe on an exact match, MaxNos + 1 when the probe reaches
        /// max and is still short, and 1 once max drops to 1. For example, with point 5 and max 10,
        /// a short duration moves the next probe to (1+5+10)&gt;&gt;1 = 8 with max 10, and a long
        /// one moves it to 5&gt;&gt;1 = 2 with max 4.
        /// </summary>
        private int BinarySearch(int point, int max, double threshold) {
            double duration = this.ml.Mode.CalcDuration(this.mt.Interval.Value, point);
            if (duration == threshold) {
                return point;
            }
            else if (duration < threshold) {
                return (point != max) ? this.BinarySearch((1 + point + max) >> 1, max, threshold) : max + 1;
            }
            else {
                return (max > 1) ? this.BinarySearch(point >> 1, point - 1, threshold) : 1;
            }
        }

        private IQualifiedDouble CalcDuration() {
            return new QualifiedDouble(this.ml.Mode.CalcDuration(this.mt.Interval.Value, this.mt.Count), int.MaxValue, this.mt.Interval.Resolution, new ValidValidityQualifier());
        }

        // HoldTime

        private void SetBiasHoldTime(IQualifiedDouble value) {
            // Null means Default.HoldTime. Negative values down to -0.09 are accepted here, but
            // InspectHoldTime allows them only for linear sampling with an interval below 0.002.
            IQualifiedDouble holdTime = Mt.BiasHoldTimeTraits.CreateValue((value != null) ? value.Value : Default.HoldTime);
            if (SmuSamplingSetup.InRange(holdTime, Mt.BiasHoldTimeTraits.CreateValue(-0.09), Mt.BiasHoldTimeTraits.CreateValue(655.35))) {
                this.mt.BiasHoldTime = holdTime;
            }
            else {
                throw new SmuSamplingHoldTimeOutOfRangeException(-0.09, 655.35);
            }
        }

        // BaseHoldTime

        private void SetBaseHoldTime(IQualifiedDouble value) {
            IQualifiedDouble holdTime = Mt.BaseHoldTimeTraits.CreateValue((value != null) ? value.Value : Default.BaseHoldTime);
            if (SmuSamplingSetup.InRange(holdTime, Mt.BaseHoldTimeTraits.CreateValue(0), Mt.BaseHoldTimeTraits.CreateValue(655.35))) {
                this.mt.BaseHoldTime = holdTime;
            }
            else {
                throw new SmuSamplingBaseHoldTimeOutOfRangeException(0, 655.35);
            }
        }

        // PostOutput

        private IDescriptor GetPostOutput() {
            return this.msc.PostSamplingOutput;
        }

        private void SetPostOutput(IDescriptor value) {
            int index = PostSamplingOutput.Set.IndexOf(value);
            if (index < 0) {
                throw new PostOutputOutOfOptionsException(value, PostSamplingOutput.Set);
            }
            this.msc.PostSamplingOutput = PostSamplingOutput.Set[index];
        }

        // BiasRetention

        private IDescriptor GetBiasRetention() {
            return this.biasRetention;
        }

        private void SetBiasRetention(IDescriptor value) {
            int index = Switch.Set.IndexOf(value);
            if (index < 0) {
                throw new BiasRetentionOutOfOptionsException(value, Switch.Set);
            }
            this.biasRetention = Switch.Set[index];
        }

        // Stepping

        private void SetStepping(IDescriptor value) {
            // The value must be a member of StepMode.Set; the set's own instance is stored because
            // SwitchBiasStepping compares it by reference with StepMode.Simultaneous.
            int index = StepMode.Set.IndexOf(value);
            if (index < 0) {
                throw new SmuSamplingStepModeOutOfOptionsException(value, StepMode.Set);
            }
            this.stepping = StepMode.Set[index];

            this.SwitchBiasStepping();
        }

        /// <summary>
        /// Does nothing until a bias is associated. Each SMU entry that receives a query gets a
        /// delegate bound to this setup, so it reads the hold time and interval live at the time
        /// the query runs.
        /// </summary>
        private void SwitchBiasStepping() {
            if (this.bias != null) {
                if (this.stepping == StepMode.Simultaneous) {
                    SmuSamplingSetup.SwitchToSimultaneousStepping(this.bias.Sequence, new ChannelDataGenerator.IndexQuery(this.PredicateStepIndex));
                }
                else {
                    SmuSamplingSetup.SwitchToSequentialStepping(this.bias.Sequence, new ChannelDataGenerator.IndexQuery(this.PredicateStepIndex));
                }
            }
        }

        // Data Selection

        private DatumDescriptor CreateIndex() {
            // The index datum counts from 1 to the current sample count, so it must be rebuilt
            // after the count changes.
            return IndexDataGenerator.CreateDatum(this.indexName, 1, this.mt.Count);
        }

        // inspection

        private void InspectInterval() {
            // The lower bound depends on the scale: 0.0001 for Linear and 0.002 for every other
            // mode, with 65.535 as the upper bound in both cases.
            double min = this.ml.Mode.Equals(SmuSamplingMode.Linear) ? 0.0001 : 0.002;
            double max = 65.535;
            if (SmuSamplingSetup.InRange(this.mt.Interval, Mt.IntervalTraits.CreateValue(min), Mt.IntervalTraits.CreateValue(max)) == false) {
                throw new SmuSamplingIntervalOutOfRangeForModeException(min, max, this.ml.Mode.Name);
            }
        }

        private void InspectCount() {
            if (SmuSamplingSetup.InRange(this.mt.Count, this.ml.Mode.MinNos, this.ml.Mode.MaxNos) == false) {
                throw new SmuSamplingCountOutOfRangeException(this.ml.Mode.MinNos, this.ml.Mode.MaxNos, this.ml.Mode.Name);
            }
        }

        private void InspectHoldTime() {
            // Three cases: high-speed linear sampling (interval below 0.002) allows -0.09 to
            // 655.35, other linear sampling allows 0 to 655.35, and non-linear scales allow 0 to
            // 655.35. Each case throws its own exception type.
            if (this.ml.Mode.Equals(SmuSamplingMode.Linear)) {
                if (this.mt.IntervalValue < 0.002) {
                    double min = -0.09;
                    double max = 655.35;
                    if (SmuSamplingSetup.InRange(this.mt.BiasHoldTime, Mt.BiasHoldTimeTraits.CreateValue(min), Mt.BiasHoldTimeTraits.CreateValue(max)) == false) {
                        throw new SmuHighSpeedLinearSamplingHoldTimeOutOfRangeException(min, max, 0.002);
                    }
                }
                else {
                    double min = 0;
                    double max = 655.35;
                    if (SmuSamplingSetup.InRange(this.mt.BiasHoldTime, Mt.BiasHoldTimeTraits.CreateValue(min), Mt.BiasHoldTimeTraits.CreateValue(max)) == false) {
                        throw new SmuNormalLinearSamplingHoldTimeOutOfRangeException(min, max, 0.002);
                    }
                }
            }
            else {
                double min = 0;
                double max = 655.35;
                if (SmuSamplingSetup.InRange(this.mt.BiasHoldTime, Mt.BiasHoldTimeTraits.CreateValue(min), Mt.BiasHoldTimeTraits.CreateValue(max)) == false) {
                    throw new SmuSamplingHoldTimeOutOfRangeForModeException(min, max, this.ml.Mode.Name);
                }
            }
        }

        private void InspectBaseHoldTime() {
            if (SmuSamplingSetup.InRange(this.mt.BaseHoldTime, Mt.BaseHoldTimeTraits.CreateValue(0), Mt.BaseHoldTimeTraits.CreateValue(655.35)) == false) {
                throw new SmuSamplingBaseHoldTimeOutOfRangeException(0, 655.35);
            }
        }

        private void InspectSpguBias() {
            if (this.bias != null) {
                // In high-speed linear sampling, any SpguVBiasSetup anywhere in the bias sequence
                // makes the setup fail.
                if (this.ml.Mode.Equals(SmuSamplingMode.Linear) && this.mt.IntervalValue < 0.002) {
                    BiasSetupSequence setups = this.bias.Sequence;
                    for (int i = 0; i < setups.Count; ++i) {
                        if (setups[i] as SpguVBiasSetup != null) {
                            throw new ServiceInterface.SmuHighSpeedSamplingSpguBiasException();
                        }
                    }
                }
            }
        }

        private int PredicateStepIndex() {
            // Only a negative bias hold time gives a nonzero step index; its magnitude is divided
            // into grid steps using the interval that RelaxInterval returns for the current
            // monitor count. RelaxInterval is called on a clone, so this.mt is left untouched
            // whatever that call does.
            Mt mt = (Mt)this.mt.Clone();
            return (mt.BiasHoldTime.Value < 0) ? this.CalcGridCount(Math.Abs(mt.BiasHoldTime.Value), mt.RelaxInterval(this.monitorCountQuery()).Value) : 0;
        }

        private int CalcGridCount(double span, double interval) {
            // Returns 1 plus the whole number of intervals in the span, for example 0.05 / 0.01 =
            // 5 gives 6. A NaN quotient (0/0) or one above Int32.MaxValue, including infinity from
            // a zero interval, gives 0.
            double count = span / interval;
            return (Double.IsNaN(count) == false && count <= Int32.MaxValue) ? 1 + (int)count : 0;
        }

        /// <summary>
        /// Every SMU entry samples and gets the step-index query, and every SPGU entry samples in
        /// simultaneous mode.
        /// </summary>
        private static void SwitchToSimultaneousStepping(BiasSetupSequence setups, ChannelDataGenerator.IndexQuery stepIndexPredicate) {
            for (int i = 0; i < setups.Count; ++i) {
                SmuIvBiasSetup smu = setups[i] as SmuIvBiasSetup;
                if (smu != null) {
                    smu.Bias.Sampling = true;
                    smu.Bias.SetStepIndexQuery(stepIndexPredicate);
                }
                else {
                    SpguVBiasSetup pgu = setups[i] as SpguVBiasSetup;
                    if (pgu != null) {
                        pgu.Bias.Sampling = true;
                        pgu.Bias.Simultaneous = true;
                    }
                }
            }
        }

        /// <summary>
        /// Only the last entry, if it is an SMU, keeps sampling and the step-index query; every
        /// earlier SMU has sampling turned off and its query cleared. Every SPGU entry still
        /// samples, but not simultaneously.
        /// </summary>
        private static void SwitchToSequentialStepping(BiasSetupSequence setups, ChannelDataGenerator.IndexQuery stepIndexPredicate) {
            int i = setups.Count;
            if (setups[--i] is SmuIvBiasSetup) {
                SmuIvBiasSetup tSmu = setups[i] as SmuIvBiasSetup;
                tSmu.Bias.Sampling = true;
                tSmu.Bias.SetStepIndexQuery(stepIndexPredicate);
            }
            while (--i >= 0) {
                SmuIvBiasSetup smu = setups[i] as SmuIvBiasSetup;
                if (smu != null) {
                    smu.Bias.Sampling = false;
                    smu.Bias.SetStepIndexQuery(null);
                }
            }
            for (i = 0; i < setups.Count; ++i) {
                SpguVBiasSetup pgu = setups[i] as SpguVBiasSetup;
                if (pgu != null) {
                    pgu.Bias.Sampling = true;
                    pgu.Bias.Simultaneous = false;
                }
            }
        }

        // comon helper

        private static bool InRange(IQualifiedDouble value, IQualifiedDouble min, IQualifiedDouble max) {
            // Both bounds are inclusive, and only the Value parts are compared.
            return value.Value >= min.Value && value.Value <= max.Value;
        }

        private static bool InRange(int value, int min, int max) {
            return value >= min && value <= max;
        }

        /// <summary>
        /// Default monitor count used whenever no query has been supplied.
        /// </summary>
        private static int Fallback() {
            return 1;
        }
        //
        // #StaticObjects
        //

        public class StepMode {
            public static readonly IDescriptor Sequential;
            public static readonly IDescriptor Simultaneous;
            public static readonly IDescriptorSet Set;
            static StepMode() {
                DescriptorSet set = new DescriptorSet();
                set.Add(StepMode.Sequential = new Descriptor("SEQUENTIAL"));
                set.Add(StepMode.Simultaneous = new Descriptor("SIMULTANEOUS"));
                StepMode.Set = set;
            }

            /// <summary>
            /// Linear search by exact text; returns null when nothing matches, so callers supply
            /// their own fallback.
            /// </summary>
            public static IDescriptor FindInSet(string value) {
                for (int index = 0; index < StepMode.Set.Count; ++index) {
                    if (StepMode.Set[index].ToString() == value) {
                        return StepMode.Set[index];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Starting values used by the constructor and by the null and unknown-input fallbacks of
        /// the setters.
        /// </summary>
        public struct Default {
            public const double Interval = 0.004;
            public const int Count = 101;
            public const double HoldTime = 0;
            public const double BaseHoldTime = 0;
            public static readonly IDescriptor Stepping = StepMode.Sequential;
        }

        /// <summary>
        /// Supplies the monitor count that PredicateStepIndex passes to Mt.RelaxInterval.
        /// </summary>
        public delegate int MonitorCountQuery();

        //
        // #Fields
        //

        private static readonly IQualifiedDouble[] typicalIntervals = new IQualifiedDouble[]{
            new FullScaleQualifiedDouble(2E-3),
            new FullScaleQualifiedDouble(5E-3),
            new FullScaleQualifiedDouble(10E-3),
            new FullScaleQualifiedDouble(50E-3),
            new FullScaleQualifiedDouble(100E-3),
            new FullScaleQualifiedDouble(500E-3),
            new FullScaleQualifiedDouble(1),
            new FullScaleQualifiedDouble(5),
            new FullScaleQualifiedDouble(10),
            new FullScaleQualifiedDouble(50)
        };

        /// <summary>
        /// Suggested values offered through Counts; the valid count range comes from the current
        /// scale's MinNos and MaxNos, not from this list.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalCounts = new IQualifiedDouble[]{
            new IntegralQualifiedDouble(1),
            new IntegralQualifiedDouble(2),
            new IntegralQualifiedDouble(11),
            new IntegralQualifiedDouble(101),
            new IntegralQualifiedDouble(1001),
            new IntegralQualifiedDouble(5001),
            new IntegralQualifiedDouble(10001),
        };

        private static readonly IQualifiedDouble[] typicalHoldTimes = new IQualifiedDouble[]{
            new FullScaleQualifiedDouble(0),
            new FullScaleQualifiedDouble(1),
            new FullScaleQualifiedDouble(2),
            new FullScaleQualifiedDouble(5),
            new FullScaleQualifiedDouble(10),
            new FullScaleQualifiedDouble(20),
            new FullScaleQualifiedDouble(50),
        };
        private static readonly IQualifiedDouble[] typicalBaseHoldTimes = new IQualifiedDouble[]{
            new FullScaleQualifiedDouble(0),
            new FullScaleQualifiedDouble(1),
            new FullScaleQualifiedDouble(2),
            new FullScaleQualifiedDouble(5),
            new FullScaleQualifiedDouble(10),
            new FullScaleQualifiedDouble(20),
            new FullScaleQualifiedDouble(50),
        };
        /// <summary>
        /// Exposed only through clones by MlIO, MtIO and MscIO, so these objects are owned by this
        /// setup alone.
        /// </summary>
        private Ml ml;
        private Mt mt;
        private Msc msc;
        private string indexName;
        /// <summary>
        /// Always a member of StepMode.Set, so reference comparison with StepMode.Simultaneous is
        /// meaningful.
        /// </summary>
        private IDescriptor stepping;
        private Switch biasRetention;
        /// <summary>
        /// Null until Associate is called and reset to null in copies; every bias-related step
        /// checks for null first.
        /// </summary>
        private MultiChannelBiasSetup bias;
        private MonitorCountQuery monitorCountQuery;
    }
}
