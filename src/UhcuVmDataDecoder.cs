using System;
using Is = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Bc = Agilent.B1500.DataModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Concrete decoder of "VM Read" command. Uses HRHS ADC.
    /// </summary>
    public class UhcuVmDataDecoder : SmuMonitorDataDecoder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UhcuVmDataDecoder"/> class.
        /// Uses HRHS ADC.
        /// </summary>
        public UhcuVmDataDecoder()
            : base(Is.AdcType.HrHsAdc)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UhcuVmDataDecoder"/> class.
        /// Uses HRHS ADC.
        /// </summary>
        public UhcuVmDataDecoder(Bc.DatumDescriptor datumDscr)
            : base(datumDscr, Is.AdcType.HrHsAdc)
        {
        }

        /// <summary>
        /// This method doesn't have an effect.
        /// </summary>
        /// <param name="adc">ADC.</param>
        /// <returns>This instance.</returns>
        public override SmuMonitorDataDecoder SetAdcType(Is.AdcType adc)
        {
            // Ignored on purpose, so the HRHS ADC chosen in the constructor is always the one used
            // for decoding.
            return this;
        }

        /// <summary>
        /// This method doesn't have an effect.
        /// </summary>
        /// <returns>This instance.</returns>
        public override SmuMonitorDataDecoder InvalidateAdcType()
        {
            // Also a no-op. The ADC type cannot be invalidated, so it stays HRHS.
            return this;
        }

        /// <summary>
        /// Gets range full scale.
        /// </summary>
        /// <param name="data">Measured data.</param>
        /// <returns>Full scale. Volt.</returns>
        protected override double GetRangeFullScale(
                                    Is.DataFmtXBin4B data)
        {
            Is.DataFmtXBin4B.VRangeCodes codes =
                (Is.DataFmtXBin4B.VRangeCodes)data.C;

            // The 100 V code is the only range this decoder accepts. Its full scale scales the raw
            // reading.
            if (codes == Is.DataFmtXBin4B.VRangeCodes.Vs100V) {

                return 100.0;
            }

            // Any other range code cannot belong to this unit's voltage readings, so it is
            // rejected rather than scaled.
            throw new ArgumentException();
        }

        /// <summary>
        /// Gets range full scale.
        /// </summary>
        /// <param name="data">Measured data.</param>
        /// <returns>Full scale. Volt.</returns>
        protected override double GetRangeFullScale(
                                    Is.DataFmt1XBin8B data)
        {
            Is.DataFmt1XBin8B.VRangeCodes codes =
                (Is.DataFmt1XBin8B.VRangeCodes)data.C;

            if (codes == Is.DataFmt1XBin8B.VRangeCodes.Vs100V) {

                return 100.0;
            }

            // Like the 4-byte format, the 8-byte format rejects every range code except 100 V.
            throw new ArgumentException();
        }

        /// <summary>
        /// Gets constant HRHS ADC.
        /// </summary>
        /// <param name="data">Measured data.</param>
        /// <returns>HRHS ADC.</returns>
        protected override Is.AdcType ResolveAdc(
                                    Is.DataFmt1XBin8B data)
        {
            // The ADC field of the data is not read. The result is always HRHS, to match the
            // constructor.
            return Is.AdcType.HrHsAdc;
        }

        /// <summary>
        /// Tests if the current measured data is VM Read Data.
        /// </summary>
        /// <param name="data">Measured data.</param>
        /// <returns>
        /// True if it is at least VM Read Data.
        /// False otherwise.
        /// </returns>
        protected override bool TestType(Is.DataFmt1XBin8B data)
        {
            Is.DataFmt1XBin8B.DataType type = (Is.DataFmt1XBin8B.DataType)data.B;

            // Only records whose type is voltage count as VM read data. Current or other types are
            // not decoded here.
            if (type == Is.DataFmt1XBin8B.DataType.Voltage) {

                return true;
            }

            return false;
        }
    }
}
