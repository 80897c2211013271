using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// The class that implements the decoding of the response data of the CMU voltage monitor.
    /// </summary>
    public abstract class CmuLevelMonitorDataDecoder : CmuMonitorDataDecoder
    {
        #region Constant

        /// <summary>
        /// The conversion rate of the numeric count to the actual response.
        /// </summary>
        private const double fmtXBin4BFullCount = 50000;

        /// <summary>
        /// The conversion rate of the numeric count to the actual response.
        /// </summary>
        private const double fmt1XBin8BFullCount = 1000000;

        #endregion Constant

        /// <summary>
        /// Initializes a new instance of the <see cref="CmuLevelMonitorDataDecoder"/> class.
        /// </summary>
        protected CmuLevelMonitorDataDecoder()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CmuLevelMonitorDataDecoder"/> class with
        /// the specified datum descriptor.
        /// </summary>
        /// <param name="datumDscr">
        /// The datum descriptor identifying data decoded by a new decoder.
        /// </param>
        protected CmuLevelMonitorDataDecoder(DatumDescriptor datumDscr)
            : base(datumDscr)
        {}

        #region CmuMonitorDataDecoder

        /// <summary>
        /// Gets the full scaled count corresponding to the given instrument format.
        /// </summary>
        /// <returns>
        /// The full scaled count corresponds to the given instrument format.
        /// </returns>
        protected override double GetFmtXBin4BFullCount()
        {
            // An XBin4B count of 50000 is full scale; for example, 25000 is half of the range full
            // scale.
            return fmtXBin4BFullCount;
        }

        /// <summary>
        /// Gets the full scaled count corresponding to the given instrument format.
        /// </summary>
        /// <returns>
        /// The full scaled count corresponds to the given instrument format.
        /// </returns>
        protected override double GetFmt1XBin8BFullCount()
        {
            // A 1XBin8B count of 1000000 is full scale for the same range.
            return fmt1XBin8BFullCount;
        }

        #endregion CmuMonitorDataDecoder
    }
}
