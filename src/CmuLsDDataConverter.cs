using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.AgB220xA.Primitives;
using System;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// CmuLsD Date Converter.
    /// </summary>
    public class CmuLsDDataConverter : CmuCmDataConverter
    {
        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <param name="getFrequency">a delegated method to retrieve frequency.</param>
        public CmuLsDDataConverter(CmuCmDataConverter.GetFrequency getFrequency)
            : this(getFrequency, new NullImpedanceCompensator())
        {
        }

        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <param name="getFrequency">a delegated method to retrieve frequency.</param>
        /// <param name="compensator">impedance compensator.</param>
        public CmuLsDDataConverter(CmuCmDataConverter.GetFrequency getFrequency, IImpedanceCompensator compensator)
            : base(getFrequency, compensator)
        {
        }

        /// <summary>
        /// Convert a immittance value to model parameters.
        /// </summary>
        /// <param name="zy">a immittance value.</param>
        /// <param name="x">a parameter value.</param>
        /// <param name="y">another parameter.</param>
        protected override void ConvertToModelParameters(IImmittance zy, out double x, out double y)
        {
            // The cast assumes the base class hands over an impedance; an admittance here throws
            // InvalidCastException.
            IImpedance z = (IImpedance)zy;
            double r = z.Re.Value;
            // Reactance X is used unnegated, since inductive impedance has a positive imaginary
            // part.
            double x_ = z.Im.Value;
            // Ls = X/ω; X = 628.3 ohms at 100 Hz (ω ≈ 628.3) gives Ls = 1 H.
            x = x_ / this.Omega;
            // D = R/|X|, so D keeps the sign of R; X of zero gives infinity.
            y = r / Math.Abs(x_);
        }
    }
}
