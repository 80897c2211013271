/*
 * Decodes current-monitor readings from the B1512A into doubles by filling in the
 * instrument-specific parts of SmuMonitorDataDecoder. The ADC is fixed to HrHsAdc through both
 * constructors and ResolveAdc, and SetAdcType and InvalidateAdcType leave it in place. Both
 * GetRangeFullScale overloads turn the range code in field C into a full scale in amperes, from 10
 * uA to 20 A. TestType accepts 8-byte data marked either as normal IM or as the auto-ranging value
 * format.
 */
using InterOp = Agilent.B1500.InterOpModels.TalroBex;
using Generic = Agilent.B1500.Instrumentation.Models.Generic;
using TalroBex = Agilent.B1500.Instrumentation.Models.TalroBex;
using exProvider = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using exIntrinsic = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;
using Agilent.B1500.DataModels.ServiceInterface;
using System;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// The equipment-specific IMU data decoder to convert measurement data of B1512A to floating point format.
    /// </summary>
    public class HcSmuImDataDecoder : SmuMonitorDataDecoder
    {
        /// <summary>
        /// Constructs object.
        /// </summary>
        public HcSmuImDataDecoder()
            : base(TalroBex.Intrinsics.AdcType.HrHsAdc)
        {
        }

        /// <summary>
        /// Constructs object.
        /// </summary>
        /// <param name="datumDscr">Specify the DatumDescriptor.</param>
        public HcSmuImDataDecoder(DataModels.DatumDescriptor datumDscr)
            : base(datumDscr, TalroBex.Intrinsics.AdcType.HrHsAdc)
        {
        }

        /// <summary>
        /// Sets the A/D type.<p/>
        /// Does nothing.
        /// </summary>
        /// <param name="adc">Specify the A/D converter.</param>
        /// <returns>Returns "this".</returns>
        public override SmuMonitorDataDecoder SetAdcType(TalroBex.Intrinsics.AdcType adc)
        {
            // The adc argument is ignored, so the HrHsAdc set at construction stays in force;
            // returning this keeps chained calls working.
            return this;
        }

        /// <summary>
        /// Invalidates the A/D type.<p/>
        /// Does nothing.
        /// </summary>
        /// <returns>Returns "this".</returns>
        public override SmuMonitorDataDecoder InvalidateAdcType()
        {
            // Leaves the ADC setting unchanged, since ResolveAdc returns HrHsAdc regardless.
            return this;
        }

        protected override double GetRangeFullScale(TalroBex.Intrinsics.DataFmtXBin4B data)
        {
            // Maps each of the seven current range codes to amperes, for example Range100mA to 0.1
            // and Range20A to 20.0. An unlisted code throws ArgumentException.
            switch ((TalroBex.Intrinsics.DataFmtXBin4B.IRangeCodes)data.C)
            {
                case TalroBex.Intrinsics.DataFmtXBin4B.IRangeCodes.Range10uA:
                    return 10e-6;
                case TalroBex.Intrinsics.DataFmtXBin4B.IRangeCodes.Range100uA:
                    return 100e-6;
                case TalroBex.Intrinsics.DataFmtXBin4B.IRangeCodes.Range1mA:
                    return 1e-3;
                case TalroBex.Intrinsics.DataFmtXBin4B.IRangeCodes.Range10mA:
                    return 10e-3;
                case TalroBex.Intrinsics.DataFmtXBin4B.IRangeCodes.Range100mA:
                    return 100e-3;
                case TalroBex.Intrinsics.DataFmtXBin4B.IRangeCodes.Range1A:
                    return 1.0;
                case TalroBex.Intrinsics.DataFmtXBin4B.IRangeCodes.Range20A:
                    return 20.0;
                default:
                    throw new System.ArgumentException();
            }
        }

        protected override double GetRangeFullScale(TalroBex.Intrinsics.DataFmt1XBin8B data)
        {
            // Uses the same seven-entry table for the 8-byte format, read through its own
            // IRangeCodes enum, so both formats give the same full scale for the same range.
            switch ((TalroBex.Intrinsics.DataFmt1XBin8B.IRangeCodes)data.C)
            {
                case TalroBex.Intrinsics.DataFmt1XBin8B.IRangeCodes.Range10uA:
                    return 10e-6;
                case TalroBex.Intrinsics.DataFmt1XBin8B.IRangeCodes.Range100uA:
                    return 100e-6;
                case TalroBex.Intrinsics.DataFmt1XBin8B.IRangeCodes.Range1mA:
                    return 1e-3;
                case TalroBex.Intrinsics.DataFmt1XBin8B.IRangeCodes.Range10mA:
                    return 10e-3;
                case TalroBex.Intrinsics.DataFmt1XBin8B.IRangeCodes.Range100mA:
                    return 100e-3;
                case TalroBex.Intrinsics.DataFmt1XBin8B.IRangeCodes.Range1A:
                    return 1.0;
                case TalroBex.Intrinsics.DataFmt1XBin8B.IRangeCodes.Range20A:
                    return 20.0;
                default:
                    throw new System.ArgumentException();
            }
        }

        protected override TalroBex.Intrinsics.AdcType ResolveAdc(TalroBex.Intrinsics.DataFmt1XBin8B data)
        {
            // The 8-byte data is not inspected; every reading resolves to the same ADC type.
            return TalroBex.Intrinsics.AdcType.HrHsAdc;
        }

        protected override bool TestType(TalroBex.Intrinsics.DataFmt1XBin8B data)
        {
            TalroBex.Intrinsics.DataFmt1XBin8B.DataType type = (TalroBex.Intrinsics.DataFmt1XBin8B.DataType)data.B;
            // Field B holds the data type. NormalIM and AutoRanging_Val_Fmt are both accepted, and
            // any other type returns false.
            if (type == TalroBex.Intrinsics.DataFmt1XBin8B.DataType.NormalIM || type == TalroBex.Intrinsics.DataFmt1XBin8B.DataType.AutoRanging_Val_Fmt)
            {
                return true;
            }

            return false;
        }
    }
}
