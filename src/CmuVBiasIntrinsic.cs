namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	using System;
	using System.Xml.Serialization;


	using DataModels;
	using Intrinsics;
	using ServiceInterface;


	/// <summary>
	/// Represents the bias setups of a CMU.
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
	[XmlRoot("CmuVBiasIntrinsic", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class CmuVBiasIntrinsic : SetupIntrinsic, ICmuVBiasIntrinsic
	{
		/// <summary>
		/// Carries the channel and source voltage for the DCV command; DcvIO clones it on every get
		/// and set.
		/// </summary>
		private Cmu cmu;
		private Dcv dcv;


		/// <summary>
		/// Returns a new instance.
		/// </summary>
		public CmuVBiasIntrinsic() : this(new VirtualCmu())
		{
		}

		/// <summary>
		/// Returns a new instance.
		/// </summary>
		/// <param name="cmu">Channel module associated with new instance.</param>
		public CmuVBiasIntrinsic(Cmu cmu)
		{
			Throw.ForNull(cmu);
			this.cmu = cmu;
			// Source is left at Dcv's own default until SetSource runs.
			dcv = new Dcv();
		}

        /// <summary>
        /// Returns a new instance from the specified one.
        /// </summary>
        /// <param name="x">The instance from which this instance creates.</param>
		protected CmuVBiasIntrinsic(CmuVBiasIntrinsic x) : base(x)
		{
			cmu = x.cmu;
			// The Dcv is cloned but the Cmu reference is shared with the source instance.
			dcv = (Dcv)x.dcv.Clone();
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
		public Dcv DcvIO
		{
			get
			{
				return (Dcv)dcv.Clone();
			}

			set
			{
				dcv = (Dcv)Verify.NotNull(value).Clone();
			}
		}


		/// <summary>
		/// Represents Source.
		/// </summary>
		[XmlIgnore]
		public IQualifiedDouble Source
		{
			get
			{
				return GetSource();
			}

			set
			{
				SetSource(value);
			}
		}


		/// <summary>
		/// Verifies the state of this instance.
		///
		/// Throws an exception if this instance has invalid state to satisfy constraint that are not enforced by setters.
		/// </summary>
		public CmuVBiasIntrinsic Inspect()
		{
			// Repeats the limit check for values that reached dcv through DcvIO or deserialization
			// without going through SetSource.
			VerifySource(dcv.Source);
			return this;
		}

		/// <summary>
		/// Converts this object's state to DCV command.
		/// </summary>
		/// <returns>Command for DCV.</returns>
		public ICommand ToCommand()
		{
			// Writes the current channel into the held dcv and returns it uncopied.
			dcv.Channel = Cmu.Channel;
			return dcv;
		}

        /// <summary>
        /// Returns a copy of this object.
        /// </summary>
        /// <returns>Deep copy of this object, in which change of the original object does not affect the copy.</returns>
        public override object Clone()
        {
            return new CmuVBiasIntrinsic(this);
        }


		/// <summary>
		/// Gets Source.
		/// </summary>
		/// <returns>Gets Source.</returns>
		protected IQualifiedDouble GetSource()
		{
			// Unlike the sweep version there is no fallback here, so a Source outside every range
			// propagates whatever GetVsRange throws.
			return CreateQualifiedDouble(dcv.Source, GetSourceRange().Resolution);
		}

		/// <summary>
		/// Sets Source.
		/// </summary>
		/// <param name="value">New Source.</param>
		protected void SetSource(IQualifiedDouble value)
		{
			// Null is taken as a 0 V bias.
			dcv.Source = VerifySource(value == null ? 0 : value.Value);
		}

		/// <summary>
		/// Gets CMU voltage source range that includes Source.
		/// </summary>
		/// <returns>CMU voltage source range that includes Source.</returns>
		private CmuVsRange GetSourceRange()
		{
			return Cmu.Traits.GetVsRange(dcv.Source);
		}

		/// <summary>
		/// Verifies Cmu voltage source against Cmu.Traits.
		/// </summary>
		/// <param name="value">Cmu voltage source value.</param>
		/// <returns>Valid Cmu voltage source value.</returns>
		private double VerifySource(double value)
		{
			double maxVSrc = Cmu.Traits.GetMaxVs();

			// Accepts any value whose magnitude is within GetMaxVs, of either sign.
			if (Math.Abs(value) > maxVSrc)
			{
				throw new CmuVSrcOutOfRangeException(Cmu.Traits.Qualifier.Name, maxVSrc);
			}

			return value;
		}
	}
}
