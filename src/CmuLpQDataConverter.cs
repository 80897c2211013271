using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.AgB220xA.Primitives;
using System;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// CmuLpQ Date Converter.
    /// </summary>
    public class CmuLpQDataConverter : CmuCmDataConverter
    {
        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <param name="getFrequency">a delegated method to retrieve frequency.</param>
        public CmuLpQDataConverter(CmuCmDataConverter.GetFrequency getFrequency)
            : this(getFrequency, new NullImpedanceCompensator())
        {
        }

        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <param name="getFrequency">a delegated method to retrieve frequency.</param>
        /// <param name="compensator">impedance compensator.</param>
        public CmuLpQDataConverter(CmuCmDataConverter.GetFrequency getFrequency, IImpedanceCompensator compensator)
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
            // The cast assumes the base class hands over an admittance; an impedance here throws
            // InvalidCastException.
            IAdmittance y_ = (IAdmittance)zy;
            double g = y_.Re.Value;
            // B is negated so an inductive admittance, whose imaginary part is negative, gives a
            // positive Lp.
            double b = -y_.Im.Value;
            // Lp = 1/(ωB); B of zero yields infinity in double arithmetic rather than throwing.
            x = 1.0 / (this.Omega * b);
            // Q = |B|/G, the reciprocal of D; G of zero gives infinity, and Q keeps the sign of G.
            y = Math.Abs(b) / g;
        }
    }
}
