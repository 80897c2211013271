using System;
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// Secondary (outer) linear sweep of one SMU. Each step forces one level through the held
	/// bias (DV/DI, or PV/PI when pulsed); SetUp forces the first step and Step the others.
	/// </summary>
	[XmlRoot("SmuSecondarySweepSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public abstract class SmuSecondarySweepSetup : Setup, ISmuSecondarySweepSetup
	{
		private SmuBiasSetup bias;
		private double start;
		private double stop;
		private int count;
		private bool enabled;

		protected SmuSecondarySweepSetup(ISetupContext context, SmuBiasSetup bias, double stop)
			: base(context)
		{
			this.bias = Verify.NotNull(bias);
			this.start = 0;
			this.stop = stop;
			this.count = 2;
			this.enabled = false;
		}

		protected SmuSecondarySweepSetup(SmuSecondarySweepSetup x)
			: base(x)
		{
			this.bias = (SmuBiasSetup)x.bias.Clone();
			this.start = x.start;
			this.stop = x.stop;
			this.count = x.count;
			this.enabled = x.enabled;
		}

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		public SmuDescriptor SmuDscr
		{
			get { return bias.SmuDscr; }
			set { bias.SmuDscr = value; }
		}

		[XmlIgnore]
		public IQualifiedDouble Start
		{
			get { return Qualify(start); }
			set { start = Verify.NotNull(value).Value; }
		}

		public double StartValue
		{
			get { return start; }
			set { start = value; }
		}

		public double StopValue
		{
			get { return stop; }
			set { stop = value; }
		}

		/// <summary>
		/// The number of steps, 1 or more.
		/// </summary>
		public int Count
		{
			get { return count; }
			set
			{
				if (value < 1) throw new ArgumentOutOfRangeException("Count", value, null);
				count = value;
			}
		}

		[XmlIgnore]
		public IQualifiedDouble Compliance
		{
			get { return bias.Compliance; }
			set { bias.Compliance = value; }
		}

		public bool Pulsed
		{
			get { return bias.Pulsed; }
			set { bias.Pulsed = value; }
		}

		public bool MultiChannelPulsed
		{
			get { return bias.MultiChannelPulsed; }
			set { bias.MultiChannelPulsed = value; }
		}

		/// <summary>
		/// The level of the last step: the stop value, or the start value of a single step.
		/// </summary>
		public double GetStopValue()
		{
			return GetValue(count - 1);
		}

		public double GetValue(int index)
		{
			return (count < 2) ? start : LinearSeries.Sample(start, stop, count, index);
		}

		public override void Preset(ISetupContext context)
		{
			base.Preset(context);
			bias.Preset(context);
		}

		/// <summary>
		/// Both ends are checked with the compliance, so every step lies in the output envelope.
		/// </summary>
		public void Inspect()
		{
			InspectLevels(bias, start, GetStopValue());
		}

		public void ConfineSourceRange()
		{
			bias.ConfineSourceRange();
		}

		public void CollectData(DatumDescriptorSet collection)
		{
			CollectLevels(collection, bias, GetPhysicalUnit(), start, GetStopValue());
		}

		/// <returns>
		/// The generator of the step levels, each repeated over one primary sweep of
		/// sampleCountPerStep samples, or null when the datum is not selected.
		/// </returns>
		public ChannelDataGenerator SelectDatum(DatumDescriptorSet selection, int sampleCountPerStep)
		{
			var levels = new double[count];
			for (int j = 0; j < count; ++j)
			{
				levels[j] = GetValue(j);
			}
			return SelectLevels(selection, bias, levels, sampleCountPerStep);
		}

		public override void SetUp()
		{
			Inspect();
			Step(0);
		}

		/// <summary>
		/// Forces the level of the given step.
		/// </summary>
		public void Step(int index)
		{
			if (index < 0 || index >= count)
			{
				throw new ArgumentOutOfRangeException();
			}
			bias.Source = Qualify(GetValue(index));
			bias.SetUp();
		}

		protected abstract PhysicalUnit GetPhysicalUnit();

		private IQualifiedDouble Qualify(double value)
		{
			return Qualify(bias, value);
		}

		/// <summary>
		/// Checks each level with the bias, which keeps its source.
		/// </summary>
		internal static void InspectLevels(SmuBiasSetup bias, params double[] levels)
		{
			IQualifiedDouble source = bias.Source;
			try
			{
				foreach (double value in levels)
				{
					bias.Source = Qualify(bias, value);
					bias.Inspect();
				}
			}
			finally
			{
				bias.Source = source;
			}
		}

		/// <summary>
		/// Adds the datum of the bias, spanning the levels.
		/// </summary>
		internal static void CollectLevels(DatumDescriptorSet collection, SmuBiasSetup bias, PhysicalUnit unit, params double[] levels)
		{
			Throw.ForNull(collection);
			var range = new QualifiedDoubleRange();
			double min = levels[0], max = levels[0];
			foreach (double value in levels)
			{
				min = Math.Min(min, value);
				max = Math.Max(max, value);
			}
			range.MinValue.Value = min;
			range.MaxValue.Value = max;
			var dscr = new DatumDescriptor(bias.DatumName, null, unit, range);
			if (collection.IndexOf(dscr) >= 0)
			{
				throw new DuplicateDataNameException(dscr.Name);
			}
			collection.Add(dscr);
		}

		/// <summary>
		/// The generator of the qualified levels, or null when the datum of the bias is not selected.
		/// </summary>
		internal static ChannelDataGenerator SelectLevels(DatumDescriptorSet selection, SmuBiasSetup bias, double[] levels, int sampleCountPerStep)
		{
			Throw.ForNull(selection);
			int i = selection.IndexOf(new DatumDescriptor(bias.DatumName));
			if (i < 0)
			{
				return null;
			}
			var values = new IQualifiedDouble[levels.Length];
			for (int j = 0; j < values.Length; ++j)
			{
				values[j] = Qualify(bias, levels[j]);
			}
			return new StepDataGenerator(selection[i], bias.Smu.Traits, values, sampleCountPerStep);
		}

		/// <summary>
		/// Qualifies a level as the bias does: with the resolution of its output range.
		/// </summary>
		internal static IQualifiedDouble Qualify(SmuBiasSetup bias, double value)
		{
			IQualifiedDouble source = bias.Source;
			try
			{
				bias.Source = SetupIntrinsic.CreateQualifiedDouble(value, 0);
				return bias.Source;
			}
			catch (ArgumentOutOfRangeException)
			{
				return SetupIntrinsic.CreateQualifiedDouble(value, 0);
			}
			finally
			{
				bias.Source = source;
			}
		}

		/// <summary>
		/// Gives each level sampleCountPerStep times, then the next, and starts again after the
		/// last one.
		/// </summary>
		internal class StepDataGenerator : SmuSourceDataGenerator
		{
			private readonly IQualifiedDouble[] values;
			private readonly int sampleCountPerStep;
			private int index;

			public StepDataGenerator(DatumDescriptor datumDscr, SmuTraits traits, IQualifiedDouble[] values, int sampleCountPerStep)
				: base(datumDscr, traits)
			{
				if (values.Length < 1 || sampleCountPerStep < 1)
				{
					throw new ArgumentException();
				}
				this.values = values;
				this.sampleCountPerStep = sampleCountPerStep;
				this.index = 0;
			}

			public override IQualifiedDouble Generate()
			{
				return values[CirculateIndex(index++ / sampleCountPerStep, values.Length)];
			}
		}
	}
}
