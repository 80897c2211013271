/*
 * Configures multi-channel monitoring for an IV sweep and builds the reader that decodes its
 * results. The Mode picks the command that carries the monitored channels: Mm16 for Staircase,
 * Mm28 for Pulsed. The Tsc time-stamp switch is On only when the named time-stamp datum is
 * selected. SelectData must run before SetUp, because it sets each sequence entry's Enabled flag
 * and the time-stamp switch, and SetUp relies on both when it sets up channels and writes commands
 * to Context.Cuio. CollectTimeStampData offers the optional time-stamp datum so it can be
 * selected.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

using Agilent.B1500.DataModels;

using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Intrinsics;

using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Intrinsics.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;

using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives 
{
    /// <summary>
    /// The sequence entries come from the base class. This class adds the mode command (mm), the
    /// time-stamp command (tsc) and the optional time-stamp datum name.
    /// </summary>
    [XmlRoot("MultiChannelIvSweepMonitorSetup", Namespace="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class MultiChannelIvSweepMonitorSetup : MultiChannelMonitorSetup, IMultiChannelIvSweepMonitorSetup, IMultiChannelSmuMonitorSetup
    {
        #region Constructors
        public MultiChannelIvSweepMonitorSetup() : this(new NullSetupContext()) {}
        public MultiChannelIvSweepMonitorSetup(ISetupContext context) : this(context, new MonitorSetupSequence()) {}
        /// <summary>
        /// A new setup starts in Staircase mode (Mm16) with an empty time-stamp name, so no
        /// time-stamp datum is offered.
        /// </summary>
        protected MultiChannelIvSweepMonitorSetup(ISetupContext context, MonitorSetupSequence sequence) : base(context, sequence) 
        {
            this.mm = new Mm16();
            this.tsc = new Tsc();
            this.timeStampName = string.Empty;
        }
        /// <summary>
        /// Both command objects are cloned rather than shared with the source setup.
        /// </summary>
        protected MultiChannelIvSweepMonitorSetup(MultiChannelIvSweepMonitorSetup x) : base(x) 
        {
            this.mm = (Mm) x.mm.Clone();
            this.tsc = (Tsc) x.tsc.Clone();
            this.timeStampName = x.timeStampName;
        }
        #endregion

        #region Properties
        [XmlIgnore()]
        IMonitorSetupSequence IMultiChannelSmuMonitorSetup.Sequence
        {
            get { return base.Sequence; }
        }

        public Modes Mode
        {
            get { return GetMode(); }
            set { SetMode(value); }
        }

        public string TimeStampName 
        {
            get { return this.timeStampName; }
            // Null or blank input is stored as string.Empty, which turns the time-stamp datum off;
            // any other input is stored trimmed, so "  T1 " is kept as "T1".
            set { this.timeStampName = (null == value || 0 == (value = value.Trim()).Length) ? string.Empty : value; }
        }
        #endregion

        #region Methods
        #region Implements Setup
        public override object Clone()
        {
            return new MultiChannelIvSweepMonitorSetup(this);
        }
        #endregion

        #region Implements IMultiChannelIvSweepMonitorSetup
        /// <summary>
        /// The datum is offered only when a name is set. If IndexOf already finds it in the
        /// collection, DuplicateDataNameException is thrown instead of adding it a second time.
        /// </summary>
        public void CollectTimeStampData(DatumDescriptorSet collection)
        {
            Throw.ForNull(collection);

            if (0 < this.timeStampName.Length)
            {
                DatumDescriptor timeStamp = CreateTimeStamp();
                if (0 <= collection.IndexOf(timeStamp)) 
                    throw new DuplicateDataNameException(timeStamp.Name);

                collection.Add(timeStamp);
            }
        }
        #endregion

        #region Implements IMultiChannelSmuMonitorSetup
        /// <summary>
        /// Builds the decoders in the order the reader consumes data: one block per channel,
        /// optionally led by a time-stamp slot and followed by that channel's selected decoders. An
        /// entry with nothing selected is disabled so SetUp skips it. A NullSmu entry adds no
        /// decoders and keeps its Enabled flag.
        /// </summary>
        public override IChannelDataReader SelectData(DatumDescriptorSet selection)
        {
            ArrayList decoders = new ArrayList();
            // The datum exists only when a name is set. The switch derived from it just below is
            // written to the instrument by SetUp.
            DatumDescriptor timeStamp = (0 < this.timeStampName.Length) ? CreateTimeStamp() : null;

            // TIMESTAMP SWITCH //
            this.tsc.TimeStamp = (0 > selection.IndexOf(timeStamp)) ? Switch.Off : Switch.On; // Time Stamp
            
            // FETCH CHANNEL //
            for (int i = 0; i < this.sequence.Count; i++) 
            {
                ChannelDataDecoder[] chDecoder = this.sequence[i].SelectDatumSet(selection);
                // No selected data for this entry, so it is switched off and SetUp will not
                // configure it.
                if (1 > chDecoder.Length)
                {
                    this.sequence[i].Enabled = false;
                    continue;
                }

                // NullSmu entries stay out of the decoder list.
                if (this.sequence[i].ChannelUnit is NullSmu)
                    continue;
               
                {
                    // With time stamps on, each contributing channel's block starts with one slot.
                    // The first block holds the named datum and later blocks get a
                    // NullChannelDataDecoder placeholder. Example: with channels A and B selected,
                    // the list is [time stamp, A data, placeholder, B data].
                    if (this.tsc.TimeStamp.Equals(Switch.On))
                    {
                        if (null != timeStamp)
                        {
                            try 
                            {
                                decoders.Add(new TimeStampDataDecoder(timeStamp));
                            }
                            catch (ArgumentException)
                            {
                                // An ArgumentException while building or adding the time-stamp
                                // decoder is reported as a duplicate data name.
                                throw new DuplicateDataNameException(timeStamp.Name);
                            }

                            // Clearing the local makes every later channel receive the placeholder
                            // instead.
                            timeStamp = null;
                        }
                        else
                        {
                            decoders.Add(new NullChannelDataDecoder());
                        }
                    }
                }

                {
                    // A channel that has selected data is enabled again, which undoes a disable
                    // left by an earlier SelectData call.
                    this.sequence[i].Enabled = true;

                    for (int j = 0; j < chDecoder.Length; j++) 
                    {
                        try 
                        {
                            decoders.Add(chDecoder[j]);
                        }
                        catch (ArgumentException)
                        {
                            // An ArgumentException here is reported as a duplicate of this
                            // decoder's datum name.
                            throw new DuplicateDataNameException(chDecoder[j].DatumDscr.Name);
                        }
                    }
                }
            }

            // The reader reads from Context.Cuio and uses the decoders in list order.
            return new DataFmt1XBin8BReader(this.Context.Cuio, (ChannelDataDecoder[]) 
                decoders.ToArray(typeof(ChannelDataDecoder)));
        }
        /// <summary>
        /// The Enabled flags and the tsc switch used here come from the last SelectData call.
        /// Channel setups are sent before the Pad, mm, format, tsc and Tsr commands.
        /// </summary>
        public override void SetUp()
        {
            Preset();

            // mm receives the monitored channels before any command is written; an empty set
            // throws.
            ChannelCollection monitored = this.sequence.GetMonitoredChannels();
            PresetMm(monitored);

            for (int i = 0; i < this.sequence.Count; i++)
            {
                ChannelUnitMonitorSetup item = this.sequence[i];
                if (item.ChannelUnit is NullSmu)
                    continue;

                if (false == item.Enabled)
                    continue;

                // The call goes through the SmuIvMonitorSetup type, so it binds to that type's
                // SetUp method.
                SmuIvMonitorSetup s = item as SmuIvMonitorSetup;
                if (null != s) 
                    s.SetUp(); 
                else item.SetUp();
            }

            ((ICommandWriter) this.Context.Cuio).Write(new Pad(Switch.On));
            ((ICommandWriter) this.Context.Cuio).Write(this.mm);
            ((ICommandWriter) this.Context.Cuio).Write(DataFmt1XBin8BReader.GetFmt());
            ((ICommandWriter) this.Context.Cuio).Write(this.tsc);
            ((ICommandWriter) this.Context.Cuio).Write(new Tsr());
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Dispatches on the runtime type of mm. Only Mm16 and Mm28 are handled; any other type
        /// throws InvalidOperationException.
        /// </summary>
        private void PresetMm(ChannelCollection monitored)
        {
            if (this.mm is Mm16) PresetMm16((Mm16) this.mm, monitored);
            else if (this.mm is Mm28) PresetMm28((Mm28) this.mm, monitored);
            else throw new InvalidOperationException();
        }
        // Mode and IvSweepMM 
        private Modes GetMode()
        {
            if (this.mm is Mm16) return Modes.Staircase;
            if (this.mm is Mm28) return Modes.Pulsed;
            throw new InvalidOperationException();
        }
        /// <summary>
        /// Setting a mode replaces mm with a new command, so channels assigned by an earlier SetUp
        /// are gone until the next SetUp assigns them. Values other than the two Modes throw
        /// ArgumentException.
        /// </summary>
        private void SetMode(Modes mode)
        {
            switch (mode)
            {
                case Modes.Staircase:   this.mm = new Mm16(); break;
                case Modes.Pulsed:      this.mm = new Mm28(); break;
                default: throw new ArgumentException();
            }
        }
        //--//
        private DatumDescriptor CreateTimeStamp()
        {
            return TimeStampDataDecoder.CreateDatum(this.timeStampName, 0.0, 1.0);
        }
        #endregion

        #region Static Helpers
        /// <summary>
        /// Both presets reject an empty monitored set with the same exception, so SetUp never
        /// writes a mode command without channels.
        /// </summary>
        private static void PresetMm16(Mm16 mm16, ChannelCollection monitored)
        {
            if (0 == monitored.Count) 
                throw new MultiChannelIvStaircaseSweepMonitoringException();
            mm16.Channels = monitored;
        }
        private static void PresetMm28(Mm28 mm28, ChannelCollection monitored)
        {
            if (0 == monitored.Count)
                throw new MultiChannelIvStaircaseSweepMonitoringException();
            mm28.Channels = monitored;
        }
        #endregion
        #endregion

        #region Fields
        /// <summary>
        /// Holds an Mm16 in Staircase mode or an Mm28 in Pulsed mode; GetMode reads Mode back from
        /// this runtime type.
        /// </summary>
        private Mm mm;
        /// <summary>
        /// Its switch is set in SelectData and written to the instrument in SetUp.
        /// </summary>
        private Tsc tsc;
        /// <summary>
        /// Never null: the constructors and the setter store either trimmed text or string.Empty.
        /// </summary>
        private string timeStampName;
        #endregion

        #region Types
        /// <summary>
        /// SetMode accepts only these two values.
        /// </summary>
        [XmlType(Namespace="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.IvSweepMonitorSetup")]
        public enum Modes
        {
            Staircase,
            Pulsed,
        }
        #endregion
    }
}
