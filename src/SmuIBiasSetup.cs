using System;
using System.Xml.Serialization;

using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// Current bias of one SMU. It forces DI, or PI when pulsed, MCPNX when pulsed together with
	/// other channels, and MI when it steps with a sampling measurement.
	/// </summary>
	[XmlRoot("SmuIBiasSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class SmuIBiasSetup : SmuBiasSetup
	{
		private SmuIStepBiasIntrinsic intrinsic;
		private IQualifiedDouble pulseBase;
		private bool pulsed;
		private bool multiChannelPulsed;
		private bool sampling;

		public SmuIBiasSetup()
			: this(new NullSetupContext(), SmuDescriptor.CreateVirtual())
		{
		}

		public SmuIBiasSetup(ISetupContext context, SmuDescriptor smuDscr)
			: base(context, smuDscr)
		{
			this.intrinsic = new SmuIStepBiasIntrinsic(SecureSmu(smuDscr));
			this.pulseBase = SetupIntrinsic.CreateQualifiedDouble(0, 0);
		}

		protected SmuIBiasSetup(SmuIBiasSetup x)
			: base(x)
		{
			this.intrinsic = (SmuIStepBiasIntrinsic)x.intrinsic.Clone();
			this.pulseBase = (IQualifiedDouble)x.pulseBase.Clone();
			this.pulsed = x.pulsed;
			this.multiChannelPulsed = x.multiChannelPulsed;
			this.sampling = x.sampling;
		}

		public SmuIStepBiasIntrinsic IntrinsicIO
		{
			get { return (SmuIStepBiasIntrinsic)intrinsic.Clone(); }
			set { intrinsic = (SmuIStepBiasIntrinsic)Verify.NotNull(value).Clone(); }
		}

		public override bool Pulsed
		{
			get { return pulsed; }
			set { pulsed = value; }
		}

		public override bool MultiChannelPulsed
		{
			get { return multiChannelPulsed; }
			set { multiChannelPulsed = value; }
		}

		public override bool Sampling
		{
			get { return sampling; }
			set { sampling = value; }
		}

		public override string DatumName
		{
			get { return GetSmuDscr().IName; }
		}

		public override string IName
		{
			get { return GetSmuDscr().IName; }
		}

		public override string VName
		{
			get { return GetSmuDscr().VName; }
		}

		public override IDescriptor SourceMode
		{
			get { return new Descriptor("I"); }
		}

		/// <summary>
		/// The level the output rests at between pulses, or before the step of a sampling bias.
		/// A null value resets it to 0 A.
		/// </summary>
		public override IQualifiedDouble Base
		{
			get { return pulseBase; }
			set { pulseBase = (value == null) ? SetupIntrinsic.CreateQualifiedDouble(0, 0) : (IQualifiedDouble)value.Clone(); }
		}

		public override IQualifiedDouble Source
		{
			get { return intrinsic.Source; }
			set { intrinsic.Source = value; }
		}

		public override IQualifiedDouble Compliance
		{
			get { return intrinsic.Compliance; }
			set { intrinsic.Compliance = value; }
		}

		public override object Clone()
		{
			return new SmuIBiasSetup(this);
		}

		public override void CollectData(DatumDescriptorSet collection)
		{
			Throw.ForNull(collection);
			var dscr = CreateISrcDatum();
			if (collection.IndexOf(dscr) >= 0)
			{
				throw new DuplicateDataNameException(dscr.Name);
			}
			collection.Add(dscr);
		}

		/// <returns>The generator of the forced current, or null when it is not selected.</returns>
		public override SmuSourceDataGenerator SelectDatum(DatumDescriptorSet selection)
		{
			Throw.ForNull(selection);
			int i = selection.IndexOf(new DatumDescriptor(DatumName));
			if (i < 0)
			{
				return null;
			}
			// While sampling, the base is forced until the step index, and the source after it.
			return new SmuIStepBiasDataGenerator(selection[i], intrinsic.Traits,
				intrinsic.CreateRangePredicate(), pulseBase.Value, intrinsic.Source.Value,
				sampling ? stepIndexQuery : null);
		}

		public override void Inspect()
		{
			intrinsic.Inspect();
			// The pulse base shares the output envelope of the source.
			if ((pulsed || multiChannelPulsed || sampling) &&
				Math.Abs(pulseBase.Value) > intrinsic.Traits.GetMaxIsFor(0.0))
			{
				throw new ArgumentOutOfRangeException("Base", pulseBase.Value, intrinsic.Traits.Qualifier.Name);
			}
		}

		public override void SetUp()
		{
			SetUp(1);
		}

		/// <summary>
		/// Enqueues the output command; only a multi-channel pulse takes an output order, and the
		/// next order is returned.
		/// </summary>
		public override int SetUp(int outputOrder)
		{
			Inspect();
			Channel channel = GetSmu().Channel;
			if (multiChannelPulsed)
			{
				var mcpnx = new Mcpnx();
				mcpnx.OutputOrder = outputOrder++;
				mcpnx.Channel = channel;
				mcpnx.OutputMode = Mcpnx.OutputModes.IPulse;
				mcpnx.PulseBase = pulseBase.Value;
				mcpnx.PulsePeak = intrinsic.SourceValue;
				mcpnx.Compliance = intrinsic.ComplianceValue;
				Context.Cuio.Enqueue(mcpnx);
			}
			else if (pulsed)
			{
				var pi = new Pi();
				pi.Channel = channel;
				pi.Range = intrinsic.Ranging.Code;
				pi.PulseBase = pulseBase.Value;
				pi.PulsePeak = intrinsic.SourceValue;
				pi.Compliance = intrinsic.ComplianceValue;
				Context.Cuio.Enqueue(pi);
			}
			else if (sampling)
			{
				var mi = new SmuISamplingBiasIntrinsic(intrinsic);
				mi.Base = pulseBase;
				Context.Cuio.Enqueue(mi.Inspect().ToCommand());
			}
			else
			{
				Context.Cuio.Enqueue(intrinsic.ToCommand());
			}
			return outputOrder;
		}

		public override void WrapUp()
		{
			SetUp();
		}

		public override int WrapUp(int outputOrder)
		{
			return SetUp(outputOrder);
		}

		protected override Smu GetSmu()
		{
			return intrinsic.Smu;
		}

		/// <summary>
		/// The intrinsic is bound to its unit, so it is made again for the new unit and takes over
		/// what that unit accepts of the old settings.
		/// </summary>
		protected override void SetSmu(Smu smu)
		{
			var x = new SmuIStepBiasIntrinsic(smu);
			try { x.Ranging = intrinsic.Ranging; } catch (Exception) { }
			try { if (!double.IsNaN(intrinsic.SourceValue)) x.Source = intrinsic.Source; } catch (Exception) { }
			try { if (!double.IsNaN(intrinsic.ComplianceValue)) x.Compliance = intrinsic.Compliance; } catch (Exception) { }
			intrinsic = x;
		}

		private DatumDescriptor CreateISrcDatum()
		{
			double bound = intrinsic.Traits.GetMaxIsFor(0.0);
			try
			{
				bound = intrinsic.Traits.GetIsRange(intrinsic.Ranging, intrinsic.Source.Value).AbsMaxValue;
			}
			catch (ArgumentOutOfRangeException)
			{
			}
			var range = new QualifiedDoubleRange();
			range.MinValue.Value = -bound;
			range.MaxValue.Value = bound;
			return new DatumDescriptor(DatumName, null, PhysicalUnit.Current, range);
		}
	}
}
