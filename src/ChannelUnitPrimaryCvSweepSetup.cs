/*
 * Provides the abstract base for the primary Cv sweep on one channel unit. Each sweep parameter
 * (locus, scale, start, stop, compliance and step width) has a settable current value. Every
 * parameter except step width also has a subclass-supplied set of choices. Step widths come
 * instead from a fixed static table. Two helpers link width and count: CalcStepWidth derives an
 * even width from start, stop and a requested count, and CalcStepCount derives the count a given
 * width yields, nudging it when the count is unchanged.
 */
using System;
using System.Xml.Serialization;

using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

using N = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public abstract class ChannelUnitPrimaryCvSweepSetup : Setup, IChannelUnitPrimaryCvSweepSetup
	{
		public ChannelUnitPrimaryCvSweepSetup(ISetupContext context) : base(context)
		{
		}

		protected ChannelUnitPrimaryCvSweepSetup(ChannelUnitPrimaryCvSweepSetup x) : base(x)
		{
		}

		[XmlIgnore]
		public string SrcDatumName
		{
			get { return GetSrcDatumName(); }
		}

		protected abstract string GetSrcDatumName();

		[XmlIgnore]
		public virtual DataModels.IDescriptor Locus
		{
			get { return GetLocus(); }
			set { SetLocus(value); }
		}
		[XmlIgnore]
		public DataModels.IDescriptorSet Loci
		{
			get { return GetLoci(); }
		}
		protected abstract DataModels.IDescriptor GetLocus();
		protected abstract void SetLocus(DataModels.IDescriptor value);
		protected abstract DataModels.IDescriptorSet GetLoci();

		[XmlIgnore]
		public virtual DataModels.IDescriptor Scale
		{
			get { return GetScale(); }
			set { SetScale(value); }
		}
		[XmlIgnore]
		public DataModels.IDescriptorSet Scales
		{
			get { return GetScales(); }
		}
		protected abstract DataModels.IDescriptor GetScale();
		protected abstract void SetScale(DataModels.IDescriptor value);
		protected abstract DataModels.IDescriptorSet GetScales();

		[XmlIgnore]
		public virtual DataModels.IQualifiedDouble Start
		{
			get { return GetStart(); }
			set { SetStart(value); }
		}
		[XmlIgnore]
		public DataModels.IQualifiedDouble[] Starts
		{
			get { return GetStarts(); }
		}
		protected abstract DataModels.IQualifiedDouble GetStart();
		protected abstract void SetStart(DataModels.IQualifiedDouble value);
		protected abstract DataModels.IQualifiedDouble[] GetStarts();

		[XmlIgnore]
		public virtual DataModels.IQualifiedDouble Stop
		{
			get { return GetStop(); }
			set { SetStop(value); }
		}
		[XmlIgnore]
		public DataModels.IQualifiedDouble[] Stops
		{
			get { return GetStops(); }
		}
		protected abstract DataModels.IQualifiedDouble GetStop();
		protected abstract void SetStop(DataModels.IQualifiedDouble value);
		protected abstract DataModels.IQualifiedDouble[] GetStops();

		[XmlIgnore]
		public virtual DataModels.IQualifiedDouble Compliance
		{
			get { return GetCompliance(); }
			set { SetCompliance(value); }
		}
		[XmlIgnore]
		public DataModels.IQualifiedDouble[] Compliances
		{
			get { return GetCompliances(); }
		}
		protected abstract DataModels.IQualifiedDouble GetCompliance();
		protected abstract void SetCompliance(DataModels.IQualifiedDouble value);
		protected abstract DataModels.IQualifiedDouble[] GetCompliances();

		[XmlIgnore]
		public virtual DataModels.IQualifiedDouble StepWidth
		{
			get { return GetStepWidth(); }
			set { SetStepWidth(value); }
		}
		[XmlIgnore]
		public DataModels.IQualifiedDouble[] StepWidths
		{
			get { return typicalStepWidths; }
		}

		/// <summary>
		/// These shared candidates are returned by StepWidths for every instance, whatever the
		/// start and stop.
		/// </summary>
		protected static readonly DataModels.IQualifiedDouble[] typicalStepWidths = new DataModels.IQualifiedDouble[] { 
			new DataModels.FullScaleQualifiedDouble(0.005), 
			new DataModels.FullScaleQualifiedDouble(0.01), 
			new DataModels.FullScaleQualifiedDouble(0.02), 
			new DataModels.FullScaleQualifiedDouble(0.05), 
			new DataModels.FullScaleQualifiedDouble(0.1), 
			new DataModels.FullScaleQualifiedDouble(0.2), 
			new DataModels.FullScaleQualifiedDouble(0.5)};


		[XmlIgnore]
		public virtual DataModels.IQualifiedDouble StepCount
		{
			get { return GetStepCount(); }
		}

		[XmlIgnore]
		public int SampleCount
		{
			get { return GetSampleCount(); }
		}

		protected abstract DataModels.IQualifiedDouble GetStepWidth();
		protected abstract void SetStepWidth(DataModels.IQualifiedDouble value);
		protected abstract void FixStepWidth(DataModels.IQualifiedDouble value);
		protected abstract DataModels.IQualifiedDouble GetStepCount();
		protected abstract int GetSampleCount();

		public abstract void CollectData(DataModels.DatumDescriptorSet collection);
		public abstract ChannelDataGenerator SelectDatum(DataModels.DatumDescriptorSet selection);

		protected static DataModels.IQualifiedDouble CalcStepWidth(
			DataModels.IQualifiedDouble start, DataModels.IQualifiedDouble stop, ref int step)
		{
			double length = stop.Value - start.Value;
			// A zero-length sweep forces step to 1 and returns a zero width, taking its precision
			// from start.
			if (0.0 == length) {
				step = 1;
				return new DataModels.QualifiedDouble(
					0.0,
					start.SignificantDigits,
					start.Resolution,
					new DataModels.ValidValidityQualifier());
			}

			// 
			// ２が最小のステップカウント、０はオート（２点とする）
			// 
			double actualLength = length;
			// A requested count of 1 or less, including 0 and negatives, becomes 2. The adjusted
			// value is written back through ref step, so the caller sees it.
			int actualStepCount = (1 >= step) ? (step = 2) : step;

			// Example: start 0, stop 1 and step 11 give 1 / 10 = 0.1. Start 1, stop 0 gives -0.1,
			// so the sign follows the sweep direction.
			double actualWidth = actualLength / (actualStepCount - 1);
			// Significant digits and resolution come from the endpoint with the smaller magnitude,
			// and from stop on a tie. For example, start -5 and stop 2 take stop's precision.
			if (System.Math.Abs(start.Value) < System.Math.Abs(stop.Value)) {
				return new DataModels.QualifiedDouble(
					actualWidth,
					start.SignificantDigits,
					start.Resolution,
					new DataModels.ValidValidityQualifier());
			} else {
				return new DataModels.QualifiedDouble(
					actualWidth,
					stop.SignificantDigits,
					stop.Resolution,
					new DataModels.ValidValidityQualifier());
			}
		}

		protected int CalcStepCount(
			DataModels.IQualifiedDouble width,
			DataModels.IQualifiedDouble start,
			DataModels.IQualifiedDouble stop,
			int step,
			bool stable)
		{
			// A missing or zero width, or a zero-length sweep, counts as a single point.
			if (null == width) return 1;
			if (0.0 == width.Value) return 1;
			if (start.Value == stop.Value) return 1;

			double exactLength = stop.Value - start.Value;
			// exactWidth is the width that would space the requested count evenly. It is 0 when
			// step is 1 or less. It carries int.MaxValue significant digits and the larger of the
			// two resolutions.
			DataModels.IQualifiedDouble exactWidth =
				new DataModels.QualifiedDouble(
					(1 < step) ? (exactLength / (step - 1)) : 0.0,
					int.MaxValue,
					System.Math.Max(start.Resolution, stop.Resolution),
					new DataModels.ValidValidityQualifier());
			// This is the count implied by the given width. For example, start 0, stop 1 and width
			// 0.3 give round(3.33) + 1 = 4. Math.Round defaults to banker's rounding, so a ratio
			// of 2.5 rounds to 2.
			int realStepCount = ((int)System.Math.Round(System.Math.Abs(exactLength / width.Value)) + 1);

			// A count that differs from the requested one is returned as is. When stable is set,
			// the adjustment below is also skipped.
			if (step != realStepCount) return realStepCount;
			if (stable) return realStepCount;

			// When the counts agree, the given width is placed into a clone of exactWidth, so both
			// values share precision, and then compared with it. A smaller width adds one point. A
			// larger one removes one, never going below 1. Only an equal width keeps the count.
			DataModels.QualifiedDouble fuzzyWidth = (DataModels.QualifiedDouble)exactWidth.Clone();
			fuzzyWidth.Value = width.Value;

			if (System.Math.Abs(fuzzyWidth.Value) < System.Math.Abs(exactWidth.Value)) {
				return (realStepCount = realStepCount + 1);
			} else if (System.Math.Abs(fuzzyWidth.Value) > System.Math.Abs(exactWidth.Value)) {
				return (realStepCount = ((1 < realStepCount) ? (realStepCount - 1) : 1));
			}
			return realStepCount;
		}
	}
}
