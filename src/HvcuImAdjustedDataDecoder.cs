namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    using Agilent.B1500.DataModels;
    using Agilent.B1500.Instrumentation.Models.Spa.Intrinsics;
    using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

	/// <summary>
	/// Decoders to set up Hvcu ADC sweep data values.
	/// </summary>
	public class HvcuImAdjustedDataDecoder : HvcuImDataDecoder
	{
        #region Private field

        /// <summary>
        /// Offset data handed to this decoder; the constructors never leave it null, and the
        /// parameterless-offset constructor supplies a default instance.
        /// </summary>
        private SmuIOffsetInfo offsetInfo;

        #endregion

        /// <summary>
		/// Initializes new instance of the HvcuImAdjustedDataDecoder class.
		/// </summary>
		/// <param name="datumDscr">The descriptor of datum.</param>
		public HvcuImAdjustedDataDecoder(DatumDescriptor datumDscr) : this(datumDscr, new SmuIOffsetInfo()) { }

        /// <summary>
		/// Initializes new instance of the HvcuImAdjustedDataDecoder class.
		/// </summary>
		/// <param name="datumDscr">The descriptor of datum.</param>
		/// <param name="offsetInfo">The SmuIOffsetInfo.</param>
		public HvcuImAdjustedDataDecoder(DatumDescriptor datumDscr, SmuIOffsetInfo offsetInfo) :
            base(datumDscr)
        {
            // Rejecting null here lets later code use the offset info without checking it again.
            Throw.ForNull(offsetInfo);
            this.offsetInfo = offsetInfo;
        }

		// Add override methods of IAdcDataObtainer
		#region IAdsDataObtainer member overrides

		/// <summary>
		/// Tries to decode four-bytes-data into an instance of IQualifiedDouble interface.
		/// </summary>
		/// <param name="data">The ADC data from instrument.</param>
		/// <returns>an instance of IQualifiedDouble interface.</returns>
		public override IQualifiedDouble Decode(DataFmtXBin4B data)
		{
			// Meaningless to decode, as this does not have 4 bytes
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Create instance of QualifiedDouble converted value from raw data and data readback validity.
		/// </summary>
		/// <param name="data">Instance of instrument returned ADC/SMU measurement raw data wrapper.</param>
		/// <param name="validity">Readback data validity</param>
		/// <returns>Instance that wraps converted value (double) from raw data and data readback validity</returns>
		protected override IQualifiedDouble CreateValue(DataFmt1XBin8B data, ValidityQualifier validity)
        {
            // The value read here is not used, so the result comes entirely from the base
            // conversion of the same data and validity.
            double c = data.C;
            return base.CreateValue(data, validity);
        }
        #endregion
    }
}
