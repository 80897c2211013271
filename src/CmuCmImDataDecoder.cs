/*
 * Decodes the imaginary part of a CMU immittance reading and stores it in a shared
 * CmuCmDataConverter instead of returning it. Decode always returns null. The value reaches
 * callers only when the converter's Convert pairs it with the real part written by the companion
 * decoder.
 */
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.DataModels;
using System;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class CmuCmImDataDecoder : CmuMonitorDataDecoder, IConvertableDataDecoder
    {
        #region Construction
        public CmuCmImDataDecoder(CmuCmDataConverter converter)
        {
            Throw.ForNull(converter);
            this.converter = converter;
        }

        public CmuCmImDataDecoder(DatumDescriptor datumDscr, CmuCmDataConverter converter)
            : base(datumDscr)
        {
            Throw.ForNull(converter);
            this.converter = converter;
        }
        #endregion

        #region ChannelDataDecoder Overridables
        public override IQualifiedDouble Decode(DataFmtXBin4B data)
        {
            IQualifiedDouble qualDouble = base.Decode(data);
            // In the 4-byte format, a B of 0 marks impedance and any other B marks admittance.
            if (data.B == 0U)
            {
                converter.ImpedanceImData = qualDouble;
            }
            else
            {
                converter.AdmittanceImData = qualDouble;
            }
            return null;
        }

        public override IQualifiedDouble Decode(DataFmt1XBin8B data)
        {
            IQualifiedDouble qualDouble = base.Decode(data);
            // Masking the low bit groups the type codes in pairs: 12 and 13 count as impedance, 14
            // and 15 as admittance. Any other code stores nothing.
            if ((data.B & 0xFE) == 12)
            {
                converter.ImpedanceImData = qualDouble;
            }
            else if ((data.B & 0xFE) == 14)
            {
                converter.AdmittanceImData = qualDouble;
            }
            return null;
        }
        #endregion

        #region IConvertableDataDecoder Members
        public IChannelDataConverter Converter { get { return converter; } }
        #endregion

        #region CmuMonitorDataDecoder Overridables
        protected override double GetFmtXBin4BFullCount()
        {
            return 4096;
        }

        protected override double GetFmt1XBin8BFullCount()
        {
            return 0x1000000;
        }

        protected override double GetRangeFullScale(DataFmtXBin4B data)
        {
            // C is a 5-bit signed decade. A C of 3 gives 10^3, and 0x1E gives 30 - 32 = -2, so
            // 0.01.
            return Math.Pow(10, (data.C < 0x10) ? (int)data.C : ((int)data.C) - 0x20);
        }

        protected override double GetRangeFullScale(DataFmt1XBin8B data)
        {
            // C is an 8-bit signed decade. A C of 0xF4 gives 244 - 256 = -12, so 1e-12.
            return Math.Pow(10, (data.C < 0x80) ? (int)data.C : ((int)data.C) - 0x100);
        }

        protected override bool TestType(DataFmt1XBin8B data)
        {
            // Only odd codes 0x0D and 0x0F are accepted, and the real-part decoder accepts the
            // even codes.
            ulong typeImpedanceIm = 0x0D;
            ulong typeAdmittanceIm = 0x0F;
            return data.B == typeImpedanceIm || data.B == typeAdmittanceIm;
        }
        #endregion

        #region Private Members
        private CmuCmDataConverter converter;
        #endregion
    }
}
