/*
 * Configures channel monitoring for an I-V list sweep and builds the reader that decodes its
 * output. SelectData walks the channel sequence: it disables channels that give no selected data,
 * switches the Tsc time stamp on only when the time stamp datum is selected, and orders the
 * decoders. SetUp then sets up only enabled, non-NullSmu channels and writes Pad, the Mm channel
 * list, the data format, Tsc and Tsr. The Enabled flags and the Tsc switch carry SelectData's
 * choices into the next SetUp. Mode picks Mm16 for multi-channel monitoring and Mm28 for pulsed
 * monitoring.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    using DataModels;

    [XmlRoot("IvListSweepMonitorSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class IvListSweepMonitorSetup : MultiChannelMonitorSetup, IIvListSweepMonitorSetup
    {
        //*************************************************************************
        //  Nested Types
        //*************************************************************************
        public enum Modes
        {
            MultiChanneled,
            Pulsed,
        }

        //*************************************************************************
        //  Instance Members
        //*************************************************************************
        // Fields
        private Mm mm;
        /// <summary>
        /// Its TimeStamp switch is set in SelectData and written out in SetUp.
        /// </summary>
        private Tsc tsc;
        /// <summary>
        /// An empty name means no time stamp datum is offered or decoded. The setter trims the
        /// value and turns null into empty.
        /// </summary>
        private string timeStampName;
        private Modes mode;

        // Constructors
        public IvListSweepMonitorSetup(ISetupContext context)
            : this(context, new MonitorSetupSequence())
        {
        }
        protected IvListSweepMonitorSetup(ISetupContext context, MonitorSetupSequence sequence)
            : base(context, sequence)
        {
            this.mm = new Mm16();
            this.tsc = new Tsc();
            this.timeStampName = string.Empty;
            this.mode = Modes.MultiChanneled;
        }
        protected IvListSweepMonitorSetup(IvListSweepMonitorSetup x)
            : base(x)
        {
            // mm and tsc are cloned, so the copy's channel list and time stamp switch can change
            // without touching the source.
            this.mm = (Mm)x.mm.Clone();
            this.tsc = (Tsc)x.tsc.Clone();
            this.timeStampName = x.timeStampName;
            this.mode = x.mode;
        }

        // Properties
        [XmlIgnore]
        IMonitorSetupSequence IMultiChannelSmuMonitorSetup.Sequence
        {
            get { return Sequence; }
        }

        [XmlIgnore]
        public Modes Mode
        {
            get { return GetMode(); }
            set { SetMode(value); }
        }
        [XmlIgnore]
        public string TimeStampName
        {
            get { return this.timeStampName; }
            set { this.timeStampName = (value != null) ? value.Trim() : string.Empty; }
        }

        // Methods
        public override object Clone()
        {
            return new IvListSweepMonitorSetup(this);
        }

        public void CollectTimeStampData(DatumDescriptorSet collection)
        {
            Throw.ForNull(collection);

            // Nothing is added when no time stamp name is set. A descriptor that is already in the
            // set raises DuplicateDataNameException instead of being added a second time.
            if (this.timeStampName.Length > 0)
            {
                var dscr = CreateTimeStamp();

                if (collection.IndexOf(dscr) >= 0)
                {
                    throw new DuplicateDataNameException(dscr.Name);
                }
                else
                {
                    collection.Add(dscr);
                }
            }
        }

        public override IChannelDataReader SelectData(DatumDescriptorSet selection)
        {
            var decoders = new ArrayList();

            // With no time stamp name, dscr stays null and no TimeStampDataDecoder is made.
            var dscr = (this.timeStampName.Length > 0) ? CreateTimeStamp() : null;

            this.tsc.TimeStamp =
                (selection.IndexOf(dscr) < 0) ? Switch.Off : Switch.On;

            for (int i = 0; i < sequence.Count; ++i)
            {
                var unitDecoders = sequence[i].SelectDatumSet(selection);
                // A channel that yields no selected data is disabled, which makes SetUp skip it.
                if (unitDecoders.Length < 1)
                {
                    sequence[i].Enabled = false;
                    continue;
                }
                // NullSmu entries keep their Enabled flag and add no decoders, not even a time
                // stamp placeholder.
                if (sequence[i].ChannelUnit is NullSmu)
                {
                    continue;
                }

                // With the time stamp on, each contributing channel is preceded by one extra
                // decoder. The first channel gets the TimeStampDataDecoder and dscr is then
                // cleared, so every later channel gets a NullChannelDataDecoder. For example,
                // three channels with one selected datum each give the order TimeStamp, ch1, Null,
                // ch2, Null, ch3.
                if (this.tsc.TimeStamp.Equals(Switch.On))
                {
                    if (dscr != null)
                    {
                        // An ArgumentException from this step is reported as a duplicate of the
                        // time stamp name.
                        try
                        {
                            decoders.Add(new TimeStampDataDecoder(dscr));
                        }
                        catch (ArgumentException)
                        {
                            throw new DuplicateDataNameException(dscr.Name);
                        }

                        dscr = null;
                    }
                    else
                    {
                        decoders.Add(new NullChannelDataDecoder());
                    }
                }

                sequence[i].Enabled = true;

                for (int j = 0; j < unitDecoders.Length; ++j)
                {
                    try
                    {
                        decoders.Add(unitDecoders[j]);
                    }
                    catch (ArgumentException)
                    {
                        throw new DuplicateDataNameException(unitDecoders[j].DatumDscr.Name);
                    }
                }
            }

            return new DataFmt1XBin8BReader(
                Context.Cuio,
                (ChannelDataDecoder[])decoders.ToArray(typeof(ChannelDataDecoder)));
        }

        public override void SetUp()
        {
            this.Preset();

            var monitored = sequence.GetMonitoredChannels();
            // PresetMm throws when no channel is monitored, so SetUp stops before any channel is
            // set up or any command below is written.
            PresetMm(monitored);

            for (int i = 0; i < sequence.Count; ++i)
            {
                var item = sequence[i];
                if ((item.ChannelUnit is NullSmu) || !item.Enabled)
                {
                    continue;
                }

                item.SetUp();
            }

            Context.Cuio.Write(new Pad(Switch.On));
            Context.Cuio.Write(this.mm);
            // The format comes from DataFmt1XBin8BReader, the same reader type that SelectData
            // returns, so the written format and the decoders agree.
            Context.Cuio.Write(DataFmt1XBin8BReader.GetFmt());
            Context.Cuio.Write(this.tsc);
            Context.Cuio.Write(new Tsr());
        }

        // Helpers
        private void PresetMm(ChannelCollection monitored)
        {
            // Dispatches on the runtime type of mm. Any type other than Mm16 or Mm28 raises
            // InvalidOperationException.
            if (this.mm is Mm16)
            {
                PresetMm16(this.mm as Mm16, monitored);
            }
            else if (this.mm is Mm28)
            {
                PresetMm28(this.mm as Mm28, monitored);
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        private Modes GetMode()
        {
            return this.mode;
        }
        /// <summary>
        /// Each call replaces mm with a fresh command, so a channel list set earlier is dropped.
        /// SetUp fills the list again through PresetMm.
        /// </summary>
        private void SetMode(Modes mode)
        {
            this.mode = mode;

            switch (mode)
            {
                case Modes.MultiChanneled:
                    this.mm = new Mm16();
                    return;
                case Modes.Pulsed:
                    this.mm = new Mm28();
                    return;
                default:
                    throw new ArgumentException();
            }
        }

        private DatumDescriptor CreateTimeStamp()
        {
            return TimeStampDataDecoder.CreateDatum(this.timeStampName, 0, 1);
        }


        private static void PresetMm16(Mm16 mm16, ChannelCollection monitored)
        {
            if (monitored.Count == 0)
            {
                throw new IvListSweepMonitoringException();
            }

            mm16.Channels = monitored;
        }
        private static void PresetMm28(Mm28 mm28, ChannelCollection monitored)
        {
            if (monitored.Count == 0)
            {
                throw new IvListSweepMonitoringException();
            }

            mm28.Channels = monitored;
        }
    }
}
