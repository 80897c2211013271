/*
 * Gathers the real and imaginary parts of one immittance reading from separate decoders, then
 * turns a complete pair into two model parameters. Convert builds an Impedance or an Admittance
 * from a finished pair, compensates it at the current frequency and passes it to the subclass's
 * ConvertToModelParameters. Both results carry the compensated validity.
 */
using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.AgB220xA.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public abstract class CmuCmDataConverter : IChannelDataConverter
    {
        #region Delegates

        public delegate double GetFrequency();

        #endregion

        #region Construction

        public CmuCmDataConverter(GetFrequency getFrequency)
            : this(getFrequency, new NullImpedanceCompensator())
        {
        }

        public CmuCmDataConverter(GetFrequency getFrequency, IImpedanceCompensator compensator)
        {
            // The frequency source and the compensator are both required. The one-argument
            // constructor fills in a NullImpedanceCompensator.
            if (getFrequency == null || compensator == null)
            {
                throw new ArgumentNullException();
            }
            this.getFrequency = getFrequency;
            this.compensator = compensator;
        }

        #endregion

        #region IChannelDataConverter Members

        public IQualifiedDouble ImpedanceReData
        {
            get
            {
                return impedanceReData;
            }
            set
            {
                impedanceReData = value;
            }
        }

        public IQualifiedDouble ImpedanceImData
        {
            get
            {
                return impedanceImData;
            }
            set
            {
                impedanceImData = value;
            }
        }

        public IQualifiedDouble AdmittanceReData
        {
            get
            {
                return admittanceReData;
            }
            set
            {
                admittanceReData = value;
            }
        }

        public IQualifiedDouble AdmittanceImData
        {
            get
            {
                return admittanceImData;
            }
            set
            {
                admittanceImData = value;
            }
        }

        public IQualifiedDouble[] Convert()
        {
            // An impedance pair is used before an admittance pair. A pair is converted only when
            // both halves are present, so a lone real part yields null until its imaginary part
            // arrives.
            if (impedanceReData != null && impedanceImData != null)
            {
                try
                {
                    return Convert(new Impedance(impedanceReData, impedanceImData));
                }
                finally
                {
                    impedanceReData = null;
                    impedanceImData = null;
                }
            }

            if (admittanceReData != null && admittanceImData != null)
            {
                try
                {
                    return Convert(new Admittance(admittanceReData, admittanceImData));
                }
                finally
                {
                    admittanceReData = null;
                    admittanceImData = null;
                }
            }

            return null;
        }

        #endregion

        #region Protected Members

        protected double Omega
        {
            // The frequency is read on every access. For f = 1e6, Omega is about 6.283e6.
            get
            {
                return 2 * Math.PI * getFrequency();
            }
        }

        protected abstract void ConvertToModelParameters(IImmittance zy, out double x, out double y);

        #endregion

        #region Private Members

        private IQualifiedDouble[] Convert(ICompensableImmittance zy)
        {
            var x = new IQualifiedDouble[2];
            // Compensation runs at the delegate's frequency. The compensated value supplies both
            // the model inputs and the validity.
            ICompensableImmittance zyc = zy.Compensate(compensator, getFrequency());
            double modelParamValue1, modelParamValue2;
            ConvertToModelParameters(zyc, out modelParamValue1, out modelParamValue2);

            ValidityQualifierBase validity = zyc.Validity;
            x[0] = CreateQualifiedDouble(modelParamValue1, validity);
            x[1] = CreateQualifiedDouble(modelParamValue2, validity);

            return x;
        }

        private static IQualifiedDouble CreateQualifiedDouble(double d, ValidityQualifierBase validity)
        {
            // The second value is ten to the power of d's decade, minus 6. For d = 350, log10 is
            // 2.54, which floors to 2, giving 1e-4. For d = 2.5e-12, log10 is -11.6, which ceils
            // to -11, giving 1e-17. For d = 0, log10 is negative infinity and the value becomes 0.
            double v;
            double log10D = Math.Log10(Math.Abs(d));
            log10D = Math.Abs(d) > 1 ? Math.Floor(log10D) : Math.Ceiling(log10D);
            v = Math.Pow(10, (log10D - 6));

            return new QualifiedDouble(d, int.MaxValue, v, new ValidityQualifier(validity));
        }

        protected GetFrequency getFrequency;
        private IQualifiedDouble impedanceReData;
        private IQualifiedDouble impedanceImData;
        private IQualifiedDouble admittanceReData;
        private IQualifiedDouble admittanceImData;
        private IImpedanceCompensator compensator;

        #endregion
    }
}
