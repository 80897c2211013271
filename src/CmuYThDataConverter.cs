/*
 * Converts a measured immittance, viewed as an admittance, into polar form: magnitude in x and
 * phase angle in radians in y. Frequency and compensation go straight to the base converter.
 */
using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.AgB220xA.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class CmuYThDataConverter : CmuCmDataConverter
	{
		public CmuYThDataConverter(GetFrequency getFrequency)
			: this(getFrequency, new NullImpedanceCompensator())
		{
		}

		public CmuYThDataConverter(GetFrequency getFrequency, IImpedanceCompensator compensator)
			: base(getFrequency, compensator)
		{
		}

		protected override void ConvertToModelParameters(IImmittance zy, out double x, out double y)
		{
			// The immittance is read through its admittance view, so the real and imaginary parts
			// below are the admittance components.
			IAdmittance admittance = zy;

			double re = admittance.Re.Value;
			double im = admittance.Im.Value;

			// Magnitude of the complex value: re=3, im=4 gives x=5.
			x = Math.Sqrt(re*re + im*im);
			// Atan2 gives the phase in radians over (-π, π] and handles re=0: re=0, im=1 gives
			// π/2.
			y = Math.Atan2(im, re);
		}
	}
}
