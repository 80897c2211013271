using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Resources;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Primitives;
using System;
using System.Xml.Serialization;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// CmuPrimarySweepSetting Class.
    /// </summary>
    [XmlRoot("CmuPrimarySweepSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public partial class CmuPrimarySweepSetup : ChannelUnitPrimaryCvSweepSetup, ICmuPrimarySweepSetup
    {
        /// <summary>
        /// Invariant: intrinsic.Cmu is always taken from this descriptor; SetCmuDscr and Preset
        /// keep them in step.
        /// </summary>
        private CmuDescriptor cmuDscr;
        private CmuSweepIntrinsic intrinsic;
        /// <summary>
        /// The optional bias setup receives the sweep start in FixUpBias; it is null until
        /// Associate is called.
        /// </summary>
        private CmuVBiasSetup bias;

        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <remarks>Do not use for any reason.</remarks>
        public CmuPrimarySweepSetup()
            : this(new NullSetupContext(), CmuDescriptor.CreateVirtual())
        {
        }

        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <param name="context">a setup context.</param>
        /// <param name="cmuDscr">a cmu resource descriptor.</param>
        public CmuPrimarySweepSetup(ISetupContext context, CmuDescriptor cmuDscr)
            : base(context)
        {
            // A null descriptor is rejected before SecureCmu uses it.
            Throw.ForNull(cmuDscr);

            this.cmuDscr = cmuDscr;
            this.intrinsic = new CmuSweepIntrinsic();

            // The intrinsic needs its CMU before traits such as typical sources can be read.
            this.intrinsic.Cmu = SecureCmu(this.CmuDscr);

            // No bias is bound until Associate is called.
            this.bias = null;
        }

        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <param name="x">a original instance.</param>
        protected CmuPrimarySweepSetup(CmuPrimarySweepSetup x)
            : base(x)
        {
            // The descriptor and the intrinsic are both cloned so the copy shares no mutable state
            // with the original.
            this.cmuDscr = x.cmuDscr.Clone();
            this.intrinsic = (CmuSweepIntrinsic)x.intrinsic.Clone();

            // The bias binding is not copied; a clone must be associated again.
            this.bias = null;
        }

        /// <summary>
        /// Gets the instance of <see cref="Intrinsic">Intrinsic</see> associated with this instance's intrinsic for serialization.
        /// </summary>
        /// <value>instance of <see cref="Intrinsic">Intrinsic</see> associated with this instance.</value>
        public CmuSweepIntrinsic IntrinsicIO
        {
            // A clone is returned so that serializers cannot mutate the live intrinsic.
            get { return (CmuSweepIntrinsic)this.intrinsic.Clone(); }
            // The incoming value is cloned so that the caller keeps no reference into this setup;
            // null is rejected.
            set { this.intrinsic = (CmuSweepIntrinsic)Verify.NotNull(value).Clone(); }
        }

        /// <summary>
        /// Gets or sets the resource descriptor of the CMU.
        /// </summary>
        public CmuDescriptor CmuDscr
        {
            get { return this.GetCmuDscr(); }
            // Setting the descriptor also re-binds intrinsic.Cmu through SetCmuDscr.
            set { this.SetCmuDscr(Verify.NotNull(value)); }
        }

        /// <summary>
        /// Create a clone instance.
        /// </summary>
        /// <returns>created instance.</returns>
        public override object Clone()
        {
            return new CmuPrimarySweepSetup(this);
        }

        /// <summary>
        /// Determine whether all required parameters are set or not.
        /// </summary>
        public void Inspect()
        {
            this.intrinsic.Inspect();
        }

        /// <summary>
        /// Collect source data descriptors related to this setup.
        /// </summary>
        /// <param name="collection">a collection to hold data descriptors.</param>
        /// <exception cref="DuplicateDataNameException">the name of the collecting data-descriptor duplicates other's one.</exception>
        public override void CollectData(DatumDescriptorSet collection)
        {
            Throw.ForNull(collection);

            DatumDescriptor datum = this.CreateVSrcDatum();
            // Descriptors are matched by IndexOf; a second datum with the same name throws.
            if (collection.IndexOf(datum) >= 0) {
                throw new DuplicateDataNameException(datum.Name);
            }
            collection.Add(datum);
        }

        /// <summary>
        /// Select and create a instance of the data generator associated with the specified descriptor.
        /// </summary>
        /// <param name="selection">a collection to hold data-descriptors.</param>
        /// <returns>a data generator or <c>null</c> if the specified data-descriptor does not match.</returns>
        public override ChannelDataGenerator SelectDatum(DatumDescriptorSet selection)
        {
            Throw.ForNull(selection);

            // The lookup uses a name-only descriptor, so matching depends on the name alone.
            int index = selection.IndexOf(new DatumDescriptor(this.SrcDatumName));
            if (index >= 0) {
                return this.CreateDataGenerator(selection[index]);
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
            // The base preset runs first, then the CMU is re-secured against the new context.
            this.Preset();
        }

        /// <summary>
        /// Bind a instance of <see cref="CmuVBiasSetup"/> to evaluate dependency each other.
        /// </summary>
        /// <param name="bias">a source setup.</param>
        public void Associate(CmuVBiasSetup bias)
        {
            // Passing null unbinds the bias, and FixUpBias then does nothing.
            this.bias = bias;
        }

        /// <summary>
        /// Write the sweep command and fix up the associated bias.
        /// </summary>
        public override void SetUp()
        {
            // Inspect runs first so that an incomplete setup fails before anything is written.
            ICommand command = this.intrinsic.Inspect().ToCommand();

            this.Context.Cuio.Write(command);

            // The bias is fixed up only after the sweep command has been written.
            this.FixUpBias();
        }

        private CmuDescriptor GetCmuDscr()
        {
            return this.cmuDscr;
        }

        private void SetCmuDscr(CmuDescriptor value)
        {
            // The field is assigned inside the call, so the intrinsic is bound to the new
            // descriptor.
            this.intrinsic.Cmu = this.SecureCmu(this.cmuDscr = value);
        }

        private void Preset()
        {
            this.intrinsic.Cmu = this.SecureCmu(this.CmuDscr);
        }

        /// <summary>
        /// Gets the name of source Datum.
        /// </summary>
        /// <returns>the name of source Datum.</returns>
        protected override string GetSrcDatumName()
        {
            return this.cmuDscr.VName;
        }

        /// <summary>
        /// Gets the locus of CMU source bias.
        /// </summary>
        /// <returns>the locus of source bias.</returns>
        protected override IDescriptor GetLocus()
        {
            return this.intrinsic.Locus;
        }

        /// <summary>
        /// Sets the locus of CMU source bias.
        /// </summary>
        /// <param name="value">the locus of source bias.</param>
        protected override void SetLocus(IDescriptor value)
        {
            try {
                this.intrinsic.Locus = value;
            } catch (ArgumentException) {
                // An ArgumentException from the intrinsic is reported as an out-of-options locus;
                // a null value would throw a NullReferenceException here instead.
                throw new Primitives.ServiceInterface.CmuSweepLocusOutOfOptionsException(value.Name, SweepMode.Loci);
            }
        }

        /// <summary>
        /// Gets the collection of loci.
        /// </summary>
        /// <returns>collection of loci.</returns>
        protected override IDescriptorSet GetLoci()
        {
            return this.intrinsic.Loci;
        }

        /// <summary>
        /// Gets the scale of source bias sweep.
        /// </summary>
        /// <returns>the scale of source bias sweep.</returns>
        protected override IDescriptor GetScale()
        {
            return this.intrinsic.Scale;
        }

        /// <summary>
        /// Sets the key value of scale of source bias sweep.
        /// </summary>
        /// <param name="value">the scale descriptor of source bias sweep.</param>
        protected override void SetScale(IDescriptor value)
        {
            // Scales are matched by name within the allowed set; null or an unknown name sets the
            // scale to null.
            this.intrinsic.Scale = DescriptorFinder.Find(value == null ? null : value.Name, this.intrinsic.Scales) as Series;
        }

        /// <summary>
        /// Gets the collection of scales.
        /// </summary>
        /// <returns>the collection of scales.</returns>
        protected override IDescriptorSet GetScales()
        {
            return this.intrinsic.Scales;
        }

        /// <summary>
        /// Gets the start value of the source bias sweep.
        /// </summary>
        /// <returns>the start value of the source bias sweep.</returns>
        protected override IQualifiedDouble GetStart()
        {
            return this.intrinsic.Start;
        }

        /// <summary>
        /// Sets the start value of the source bias sweep.
        /// </summary>
        /// <param name="value">the start value of the source bias sweep.</param>
        protected override void SetStart(IQualifiedDouble value)
        {
            Throw.ForNull(value);
            this.intrinsic.Start = value;
        }

        /// <summary>
        /// Gets the collection of typical sources.
        /// </summary>
        /// <returns>the collection of typical sources.</returns>
        protected override IQualifiedDouble[] GetStarts()
        {
            return this.intrinsic.Cmu.Traits.GetTypicalSources();
        }

        /// <summary>
        /// Gets the stop value of the source bias sweep.
        /// </summary>
        /// <returns>the stop value of the source bias sweep.</returns>
        protected override IQualifiedDouble GetStop()
        {
            return this.intrinsic.Stop;
        }

        /// <summary>
        /// Sets the stop value of the source bias sweep.
        /// </summary>
        /// <param name="value">the stop value of the source bias sweep.</param>
        protected override void SetStop(IQualifiedDouble value)
        {
            Throw.ForNull(value);
            this.intrinsic.Stop = value;
        }

        /// <summary>
        /// Gets the collection of typical sources.
        /// </summary>
        /// <returns>the collection of typical sources.</returns>
        protected override IQualifiedDouble[] GetStops()
        {
            return this.intrinsic.Cmu.Traits.GetTypicalSources();
        }

        /// <summary>
        /// Gets the compliance value.
        /// </summary>
        /// <returns>the compliance value.</returns>
        protected override IQualifiedDouble GetCompliance()
        {
            // Compliance does not apply to this sweep, so the value returned is NaN with an
            // invalid qualifier, and SetCompliance ignores its input.
            return new QualifiedDouble(double.NaN, int.MaxValue, 0.0, new InvalidValidityQualifier());
        }

        /// <summary>
        /// Sets the compliance value.
        /// </summary>
        /// <param name="value">the compliance value.</param>
        protected override void SetCompliance(IQualifiedDouble value)
        {
        }

        /// <summary>
        /// Gets the collection of typical compliances.
        /// </summary>
        /// <returns>the collection of typical compliances.</returns>
        protected override IQualifiedDouble[] GetCompliances()
        {
            return new IQualifiedDouble[0];
        }

        /// <summary>
        /// Gets the step width.
        /// </summary>
        /// <returns>the step width value.</returns>
        protected override IQualifiedDouble GetStepWidth()
        {
            // Log sweeps have no fixed step width, so the result is NaN with an invalid qualifier.
            if (this.intrinsic.SweepMode is LogSweepMode) {
                return new FullScaleQualifiedDouble(double.NaN, new InvalidValidityQualifier());
            }
            int step = this.intrinsic.Step;
            // CalcStepWidth can adjust the step count, which is then written back, so this getter
            // has a side effect.
            IQualifiedDouble stepWidth = CalcStepWidth(this.intrinsic.Start, this.intrinsic.Stop, ref step);
            this.intrinsic.Step = step;
            return stepWidth;
        }

        /// <summary>
        /// Sets the step width.
        /// </summary>
        /// <param name="value">the step width value.</param>
        protected override void SetStepWidth(IQualifiedDouble value)
        {
            if (this.intrinsic.SweepMode is LogSweepMode) {
                return;
            }
            // In linear mode the width is turned into a step count; log mode ignores the width.
            this.intrinsic.Step = CalcStepCount(value, this.intrinsic.Start, this.intrinsic.Stop, this.intrinsic.Step, false);
        }

        /// <summary>
        /// Fixes the step width.
        /// </summary>
        /// <param name="value">the step width value.</param>
        protected override void FixStepWidth(IQualifiedDouble value)
        {
            if (this.intrinsic.SweepMode is LogSweepMode) {
                return;
            }
            // Same as SetStepWidth, but passes true to CalcStepCount for the fixed variant.
            this.intrinsic.Step = CalcStepCount(value, this.intrinsic.Start, this.intrinsic.Stop, this.intrinsic.Step, true);
        }

        /// <summary>
        /// Gets the step count.
        /// </summary>
        /// <returns>the step count value.</returns>
        protected override IQualifiedDouble GetStepCount()
        {
            return new IntegralQualifiedDouble(this.intrinsic.Step, new ValidValidityQualifier());
        }

        /// <summary>
        /// Gets the sample count.
        /// </summary>
        /// <returns>the sample count value.</returns>
        protected override int GetSampleCount()
        {
            return this.intrinsic.SampleCount;
        }
    }
}
