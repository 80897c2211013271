/*
 * Turns the impedance phase from the polar converter into degrees and leaves the magnitude
 * unchanged. Its constructors mirror the base and pass everything through.
 */
using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.AgB220xA.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class CmuZThDegDataConverter : CmuZThDataConverter
	{
		public CmuZThDegDataConverter(GetFrequency getFrequency)
			: this(getFrequency, new NullImpedanceCompensator())
		{
		}

		public CmuZThDegDataConverter(GetFrequency getFrequency, IImpedanceCompensator compensator)
			: base(getFrequency, compensator)
		{
		}

		protected override void ConvertToModelParameters(IImmittance zy, out double x, out double y)
		{
			// After this call y holds radians from Atan2.
			base.ConvertToModelParameters(zy, out x, out y);

			// Radians to degrees: -π/4 becomes -45.
			y = y*360/2/Math.PI;
		}
	}
}
