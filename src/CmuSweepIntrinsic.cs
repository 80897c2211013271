namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	using System;
	using System.Xml.Serialization;


	using DataModels;
	using Intrinsics;
	using ServiceInterface;


	/// <summary>
	/// Represents the sweep setups of a CMU.
	///
	/// Applications provides data of this class type to RESOURCE, and fetches from it.
	///
	/// Applications call public methods and public properties in order to access data in this object's state.
	///
	/// Some objects RESOURCE passes to applications upon request are implemented by this class. They abstract the state of this object so that applications don't need to
	/// be aware of data format nor data validity.
	/// As methods and properties provided by this class can be considered interfaces to applications, there appear nominal mismatches to their implementations.
	/// I.e., implementation may be flexible, but application interface is fixed in order to provide a unified structure.
	/// </summary>
	[XmlRoot("CmuSweepIntrinsic", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class CmuSweepIntrinsic : SetupIntrinsic
	{
		/// <summary>
		/// Holds default values of this class type.
		/// </summary>
		public class Default
		{
			/// <summary>
			/// Holds default sweep step.
			/// </summary>
			public const int Step = 101;

			/// <summary>
			/// Holds default sweep start.
			/// </summary>
			public const double Start = -3;

			/// <summary>
			/// Holds default sweep stop.
			/// </summary>
			public const double Stop = 3;

			/// <summary>
			/// Holds default SweepMode. Do not alter the definition lest there should be inconsistency with this.wdcv.Mode.
			/// </summary>
			public static readonly SweepMode SweepMode = SweepMode.LinearSingle;

			/// <summary>
			/// Holds default Scale. Do not alter the definition lest there should be inconsistency with this.wdcv.Mode.
			/// </summary>
			public static readonly Series Scale = SweepScale.Linear;
		}


		/// <summary>
		/// Carries the channel, mode, step, start and stop that ToCommand emits; the public getter
		/// and setter clone it so callers never share this instance.
		/// </summary>
		private Cmu cmu;
		private Wdcv wdcv;
		/// <summary>
		/// Kept in step with wdcv.Mode by SetScale: a LinearSeries pairs with a LinearSweepMode and
		/// an ExponentialSeries with a LogSweepMode.
		/// </summary>
		private Series scale;


		/// <summary>
		/// Returns a new instance.
		/// </summary>
		public CmuSweepIntrinsic() : this(new VirtualCmu())
		{
		}

		/// <summary>
		/// Returns a new instance.
		/// </summary>
		/// <param name="cmu">Channel module associated with new instance.</param>
		public CmuSweepIntrinsic(Cmu cmu)
		{
			Throw.ForNull(cmu);
			this.cmu = cmu;
			// Defaults are written straight to wdcv, bypassing the setters, so no VerifySource or
			// RecalcStep runs during construction.
			wdcv = new Wdcv();
			wdcv.Mode = Default.SweepMode;
			wdcv.Step = Default.Step;
			wdcv.Start = Default.Start;
			wdcv.Stop = Default.Stop;
			scale = Default.Scale;
		}

		private CmuSweepIntrinsic(CmuSweepIntrinsic x) : base(x)
		{
			cmu = x.cmu;
			// The Wdcv is cloned so that changes to the copy's mode, step or voltages never reach
			// the original; the Cmu reference itself is shared.
			wdcv = (Wdcv)x.wdcv.Clone();
			scale = x.scale;
		}

		/// <summary>
		/// Gets or sets Cmu associated with this object.
		/// </summary>
		[XmlIgnore]
		public Cmu Cmu
		{
			get
			{
				return cmu;
			}

			set
			{
				cmu = Verify.NotNull(value);
			}
		}

		/// <summary>
		/// Gets or sets inner representation of this object's state concerning I/O.
		/// </summary>
		public Wdcv WdcvIO
		{
			get
			{
				return (Wdcv)wdcv.Clone();
			}

			set
			{
				// Storing a clone keeps later edits to the caller's object from changing this
				// state behind the setters' checks.
				wdcv = (Wdcv)Verify.NotNull(value).Clone();
			}
		}

		/// <summary>
		/// Gets or sets inner representation of this object's state concerning Scale.
		/// </summary>
		[XmlElement(typeof(Decadal25Series))]
		[XmlElement(typeof(Decadal10Series))]
		[XmlElement(typeof(LinearSeries))]
		[XmlElement(typeof(Decadal50Series))]
		public Series ScaleIO
		{
			get
			{
				return scale;
			}

			set
			{
				scale = Verify.NotNull(value);
			}
		}


		/// <summary>
		/// Represents SweepMode. Read-only.
		/// </summary>
		[XmlIgnore]
		public SweepMode SweepMode
		{
			get
			{
				return GetSweepMode();
			}
		}

		/// <summary>
		/// Represents Locus.
		/// </summary>
		[XmlIgnore]
		public IDescriptor Locus
		{
			get
			{
				return GetLocus();
			}

			set
			{
				SetLocus(value);
			}
		}

		/// <summary>
		/// Represents Loci. Read-only.
		/// </summary>
		[XmlIgnore]
		public IDescriptorSet Loci
		{
			get
			{
				return SweepMode.Loci;
			}
		}

		/// <summary>
		/// Represents Scale.
		/// </summary>
		[XmlIgnore]
		public Series Scale
		{
			get
			{
				return GetScale();
			}

			set
			{
				SetScale(value);
			}
		}

		/// <summary>
		/// Represents Scales. Read-only.
		/// </summary>
		[XmlIgnore]
		public SeriesSet Scales
		{
			get
			{
				return SweepScale.Set;
			}
		}

		/// <summary>
		/// Represents Step.
		/// </summary>
		[XmlIgnore]
		public int Step
		{
			get
			{
				return GetStep();
			}

			set
			{
				SetStep(value);
			}
		}

		/// <summary>
		/// Represents SampleCount. Read-only.
		/// </summary>
		[XmlIgnore]
		public int SampleCount
		{
			get
			{
				// A double sweep scales the point count by the mode's coefficient, for example 101
				// steps times 2 gives 202 samples if that coefficient is 2.
				return GetStep() * GetSweepMode().SampleCountCoeff;
			}
		}

		/// <summary>
		/// Represents Start.
		/// </summary>
		[XmlIgnore]
		public IQualifiedDouble Start
		{
			get
			{
				return GetStart();
			}

			set
			{
				SetStart(value);
			}
		}

		/// <summary>
		/// Represents Stop.
		/// </summary>
		[XmlIgnore]
		public IQualifiedDouble Stop
		{
			get
			{
				return GetStop();
			}

			set
			{
				SetStop(value);
			}
		}


		/// <summary>
		/// Verifies the state of this instance.
		///
		/// Throws an exception if this instance has invalid state to satisfy constraint that are not enforced by setters.
		/// </summary>
		public CmuSweepIntrinsic Inspect()
		{
			// Start and stop are checked again here because WdcvIO or deserialization can set them
			// without going through VerifySource.
			VerifySource(wdcv.Start);
			VerifySource(wdcv.Stop);
			// Only log modes are checked, so a linear sweep may cross zero.
			AssertLogSweepPolarityConsistency();
			return this;
		}

		/// <summary>
		/// Converts this object's state to WDCV command.
		/// </summary>
		/// <returns>Command for WDCV.</returns>
		public ICommand ToCommand()
		{
			// The channel is stamped at command time so a Cmu replaced after setup still receives
			// the command; this writes into the held wdcv and returns it uncopied.
			wdcv.Channel = Cmu.Channel;
			return wdcv;
		}

		/// <summary>
		/// Returns a copy of this object.
		/// </summary>
		/// <returns>Deep copy of this object, in which change of the original object does not affect the copy.</returns>
		public override object Clone()
		{
			return new CmuSweepIntrinsic(this);
		}


		/// <summary>
		/// Gets SweepMode.
		/// </summary>
		/// <returns>Gets SweepMode.</returns>
		private SweepMode GetSweepMode()
		{
			return wdcv.Mode;
		}

		/// <summary>
		/// Gets Locus.
		/// </summary>
		/// <returns>Gets Locus.</returns>
		private IDescriptor GetLocus()
		{
			return wdcv.Mode.Locus;
		}

		/// <summary>
		/// Sets Locus.
		/// </summary>
		/// <param name="value">New Locus.</param>
		private void SetLocus(IDescriptor value)
		{
			// Setting the current locus leaves the mode untouched, so the scale family survives a
			// no-op set.
			if (wdcv.Mode.Locus.Equals(value))
			{
				return;
			}
			else if (SweepMode.SingleLocus.Equals(value))
			{
				// Switching locus keeps the current family, log or linear, and changes only single
				// versus double.
				wdcv.Mode = wdcv.Mode is LogSweepMode ? LogSweepMode.Single : LinearSweepMode.Single;
			}
			else if (SweepMode.DoubleLocus.Equals(value))
			{
				wdcv.Mode = wdcv.Mode is LogSweepMode ? LogSweepMode.Double : LinearSweepMode.Double;
			}
			else
			{
				// Only the single and double loci are accepted; any other descriptor, null
				// included, throws.
				throw new ArgumentException();
			}
		}

		/// <summary>
		/// Gets Scale.
		/// </summary> 
		/// <returns>Gets Scale.</returns>
		private Series GetScale()
		{
			return scale;
		}

		/// <summary>
		/// Sets Scale.
		/// </summary>
		/// <param name="value">New Scale.</param>
		private void SetScale(Series value)
		{
			if (value is LinearSeries)
			{
				// Keeps the current locus while moving the mode to the linear family.
				wdcv.Mode = LinearSweepMode.Double.Locus.Equals(wdcv.Mode.Locus) ? LinearSweepMode.Double : LinearSweepMode.Single;
                scale = value;
			}
			else if (value is ExponentialSeries)
			{
				wdcv.Mode = LogSweepMode.Double.Locus.Equals(wdcv.Mode.Locus) ? LogSweepMode.Double : LogSweepMode.Single;
                scale = value;
			}
			else
			{
				// An unknown Series type, null included, resets both mode and scale to the linear
				// defaults rather than throwing.
				wdcv.Mode = Default.SweepMode;
				scale = Default.Scale;
			}

			// Must come after scale is assigned, since RecalcStep reads the new scale to decide
			// whether to overwrite Step.
			RecalcStep();
		}

		/// <summary>
		/// Gets Step.
		/// </summary>
		/// <returns>Gets Step.</returns>
		private int GetStep()
		{
			return wdcv.Step;
		}

		/// <summary>
		/// Sets Step.
		/// </summary>
		/// <param name="value">New Step.</param>
		private void SetStep(int value)
		{
			// Step is not validated here and is overwritten by RecalcStep whenever Start, Stop or
			// an exponential Scale changes, so set it after those.
			wdcv.Step = value;
		}

		/// <summary>
		/// Gets Start.
		/// </summary>
		/// <returns>Gets Start.</returns>
		private IQualifiedDouble GetStart()
		{
			return CreateQualifiedDouble(wdcv.Start, GetSourceRange().Resolution);
		}

		/// <summary>
		/// Sets Start.
		/// </summary>
		/// <param name="value">New Start.</param>
		private void SetStart(IQualifiedDouble value)
		{
			// A null value means reset to the default start of -3 V, which is still checked
			// against the maximum source.
			wdcv.Start = VerifySource(value == null ? Default.Start : value.Value);
			// With an exponential scale the step follows the new span; with a linear one it is
			// left as is.
			RecalcStep();
		}

		/// <summary>
		/// Gets Stop.
		/// </summary>
		/// <returns>Gets Stop.</returns>
		private IQualifiedDouble GetStop()
		{
			return CreateQualifiedDouble(wdcv.Stop, GetSourceRange().Resolution);
		}

		/// <summary>
		/// Sets Stop.
		/// </summary>
		/// <param name="value">New Stop.</param>
		private void SetStop(IQualifiedDouble value)
		{
			// A null value means reset to the default stop of 3 V.
			wdcv.Stop = VerifySource(value == null ? Default.Stop : value.Value);
			RecalcStep();
		}

		/// <summary>
		/// Gets CMU voltage source range that includes Start and Stop.
		/// </summary>
		/// <returns>CMU voltage source range that includes Start and Stop, or the maximum one on Cmu.Traits in case that Start and Stop are inside of no range.</returns>
		private CmuVsRange GetSourceRange()
		{
			try
			{
				// The range is chosen by the larger magnitude of the two endpoints, for example
				// start -1 and stop 5 look up the range for 5.
				return Cmu.Traits.GetVsRange(Math.Max(Math.Abs(wdcv.Start), Math.Abs(wdcv.Stop)));
			}
			catch
			{
				// Any failure of the lookup falls back to the widest range so the getters still
				// return a resolution.
				return Cmu.Traits.GetVsRange(Cmu.Traits.GetMaxVs());
			}
		}

		/// <summary>
		/// Verifies Cmu voltage source against Cmu.Traits.
		/// </summary>
		/// <param name="value">Cmu voltage source value.</param>
		/// <returns>Valid Cmu voltage source value.</returns>
		private double VerifySource(double value)
		{
			double maxVSrc = Cmu.Traits.GetMaxVs();

			// The limit is symmetric: a value is accepted when its magnitude is at most GetMaxVs,
			// with either sign.
			if (Math.Abs(value) > maxVSrc)
			{
				throw new CmuVSrcOutOfRangeException(Cmu.Traits.Qualifier.Name, maxVSrc);
			}

			return value;
		}

		/// <summary>
		/// Asserts polarity consistency between start and stop in case of WDCV log sweep.
		/// </summary>
		private void AssertLogSweepPolarityConsistency()
		{
			if (!(wdcv.Mode is LogSweepMode))
			{
				return;
			}

			// A product of zero or less means the endpoints differ in sign or one is zero, which a
			// log sweep cannot span.
			if (wdcv.Start * wdcv.Stop <= 0)
			{
				throw new CvLogSweepPolarityException();
			}
		}
        
        /// <summary>
        /// Recalculates Step if Start, Stop, or Scale is updated and the latter is an instance of ExponentialSeries.
        /// </summary>
        private void RecalcStep()
        {
            var e = scale as ExponentialSeries;

            if (e != null)
            {
                // Start and stop are secured first so a NaN endpoint does not reach the sample
                // count calculation.
                wdcv.Step = e.CalcSampleCount(SecureStart(), SecureStop());
            }
        }

        /// <summary>
        /// Gets secured Start.
        /// </summary>
        /// <returns>Gets secured Start. It's clamped to the maximum Cmu V-source unit.</returns>
        private double SecureStart()
        {
            return SecureSource(wdcv.Start, Default.Start);
        }

        /// <summary>
        /// Gets secured Stop.
        /// </summary>
        /// <returns>Gets secured Stop. It's clamped to the maximum Cmu V-source unit.</returns>
        private double SecureStop()
        {
            return SecureSource(wdcv.Stop, Default.Stop);
        }

        /// <summary>
        /// Gets secured Cmu V-source unit.
        /// </summary>
        /// <param name="value">Value to secure.</param>
        /// <param name="fallback">Fallback value used in case value is NaN.</param>
        /// <returns>Gets secured Cmu V-source unit. It's clamped to the maximum Cmu V-source unit.</returns>
        private double SecureSource(double value, double fallback)
        {
            // NaN is replaced by AbsMin of the maximum source and the default, so a NaN stop gives
            // 3 when the maximum is at least 3.
            return double.IsNaN(value) ? AbsMin(Cmu.Traits.GetMaxVs(), fallback) : value;
        }
	}
}
