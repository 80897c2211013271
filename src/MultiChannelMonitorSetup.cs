/*
 * Abstract base holding one ordered sequence of channel monitor setups, preset against the setup
 * context at construction and on each Preset call, cloned along with the setup, and exposed both
 * for XML and through the interface. Subclasses supply SelectData to turn a datum selection into a
 * channel data reader.
 */
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;


namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    [XmlRoot("MultiChannelMonitorSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public abstract class MultiChannelMonitorSetup : Setup, IMultiChannelMonitorSetup
    {
        protected internal MonitorSetupSequence sequence;

        public abstract IChannelDataReader SelectData(DatumDescriptorSet data);

        protected MultiChannelMonitorSetup(ISetupContext context, MonitorSetupSequence sequence)
            : base(context)
        {
            Throw.ForNull(sequence);

            (this.sequence = sequence).Preset(context);
        }

        protected MultiChannelMonitorSetup(MultiChannelMonitorSetup x)
            : base(x)
        {
            this.sequence = (MonitorSetupSequence) x.sequence.Clone();
        }

        /// <summary>
        /// Either SMU or CMU entries may appear in XML; the setter swaps in a sequence from
        /// CreateSequence without presetting it.
        /// </summary>
        [XmlArrayItem(typeof(SmuIvMonitorSetup))]
        [XmlArrayItem(typeof(CmuCMonitorSetup))]
        public virtual ChannelUnitMonitorSetup[] SetupSequenceIO
        {
            get { return this.sequence.ToArray(); }

            set { this.sequence = this.CreateSequence(value); }
        }

        [XmlIgnore]
        IMonitorSetupSequence IMultiChannelMonitorSetup.Sequence
        {
            get { return this.sequence; }
        }

        [XmlIgnore]
        public MonitorSetupSequence Sequence
        {
            get { return this.sequence; }
        }

        /// <summary>
        /// Runs the base preset before presetting the sequence against this.Context.
        /// </summary>
        public override void Preset(ISetupContext context)
        {
            base.Preset(context);
            this.Preset();
        }

        protected virtual MonitorSetupSequence CreateSequence(ChannelUnitMonitorSetup[] setups)
        {
            return new MonitorSetupSequence(setups);
        }

        /// <summary>
        /// Presets against the context already held, so subclasses such as SetUp can refresh the
        /// sequence without passing a context.
        /// </summary>
        protected void Preset()
        {
            this.sequence.Preset(this.Context);
        }
    }
}
