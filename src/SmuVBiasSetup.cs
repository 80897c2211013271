using System;
using System.Xml.Serialization;

using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// Voltage bias of one SMU. It forces DV, or PV when pulsed, MCPNX when pulsed together with
	/// other channels, and MV when it steps with a sampling measurement.
	/// </summary>
	[XmlRoot("SmuVBiasSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class SmuVBiasSetup : SmuBiasSetup
	{
		private SmuVStepBiasIntrinsic intrinsic;
		private IQualifiedDouble pulseBase;
		private bool pulsed;
		private bool multiChannelPulsed;
		private bool sampling;

		public SmuVBiasSetup()
			: this(new NullSetupContext(), SmuDescriptor.CreateVirtual())
		{
		}

		public SmuVBiasSetup(ISetupContext context, SmuDescriptor smuDscr)
			: base(context, smuDscr)
		{
			this.intrinsic = new SmuVStepBiasIntrinsic(SecureSmu(smuDscr));
			this.pulseBase = SetupIntrinsic.CreateQualifiedDouble(0, 0);
		}

		protected SmuVBiasSetup(SmuVBiasSetup x)
			: base(x)
		{
			this.intrinsic = (SmuVStepBiasIntrinsic)x.intrinsic.Clone();
			this.pulseBase = (IQualifiedDouble)x.pulseBase.Clone();
			this.pulsed = x.pulsed;
			this.multiChannelPulsed = x.multiChannelPulsed;
			this.sampling = x.sampling;
		}

		public SmuVStepBiasIntrinsic IntrinsicIO
		{
			get { return (SmuVStepBiasIntrinsic)intrinsic.Clone(); }
			set { intrinsic = (SmuVStepBiasIntrinsic)Verify.NotNull(value).Clone(); }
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
			get { return GetSmuDscr().VName; }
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
			get { return new Descriptor("V"); }
		}

		/// <summary>
		/// The level the output rests at between pulses, or before the step of a sampling bias.
		/// A null value resets it to 0 V.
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
			return new SmuVBiasSetup(this);
		}

		public override void CollectData(DatumDescriptorSet collection)
		{
			Throw.ForNull(collection);
			var dscr = CreateVSrcDatum();
			if (collection.IndexOf(dscr) >= 0)
			{
				throw new DuplicateDataNameException(dscr.Name);
			}
			collection.Add(dscr);
		}

		/// <returns>The generator of the forced voltage, or null when it is not selected.</returns>
		public override SmuSourceDataGenerator SelectDatum(DatumDescriptorSet selection)
		{
			Throw.ForNull(selection);
			int i = selection.IndexOf(new DatumDescriptor(DatumName));
			if (i < 0)
			{
				return null;
			}
			return new SmuVBiasDataGenerator(selection[i], intrinsic.Traits,
				intrinsic.CreateRangePredicate(), intrinsic.Source.Value);
		}

		public override void Inspect()
		{
			intrinsic.Inspect();
			// The pulse base shares the output envelope of the source.
			if ((pulsed || multiChannelPulsed || sampling) &&
				Math.Abs(pulseBase.Value) > intrinsic.Traits.GetMaxVsFor(0.0))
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
				mcpnx.OutputMode = Mcpnx.OutputModes.VPulse;
				mcpnx.PulseBase = pulseBase.Value;
				mcpnx.PulsePeak = intrinsic.SourceValue;
				mcpnx.Compliance = intrinsic.ComplianceValue;
				Context.Cuio.Enqueue(mcpnx);
			}
			else if (pulsed)
			{
				var pv = new Pv();
				pv.Channel = channel;
				pv.Range = intrinsic.Ranging.Code;
				pv.PulseBase = pulseBase.Value;
				pv.PulsePeak = intrinsic.SourceValue;
				pv.Compliance = intrinsic.ComplianceValue;
				Context.Cuio.Enqueue(pv);
			}
			else if (sampling)
			{
				var mv = new SmuVSamplingBiasIntrinsic(intrinsic);
				mv.Base = pulseBase;
				Context.Cuio.Enqueue(mv.Inspect().ToCommand());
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
			var x = new SmuVStepBiasIntrinsic(smu);
			try { x.Ranging = intrinsic.Ranging; } catch (Exception) { }
			try { if (!double.IsNaN(intrinsic.SourceValue)) x.Source = intrinsic.Source; } catch (Exception) { }
			try { if (!double.IsNaN(intrinsic.ComplianceValue)) x.Compliance = intrinsic.Compliance; } catch (Exception) { }
			intrinsic = x;
		}

		private DatumDescriptor CreateVSrcDatum()
		{
			double bound = intrinsic.Traits.GetMaxVsFor(0.0);
			try
			{
				bound = intrinsic.Traits.GetVsRange(intrinsic.Ranging, intrinsic.Source.Value).AbsMaxValue;
			}
			catch (ArgumentOutOfRangeException)
			{
			}
			var range = new QualifiedDoubleRange();
			range.MinValue.Value = -bound;
			range.MaxValue.Value = bound;
			return new DatumDescriptor(DatumName, null, PhysicalUnit.Voltage, range);
		}
	}
}
