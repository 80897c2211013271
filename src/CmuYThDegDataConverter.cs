/*
 * Turns the admittance phase from the polar converter into degrees and leaves the magnitude
 * unchanged. It is built with the same frequency source and compensator as its base.
 */
using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.AgB220xA.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class CmuYThDegDataConverter : CmuYThDataConverter
	{
		public CmuYThDegDataConverter(GetFrequency getFrequency)
			: this(getFrequency, new NullImpedanceCompensator())
		{
		}

		public CmuYThDegDataConverter(GetFrequency getFrequency, IImpedanceCompensator compensator)
			: base(getFrequency, compensator)
		{
		}

		protected override void ConvertToModelParameters(IImmittance zy, out double x, out double y)
		{
			// The base fills x with the magnitude and y with the phase in radians.
			base.ConvertToModelParameters(zy, out x, out y);

			// Radians to degrees, so the range becomes (-180, 180]: π/2 becomes 90.
			y = y*360/2/Math.PI;
		}
	}
}
