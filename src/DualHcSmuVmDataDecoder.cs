/*
 * Decodes voltage-monitor readings from a high-current SMU on the dual-SMU bias path into doubles
 * by filling in the instrument-specific parts of SmuMonitorDataDecoder. The A/D converter is
 * pinned to HrHsAdc: both constructors pass it to the base, ResolveAdc always returns it, and
 * SetAdcType and InvalidateAdcType leave it unchanged. The two GetRangeFullScale overloads map the
 * range code in each raw format's C field to a full scale in volts. TestType accepts only 8-byte
 * data whose B field marks normal VM.
 */
using TalroBex = Agilent.B1500.Instrumentation.Models.TalroBex;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// The equipment-specific VMU data decoder to convert measurement data of high-cap SMU on dual-SMU bias path to double format.
    /// </summary>
    public class DualHcSmuVmDataDecoder : SmuMonitorDataDecoder
    {
        /// <summary>
        /// Constructs object.
        /// </summary>
        public DualHcSmuVmDataDecoder()
            : base(TalroBex.Intrinsics.AdcType.HrHsAdc)
        {
        }

        /// <summary>
        /// Constructs object.
        /// </summary>
        /// <param name="datumDscr">Specify the DatumDescriptor.</param>
        public DualHcSmuVmDataDecoder(DataModels.DatumDescriptor datumDscr)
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
            // The adc argument is ignored, so the HrHsAdc chosen in the constructor stays in
            // force; returning this keeps chained calls working.
            return this;
        }

        /// <summary>
        /// Invalidates the A/D type.<p/>
        /// Does nothing.
        /// </summary>
        /// <returns>Returns "this".</returns>
        public override SmuMonitorDataDecoder InvalidateAdcType()
        {
            // Nothing is cleared, so the decoder still resolves HrHsAdc afterwards.
            return this;
        }

        protected override double GetRangeFullScale(TalroBex.Intrinsics.DataFmtXBin4B data)
        {
            // The 4-byte format carries the voltage range in C. For example, code Range20 yields
            // 20.0, and any code outside the four listed ranges throws ArgumentException.
            switch ((TalroBex.Intrinsics.DataFmtXBin4B.VRangeCodes)data.C)
            {
                case TalroBex.Intrinsics.DataFmtXBin4B.VRangeCodes.Range0_2:
                    return 0.2;
                case TalroBex.Intrinsics.DataFmtXBin4B.VRangeCodes.Range2:
                    return 2.0;
                case TalroBex.Intrinsics.DataFmtXBin4B.VRangeCodes.Range20:
                    return 20.0;
                case TalroBex.Intrinsics.DataFmtXBin4B.VRangeCodes.Range40:
                    return 40.0;
                default:
                    throw new System.ArgumentException();
            }
        }

        protected override double GetRangeFullScale(TalroBex.Intrinsics.DataFmt1XBin8B data)
        {
            // Uses the same table as the 4-byte overload, read through the 8-byte format's own
            // VRangeCodes, so both formats give 0.2, 2, 20 and 40 for the same ranges.
            switch ((TalroBex.Intrinsics.DataFmt1XBin8B.VRangeCodes)data.C)
            {
                case TalroBex.Intrinsics.DataFmt1XBin8B.VRangeCodes.Range0_2:
                    return 0.2;
                case TalroBex.Intrinsics.DataFmt1XBin8B.VRangeCodes.Range2:
                    return 2.0;
                case TalroBex.Intrinsics.DataFmt1XBin8B.VRangeCodes.Range20:
                    return 20.0;
                case TalroBex.Intrinsics.DataFmt1XBin8B.VRangeCodes.Range40:
                    return 40.0;
                default:
                    throw new System.ArgumentException();
            }
        }

        protected override TalroBex.Intrinsics.AdcType ResolveAdc(TalroBex.Intrinsics.DataFmt1XBin8B data)
        {
            return TalroBex.Intrinsics.AdcType.HrHsAdc;
        }

        protected override bool TestType(TalroBex.Intrinsics.DataFmt1XBin8B data)
        {
            // Only NormalVM in field B counts as this decoder's data type; any other type code
            // returns false.
            if ((TalroBex.Intrinsics.DataFmt1XBin8B.DataType)data.B == TalroBex.Intrinsics.DataFmt1XBin8B.DataType.NormalVM)
            {
                return true;
            }

            return false;
        }
    }
}
