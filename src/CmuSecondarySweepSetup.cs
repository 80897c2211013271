using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Resources;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Primitives;
using System;
using System.Xml.Serialization;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// CmuSecondarySweepSetup Class.
    /// </summary>
    [XmlRoot("CmuSecondarySweepSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public partial class CmuSecondarySweepSetup : Setup, ICmuSecondarySweepSetup
    {
        private CmuDescriptor cmuDscr;
        private FrequencySetupSequence sequence;
        private CmuACLevelIntrinsic intrinsic;
        private int step;
        private string datumName;

        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <remarks>Do not use for any reason.</remarks>
        public CmuSecondarySweepSetup()
            : this(new NullSetupContext(), CmuDescriptor.CreateVirtual(), new FrequencySetupSequence())
        {
        }

        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <param name="context">a setup context.</param>
        /// <param name="cmuDscr">a cmu resource descriptor.</param>
        public CmuSecondarySweepSetup(ISetupContext context, CmuDescriptor cmuDscr)
            : this(context, cmuDscr, new FrequencySetupSequence())
        {
        }

        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <param name="context">a setup context.</param>
        /// <param name="cmuDscr">a cmu resource descriptor.</param>
        /// <param name="sequence">a fAC-voltage setup sequence.</param>
        public CmuSecondarySweepSetup(ISetupContext context, CmuDescriptor cmuDscr, FrequencySetupSequence sequence)
            : base(context)
        {
            // Null descriptors and null sequences are both rejected.
            this.cmuDscr = Verify.NotNull(cmuDscr);
            this.sequence = Verify.NotNull(sequence);

            // One entry is added so that step 0 and CurrentFrequencySetup are valid from the
            // start.
            this.sequence.Add();

            this.intrinsic = new CmuACLevelIntrinsic();

            this.datumName = Default.DatumName;

            this.step = 0;
        }

        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <param name="x">a original instance.</param>
        protected CmuSecondarySweepSetup(CmuSecondarySweepSetup x)
            : base(x)
        {
            // The descriptor is shared, not cloned, unlike the sequence and the intrinsic.
            this.cmuDscr = x.cmuDscr;
            this.sequence = (FrequencySetupSequence)x.sequence.Clone();
            this.intrinsic = (CmuACLevelIntrinsic)x.intrinsic.Clone();

            this.datumName = x.datumName;

            this.step = x.step;
        }

        /// <summary>
        /// Gets or sets a setup-sequence of both frequency and AC level for serialization.
        /// </summary>
        /// <value>setup-sequence.</value>
        [XmlArrayItem(typeof(CmuFrequencySetup))]
        public virtual CmuFrequencySetup[] SetupSequenceIO
        {
            get { return this.sequence.SequenceIO; }
            set
            {
                // The contents are replaced and not merged; an empty array leaves no entry for
                // CurrentFrequencySetup.
                this.sequence.Clear();
                this.sequence.AddRange(value);
            }
        }

        /// <summary>
        /// Gets a setup-sequence of both frequency and AC level.
        /// </summary>
        /// <value>setup-sequence.</value>
        [XmlIgnore]
        IFrequencySetupSequence ICmuSecondarySweepSetup.Sequence
        {
            get { return this.sequence; }
        }

        /// <summary>
        /// Gets a setup-sequence of both frequency and AC level.
        /// </summary>
        /// <value>setup-sequence.</value>
        [XmlIgnore]
        public FrequencySetupSequence Sequence
        {
            get { return this.sequence; }
        }

        /// <summary>
        /// Gets or sets the resource descriptor of the CMU.
        /// </summary>
        public CmuDescriptor CmuDscr
        {
            get { return this.GetCmuDscr(); }
            set { this.SetCmuDscr(Verify.NotNull(value)); }
        }

        /// <summary>
        /// Gets or sets the name of sweep data.
        /// </summary>
        /// <value>name.</value>
        public virtual string DatumName
        {
            get { return this.GetDatumName(); }
            set { this.SetDatumName(Verify.NotNull(value)); }
        }

        /// <summary>
        /// Gets or sets the AC-level value.
        /// </summary>
        /// <value>instance of <see cref="IQualifiedDouble"/> contains AC-level value.</value>
        [XmlIgnore]
        public virtual IQualifiedDouble ACLevel
        {
            get { return this.GetACLevel(); }
            set { this.SetACLevel(Verify.NotNull(value)); }
        }

        /// <summary>
        /// Gets the collection of typical AC-levels.
        /// </summary>
        /// <value>the value to resolve typical AC-levels.</value>
        [XmlIgnore]
        public IQualifiedDouble[] ACLevels
        {
            // This needs intrinsic.Cmu, which is assigned only by Preset or by setting CmuDscr.
            get { return this.intrinsic.Cmu.Traits.GetACLevels(); }
        }

        /// <summary>
        /// Gets the instance of <see cref="Intrinsic">Intrinsic</see> associated with this instance's intrinsic for serialization.
        /// </summary>
        /// <value>instance of <see cref="Intrinsic">Intrinsic</see> associated with this instance.</value>
        public CmuACLevelIntrinsic IntrinsicIO
        {
            get { return (CmuACLevelIntrinsic)this.intrinsic.Clone(); }
            set { this.intrinsic = (CmuACLevelIntrinsic)Verify.NotNull(value).Clone(); }
        }

        /// <summary>
        /// Gets the echoed-back instance of <see cref="CmuFrequencySetup"/>.
        /// </summary>
        /// <value>instance of <see cref="CmuFrequencySetup"/>.</value>
        [XmlIgnore]
        public CmuFrequencySetup CurrentFrequencySetup
        {
            // Indexes the entry last chosen by Step; it fails if the sequence has shrunk below it.
            get { return this.sequence[this.step]; }
        }

        /// <summary>
        /// Create a clone instance.
        /// </summary>
        /// <returns>created instance.</returns>
        public override object Clone()
        {
            return new CmuSecondarySweepSetup(this);
        }

        /// <summary>
        /// Determine whether all required parameters are set or not.
        /// </summary>
        public void Inspect()
        {
            this.intrinsic.Inspect();

            // Every frequency entry is checked, not only the current one.
            for (int index = 0; index < this.sequence.Count; ++index) {
                this.sequence[index].Inspect();
            }
        }

        /// <summary>
        /// Collect source data descriptors related to this setup.
        /// </summary>
        /// <param name="collection">a collection to hold data descriptors.</param>
        /// <exception cref="DuplicateDataNameException">the name of the collecting data-descriptor duplicates other's one.</exception>
        public void CollectData(DatumDescriptorSet collection)
        {
            Throw.ForNull(collection);

            var datum = this.CreateFSrcDatum();
            // A second datum with the same name throws instead of being added twice.
            if (collection.IndexOf(datum) >= 0) {
                throw new DuplicateDataNameException(datum.Name);
            }
            collection.Add(datum);
        }

        /// <summary>
        /// Select and create a instance of the data generator associated with the specified descriptor.
        /// </summary>
        /// <param name="selection">a collection to hold data-descriptors.</param>
        /// <param name="sampleCountPerStep">a sample count involved in single step.</param>
        /// <returns>a data generator or <c>null</c> if the specified data-descriptor does not match.</returns>
        public CmuSourceDataGenerator SelectDatum(DatumDescriptorSet selection, int sampleCountPerStep)
        {
            Throw.ForNull(selection);

            int index = selection.IndexOf(new DatumDescriptor(this.DatumName));
            if (index >= 0) {
                return this.CreateDataGenerator(selection[index], sampleCountPerStep);
            }
            return null;
        }

        /// <summary>
        /// Set this instance up with the specified context.
        /// </summary>
        /// <param name="context">a context to use.</param>
        public override void Preset(ISetupContext context)
        {
            base.Preset(context);
            // The sequence is preset before CMU bindings are re-propagated to its entries.
            this.sequence.Preset(context);
            this.Preset();
        }

        /// <summary>
        /// Comminicate with the setup-destination using all of its parameters on the setup sequence.
        /// </summary>
        public override void SetUp()
        {
            // Inspect runs first so that invalid parameters fail before the write.
            this.Inspect();

            this.Context.Cuio.Write(this.intrinsic.ToCommand());
        }

        /// <summary>
        /// Provide a mechanism to switch pair of frequency and AC-level setup over its index.
        /// </summary>
        /// <param name="index">pair's index.</param>
        public void Step(int index)
        {
            // The index must lie in [0, Count); for example, Count 3 allows 0 to 2.
            if (index < 0 || index >= this.sequence.Count) {
                throw new ArgumentOutOfRangeException();
            }
            // The step is recorded before SetUp, so CurrentFrequencySetup reflects the index even
            // if SetUp throws.
            this.step = index;
            this.sequence[index].SetUp();
        }

        private CmuDescriptor GetCmuDscr()
        {
            return this.cmuDscr;
        }

        private void SetCmuDscr(CmuDescriptor value)
        {
            this.cmuDscr = value;
            // Changing the descriptor re-binds the intrinsic and every frequency entry.
            this.Preset();
        }

        private string GetDatumName()
        {
            return this.datumName;
        }

        private void SetDatumName(string value)
        {
            this.datumName = value;
        }

        private IQualifiedDouble GetACLevel()
        {
            return this.intrinsic.ACLevel;
        }

        private void SetACLevel(IQualifiedDouble value)
        {
            Throw.ForNull(value);
            this.intrinsic.ACLevel = value;
        }

        private void Preset()
        {
            this.intrinsic.Cmu = SecureCmu(this.cmuDscr);

            for (int index = 0; index < this.sequence.Count; ++index) {
                // Each entry is pointed at the same descriptor so that all use the same CMU.
                this.sequence[index].CmuDscr = this.cmuDscr;
            }
        }

        /// <summary>
        /// Nested data entries.
        /// </summary>
        public class Default
        {
            /// <summary>
            /// Name of data sweeps on Frequency.
            /// </summary>
            public const string DatumName = "Freq";
        }
    }
}
