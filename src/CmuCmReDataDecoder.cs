/*
 * Decodes the real part of a CMU immittance reading into a shared CmuCmDataConverter and returns
 * null. SelectDatumSet takes this decoder's converter and hands it to the imaginary-part decoder,
 * so both halves of a reading land in one object.
 */
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.DataModels;
using System;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class CmuCmReDataDecoder : CmuMonitorDataDecoder, IConvertableDataDecoder
    {
        #region Construction
        public CmuCmReDataDecoder(CmuCmDataConverter converter)
        {
            Throw.ForNull(converter);
            this.converter = converter;
        }

        public CmuCmReDataDecoder(DatumDescriptor datumDscr, CmuCmDataConverter converter)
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
            // A B of 0 sends the value to the impedance slot, and any other B sends it to the
            // admittance slot.
            if (data.B == 0U)
            {
                converter.ImpedanceReData = qualDouble;
            }
            else
            {
                converter.AdmittanceReData = qualDouble;
            }
            return null;
        }

        public override IQualifiedDouble Decode(DataFmt1XBin8B data)
        {
            IQualifiedDouble qualDouble = base.Decode(data);
            // Codes 12 and 13 both pass the mask as impedance, and 14 and 15 as admittance. Other
            // codes leave the converter unchanged.
            if ((data.B & 0xFE) == 12)
            {
                converter.ImpedanceReData = qualDouble;
            }
            else if ((data.B & 0xFE) == 14)
            {
                converter.AdmittanceReData = qualDouble;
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
            // The exponent is C taken as a 5-bit signed number. A C of 0x11 gives 17 - 32 = -15,
            // so 1e-15.
            return Math.Pow(10, (data.C < 0x10) ? (int)data.C : ((int)data.C) - 0x20);
        }

        protected override double GetRangeFullScale(DataFmt1XBin8B data)
        {
            // The exponent is C taken as an 8-bit signed number. A C of 0x7F gives 1e127, and 0x80
            // gives 1e-128.
            return Math.Pow(10, (data.C < 0x80) ? (int)data.C : ((int)data.C) - 0x100);
        }

        protected override bool TestType(DataFmt1XBin8B data)
        {
            // Only even codes 0x0C and 0x0E are accepted here, and the odd codes belong to the
            // imaginary-part decoder.
            ulong typeImpedanceRe = 0x0C;
            ulong typeAdmittanceRe = 0x0E;
            return data.B == typeImpedanceRe || data.B == typeAdmittanceRe;
        }
        #endregion

        #region Private Members
        private CmuCmDataConverter converter;
        #endregion
    }
}
