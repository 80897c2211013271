/*
 * Specialises SmuMonitorDataDecoder so the ADC type is fixed at HrHsAdc: both constructors pass
 * it, SetAdcType and InvalidateAdcType return the decoder unchanged, and ResolveAdc always answers
 * HrHsAdc. Full scale is picked per range code in both binary formats, and TestType decides which
 * 8-byte records this decoder accepts.
 */
using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
    public class UhcuImDataDecoder : SmuMonitorDataDecoder {

        public UhcuImDataDecoder() : base(AdcType.HrHsAdc) {}

        public UhcuImDataDecoder(DatumDescriptor datumDscr) : base (datumDscr, AdcType.HrHsAdc) {}

        /// <summary>
        /// The requested ADC is ignored, so chained calls keep HrHsAdc.
        /// </summary>
        public override SmuMonitorDataDecoder SetAdcType(AdcType adc) {
            return this;
        }

        public override SmuMonitorDataDecoder InvalidateAdcType() {
            return this;
        }

        protected override double GetRangeFullScale(DataFmtXBin4B data) {
            // Only two range codes are known: HriRange gives 500 and HswWIRange gives 2000. Any
            // other code throws ArgumentException.
            switch (data.RangeCode) {
            case DataFmtXBin4B.IRangeCodes.HriRange:
                return 500d;
            case DataFmtXBin4B.IRangeCodes.HswWIRange:
                return 2000d;
            default:
                throw new ArgumentException();
            }
        }

        protected override double GetRangeFullScale(DataFmt1XBin8B data) {
            switch (data.RangeCode) {
            case DataFmt1XBin8B.IRangeCodes.HRI_RANGE:
                return 500d;
            case DataFmt1XBin8B.IRangeCodes.HSW_WI_RANGE:
                return 2000d;
            default:
                throw new ArgumentException();
            }
        }

        protected override AdcType ResolveAdc(DataFmt1XBin8B data) {
            return AdcType.HrHsAdc;
        }

        protected override bool TestType(DataFmt1XBin8B data) {
            // Only the DC_UI and DC_CV_UI data types are accepted; every other type returns false.
            switch (data.Type) {
            case DataFmt1XBin8B.DataType.DC_UI:
            case DataFmt1XBin8B.DataType.DC_CV_UI:
                return true;
            default:
                return false;
            }
        }
    }
}
