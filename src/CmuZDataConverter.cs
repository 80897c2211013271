/*
 * Converts a measured immittance, viewed as an impedance, into its rectangular parts: real in x
 * and imaginary in y. Callers never pass a frequency source; a fixed function returning 1 is used
 * instead.
 */
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.AgB220xA.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class CmuZDataConverter : CmuCmDataConverter
	{
		/// <summary>
		/// The parameterless and compensator-only constructors both plug in Constant1 as the
		/// frequency source.
		/// </summary>
		public CmuZDataConverter()
			: this(Constant1, new NullImpedanceCompensator())
		{
		}

		public CmuZDataConverter(IImpedanceCompensator compensator)
			: this(Constant1, compensator)
		{
		}

		protected CmuZDataConverter(GetFrequency getFrequency, IImpedanceCompensator compensator)
			: base(getFrequency, compensator)
		{
		}

		protected override void ConvertToModelParameters(IImmittance zy, out double x, out double y)
		{
			IImpedance impedance = zy;

			// The real part goes to x and the imaginary part to y, with no scaling.
			x = impedance.Re.Value;
			y = impedance.Im.Value;
		}

		/// <summary>
		/// A fixed frequency function that always returns 1, matching the GetFrequency shape the
		/// base expects.
		/// </summary>
		private static  double Constant1()
		{
			return 1;
		}
	}
}
