using System;
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// Secondary (outer) list sweep of one SMU: the levels of a list, one per step, forced through
	/// the held bias. SetUp forces the first level and Step the others.
	/// </summary>
	[XmlRoot("SmuSecondaryListSweepSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public abstract class SmuSecondaryListSweepSetup : Setup, ISmuSecondaryListSweepSetup
	{
		private SmuBiasSetup bias;
		private double[] sources;
		private bool enabled;

		protected SmuSecondaryListSweepSetup(ISetupContext context, SmuBiasSetup bias)
			: base(context)
		{
			this.bias = Verify.NotNull(bias);
			this.sources = new double[] { 0 };
			this.enabled = false;
		}

		protected SmuSecondaryListSweepSetup(SmuSecondaryListSweepSetup x)
			: base(x)
		{
			this.bias = (SmuBiasSetup)x.bias.Clone();
			this.sources = (double[])x.sources.Clone();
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

		/// <summary>
		/// The levels in step order; the list holds one level at least.
		/// </summary>
		public double[] Sources
		{
			get { return (double[])sources.Clone(); }
			set
			{
				if (Verify.NotNull(value).Length < 1) throw new ArgumentException();
				sources = (double[])value.Clone();
			}
		}

		public int Count
		{
			get { return sources.Length; }
		}

		[XmlIgnore]
		public IQualifiedDouble Compliance
		{
			get { return bias.Compliance; }
			set { bias.Compliance = value; }
		}

		public override void Preset(ISetupContext context)
		{
			base.Preset(context);
			bias.Preset(context);
		}

		/// <summary>
		/// Every level is checked with the compliance.
		/// </summary>
		public void Inspect()
		{
			SmuSecondarySweepSetup.InspectLevels(bias, sources);
		}

		public void ConfineSourceRange()
		{
			bias.ConfineSourceRange();
		}

		public void CollectData(DatumDescriptorSet collection)
		{
			SmuSecondarySweepSetup.CollectLevels(collection, bias, GetPhysicalUnit(), sources);
		}

		/// <returns>
		/// The generator of the levels, each repeated over one primary sweep of
		/// sampleCountPerStep samples, or null when the datum is not selected.
		/// </returns>
		public ChannelDataGenerator SelectDatum(DatumDescriptorSet selection, int sampleCountPerStep)
		{
			return SmuSecondarySweepSetup.SelectLevels(selection, bias, sources, sampleCountPerStep);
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
			bias.Source = SmuSecondarySweepSetup.Qualify(bias, sources[index]);
			bias.SetUp();
		}

		protected abstract PhysicalUnit GetPhysicalUnit();
	}
}
