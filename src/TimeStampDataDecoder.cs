/*
 * Decodes time values from the 8-byte binary data format. TestType accepts only records typed as
 * sampling time, and Decode divides the raw H field by one million. Decoding the 4-byte format
 * always throws NotSupportedException. The default constructor describes the datum as "Time" with
 * a range of 0 to 1, built with the same resolution used for decoded values.
 */
using System;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class TimeStampDataDecoder : ChannelDataDecoder
    {
        public TimeStampDataDecoder()
            : this(CreateDatum("Time", 0, 1))
        {
        }

        public TimeStampDataDecoder(Agilent.B1500.DataModels.DatumDescriptor datumDscr) :
            base(datumDscr)
        {
        }

        /// <summary>
        /// Timestamps have no 4-byte form here, so any call throws.
        /// </summary>
        public override Agilent.B1500.DataModels.IQualifiedDouble Decode (Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.DataFmtXBin4B data)
        {
            throw new NotSupportedException ();
        }

        //6 decimal place accuracy
        const ulong fmt1XBin8BFullCount = 1000000; //10^6

        /// <summary>
        /// A raw H equal to this sentinel decodes to NaN instead of being scaled.
        /// </summary>
        const ulong fmt1XBin8BNaN = 18446603336221196288UL;

        /// <summary>
        /// Attached as the resolution of every decoded value and of both bounds built by
        /// CreateDatum.
        /// </summary>
        const double resolution = 1.0E-5;

        public override Agilent.B1500.DataModels.IQualifiedDouble Decode (Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.DataFmt1XBin8B data)
        {
            // The sentinel is tested before the signed cast, because H is reinterpreted as a long
            // and top-bit values would otherwise turn negative. Example: H = 2500000 gives 2500000
            // / 1000000 = 2.5.
            double val = (data.H == fmt1XBin8BNaN ? double.NaN : (long)data.H / ((double)fmt1XBin8BFullCount));
            return new Agilent.B1500.DataModels.QualifiedDouble (val, int.MaxValue, resolution, new Agilent.B1500.DataModels.ValidValidityQualifier ());
        }

        protected override bool TestType(Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.DataFmt1XBin8B data)
        {
            Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.DataFmt1XBin8B.DataType samplingTime = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.DataFmt1XBin8B.DataType.SamplingTime;
            return data.B == samplingTime;
        }

        /// <summary>
        /// Both bounds share the decoder's resolution and a valid qualifier, so a caller supplies
        /// only the name and the numeric limits.
        /// </summary>
        public static Agilent.B1500.DataModels.DatumDescriptor CreateDatum(string name, double minimum, double maximum)
        {
            return new Agilent.B1500.DataModels.DatumDescriptor(name, (string)null
                                       , Agilent.B1500.DataModels.PhysicalUnit.Time
                                       , new Agilent.B1500.DataModels.QualifiedDoubleRange(new Agilent.B1500.DataModels.QualifiedDouble(minimum, int.MaxValue, resolution, new Agilent.B1500.DataModels.ValidValidityQualifier())
                                                        , new Agilent.B1500.DataModels.QualifiedDouble(maximum, int.MaxValue, resolution, new Agilent.B1500.DataModels.ValidValidityQualifier())));
        }
    }
}
