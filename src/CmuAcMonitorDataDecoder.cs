using System;
using Agilent.B1500.DataModels;
using Agilentcmu = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// The class that implements the decoding of the response data of the CMU AC level monitor.
    /// </summary>
    public class CmuAcMonitorDataDecoder : CmuLevelMonitorDataDecoder
    {
        /// <summary>
        /// Creates a new instance of the <see cref="CmuAcMonitorDataDecoder"/> class.
        /// </summary>
        public CmuAcMonitorDataDecoder()
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="CmuAcMonitorDataDecoder"/> class with the
        /// specified datum descriptor.
        /// </summary>
        /// <param name="datumDscr">
        /// The datum descriptor identifying data decoded by a new decoder.
        /// </param>
        /// <seealso cref="DatumDescriptor"/>
        public CmuAcMonitorDataDecoder(DatumDescriptor datumDscr)
            : base(datumDscr)
        { }

        #region CmuAcMonitorDataDecoder
        /// <summary>
        /// Gets the measurement range full scale.
        /// </summary>
        /// <param name="data">The datum contained in a record of the responses.</param>
        /// <returns>The measurement range full scale.</returns>
        protected override double GetRangeFullScale(Agilentcmu.DataFmtXBin4B data)
        {
            // The range code field C selects the full scale in volts; an unknown code throws.
            switch((Agilentcmu.DataFmtXBin4B.CmAcVRangeCodes)data.C)
            {
                case Agilentcmu.DataFmtXBin4B.CmAcVRangeCodes.M16mV:
                    return 16.0E-3;
                case Agilentcmu.DataFmtXBin4B.CmAcVRangeCodes.M32mV:
                    return 32.0E-3;
                case Agilentcmu.DataFmtXBin4B.CmAcVRangeCodes.M64mV:
                    return 64.0E-3;
                case Agilentcmu.DataFmtXBin4B.CmAcVRangeCodes.M125mV:
                    return 125.0E-3;
                case Agilentcmu.DataFmtXBin4B.CmAcVRangeCodes.M250mV:
                    return 250.0E-3;
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Gets the measurement range full scale.
        /// </summary>
        /// <param name="data">The datum contained in a record of the responses.</param>
        /// <returns>The measurement range full scale.</returns>
        protected override double GetRangeFullScale(Agilentcmu.DataFmt1XBin8B data)
        {
            // The same range table as the XBin4B overload, for the 1XBin8B code enumeration.
            switch((Agilentcmu.DataFmt1XBin8B.CmAcVRangeCodes)data.C)
            {
                case Agilentcmu.DataFmt1XBin8B.CmAcVRangeCodes.M16mV:
                    return 16.0E-3;
                case Agilentcmu.DataFmt1XBin8B.CmAcVRangeCodes.M32mV:
                    return 32.00E-3;
                case Agilentcmu.DataFmt1XBin8B.CmAcVRangeCodes.M64mV:
                    return 64.0E-3;
                case Agilentcmu.DataFmt1XBin8B.CmAcVRangeCodes.M125mV:
                    return 125.0E-3;
                case Agilentcmu.DataFmt1XBin8B.CmAcVRangeCodes.M250mV:
                    return 250.0E-3;
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Tests whether the given datum type is applicable for this decoder class.
        /// </summary>
        /// <param name="data">The datum contained in a record of the responses.</param>
        /// <returns>The value indicating whether the given datum type is applicable.</returns>
        protected override bool TestType(Agilentcmu.DataFmt1XBin8B data)
        {
            Agilentcmu.DataFmt1XBin8B.DataType type =
                Agilentcmu.DataFmt1XBin8B.DataType.CMM_V_AC_LEVEL;

            // Only AC level monitor data match this decoder.
            return data.B == (uint)type;
        }
        #endregion CmuAcMonitorDataDecoder
    }
}
