/*
 * Converts a measured immittance, viewed as an impedance, into polar form: magnitude in x and
 * phase angle in radians in y. It is the impedance counterpart of the admittance polar converter.
 */
using System;  
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.AgB220xA.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class CmuZThDataConverter : CmuCmDataConverter
	{
		public CmuZThDataConverter(GetFrequency getFrequency)
			: this(getFrequency, new NullImpedanceCompensator())
		{
		}

		public CmuZThDataConverter(GetFrequency getFrequency, IImpedanceCompensator compensator)
			: base(getFrequency, compensator)
		{
		}

		protected override void ConvertToModelParameters(IImmittance zy, out double x, out double y)
		{
			// Reading through the impedance view means the parts below are resistance-like and
			// reactance-like components, not admittance ones.
			IImpedance impedance = zy;

			double re = impedance.Re.Value;
			double im = impedance.Im.Value;

			// Magnitude: re=3, im=-4 gives x=5.
			x = Math.Sqrt(re*re + im*im);
			// The phase comes out in radians over (-π, π]: re=-1, im=0 gives π.
			y = Math.Atan2(im, re);
		}
	}
}
