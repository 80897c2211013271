/*
 * Holds a complex admittance as qualified real and imaginary parts. It also answers as an
 * impedance by taking the reciprocal, and can build a compensated copy of itself.
 */
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class Admittance : ImmittanceBase, ICompensableImmittance, IImmittance, IAdmittance, IImpedance
	{
		public Admittance(IQualifiedDouble re, IQualifiedDouble im)
			: base(re, im)
		{
		}

		public ValidityQualifierBase Validity
		{
			get { return GetValidity(); }
		}

		IQualifiedDouble IAdmittance.Re
		{
			get { return re; }
		}

		IQualifiedDouble IAdmittance.Im
		{
			get { return im; }
		}

		/// <summary>
		/// The impedance view is 1/Y, so Re = re/(re²+im²). For example, Y = 1+1i gives Z =
		/// 0.5−0.5i.
		/// </summary>
		IQualifiedDouble IImpedance.Re
		{
			get { return GetInvRe(); }
		}

		IQualifiedDouble IImpedance.Im
		{
			get { return GetInvIm(); }
		}

		/// <summary>
		/// Clones the original parts so their qualifiers carry over, and replaces only the values
		/// with the compensator's outputs. It returns a new Admittance and leaves this one
		/// unchanged.
		/// </summary>
		public ICompensableImmittance Compensate(IImpedanceCompensator compensator, double frequency)
		{
			double x;
			double y;
			compensator.CompensateAdmittance(frequency, re.Value, im.Value, out x, out y);
			IQualifiedDouble newRe = (IQualifiedDouble)re.Clone();
			newRe.Value = x;
			IQualifiedDouble newIm = (IQualifiedDouble)im.Clone();
			newIm.Value = y;
			return new Admittance(newRe, newIm);
		}
	}
}
