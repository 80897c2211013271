/*
 * Complex impedance built from qualified real and imaginary parts. It serves both the impedance
 * view, which returns the stored parts, and the admittance view, which takes them from the base
 * class's inverse getters.
 */
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.AgB220xA.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class Impedance : ImmittanceBase, ICompensableImmittance
    {
        #region constructors
        public Impedance(IQualifiedDouble re, IQualifiedDouble im): base(re, im)
        {
        }
        #endregion constructors


        #region properties
        public ValidityQualifierBase Validity { get { return GetValidity(); } }

        IQualifiedDouble IImpedance.Re { get { return this.re; } }

        IQualifiedDouble IImpedance.Im { get { return this.im; } }

        /// <summary>
        /// The admittance parts come from GetInvRe and GetInvIm rather than from the stored fields.
        /// </summary>
        IQualifiedDouble IAdmittance.Re { get { return GetInvRe(); } }

        IQualifiedDouble IAdmittance.Im { get { return GetInvIm(); } }
        #endregion properties

        #region ICompensableImmittance
        public ICompensableImmittance Compensate(IImpedanceCompensator compensator, double frequency)
        {
            double r, im;

            // The compensator takes the frequency and the raw Value of each part and returns the
            // compensated real and imaginary parts through the out parameters.
            compensator.CompensateImpedance(frequency, this.re.Value, this.im.Value, out r, out im);

            // The new values are written into the objects Clone returns, so anything each part
            // carries besides Value is carried over unchanged.
            IQualifiedDouble newRE = this.re.Clone() as IQualifiedDouble;
            newRE.Value = r;

            IQualifiedDouble newIM = this.im.Clone() as IQualifiedDouble;
            newIM.Value = im;
            
            return new Impedance(newRE, newIM);
        }
        #endregion ICompensableImmittance
    }
}
