using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// The class that implements the decoding of the response data of the CMM AC level monitor.
    /// </summary>
    public class CmuAcDataDecoder : CmuMonitorDataDecoder
    {
        /// <summary>
        /// The full scaled count of the 1XBin8B format.
        /// </summary>
        private const double fmt1XBin8BFullCount = 1000;

        /// <summary>
        /// The measurement resolution of 1 mA
        /// </summary>
        private const double resolution = 1E-3;

        /// <summary>
        /// Creates a new instance of the <see cref="CmuAcDataDecoder"/> class.
        /// </summary>
        public CmuAcDataDecoder()
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="CmuAcDataDecoder"/> class with the specified
        /// datum descriptor.
        /// </summary>
        /// <param name="datumDscr">The datum descriptor identifying data decoded by a new decoder.
        /// </param>
        /// <seealso cref="DatumDescriptor"/>
        public CmuAcDataDecoder(DatumDescriptor datumDscr)
            : base(datumDscr)
        { }

        /// <summary>
        /// Creates the value from the given datum.
        /// </summary>
        /// <param name="data">The datum contained in a record of the responses.</param>
        /// <param name="validity">The validity of the data.</param>
        /// <returns>The value from the given datum.</returns>
        protected override IQualifiedDouble CreateValue(
            DataFmt1XBin8B data,
            ValidityQualifier validity)
        {
            //Get the datum value.
            double count = GetCount(data);

            // The count is scaled by the fixed full count of 1000, so a count of 250 yields 0.25;
            // no range code is involved, which is why the range full scale overloads are not
            // supported here.
            return new QualifiedDouble(
                (double)count / (double)GetFmt1XBin8BFullCount(),
                Int32.MaxValue,
                resolution,
                validity);
        }

        /// <summary>
        /// Gets the measurement range full scale.
        /// </summary>
        /// <param name="data">The datum contained in a record of the responses.</param>
        /// <returns>The measurement range full scale.</returns>
        protected override double GetRangeFullScale(DataFmtXBin4B data)
        {
            // This decoder only handles the 1XBin8B format, so asking for an XBin4B range full
            // scale is rejected.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the measurement range full scale.
        /// </summary>
        /// <param name="data">The datum contained in a record of the responses.</param>
        /// <returns>The measurement range full scale.</returns>
        protected override double GetRangeFullScale(DataFmt1XBin8B data)
        {
            // The value is scaled by the fixed full count alone, so no range full scale exists for
            // this datum.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the full scaled count corresponding to the given instrument format.
        /// </summary>
        /// <returns>
        /// The full scaled count corresponds to the given instrument format.
        /// </returns>
        protected override double GetFmtXBin4BFullCount()
        {
            // Only the 1XBin8B full count is defined for this decoder; the XBin4B path is
            // rejected.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the full scaled count corresponding to the given instrument format.
        /// </summary>
        /// <returns>
        /// The full scaled count corresponds to the given instrument format.
        /// </returns>
        protected override double GetFmt1XBin8BFullCount()
        {
            return fmt1XBin8BFullCount;
        }

        /// <summary>
        /// Tests whether the given datum type is applicable for this decoder class.
        /// </summary>
        /// <param name="data">The datum contained in a record of the responses.</param>
        /// <returns>The value indicating whether the given datum type is applicable.</returns>
        protected override bool TestType(DataFmt1XBin8B data)
        {
            // Only data whose type field equals the capacitance integration type are accepted;
            // every other type is left to other decoders.
            DataFmt1XBin8B.DataType type = DataFmt1XBin8B.DataType.CMM_V_CAP_INTEG;

            return data.B == (uint)type;
        }
    }
}
