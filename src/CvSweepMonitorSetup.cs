/*
 * Configures monitored measurement for a CV sweep across two ordered setup sequences: the
 * inherited one, whose CmuCMonitorSetup entries get CMU handling, and a separate SMU sequence.
 * Callers gather datum descriptors with CollectData, then SelectData matches a selection against
 * both sequences, enables or disables each entry, switches the timestamp on or off and builds a
 * reader from the decoders. SetUp relies on the Enabled flags and timestamp switch that SelectData
 * leaves behind, setting up enabled entries and writing the closing commands to the context's
 * Cuio. Both sequences get the default Im ranging predicate at construction, on cloning and on
 * Preset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Nls;


namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	using Mm = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Mm18;

    [XmlRoot("CvSweepMonitorSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class CvSweepMonitorSetup : MultiChannelMonitorSetup, ICvSweepMonitorSetup, IMultiChannelCmuMonitorSetup, IMultiChannelSmuMonitorSetup
    {
        /// <summary>
        /// Gets its Channels from PresetMm during SetUp and is the first closing command written to
        /// Cuio.
        /// </summary>
        private Mm mm;
		/// <summary>
		/// Timestamp switch state: SelectData sets it from whether the selection holds the
		/// timestamp datum, both Select helpers read it to decide on timestamp slots, and SetUp
		/// writes it to Cuio.
		/// </summary>
		private Tsc tsc;
        /// <summary>
        /// Empty means no timestamp datum is offered; the setter keeps it trimmed and never null.
        /// </summary>
        private string timeStampName;
        /// <summary>
        /// SMU entries kept apart from the inherited sequence; SetUp and SelectData both handle
        /// this sequence before the inherited one.
        /// </summary>
        protected MonitorSetupSequence smuSequence;
		
		/// <summary>
		/// Parameterless constructor, as XmlSerializer requires, delegating with a
		/// NullSetupContext.
		/// </summary>
		public CvSweepMonitorSetup()
			: this(new NullSetupContext())
		{}

		public CvSweepMonitorSetup(ISetupContext context)
			: this(context, new MonitorSetupSequence(), new MonitorSetupSequence())
		{}

		/// <summary>
		/// Rejects a null SMU sequence; the base constructor checks and presets the other one. The
		/// SMU sequence gets the default Im ranging predicate before it is preset against the
		/// context.
		/// </summary>
		protected CvSweepMonitorSetup(ISetupContext context, MonitorSetupSequence sequence, MonitorSetupSequence smuSequence)
			: base(context, sequence)
		{
            Throw.ForNull(smuSequence);

            this.mm = new Mm();
			this.tsc = new Tsc();
			this.timeStampName = string.Empty;

			(this.smuSequence = smuSequence)
				.PresetDefault(PredicateDefaultImRanging)
				.Preset(context);
		}

        /// <summary>
        /// Copies state through Clone; the copied SMU sequence gets the ranging predicate again
        /// but, unlike the other constructor, is not preset against a context.
        /// </summary>
        protected CvSweepMonitorSetup(CvSweepMonitorSetup x)
            : base(x)
        {
            this.mm = (Mm) ((ICloneable)x.mm).Clone();
			this.tsc = (Tsc) ((ICloneable)x.tsc).Clone();
			this.timeStampName = x.timeStampName;

			(this.smuSequence = (MonitorSetupSequence) x.smuSequence.Clone())
				.PresetDefault(PredicateDefaultImRanging);
        }
        /// <summary>
        /// Explicit implementations let one object serve as a CMU monitor setup over the inherited
        /// sequence and as an SMU monitor setup over smuSequence.
        /// </summary>
        [XmlIgnore]
        IMonitorSetupSequence IMultiChannelCmuMonitorSetup.Sequence
        {
            get { return base.Sequence; }
        }

        [XmlIgnore]
        IMonitorSetupSequence IMultiChannelSmuMonitorSetup.Sequence
        {
            get { return this.smuSequence; }
        }

        /// <summary>
        /// XML form of the SMU sequence; the setter replaces the whole sequence through the
        /// overridable CreateSmuSequence without applying the ranging predicate or presetting it.
        /// </summary>
        [XmlArrayItem(typeof(SmuIvMonitorSetup))]
        public virtual ChannelUnitMonitorSetup[] SmuSetupSequenceIO
		{
			get { return this.smuSequence.ToArray(); }

			set { this.smuSequence = this.CreateSmuSequence(value); }
		}

		[XmlIgnore]
		public MonitorSetupSequence SmuSequence
		{
			get { return this.smuSequence; }
		}

        public string TimeStampName
        {
            get { return this.timeStampName; }

            // Example: "  Time " is stored as "Time", while null or "   " is stored as empty,
            // which turns the timestamp datum off.
            set { this.timeStampName = value != null && (value = value.Trim()).Length != 0 ? value : string.Empty; }
        }

        /// <summary>
        /// Only CmuCMonitorSetup entries of the inherited sequence receive the setting; other
        /// entries are left unchanged.
        /// </summary>
        public void SetImpedanceModeSetting(CmuImpedanceModeSetting setting)
        {
            for (int i = 0; i < sequence.Count; i++)
            {
                if (this.sequence[i] is CmuCMonitorSetup)
                {
                    CmuCMonitorSetup cmuSetup = (CmuCMonitorSetup)this.sequence[i];

                    cmuSetup.ImpedanceModeSetting = setting;
                }
            }
        }

        /// <summary>
        /// Applies the callback to every CmuCMonitorSetup entry of the sequence; entries of other
        /// types are skipped.
        /// </summary>
        public void SetGettingFrequency(CmuCmDataConverter.GetFrequency getFrequency)
        {
            for (int i = 0; i < sequence.Count; i++)
            {
                if (this.sequence[i] is CmuCMonitorSetup)
                {
                    CmuCMonitorSetup cmuSetup = (CmuCMonitorSetup)this.sequence[i];
                    cmuSetup.SetGettingFrequency(getFrequency);
                }
            }
        }

        /// <summary>
        /// Same filtering as SetGettingFrequency; both range callbacks go to each CMU entry.
        /// </summary>
        public void SetGettingMonitorLevel(CmuCMonitorSetup.GetVBiasRange getVBias, CmuCMonitorSetup.GetAcLevelRange getAc)
        {
            for (int i = 0; i < sequence.Count; i++)
            {
                if (this.sequence[i] is CmuCMonitorSetup)
                {
                    CmuCMonitorSetup cmuSetup = (CmuCMonitorSetup)this.sequence[i];

                    cmuSetup.SetGettingMonitorLevel(getVBias, getAc);
                }
            }
        }

        /// <summary>
        /// A null collection throws before anything is added; the timestamp datum is added before
        /// the CMU level-monitor data.
        /// </summary>
        public void CollectData(DatumDescriptorSet collection)
		{
			Throw.ForNull(collection);
			this.CollectTimeStampData(collection);
            CollectLevelMonitorData(collection);
		}

		public override object Clone()
		{
			return new CvSweepMonitorSetup(this);
		}

		/// <summary>
		/// Presets the inherited sequence through the base, then reapplies the ranging predicate to
		/// the SMU sequence and presets it against the same context.
		/// </summary>
		public override void Preset(ISetupContext context)
		{
			base.Preset(context);

			this.smuSequence
				.PresetDefault(PredicateDefaultImRanging)
				.Preset(context);
		}

        public override IChannelDataReader SelectData(DatumDescriptorSet selection)
		{
            // SMU decoders are gathered before CMU decoders, and timeStamp is passed by ref so the
            // real timestamp decoder is added only once across both sequences.
            List<ChannelDataDecoder> decoders = new List<ChannelDataDecoder>();

			// TIM Timestamp
			DatumDescriptor timeStamp = this.timeStampName.Length > 0 ? this.CreateTimeStamp() : null;
			// The switch is on when selection.IndexOf finds the timestamp datum; with an empty
			// name the lookup is made with null.
			this.tsc.TimeStamp = selection.IndexOf(timeStamp) < 0 ? Switch.Off : Switch.On;

			// SMU Data
			decoders.AddRange(SelectSmuMonitorData(selection, ref timeStamp));

			// CMU Data
			decoders.AddRange(this.SelectMonitorData(selection, ref timeStamp));

			// A selection that matches no channel in either sequence is an error rather than an
			// empty reader.
			if (decoders.Count == 0)
			{
				throw new CvSweepMonitoringException();
			}

			// The reader receives decoders in gathered order: SMU channels first, then CMU, each
			// preceded by its timestamp slot when the switch is on.
			return new DataFmt1XBin8BReader(this.Context.Cuio, decoders.ToArray()); ;
		}

		/// <summary>
		/// Presets only the inherited sequence here, fixes the monitored channels, sets up enabled
		/// entries SMU first, then writes the closing commands.
		/// </summary>
		public override void SetUp()
		{
			this.Preset();

			// Channels come from both sequences, SMU first; an empty result makes PresetMm throw.
			ChannelCollection monitored = this.GetMonitoredChannels();

			this.PresetMm(monitored);

			// first Set up SMUs.
			for (int i = 0; i < this.smuSequence.Count; i++)
			{
				ChannelUnitMonitorSetup s = this.smuSequence[i];

				// SMU entries bound to a NullSmu are skipped even when enabled; the inherited
				// sequence below is filtered only by Enabled.
				if (!(s.ChannelUnit is NullSmu) && s.Enabled)
				{
					s.SetUp();
				}
			}

			// Next set up CMUs.
			for (int i = 0; i < this.sequence.Count; i++)
			{
				ChannelUnitMonitorSetup s = this.sequence[i];

				if (s.Enabled)
				{
					s.SetUp();
				}
			}

			// Wind up them all.
			this.Context.Cuio.Write(this.mm);
			this.Context.Cuio.Write(DataFmt1XBin8BReader.GetFmt());
			this.Context.Cuio.Write(this.tsc);
			this.Context.Cuio.Write(new Tsr());
		}

		/// <summary>
		/// Overridable hook used by the SmuSetupSequenceIO setter so a subclass can supply its own
		/// sequence.
		/// </summary>
		protected virtual MonitorSetupSequence CreateSmuSequence(ChannelUnitMonitorSetup[] setups)
		{
			return new MonitorSetupSequence(setups);
		}


        /// <summary>
        /// If the collection already holds the timestamp datum, DuplicateDataNameException is
        /// thrown with its name instead of adding it twice.
        /// </summary>
        private void CollectTimeStampData(DatumDescriptorSet collection)
        {
			if (this.timeStampName.Length > 0)
			{
				DatumDescriptor timeStamp = this.CreateTimeStamp();
				if (collection.IndexOf(timeStamp) >= 0)
				{
					throw new Spa.Primitives.ServiceInterface.DuplicateDataNameException(timeStamp.Name);
				}

				collection.Add(timeStamp);
			}
        }

        private void CollectLevelMonitorData(DatumDescriptorSet collection)
        {
            for (int i = 0; i < this.sequence.Count; i++)
            {
                if (this.sequence[i] is CmuCMonitorSetup)
                {
                    CmuCMonitorSetup setup = (CmuCMonitorSetup)this.sequence[i];

                    setup.CollectData(collection);
                }
            }
        }

		/// <summary>
		/// For each SMU entry: no matching data disables it, a NullSmu entry keeps its Enabled
		/// state and adds nothing, otherwise it is enabled and its decoders are appended.
		/// </summary>
		private ChannelDataDecoder[] SelectSmuMonitorData(DatumDescriptorSet selection, ref DatumDescriptor timeStamp)
		{
			List<ChannelDataDecoder> decoders = new List<ChannelDataDecoder>();

			for (int i = 0; i < this.smuSequence.Count; i++)
			{
				ChannelDataDecoder[] ds = this.smuSequence[i].SelectDatumSet(selection);
				if (ds.Length < 1)
				{
					this.smuSequence[i].Enabled = false;
					continue;
				}

				if (this.smuSequence[i].ChannelUnit is NullSmu)
				{
					continue;
				}

				// Each contributing channel gets one timestamp slot: the first gets the real
				// decoder and clears the ref, so later channels, CMU ones included, get a
				// NullChannelDataDecoder. Example: two SMUs and one CMU give TimeStamp, SMU1 data,
				// Null, SMU2 data, Null, CMU data.
				if (this.tsc.TimeStamp.Equals(Switch.On))
				{
					if (timeStamp != null)
					{
						try
						{
                            decoders.Add(new TimeStampDataDecoder(timeStamp));
						}
						catch (ArgumentException)
						{
							throw new Spa.Primitives.ServiceInterface.DuplicateDataNameException(timeStamp.Name);
						}
						timeStamp = null;
					}
					else
					{
                        decoders.Add(new NullChannelDataDecoder());
					}
				}

				this.smuSequence[i].Enabled = true;
				for (int j = 0; j < ds.Length; j++)
				{
					try
					{
						decoders.Add(ds[j]);
					}
					catch (ArgumentException)
					{
						throw new Spa.Primitives.ServiceInterface.DuplicateDataNameException(ds[j].DatumDscr.Name);
					}
				}
			}

			return decoders.ToArray();
		}

		/// <summary>
		/// Same walk as SelectSmuMonitorData over the inherited sequence, collecting into an
		/// ArrayList converted to a typed array at the end; an entry is disabled when
		/// SelectDatumSet returns null.
		/// </summary>
		private ChannelDataDecoder[] SelectMonitorData(DatumDescriptorSet selection, ref DatumDescriptor timeStamp)
		{
			ArrayList arr = new ArrayList();

			for (int i = 0; i < this.sequence.Count; i++)
			{
				ChannelDataDecoder[] ds = this.sequence[i].SelectDatumSet(selection);
				if (ds == null)
				{
					this.sequence[i].Enabled = false;
					continue;
				}

				if (this.sequence[i].ChannelUnit is NullSmu)
				{
					continue;
				}

				if (this.tsc.TimeStamp.Equals(Switch.On))
				{
					if (timeStamp != null)
					{
						try
						{
							arr.Add(new TimeStampDataDecoder(timeStamp));
						}
						catch (ArgumentException)
						{
							throw new Spa.Primitives.ServiceInterface.DuplicateDataNameException(timeStamp.Name);
						}
						timeStamp = null;
					}
					else
					{
						arr.Add(new NullChannelDataDecoder());
					}

				}

				this.sequence[i].Enabled = true;
				for (int j = 0; j < ds.Length; j++)
				{
					try
					{
						arr.Add(ds[j]);
					}
					catch (ArgumentException)
					{
						throw new Spa.Primitives.ServiceInterface.DuplicateDataNameException(ds[j].DatumDscr.Name);
					}
				}
			}
			return (ChannelDataDecoder[])arr.ToArray(typeof(ChannelDataDecoder));
		}

		private ChannelCollection GetMonitoredChannels()
		{
			List<Channel> cs = new List<Channel>();
			cs.AddRange(this.smuSequence.GetMonitoredChannels().ToArray());
			cs.AddRange(this.sequence.GetMonitoredChannels().ToArray());

			return new ChannelCollection(cs.ToArray());
		}

		/// <summary>
		/// These channels become mm's Channels for the write at the end of SetUp.
		/// </summary>
		private void PresetMm(ChannelCollection monitored)
		{
			if (monitored.Count == 0)
			{
				throw new IvStaircaseSweepMonitoringException();
			}

			this.mm.Channels = monitored;
		}

		/// <summary>
		/// CollectTimeStampData and SelectData both look up the datum built here in their sets.
		/// </summary>
		private DatumDescriptor CreateTimeStamp()
		{
			return TimeStampDataDecoder.CreateDatum(this.timeStampName, 0, 1);
		}

		/// <summary>
		/// Default Im ranging for SMU entries: HvSmu instances get Im10uALimitedAuto, every other
		/// SMU the default from its traits.
		/// </summary>
		static private SmuImRanging PredicateDefaultImRanging(Smu smu)
		{
			if (smu is HvSmu)
			{
				return SmuImRanging.Im10uALimitedAuto;
			}
			return smu.Traits.GetDefaultImRanging();
		}
    }
}
