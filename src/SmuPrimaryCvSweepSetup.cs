/*
 * Sets up an SMU as the voltage source of a CV sweep. Sweep parameters are stored in an
 * SmuCvSweepIntrinsic whose Smu is refreshed from the descriptor through SecureSmu on
 * construction, on descriptor change and on Preset. CollectData registers a source-voltage datum
 * and a current datum with ranges built from start, stop and compliance. SelectDatum only creates
 * generators for the source datum. SetUp writes the intrinsic's command and then copies start and
 * compliance into the bias setup given to Associate, if any.
 */
using System;
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	[XmlRoot("SmuPrimaryCvSweepSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class SmuPrimaryCvSweepSetup : ChannelUnitPrimaryCvSweepSetup
	{
		private SmuDescriptor smuDscr;
		private SmuCvSweepIntrinsic intrinsic;
		/// <summary>
		/// Not carried over by the copy constructor, so a clone must be associated again before
		/// SetUp will update a bias.
		/// </summary>
		private SmuVBiasSetup bias;
		
		public SmuPrimaryCvSweepSetup() :
		    this(new NullSetupContext(), SmuDescriptor.CreateVirtual())
		    { }

		    public SmuPrimaryCvSweepSetup(ISetupContext context, SmuDescriptor smuDscr) :
			    base(context)
		    {
			    Throw.ForNull(smuDscr);
			    this.smuDscr = smuDscr;
			    intrinsic = new SmuCvSweepIntrinsic();
                intrinsic.Smu = SecureSmu(this.smuDscr);
                bias = null;
		    }
		    
		    protected SmuPrimaryCvSweepSetup(SmuPrimaryCvSweepSetup x):
		        base((ChannelUnitPrimaryCvSweepSetup) x)
		        {
		            smuDscr = x.smuDscr.Clone();
		            intrinsic = (SmuCvSweepIntrinsic) x.intrinsic.Clone();
		            bias = null;
		        }
		    
		    /// <summary>
		    /// Both directions clone, so callers and the serializer never hold the live intrinsic.
		    /// </summary>
		    public SmuCvSweepIntrinsic IntrinsicIO
		    {
		        get { return (SmuCvSweepIntrinsic) intrinsic.Clone(); }
		        set { intrinsic = (SmuCvSweepIntrinsic) Verify.NotNull(value).Clone(); }
		    }
		    
		    public SmuDescriptor SmuDscr
		    {
		        get { return GetSmuDscr(); }
		        set { SetSmuDscr(Verify.NotNull(value)); }
		    }

		    public override object Clone()
            {
                return new SmuPrimaryCvSweepSetup(this);
            }

			public void Inspect()
			{
                intrinsic.Inspect();
            }
            
            /// <summary>
            /// The source datum is added before the current datum is checked, so a duplicate
            /// current name throws with the source datum already in the collection.
            /// </summary>
            public override void CollectData(DatumDescriptorSet collection)
            {
                Throw.ForNull(collection);
                
                // The source datum.
                //
                DatumDescriptor srcDatum = CreateVSrcDatum();
                
                if (collection.IndexOf(srcDatum) >= 0)
                    throw new Spa.Primitives.ServiceInterface.DuplicateDataNameException(srcDatum.Name);
                
                collection.Add(srcDatum);
                
                // The feedback datum.
                //
                DatumDescriptor an2Datum = CreateICmpDatum();
                
                if (collection.IndexOf(an2Datum) >= 0)
                    throw new Spa.Primitives.ServiceInterface.DuplicateDataNameException(an2Datum.Name);
                
                collection.Add(an2Datum);
            }
            
            /// <summary>
            /// Only the source name is looked up; the current datum never yields a generator,
            /// giving null.
            /// </summary>
            public override Spa.Primitives.ChannelDataGenerator SelectDatum(DatumDescriptorSet selection)
            {
                Throw.ForNull(selection);
                int i;
                
                // Source datum?
                //
                if ((i = selection.IndexOf(new DatumDescriptor(SrcDatumName))) >= 0)
                    return CreateDataGenerator(selection[i]);
                
                return null;
            }
            
            /// <summary>
            /// After the base preset, intrinsic.Smu is bound again to the SMU returned for the
            /// current descriptor.
            /// </summary>
            public override void Preset(ISetupContext context)
            {
            	base.Preset(context);
                Preset();
            }
            
            public void Associate(SmuVBiasSetup bias)
            {
                this.bias = bias;
            }
			
			public override void SetUp()
			{
                ICommand command = intrinsic.Inspect().ToCommand();
			    Context.Cuio.Write(command);
			    // Runs after the command is written so the associated bias gets this sweep's start
			    // and compliance.
			    FixUpBias();
			}
            
            private SmuDescriptor GetSmuDscr()
            {
                return smuDscr;
            }
            
            private void SetSmuDscr(SmuDescriptor value)
            {
                intrinsic.Smu = SecureSmu(smuDscr = value);
            }
            
            private void Preset()
                {
                    intrinsic.Smu = SecureSmu(SmuDscr);
                }
            
            protected override string GetSrcDatumName()
            {
               	return smuDscr.VName;
            }
            
            /*
            ** Sweep mode
            */
            
            protected override IDescriptor GetLocus()
            {
                return intrinsic.Locus;
            }
            
            /// <summary>
            /// An ArgumentException from the intrinsic is rethrown as a locus-out-of-options
            /// exception listing SweepMode.Loci.
            /// </summary>
            protected override void SetLocus(IDescriptor value)
            {
                try {
                    intrinsic.Locus = value;
                } catch (ArgumentException) {
                    throw new CmuSweepLocusOutOfOptionsException(value.Name, SweepMode.Loci);
                }
            }
            
            protected override IDescriptorSet GetLoci()
            {
                return intrinsic.Loci;
            }
            
            /*
            ** Source distribution
            */
            
            protected override IDescriptor GetScale()
            {
                return intrinsic.Scale;
            }
            
            protected override void SetScale(IDescriptor value)
            {
                // Matched by name within the current Scales; a null or unmatched name, or a match
                // that is not a Series, stores null.
                intrinsic.Scale = DescriptorFinder.Find(
                    (null == value) ? null : value.Name, intrinsic.Scales) as Series;
            }
            
            protected override IDescriptorSet GetScales()
            {
                return intrinsic.Scales;
            }
            
            protected override IQualifiedDouble GetStart()
            {
                return intrinsic.Start;
            }
            
            protected override void SetStart(IQualifiedDouble value)
            {
                Throw.ForNull(value);
                intrinsic.Start = value;
            }
            
            protected override IQualifiedDouble[] GetStarts()
            {
                return intrinsic.Smu.Traits.GetTypicalVSources();
            }
            
            protected override IQualifiedDouble GetStop()
            {
                return intrinsic.Stop;
            }
            
            protected override void SetStop(IQualifiedDouble value)
            {
                Throw.ForNull(value);
                intrinsic.Stop = value;
            }
            
            protected override IQualifiedDouble[] GetStops()
            {
                return intrinsic.Smu.Traits.GetTypicalVSources();
            }
            
            protected override IQualifiedDouble GetCompliance()
            {
                return intrinsic.Compliance;
            }
            
            protected override void SetCompliance(IQualifiedDouble value)
            {
                Throw.ForNull(value);
                intrinsic.Compliance = value;
            }
            
            protected override IQualifiedDouble[] GetCompliances()
            {
                return intrinsic.Smu.Traits.GetTypicalICompliances();
            }
            
            /// <summary>
            /// Log sweeps report NaN with an invalid qualifier; otherwise CalcStepWidth may adjust
            /// the step count, which this getter writes back.
            /// </summary>
            protected override IQualifiedDouble GetStepWidth()
            {
                if (intrinsic.SweepMode is LogSweepMode)
                    return new FullScaleQualifiedDouble(Double.NaN, new InvalidValidityQualifier());
                
                int step = intrinsic.Step;
                IQualifiedDouble width = CalcStepWidth(intrinsic.Start, intrinsic.Stop, ref step);
                
                intrinsic.Step = step;
                return width;
            }
            
            /// <summary>
            /// Log sweeps ignore the width; the final false flag is the only difference from
            /// FixStepWidth, which passes true.
            /// </summary>
            protected override void SetStepWidth(IQualifiedDouble value)
            {
                if (intrinsic.SweepMode is LogSweepMode)
                    return;
                
                intrinsic.Step = CalcStepCount(value, intrinsic.Start, intrinsic.Stop, intrinsic.Step, false);
            }
            
            protected override void FixStepWidth(IQualifiedDouble value)
            {
                if (intrinsic.SweepMode is LogSweepMode)
                    return;
                
                intrinsic.Step = CalcStepCount(value, intrinsic.Start, intrinsic.Stop, intrinsic.Step, true);
            }
            
            protected override IQualifiedDouble GetStepCount()
            {
                return new IntegralQualifiedDouble(intrinsic.Step);
            }
            
            protected override int GetSampleCount()
            {
                return intrinsic.SampleCount;
            }
            
            /// <summary>
            /// The range is ordered whatever the sweep direction: start 5 and stop -5 give -5 to 5.
            /// </summary>
            private DatumDescriptor CreateVSrcDatum()
            {
                QualifiedDoubleRange range = new QualifiedDoubleRange();
                range.MinValue.Value = Math.Min(intrinsic.Start.Value, intrinsic.Stop.Value);
                range.MaxValue.Value = Math.Max(intrinsic.Start.Value, intrinsic.Stop.Value);
                return new DatumDescriptor(SrcDatumName, null, PhysicalUnit.Voltage, range);
            }
            
            /// <summary>
            /// Symmetric about zero: compliance -0.1 or 0.1 gives -0.1 to 0.1, under the
            /// descriptor's current name.
            /// </summary>
            private DatumDescriptor CreateICmpDatum()
            {
                double limit = Math.Abs(intrinsic.Compliance.Value);
                
                QualifiedDoubleRange range = new QualifiedDoubleRange();
                range.MinValue.Value = -1 * limit;
                range.MaxValue.Value = limit;
                
                return new DatumDescriptor(SmuDscr.IName, null, PhysicalUnit.Current, range);
            }
            
            private SmuSourceDataGenerator CreateDataGenerator(DatumDescriptor datum)
            {
                // Fewer than 2 steps gives a constant bias generator at Start; otherwise a sweep
                // generator flagged for log and double sweeps.
                if (intrinsic.Step < 2)
                    return new SmuVBiasDataGenerator(datum, intrinsic.Smu.Traits,
                        intrinsic.CreateRangePredicate(), intrinsic.Start.Value);
                
                bool isLog = intrinsic.SweepMode is LogSweepMode;
                bool isDbl = intrinsic.SweepMode is LinearDoubleSweepMode ||
                    intrinsic.SweepMode is LogDoubleSweepMode;
                
                return new SmuVSweepDataGenerator(datum, intrinsic.Smu.Traits,
                    intrinsic.CreateRangePredicate(), isLog, isDbl,
                    intrinsic.Start.Value, intrinsic.Stop.Value, intrinsic.Step);
            }
            
            private void FixUpBias()
            {
                if (null == bias)
                    return;
                
                bias.Source = GetStart();
                bias.Compliance = GetCompliance();
            }
		}
}
