/*
 * Decodes monitored voltage readings from two binary data formats by giving the shared
 * SmuMonitorDataDecoder base a full-scale value for each voltage range code and a data-type test.
 * Both GetRangeFullScale overloads map the same seven range codes to the same full-scale volts, so
 * adding a range means adding it to both.
 */
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class HrSmuVmDataDecoder : SmuMonitorDataDecoder
    {
        public HrSmuVmDataDecoder()
        {
        }

        /// <summary>
        /// Hands the datum descriptor straight to the base decoder and keeps no state of its own.
        /// </summary>
        public HrSmuVmDataDecoder(
            DataModels.DatumDescriptor datumDscr
        )
            : base( datumDscr )
        {
        }

        protected override double GetRangeFullScale(
            DataFmtXBin4B data
        )
        {
            // The range code sits in field C and is cast to the 4-byte format's enum; for example
            // Range20V returns 20 and Range050mV returns 0.5. Any code outside the seven listed
            // throws ArgumentException instead of producing a scale.
            switch ( (DataFmtXBin4B.VRangeCodes)data.C )
            {
                case DataFmtXBin4B.VRangeCodes.Range020mV:
                    return .2;
                case DataFmtXBin4B.VRangeCodes.Range050mV:
                    return .5;
                case DataFmtXBin4B.VRangeCodes.Range02V:
                    return 2;
                case DataFmtXBin4B.VRangeCodes.Range05V:
                    return 5;
                case DataFmtXBin4B.VRangeCodes.Range20V:
                    return 20;
                case DataFmtXBin4B.VRangeCodes.Range40V:
                    return 40;
                case DataFmtXBin4B.VRangeCodes.Range100V:
                    return 100;
                default:
                    throw new System.ArgumentException();
            }
        }

        protected override double GetRangeFullScale(
            DataFmt1XBin8B data
        )
        {
            // Same mapping as the 4-byte overload but read through the 8-byte format's enum, so
            // the two switches must be kept in step.
            switch ( (DataFmt1XBin8B.VRangeCodes)data.C )
            {
                case DataFmt1XBin8B.VRangeCodes.Range020mV:
                    return .2;
                case DataFmt1XBin8B.VRangeCodes.Range050mV:
                    return .5;
                case DataFmt1XBin8B.VRangeCodes.Range02V:
                    return 2;
                case DataFmt1XBin8B.VRangeCodes.Range05V:
                    return 5;
                case DataFmt1XBin8B.VRangeCodes.Range20V:
                    return 20;
                case DataFmt1XBin8B.VRangeCodes.Range40V:
                    return 40;
                case DataFmt1XBin8B.VRangeCodes.Range100V:
                    return 100;
                default:
                    throw new System.ArgumentException();
            }
        }

        protected override bool TestType(
            DataFmt1XBin8B data
        )
        {
            // Field B holds the data type, and only HrSmuVmData passes, so other 8-byte records
            // are rejected by this decoder.
            return (DataFmt1XBin8B.DataType)data.B == DataFmt1XBin8B.DataType.HrSmuVmData;
        }
    }
}
