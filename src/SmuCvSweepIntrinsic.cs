/*
 * Holds the SMU source parameters of a CV sweep: the sweep mode, step count, start and stop
 * voltage, current compliance, range mode and scale. It produces a Wdcv command and a range
 * predicate from them. Start, stop and compliance stay NaN until set, and every read goes through
 * the Secure methods, which substitute a fallback taken from the SMU limits and the Default
 * values. The qualified-value properties check their input and, for an exponential scale,
 * recompute the step count. The IO properties that XmlSerializer writes store raw values
 * unchecked, which is why Inspect must be called to check limits before use.
 */
using System;
using System.Xml.Serialization;

using Agilent.B1500.DataModels;
using Agilent.B1500.Primitives;
using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	[XmlRoot("SmuCvSweepIntrinsic", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class SmuCvSweepIntrinsic : SetupIntrinsic
	{
		private Smu smu;
		private SmuVsRanging ranging;
		private SweepMode mode;
		private int step;
		private double start;	// NaN for unknown.
		private double stop;	// NaN for unknown.
		private double compliance;	// NaN for unknown.
		private Series scale;

		public SmuCvSweepIntrinsic()
			: this(new VirtualSmu())
		{}

		/// <exception cref="ArgumentNullException">smu is null.</exception>
		public SmuCvSweepIntrinsic(Smu smu)
		{
			// Throws ArgumentNullException for null; the default constructor passes a VirtualSmu
			// instead.
			Throw.ForNull(smu);
			this.smu = smu;
			this.ranging = Default.Ranging;
			this.mode = Default.Mode;
			this.step = Default.Step;
			this.start = Double.NaN;
			this.stop = Double.NaN;
			this.compliance = Double.NaN;
			this.scale = Default.Scale;
		}

		protected SmuCvSweepIntrinsic(SmuCvSweepIntrinsic x)
			: base(x)
		{
			this.smu = x.smu;
			this.ranging = x.ranging;
			this.mode = x.mode;
			this.step = x.step;
			this.start = x.start;
			this.stop = x.stop;
			this.compliance = x.compliance;
			this.scale = x.scale;
		}

		// Properties required by CvSweepSetup

		[XmlIgnore]
		public Smu Smu
		{
			get { return this.smu; }

			set { this.smu = Verify.NotNull(value); }
		}

		/// <exception cref="SmuVsRangingMismatchException"/>
		[XmlIgnore]
		public SmuVsRanging Ranging
		{
			get { return this.ranging; }

			// Assigning null restores VsAuto instead of storing null.
			set { this.ranging = (value == null) ? Default.Ranging : value; }
		}

		/// <exception cref="MnemonicException"/>
		public Int32 RangingCode
		{
			get { return this.ranging.Code; }

			set { this.ranging = SmuVsRanging.Decode(value); }
		}

		/// <exception cref="SmuVsRangingMismatchException"/>
		[XmlIgnore]
		public SmuVsRangingSet Rangings
		{
			// Read from the current SMU's traits, so the set changes whenever Smu is replaced.
			get { return this.smu.Traits.VsRangings; }
		}

		[XmlIgnore]
		public SweepMode SweepMode
		{
			get { return this.mode; }
		}

		/// <exception cref="MnemonicException"/>
		public Int32 SweepModeCode
		{
			get { return this.mode.Code; }

			set { this.mode = SweepMode.Decode(value); }
		}

		[XmlIgnore]
		public IDescriptor Locus
		{
			get { return this.GetLocus(); }
			set { this.SetLocus(value); }
		}

		[XmlIgnore]
		public IDescriptorSet Loci
		{
			get { return SweepMode.Loci; }
		}

		[XmlIgnore]
		public Series Scale
		{
			get { return this.GetScale(); }
			set { this.SetScale(value); }
		}

		[XmlIgnore]
		public SeriesSet Scales
		{
			get { return SweepScale.Set; }
		}

		/// <exception cref="ArgumentException">Value is not in [1, 1001] or [1, 2001]. For WDCV, (1-1001) points during Double.</exception>
		[XmlIgnore]
		public Int32 Step
		{
			get { return this.step; }
			set { this.SetStep(value); }
		}

		/// <summary>
		/// Uses this property in commands of IO.
		/// </summary>
		public Int32 StepIO
		{
			get { return this.step; }
			// Bypasses SetStep's range check, so the value loaded from XML or I/O is taken as is.
			set { this.step = value; }
		}

		[XmlIgnore]
		public Int32 SampleCount
		{
			// Step count times the mode's coefficient; for example, 101 steps with a coefficient
			// of 2 give 202 samples.
			get { return step * mode.SampleCountCoeff; }
		}

		/// <exception cref="ArgumentException">value is not in the qualified double.</exception>
		[XmlIgnore]
		public IQualifiedDouble Start
		{
			get { return this.GetStart(); }
			set { this.SetStart(value); }
		}

		/// <summary>
		/// Uses this property in commands of IO.
		/// </summary>
		public double StartIO
		{
			// The getter returns the secured value, so a start that is still NaN is written out as
			// its fallback, never as NaN.
			get { return this.SecureStart(); }
			set { this.start = value; }
		}

		/// <exception cref="ArgumentException">value is not in the qualified double.</exception>
		[XmlIgnore]
		public IQualifiedDouble Stop
		{
			get { return this.GetStop(); }
			set { this.SetStop(value); }
		}

		/// <summary>
		/// Uses this property in commands of IO.
		/// </summary>
		public double StopIO
		{
			get { return this.SecureStop(); }
			set { this.stop = value; }
		}

		/// <exception cref="ArgumentException">value is not in the qualified double.</exception>
		[XmlIgnore]
		public IQualifiedDouble Compliance
		{
			get { return this.GetCompliance(); }
			set { this.SetCompliance(value); }
		}

		/// <summary>
		/// Uses this property in commands of IO.
		/// </summary>
		public double ComplianceIO
		{
			get { return this.SecureCompliance(); }
			set { this.compliance = value; }
		}

		/// <exception cref="ArgumentNullException">value is null.</exception>
		[XmlElement(typeof(Decadal25Series))]
		[XmlElement(typeof(LinearSeries))]
		[XmlElement(typeof(Decadal50Series))]
		[XmlElement(typeof(Decadal10Series))]
		public Series ScaleIO
		{
			get { return this.scale; }
			set { this.scale = Verify.NotNull(value); }
		}
	


		public override object Clone()
		{
			return new SmuCvSweepIntrinsic(this);
		}
		
		/// <summary>
		/// Inspects this setup.
		/// </summary>
		public SmuCvSweepIntrinsic Inspect()
		{
			// Each assignment stores the secured value before the check, so the polarity test
			// below never sees NaN even if these fields were unset.
			VerifySource(start = GetStart().Value);
			VerifySource(stop = GetStop().Value);
			VerifyCompliance(compliance = GetCompliance().Value);
			// Power is checked only after all three values pass their individual limit checks.
			AssertPowerInRange();
			
			AssertLogSweepPolarityConsistency();
			return this;
		}
		
		public ICommand ToCommand()
		{
			// The command takes the secured values, so unset fields are sent with their fallbacks.
			return new Wdcv() { Channel = Smu.Channel, Mode = mode, Step = step, Start = SecureStart(), Stop = SecureStop(), Compliance = SecureCompliance()};
		}

		/// <exception cref="SmuIMeasRangeMismatchException"/>
		public ISmuVsRangePredicate CreateRangePredicate()
		{
			return new SmuVSweepRangePredicate(smu.Traits, ranging, SecureStart(), SecureStop());
		}

		// Properties specific to SmuCvSweepIntrinsic

		/// <exception cref="ParameterOutOfRangeException">When steps is out of range.</exception>
		private void SetStep(Int32 value)
		{
			// The range check is done by Wdcv's Step setter; an out-of-range value throws there,
			// and the value Wdcv stores back is the one kept.
			Wdcv a = new Wdcv();
			a.Step = value;
			this.step = a.Step;
		}

		private IDescriptor GetLocus()
		{
			return mode.Locus;
		}

		/// <exception cref="ArgumentException"/>
		private void SetLocus(IDescriptor value)
		{
			// Keeps the sweep family (linear or log) and switches only between single and double;
			// for example, LogSweepMode.Single given DoubleLocus becomes LogSweepMode.Double.
			if (mode.Locus.Equals(value))
			{
				return;
			}

			if (SweepMode.SingleLocus.Equals(value))
			{
				mode = ((mode is LogSweepMode) ? LogSweepMode.Single : (SweepMode) LinearSweepMode.Single);
			}
			else if (SweepMode.DoubleLocus.Equals(value))
			{
				mode = ((mode is LogSweepMode) ? LogSweepMode.Double : (SweepMode) LinearSweepMode.Double);
			}
			else
			{
				throw new ArgumentException();
			}
		}

		private Series GetScale()
		{
			return scale;
		}

		private void SetScale(Series value)
		{
			// The scale decides the sweep family and the locus is kept: with LinearSeries a double
			// sweep stays double. Null or any other type resets both the mode and the scale to
			// their defaults.
			if (value is LinearSeries) 
			{
				mode = (LinearSweepMode.Double.Locus.Equals(mode.Locus)) ? LinearSweepMode.Double : LinearSweepMode.Single;
				scale = value;
			}
			else if (value is ExponentialSeries)
			{
				mode = (LogSweepMode.Double.Locus.Equals(mode.Locus)) ? LogSweepMode.Double : LogSweepMode.Single;
				scale = value;
			}
			else
			{
				mode = Default.Mode;
				scale = Default.Scale;
			}
			RecalcStep();
		}

		private IQualifiedDouble GetStart()
		{
			return CreateQualifiedDouble(SecureStart(), GetRange().Resolution);
		}

		private void SetStart(IQualifiedDouble value)
		{
			// A null value re-stores the current secured start, which also replaces a NaN field
			// with its fallback; the magnitude must not exceed the SMU's maximum voltage at zero
			// current.
			start = VerifySource((value == null) ? SecureStart() : value.Value);
			RecalcStep();
		}

		private IQualifiedDouble GetStop()
		{
			return CreateQualifiedDouble(SecureStop(), GetRange().Resolution);
		}

		private void SetStop(IQualifiedDouble value)
		{
			stop = VerifySource((value == null) ? SecureStop() : value.Value);
			RecalcStep();
		}

		private IQualifiedDouble GetCompliance()
		{
			return smu.Traits.CreateAutoRangingIsValue(SecureCompliance());
		}

		private void SetCompliance(IQualifiedDouble value)
		{
			compliance = VerifyCompliance((value == null) ? SecureCompliance() : value.Value);
		}

		/// <exception cref="SmuRangeOutOfRangeException"/>
		private SmuVsRange GetRange()
		{
			// The range is chosen for the larger magnitude of start and stop; for example, -3 and
			// 5 give 5. Any failure falls back to auto ranging at the SMU's maximum voltage.
			try
			{
				return smu.Traits.GetVsRange(ranging, Math.Max(Math.Abs(SecureStart()),Math.Abs(SecureStop()))); 
			}
			catch
			{
				return smu.Traits.GetVsRange(SmuVsRanging.VsAuto, smu.Traits.GetMaxVsFor(0));
			}
		}

		private double SecureStart()
		{
			return SecureSource(start, Default.Start);
		}

		private double SecureStop()
		{
			return SecureSource(stop, Default.Stop);
		}

		private double SecureCompliance()
		{
			return SecureCompliance(compliance, Default.Compliance);
		}

		private double SecureSource(double value, double fallback)
		{
			if (!Double.IsNaN(value)) 
			{
				return value;
			}
			// For NaN, the SMU's maximum voltage at zero current and the Default value go to
			// AbsMin, whose result is used.
			return AbsMin(smu.Traits.GetMaxVsFor(0), fallback);
		}

		private double SecureCompliance(double value, double fallback)
		{
			if (!Double.IsNaN(value))
			{
				return value;
			}
			return AbsMin(smu.Traits.GetMaxIsFor(0), fallback);
		}

		/// <exception cref="SmuVSrcOutOfRangeException"/>
		private double VerifySource(double value)
		{
			double max = smu.Traits.GetMaxVsFor(0);

			if (Math.Abs(value) > max)
			{
				throw new SmuVSrcOutOfRangeException(smu.Traits.Qualifier.Name, max);
			}

			return value;
		}

		/// <exception cref="SmuICmpOutOfRangeException"/>
		private double VerifyCompliance(double value)
		{
			double max = smu.Traits.GetMaxIsFor(0);

			if (Math.Abs(value) > max)
			{
				throw new SmuICmpOutOfRangeException(smu.Traits.Qualifier.Name, max);
			}

			return value;
		}

		/// <exception cref="SmuICmpOutOfPowerRangeException"/>
		private void AssertPowerInRange()
		{
			// The limit is the smaller of the maximum currents allowed at the start voltage and at
			// the stop voltage; for example, with 0.1 and 0.05, a compliance of 0.08 throws.
			double pMax = Math.Min(smu.Traits.GetMaxIsFor(SecureStart()), smu.Traits.GetMaxIsFor(SecureStop()));
			double compliance = Math.Abs(SecureCompliance());
		
			if (compliance > pMax)
			{
				throw new SmuICmpOutOfPowerRangeException(smu.Traits.Qualifier.Name, pMax);
			}
		}

		/// <exception cref="CvLogSweepPolarityException"/>
		private void AssertLogSweepPolarityConsistency()
		{
			if (!(this.mode is LogSweepMode))
			{
				return;
			}

			// A log sweep cannot pass through zero, so start and stop must be nonzero and have the
			// same sign; for example, -1 to 2 throws.
			if (this.start * this.stop <= 0)
			{
				throw new CvLogSweepPolarityException();
			}
		}

		private void RecalcStep()
		{
			// Only exponential scales derive the step count from start and stop; with a linear
			// scale the step count stays as set.
			ExponentialSeries exponential = scale as ExponentialSeries;
			if (exponential != null) 
			{
				SetStep(exponential.CalcSampleCount(SecureStart(), SecureStop()));
			}
		}

		public class Default
		{
			/// <summary>
			/// Fallbacks used by the constructor, by SetScale when the type is not recognized, and
			/// by the Secure methods when a field is NaN.
			/// </summary>
			public static readonly SmuVsRanging Ranging = SmuVsRanging.VsAuto;
			public static readonly SweepMode Mode = SweepMode.LinearSingle;
			public static readonly Series Scale = SweepScale.Linear;
			public const Int32 Step = 101;
			public const Double Start = -3;
			public const Double Stop = +3;
			public const Double Compliance = 100e-3;
		}
	}
}
