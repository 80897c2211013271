/*
 * Combines a primary multi-channel IV sweep and a secondary sweep into one source setup. Each
 * operation goes to the primary part first and then to the secondary part. After inspection and
 * setup, the primary sample count and the secondary step count are passed together to
 * IvSweepMeasurementTraits.AssertInRange. Offered and selected data come from the primary, from
 * the secondary sweep when it is enabled, and from an optional index datum named by IndexName.
 * Both parts get the setup's Context through Preset.
 */
using System;
using System.Xml.Serialization;

using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

using Agilent.B1500.Nls;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives 
{    
    [XmlRoot("MultiChannelIvSweepSourceSetup", Namespace="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class MultiChannelIvSweepSourceSetup : 
        Setup, IMultiChannelIvSweepSourceSetup
    {
        #region Constructor
        /// <summary>
        /// Uses a NullSetupContext and a virtual SMU descriptor for the secondary sweep.
        /// </summary>
        public MultiChannelIvSweepSourceSetup() : this(new NullSetupContext(), SmuDescriptor.CreateVirtual()) {}
        /// <summary>
        /// A null secondarySmu throws. The primary part is built from the context alone, and the
        /// index datum starts off.
        /// </summary>
        public MultiChannelIvSweepSourceSetup(ISetupContext context, SmuDescriptor secondarySmu) : base(context)
        {
            Throw.ForNullArgs(secondarySmu);
            this.primary = new PrimaryMultiChannelIvSweepSetup(context);
            this.secondary = new SecondaryIvSweepSetup(context, secondarySmu);
            this.indexName = string.Empty;
        }
        /// <summary>
        /// Both given parts are preset with this context before the setup uses them.
        /// </summary>
        protected MultiChannelIvSweepSourceSetup(ISetupContext context, PrimaryMultiChannelIvSweepSetup primary, SecondaryIvSweepSetup secondary) : base(context)
        {
            Throw.ForNullArgs(primary, secondary);
            (this.primary = primary).Preset(context);
            (this.secondary = secondary).Preset(context);
            this.indexName = string.Empty;
        }
        /// <summary>
        /// Both parts are cloned so the copy does not share them with the source.
        /// </summary>
        protected MultiChannelIvSweepSourceSetup(MultiChannelIvSweepSourceSetup x) : base(x)
        {
            this.primary = (PrimaryMultiChannelIvSweepSetup) x.primary.Clone();
            this.secondary = (SecondaryIvSweepSetup) x.secondary.Clone();
            this.indexName = x.indexName;
        }
        #endregion

        #region Properties
        [XmlIgnore()]
        IPrimaryMultiChannelIvSweepSetup IMultiChannelIvSweepSourceSetup.Primary
        {
            get { return this.primary; }
        }
        [XmlIgnore()]
        public PrimaryMultiChannelIvSweepSetup Primary
        {
            get { return this.primary; }
        }
        /// <summary>
        /// PrimaryIO and SecondaryIO are the only part properties without XmlIgnore, so
        /// XmlSerializer reads and writes the parts through them. The setters store a Clone of the
        /// value, not the passed object, and do not preset it; Preset(ISetupContext) does that.
        /// </summary>
        public virtual PrimaryMultiChannelIvSweepSetup PrimaryIO
        {
            get { return this.primary; }
            set { this.primary = (PrimaryMultiChannelIvSweepSetup) ((PrimaryMultiChannelIvSweepSetup) Verify.NotNull(value)).Clone(); }
        }
        //--//
        [XmlIgnore()]
        ISecondaryIvSweepSetup IMultiChannelIvSweepSourceSetup.Secondary
        {
            get { return this.secondary; }
        }
        [XmlIgnore()]
        public SecondaryIvSweepSetup Secondary
        {
            get { return this.secondary; }
        }
        public virtual SecondaryIvSweepSetup SecondaryIO
        {
            get { return this.secondary; }
            set { this.secondary = (SecondaryIvSweepSetup) ((SecondaryIvSweepSetup) Verify.NotNull(value)).Clone(); }
        }
        //--//
        public string IndexName
        {
            get { return this.indexName; }
            // Null or blank input is stored as string.Empty, which turns the index datum off;
            // otherwise the trimmed text is kept.
            set { this.indexName = (null == value || 0 == (value = value.Trim()).Length) ? string.Empty : value; }
        }
        #endregion

        #region Methods
        public override object Clone()
        {
            return new MultiChannelIvSweepSourceSetup(this);
        }

        #region Implements IMultiChannelIvSweepSourceSetup
        /// <summary>
        /// Errors from the primary part surface first, then errors from the secondary part, and
        /// only then the combined count check.
        /// </summary>
        public void Inspect()
        {
            this.primary.Inspect();
            this.secondary.Inspect();
            AssertMonitoringTotalCountInRange();
        }
        public void ConfineSourceRange()
        {
            this.primary.ConfineSourceRange();
            this.secondary.ConfineSourceRange();
        }
        /// <summary>
        /// Data is offered in a fixed order: primary, then the secondary sweep (only when enabled),
        /// then the index. An index name already in the collection raises
        /// DuplicateDataNameException.
        /// </summary>
        public void CollectData(DatumDescriptorSet collection)
        {
            Throw.ForNull(collection);

            this.primary.CollectData(collection);
            if (this.secondary.Sweep.Enabled)
                this.secondary.Sweep.CollectData(collection);

            if (0 < this.indexName.Length)
            {
                DatumDescriptor index = CreateIndex();
                if (0 <= collection.IndexOf(index)) throw new DuplicateDataNameException(index.Name);

                collection.Add(index);
            }
        }
        /// <summary>
        /// The secondary generator is given the primary's sample count. A null result adds nothing.
        /// The index generator is added only when its datum is in the selection. An
        /// ArgumentException from Add is reported as a duplicate of that datum's name.
        /// </summary>
        public IChannelDataReader SelectData(DatumDescriptorSet selection)
        {
            Throw.ForNull(selection);

            ChannelDataGeneratorSet generator = this.primary.SelectData(selection);
            if (this.secondary.Sweep.Enabled)
            {
                ChannelDataGenerator datum = this.secondary.Sweep.SelectDatum(selection, this.primary.SampleCount);
                if (null != datum)
                {
                    try 
                    {
                        generator.Add(datum);
                    }
                    catch (ArgumentException)
                    {
                        throw new DuplicateDataNameException(datum.DatumDscr.Name);
                    }
                }
            }

            if (0 < this.indexName.Length)
            {
                DatumDescriptor index = CreateIndex();
                if (0 <= selection.IndexOf(index)) 
                {
                    try 
                    {
                        generator.Add(new IndexDataGenerator(index));
                    }
                    catch (ArgumentException)
                    {
                        throw new DuplicateDataNameException(index.Name);
                    }
                }
            }

            return generator;
        }
        #endregion

        #region Overrides Setup
        /// <summary>
        /// The combined range check runs after both parts are set up.
        /// </summary>
        public override void SetUp()
        {
            this.primary.SetUp();
            this.secondary.SetUp();
            AssertMonitoringTotalCountInRange();
        }
        #endregion

        #region Implements IMultiChannelIvSweepSourceSetup
        /// <summary>
        /// Passes the output order through the primary part only and returns the primary's result
        /// so the caller can pass it on. The secondary part is set up without it.
        /// </summary>
        public int SetUp(int outputOrder)
        {
            outputOrder = this.primary.SetUp(outputOrder);
            this.secondary.SetUp();
            AssertMonitoringTotalCountInRange();  
            
            return outputOrder;
        }
        #endregion

        #region Overrides Setup
        /// <summary>
        /// base.Preset runs first, so the private Preset hands the new Context to both parts.
        /// </summary>
        public override void Preset(ISetupContext context)
        {
            base.Preset(context);
            Preset();
        }
        #endregion

        #region Helpers
        /// <summary>
        /// A disabled secondary sweep counts as one step; for example, 11 primary samples and a
        /// disabled secondary give AssertInRange(11, 1).
        /// </summary>
        protected void AssertMonitoringTotalCountInRange()
        {
            IvSweepMeasurementTraits.AssertInRange(this.primary.SampleCount, 
                this.secondary.Sweep.Enabled ? this.secondary.Sweep.Count : 1);
        }
        private void Preset()
        {
            this.primary.Preset(Context);
            this.secondary.Preset(Context);
        }
        private DatumDescriptor CreateIndex()
        {
            // The index runs from 1 to primary samples times secondary steps, for example 11 samples
            // times 3 secondary steps gives 1 to 33.
            int count = this.primary.SampleCount * (this.secondary.Sweep.Enabled ? this.secondary.Sweep.Count : 1);
            return IndexDataGenerator.CreateDatum(this.indexName, 1, count);
        }
        #endregion
        #endregion

        #region Fields
        private PrimaryMultiChannelIvSweepSetup primary;
        private SecondaryIvSweepSetup secondary;
        /// <summary>
        /// Never null: the constructors and the setter store either trimmed text or string.Empty.
        /// </summary>
        private string indexName;
        #endregion
    }
}
