/*
 * Configures a sampling monitor across several channel units: it decides which channels are
 * monitored, whether a time stamp column is produced, and which commands are sent to the
 * instrument. Associate links an SmuSamplingSetup and gives it a callback that reports the current
 * monitored-channel count. SelectData sets each channel setup's Enabled flag from the requested
 * data and builds the reader's decoder list in sequence order. SetUp then uses those flags through
 * GetMonitoredChannels, so SelectData's choices decide what SetUp configures. SetUp needs an
 * associated sampling setup, because PresetMm10 reads its SampleCount.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
    using DataModels;
    using Spa.Primitives;
    using Spa.Primitives.ServiceInterface;
    using ServiceInterface;
    using Intrinsics;
    [XmlRoot("IvtSamplingMonitorSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class IvtSamplingMonitorSetup : MultiChannelMonitorSetup, IIvtSamplingMonitorSetup, IMultiChannelSmuMonitorSetup {
        public const string DefaultTimeStampName = "Time";
        /// <summary>
        /// Upper limit for monitored channels times samples; for example 4 channels × 25001 samples
        /// = 100004 exceeds it and SetUp throws.
        /// </summary>
        public const int MaxMonitoringTotal = 100001;
        public IvtSamplingMonitorSetup()
            : this(new NullSetupContext()) {
        }
        public IvtSamplingMonitorSetup(ISetupContext context)
            : this(context, new MonitorSetupSequence()) {
        }
        public IvtSamplingMonitorSetup(ISetupContext context, MonitorSetupSequence sequence)
            : base(context, sequence) {
            mm10 = new Mm10();
            tsc = new Tsc();
            this.timeStampName = DefaultTimeStampName;
            sampling = null;
        }
        protected IvtSamplingMonitorSetup(IvtSamplingMonitorSetup x)
            : base(x) {
            mm10 = (Mm10)x.mm10.Clone();
            tsc = (Tsc)x.tsc.Clone();
            timeStampName = x.timeStampName;
            // The copy is not linked to the source's sampling setup; Associate must be called
            // again on the clone.
            sampling = null;
        }
        [XmlIgnore]
        IMonitorSetupSequence IMultiChannelSmuMonitorSetup.Sequence {
            get { return Sequence; }
        }
        public string TimeStampName {
            get { return timeStampName; }
            // Null or blank input becomes the empty string, which turns the time stamp off; other
            // input is trimmed, so " Time " is stored as "Time".
            set { timeStampName = (value == null || ((value = value.Trim()).Length == 0)) ? string.Empty : value; }
        }
        public override object Clone() {
            return new IvtSamplingMonitorSetup(this);
        }
        public void Associate(SmuSamplingSetup sampling) {
            (this.sampling = sampling).SetMonitorCountQuery(PredicateMonitorCount);
        }
        /// <summary>
        /// Adds the time stamp descriptor only when a name is set; a descriptor already in the
        /// collection raises DuplicateDataNameException.
        /// </summary>
        public void CollectTimeStampData(DatumDescriptorSet collection) {
            Throw.ForNull(collection);
            if (timeStampName.Length > 0) {
                var dscr = CreateTimeStamp();
                if (collection.IndexOf(dscr) >= 0) {
                    throw new DuplicateDataNameException(dscr.Name);
                }
                collection.Add(dscr);
            }
        }
        public override IChannelDataReader SelectData(DatumDescriptorSet selection) {
            var decoders = new ArrayList();
            var ts = (timeStampName.Length > 0) ? CreateTimeStamp() : null;
            // Time stamp output is switched on only when the time stamp descriptor is part of the
            // selection.
            tsc.TimeStamp = (selection.IndexOf(ts) < 0) ? Switch.Off : Switch.On;
            for (int i = 0; i < sequence.Count; i++) {
                var decs = sequence[i].SelectDatumSet(selection);
                // A setup with no selected data is disabled, so GetMonitoredChannels and SetUp
                // skip it.
                if (decs.Length < 1) {
                    sequence[i].Enabled = false;
                    continue;
                }
                // NullSmu placeholders add no decoders and keep their current Enabled value.
                if (sequence[i].ChannelUnit is NullSmu) {
                    continue;
                }
                // With time stamps on, each channel block starts with a time stamp slot; the first
                // block gets the real decoder and ts is cleared, so later blocks get
                // NullChannelDataDecoder placeholders and the column is reported once.
                if (tsc.TimeStamp.Equals(Switch.On)) {
                    if (ts != null) {
                        try {
                            decoders.Add(new TimeStampDataDecoder(ts));
                        }
                        catch (ArgumentException) {
                            throw new DuplicateDataNameException(ts.Name);
                        }
                        ts = null;
                    }
                    else {
                        decoders.Add(new NullChannelDataDecoder());
                    }
                }
                sequence[i].Enabled = true;
                for (int j = 0; j < decs.Length; j++) {
                    try {
                        decoders.Add(decs[j]);
                    }
                    catch (ArgumentException) {
                        throw new DuplicateDataNameException(decs[j].DatumDscr.Name);
                    }
                }
            }
            // The reader decodes values in the same order that the decoders were added above.
            return new DataFmt1XBin8BReader(Context.Cuio, (ChannelDataDecoder[])decoders.ToArray(typeof(ChannelDataDecoder)));
        }
        /// <summary>
        /// Channel setups are written first, then the shared mm10, format, tsc and Tsr commands,
        /// using the Enabled flags that SelectData left.
        /// </summary>
        public override void SetUp() {
            Preset();
            var monitored = sequence.GetMonitoredChannels();
            PresetMm10(monitored);
            for (int i = 0; i < sequence.Count; i++) {
                var setup = sequence[i];
                if ((setup.ChannelUnit is NullSmu) || !setup.Enabled) {
                    continue;
                }
                setup.SetUp();
            }
            Context.Cuio.Write(new Pad(Switch.On));
            Context.Cuio.Write(mm10);
            Context.Cuio.Write(DataFmt1XBin8BReader.GetFmt());
            Context.Cuio.Write(tsc);
            Context.Cuio.Write(new Tsr());
        }
        private DatumDescriptor CreateTimeStamp() {
            // The time range runs from hold time to hold time plus duration, e.g. hold 0.5 and
            // duration 2 give 0.5 to 2.5; without a sampling setup it is 0 to 1.
            double start = (sampling == null) ? 0 : sampling.HoldTime.Value;
            double end = start + ((sampling == null) ? 1 : sampling.Duration.Value);
            return TimeStampDataDecoder.CreateDatum(timeStampName, start, end);
        }
        private void PresetMm10(ChannelCollection monitored) {
            // At least one enabled, non-NullSmu channel is required.
            if (monitored.Count == 0) {
                throw new IvtSamplingMonitoringException();
            }
            if (monitored.Count * sampling.SampleCount > MaxMonitoringTotal) {
                throw new IvtSamplingMonitoringTotalOutOfRangeException(1, MaxMonitoringTotal);
            }
            mm10.Channels = monitored;
        }
        private int PredicateMonitorCount() {
            return sequence.GetMonitoredChannels().Count;
        }
        private Mm10 mm10;
        private Tsc tsc;
        private string timeStampName;
        private SmuSamplingSetup sampling;
    }
}
