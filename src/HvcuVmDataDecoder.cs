/*
 * Decodes monitor readings from a voltage-measuring unit whose ADC is fixed at construction to
 * HrHsAdc. Calls that would change or clear the ADC type have no effect. Range codes are turned
 * into full-scale voltages of 1500 or 3000, and only records whose data-type field is X0 are
 * accepted.
 */
using System;

using Verify = Agilent.B1500.Nls.Verify;

using AdcType = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.AdcType;
using DataFmt1XBin8B = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.DataFmt1XBin8B;
using DataFmtXBin4B = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.DataFmtXBin4B;
using DatumDescriptor = Agilent.B1500.DataModels.DatumDescriptor;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class HvcuVmDataDecoder : SmuMonitorDataDecoder
    {
        public HvcuVmDataDecoder() : base(AdcType.HrHsAdc)
        {
        }

        public HvcuVmDataDecoder(DatumDescriptor datumDscr)
            : base(datumDscr, AdcType.HrHsAdc)
        {
        }

        /// <summary>
        /// The requested ADC is ignored and the instance is returned unchanged, so the HrHsAdc type
        /// set in the constructor stays in force.
        /// </summary>
        public override SmuMonitorDataDecoder SetAdcType(AdcType adc)
        {
            return this;
        }

        /// <summary>
        /// Returns the instance without clearing anything, so the ADC type stays HrHsAdc.
        /// </summary>
        public override SmuMonitorDataDecoder InvalidateAdcType()
        {
            return this;
        }

        protected override double GetRangeFullScale(DataFmtXBin4B data)
        {
            // Field C holds the range code; for example, code V3000 gives a full scale of 3000,
            // and any code other than V1500 or V3000 throws ArgumentException.
            switch ((DataFmtXBin4B.VRangeCodes)(int)data.C)
            {
                case DataFmtXBin4B.VRangeCodes.V1500: return 1500;
                case DataFmtXBin4B.VRangeCodes.V3000: return 3000;
                default: throw new ArgumentException();
            }
        }

        protected override double GetRangeFullScale(DataFmt1XBin8B data)
        {
            switch ((DataFmt1XBin8B.VRangeCodes)(int)data.C)
            {
                case DataFmt1XBin8B.VRangeCodes.V1500: return 1500;
                case DataFmt1XBin8B.VRangeCodes.V3000: return 3000;
                default: throw new ArgumentException();
            }
        }

        /// <summary>
        /// Ignores the data and always reports HrHsAdc, matching the fixed type.
        /// </summary>
        protected override AdcType ResolveAdc(DataFmt1XBin8B data)
        {
            return AdcType.HrHsAdc;
        }

        protected override bool TestType(DataFmt1XBin8B data)
        {
            // Field B holds the data type; only X0 passes, and every other type is rejected.
            switch ((DataFmt1XBin8B.DataType)(int)data.B)
            {
                case DataFmt1XBin8B.DataType.X0:
                    return true;
                default:
                    return false;
            }
        }
    }
}
