/*
 * Base for complex immittance values. It keeps its own clones of the real and imaginary qualified
 * doubles, and gives subclasses reciprocal components and a combined validity.
 */
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public abstract class ImmittanceBase
	{
		protected readonly IQualifiedDouble re;
		protected readonly IQualifiedDouble im;

		/// <summary>
		/// Rejects null parts and keeps clones rather than the caller's objects.
		/// </summary>
		protected ImmittanceBase(IQualifiedDouble re, IQualifiedDouble im)
		{
			Throw.ForNull(re);
			Throw.ForNull(im);
			this.re = (IQualifiedDouble)re.Clone();
			this.im = (IQualifiedDouble)im.Clone();
		}

		/// <summary>
		/// Returns a new FullScaleQualifiedDouble, so the reciprocal parts do not carry the
		/// original parts' qualifiers.
		/// </summary>
		protected IQualifiedDouble GetInvRe()
		{
			IQualifiedDouble result = new FullScaleQualifiedDouble();
			result.Value = re.Value / GetNorm();
			return result;
		}

		protected IQualifiedDouble GetInvIm()
		{
			IQualifiedDouble result = new FullScaleQualifiedDouble();
			result.Value = -im.Value / GetNorm();
			return result;
		}

		/// <summary>
		/// The value is valid only when both parts are valid. When the real part is invalid its
		/// qualifier is returned, even if the imaginary part is invalid too.
		/// </summary>
		protected ValidityQualifierBase GetValidity()
		{
			ValidityQualifierBase result;
			if (re.Validity.Valid && im.Validity.Valid)
			{
				result = new ValidValidityQualifier();
			}
			else if (!re.Validity.Valid)
			{
				result = (ValidityQualifierBase)(object)re.Validity;
			}
			else
			{
				result = (ValidityQualifierBase)(object)im.Validity;
			}

			return result;
		}

		private double GetNorm()
		{
			return re.Value * re.Value + im.Value * im.Value;
		}
	}
}
