/*
 * Couples a primary list sweep with a secondary sweep source and an optional index datum. Inspect
 * and SetUp run on both halves and then check the total point count. That count is the primary
 * count times the secondary count when the secondary sweep is enabled, and times one otherwise.
 * CollectData lists the data that the two halves and the index offer. SelectData starts from the
 * primary's reader and adds the secondary generator and the index generator when their data are
 * selected. Preset passes the context on to both halves.
 */
using System;
using System.Xml.Serialization;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    using DataModels;

    [XmlRoot("IvListSweepSourceSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class IvListSweepSourceSetup : Setup, IIvListSweepSourceSetup
    {
        //*************************************************************************
        //  Instance Members
        //*************************************************************************
        // Fields
        private PrimaryIvListSweepSetup primary;
        private SecondaryIvListSweepSetup secondary;
        /// <summary>
        /// An empty name means no index datum. The setter trims the value and turns null into
        /// empty.
        /// </summary>
        private string indexName;

        // Constructors
        public IvListSweepSourceSetup(ISetupContext context, SmuDescriptor secondarySmu)
            : base(context)
        {
            Throw.ForNull(secondarySmu);

            this.primary = new PrimaryIvListSweepSetup(context);
            this.secondary = new SecondaryIvListSweepSetup(context, secondarySmu);
            this.indexName = string.Empty;
        }
        protected IvListSweepSourceSetup(ISetupContext context, PrimaryIvListSweepSetup primary, SecondaryIvListSweepSetup secondary)
            : base(context)
        {
            // Unlike the public constructor, this one takes halves made elsewhere and presets each
            // of them with the given context.
            Throw.ForNullArgs(primary, secondary);

            this.primary = primary;
            this.primary.Preset(context);
            this.secondary = secondary;
            this.secondary.Preset(context);
            this.indexName = string.Empty;
        }
        protected IvListSweepSourceSetup(IvListSweepSourceSetup x)
            : base(x)
        {
            // Both halves are cloned, so the copy can be changed without touching the source.
            this.primary = (PrimaryIvListSweepSetup)x.primary.Clone();
            this.secondary = (SecondaryIvListSweepSetup)x.secondary.Clone();
            this.indexName = x.indexName;
        }

        // Properties
        [XmlIgnore]
        IPrimaryIvListSweepSetup IIvListSweepSourceSetup.Primary
        {
            get { return this.primary; }
        }
        [XmlIgnore]
        public PrimaryIvListSweepSetup Primary
        {
            get { return this.primary; }
        }

        [XmlIgnore]
        ISecondaryIvListSweepSetup IIvListSweepSourceSetup.Secondary
        {
            get { return this.secondary; }
        }
        [XmlIgnore]
        public SecondaryIvListSweepSetup Secondary
        {
            get { return this.secondary; }
        }

        [XmlIgnore]
        public string IndexName
        {
            get { return this.indexName; }
            set { this.indexName = (value != null) ? value.Trim() : string.Empty; }
        }

        // Methods
        public override object Clone()
        {
            return new IvListSweepSourceSetup(this);
        }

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

        public void CollectData(DatumDescriptorSet collection)
        {
            Throw.ForNull(collection);

            this.primary.CollectData(collection);

            // The secondary sweep contributes data only while it is enabled, both here and in
            // SelectData.
            if (this.secondary.Sweep.Enabled)
            {
                this.secondary.Sweep.CollectData(collection);
            }

            if (this.indexName.Length > 0)
            {
                var dscr = CreateIndex();
                // An index descriptor that is already in the set raises DuplicateDataNameException
                // instead of being added twice.
                if (collection.IndexOf(dscr) >= 0)
                {
                    throw new DuplicateDataNameException(dscr.Name);
                }

                collection.Add(dscr);
            }
        }
        public IChannelDataReader SelectData(DatumDescriptorSet selection)
        {
            Throw.ForNull(selection);

            var reader = this.primary.SelectData(selection);

            if (this.secondary.Sweep.Enabled)
            {
                // The generator is given the primary count. A null result adds nothing.
                var generator = this.secondary.Sweep.SelectDatum(selection, this.primary.Count);
                if (generator != null)
                {
                    // An ArgumentException from the reader is reported as a duplicate data name.
                    try
                    {
                        reader.Add(generator);
                    }
                    catch (ArgumentException)
                    {
                        throw new DuplicateDataNameException(generator.DatumDscr.Name);
                    }
                }
            }

            if (this.indexName.Length > 0)
            {
                var dscr = CreateIndex();
                // The index generator is added only when the selection holds the index descriptor.
                if (selection.IndexOf(dscr) >= 0)
                {
                    try
                    {
                        reader.Add(new IndexDataGenerator(dscr));
                    }
                    catch (ArgumentException)
                    {
                        throw new DuplicateDataNameException(dscr.Name);
                    }
                }
            }

            return reader;
        }

        public override void SetUp()
        {
            this.primary.SetUp();
            this.secondary.SetUp();

            // The count check runs after both halves' SetUp, so an out-of-range total is reported
            // only once their setup has already run.
            AssertMonitoringTotalCountInRange();
        }

        public override void Preset(ISetupContext context)
        {
            // base.Preset runs first, and then the private Preset hands Context to both halves.
            base.Preset(context);

            Preset();
        }

        // Helpers
        protected void AssertMonitoringTotalCountInRange()
        {
            // A disabled secondary counts as one. For example, 20 primary points with an enabled
            // 5-point secondary are checked as 20 and 5, and as 20 and 1 when the secondary is
            // disabled.
            IvSweepMeasurementTraits.AssertInRange(
                this.primary.Count,
                this.secondary.Sweep.Enabled ? this.secondary.Sweep.Count : 1);
        }

        private void Preset()
        {
            this.primary.Preset(Context);
            this.secondary.Preset(Context);
        }

        private DatumDescriptor CreateIndex()
        {
            // count is the total number of points. For example, 10 primary points with an enabled
            // 3-point secondary give 30, and a disabled secondary leaves 10.
            int count = this.primary.Count;
            if (this.secondary.Sweep.Enabled)
            {
                count *= this.secondary.Sweep.Count;
            }

            return IndexDataGenerator.CreateDatum(this.indexName, 1, count);
        }
    }
}
