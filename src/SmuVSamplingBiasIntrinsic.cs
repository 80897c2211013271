/*
 * Models a sampling voltage bias that moves between a step base and a step peak under one current
 * compliance. All settings live in an Mv command object, with NaN meaning unset. The Secure
 * methods supply defaults when a value is read, and Inspect writes the secured values back and
 * checks each of them. ToCommand returns that same Mv, after FixMv stamps the channel and the
 * secured values into it.
 */
using System;
using System.Xml.Serialization;

using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

using Math = System.Math;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	[XmlRoot("SmuVSamplingBiasIntrinsic", Namespace="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class SmuVSamplingBiasIntrinsic: SmuVBiasIntrinsic
	{
		public struct Default
		{
			public const Double Base = 0;
			public const Double Source = 0;
			public static readonly SmuVsRanging Ranging = SmuVsRanging.VsAuto;
			public const Double Compliance = 0.1;

		} // Default

		private Mv mv;

		// needed for smart initialization ...
		public SmuVSamplingBiasIntrinsic(): this(new VirtualSmu())
		{}

		public SmuVSamplingBiasIntrinsic(Smu smu): base(smu)
		{
			this.mv = new Mv();
			mv.Ranging = Default.Ranging;
			mv.StepBase = Double.NaN;
			mv.StepPeak = Double.NaN;
			mv.Compliance = Double.NaN;
		}

		/// <summary>
		/// Converts another voltage bias. Its source becomes the step peak and the step base starts
		/// unset; each setting falls back to its default or NaN if setting it throws.
		/// </summary>
		public SmuVSamplingBiasIntrinsic(SmuVBiasIntrinsic x): base(x)
		{
			this.mv = new Mv();

			try
			{
				SetRanging(x.Ranging);
			}
			catch
			{
				mv.Ranging = Default.Ranging;
			}

			mv.StepBase = Double.NaN;

			try
			{
				// The raw value is stored first, so a NaN source stays unset. Any other value goes
				// through SetSource, where it is checked and replaced by its qualified value.
				if (!Double.IsNaN(mv.StepPeak = x.SourceValue))
					SetSource(x.Source);
			}
			catch
			{
				mv.StepPeak = Double.NaN;
			}

			try
			{
				if (!Double.IsNaN(mv.Compliance = x.ComplianceValue))
					SetCompliance(x.Compliance);
			}
			catch
			{
				mv.Compliance = Double.NaN;
			}
		}

		protected SmuVSamplingBiasIntrinsic(SmuVSamplingBiasIntrinsic x): base(x)
		{
			this.mv = (Mv)x.mv.Clone();
		}

		// for serialization ...
		public Mv MvIO
		{
			get { return null; }
			set
			{
				// Only ranging, step peak and compliance are taken; the step base and the channel
				// stay as they were.
				if (value != null)
				{
					mv.Ranging = value.Ranging;
					mv.StepPeak = value.StepPeak;
					mv.Compliance = value.Compliance;
				}
			}
		}

		public Mv MvIO2
		{
			get { return (Mv)FixMv().Clone(); }
			// The object is cloned both ways, so callers never hold this instance's own Mv.
			set { this.mv = (Mv)Verify.NotNull(value).Clone(); }
		}

		[XmlIgnore]
		public IQualifiedDouble Base
		{
			get { return GetBase(); }
			set { SetBase(value); }
		}

		[XmlIgnore]
		public override Double SourceValue
		{
			get { return mv.StepPeak; }
		}

		[XmlIgnore]
		public override Double ComplianceValue
		{
			get { return mv.Compliance; }
		}

		#region ModelObject Members

		/// <remarks>
		///	must be overriden by derived class
		/// </remarks>
		public override Object Clone()
		{
			return new SmuVSamplingBiasIntrinsic(this);
		}

		#endregion
		#region Intrinsic Members

		public override SmuVBiasIntrinsic Inspect()
		{
			// The base and the peak share the source check. Power is then checked at both of them
			// with the same compliance.
			VerifySource(mv.StepBase = GetBase().Value);
			VerifySource(mv.StepPeak = GetSource().Value);
			VerifyCompliance(mv.Compliance = GetCompliance().Value);

			AssertPowerInRange(mv.StepBase, mv.Compliance);
			AssertPowerInRange(mv.StepPeak, mv.Compliance);

			return this;

		} // Inspect()

		/// <remarks>
		///	must be overriden by derived class
		/// </remarks>
		public override ISmuVsRangePredicate CreateRangePredicate()
		{
			return new SmuVSweepRangePredicate(Traits, GetRanging(), SecureStepBase(), SecureStepPeak());
		}

		/// <remarks>
		///	must be overriden by derived class
		/// </remarks>
		public override SmuVBiasIntrinsic CreateLeadBias()
		{
			return new SmuVStepBiasIntrinsic(this);
		}

		public override ICommand ToCommand()
		{
			// FixMv changes the stored mv and returns it, so the caller gets this instance's live
			// command object.
			return FixMv();
		}

		#endregion
		#region SmuVBiasIntrinsic Members

		#region Delegating to IvaSmuVsSource

		protected override SmuVsRanging GetRanging()
		{
			return mv.Ranging;
		}

		protected override SmuVsRangingSet GetRangings()
		{
			return Traits.VsRangings;
		}

		protected override void SetRanging(SmuVsRanging value)
		{
			mv.Ranging = value;
		}

		protected override IQualifiedDouble GetSource()
		{
			return SetupIntrinsic.CreateQualifiedDouble(SecureStepPeak(), GetSourceRange().Resolution);
		}

		protected override void SetSource(IQualifiedDouble value)
		{
			mv.StepPeak = VerifySource(value == null ? SecureStepPeak() : value.Value);
		}

		protected override IQualifiedDouble GetCompliance()
		{
			return Traits.CreateAutoRangingIsValue(SecureCompliance());
		}

		protected override void SetCompliance(IQualifiedDouble value)
		{
			mv.Compliance = VerifyCompliance(value == null ? SecureCompliance() : value.Value);
		}

		protected override SmuVBiasIntrinsic AdjustToPowerCompliance(IQualifiedDouble value)
		{
			// The compliance is narrowed twice, first for the base and then for the source. The
			// second step starts from the result of the first, so the final compliance satisfies
			// both.
			if (value != null)
			{
				SetCompliance(SetupIntrinsic.PredicateCompliance(GetBase(), GetCompliance(), value));
				SetCompliance(SetupIntrinsic.PredicateCompliance(GetSource(), GetCompliance(), value));
			}

			return this;
		}

		#endregion
		#region Delegating to IvaSmuSampling

		private IQualifiedDouble GetBase()
		{
			return SetupIntrinsic.CreateQualifiedDouble(SecureStepBase(), GetSourceRange().Resolution);
		}

		private void SetBase(IQualifiedDouble value)
		{
			mv.StepBase = VerifySource(value == null ? SecureStepBase() : value.Value);
		}

		// for 'vs' ...
		private SmuVsRange GetSourceRange()
		{
			try
			{
				// The range must cover whichever of the base and the peak has the larger
				// magnitude; if that fails, the code falls back to auto ranging.
				return Traits.GetVsRange(mv.Ranging,
					Math.Max(Math.Abs(SecureStepPeak()), Math.Abs(SecureStepBase())));
			}
			catch
			{
				return Traits.GetVsRange(SmuVsRanging.VsAuto, Traits.GetMaxIsFor(0));
			}
		}

		private Double SecureStepBase()
		{
			return SecureSource(mv.StepBase, 0);
		}

		private Double SecureStepPeak()
		{
			return SecureSource(mv.StepPeak, 0);
		}

		private Double SecureCompliance()
		{
			return SecureCompliance(mv.Compliance, 0.1);
		}

		private Mv FixMv()
		{
			// Unset values become their defaults here, so the command never carries NaN for the
			// base, the peak or the compliance.
			mv.Channel = Smu.Channel;
			mv.StepBase = SecureStepBase();
			mv.StepPeak = SecureStepPeak();
			mv.Compliance = SecureCompliance();

			return mv;
		}

		#endregion

		#endregion
	}
}
