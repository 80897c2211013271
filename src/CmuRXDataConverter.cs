using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.AgB220xA.Primitives;
using System;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// CmuRX Date Converter.
    /// </summary>
    public class CmuRXDataConverter : CmuCmDataConverter
    {
        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <param name="getFrequency">a delegated method to retrieve frequency.</param>
        public CmuRXDataConverter(CmuCmDataConverter.GetFrequency getFrequency)
            : this(getFrequency, new NullImpedanceCompensator())
        {
        }

        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <param name="getFrequency">a delegated method to retrieve frequency.</param>
        /// <param name="compensator">impedance compensator</param>
        public CmuRXDataConverter(CmuCmDataConverter.GetFrequency getFrequency, IImpedanceCompensator compensator)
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
            // Resistance and reactance are the impedance's real and imaginary parts as they come,
            // so no frequency is needed.
            IImpedance z = (IImpedance)zy;
            x = z.Re.Value;
            y = z.Im.Value;
        }
    }
}
