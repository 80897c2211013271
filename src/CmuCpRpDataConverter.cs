/*
 * Turns a compensated admittance a + jb into b/(2πf) and 1/a, the reciprocal of its real part.
 */
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.AgB220xA.Primitives;
using System;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class CmuCpRpDataConverter : CmuCmDataConverter
    {
        #region Construction
        public CmuCpRpDataConverter(GetFrequency getFrequency)
            : this(getFrequency, new NullImpedanceCompensator())
        {
        }

        public CmuCpRpDataConverter(GetFrequency getFrequency, IImpedanceCompensator compensator)
            : base(getFrequency, compensator)
        {
        }
        #endregion

        #region CmuCmDataConverter Overridables
        protected override void ConvertToModelParameters(IImmittance zy, out double x, out double y)
        {
            IAdmittance y0 = zy;
            double a = y0.Re.Value;
            double b = y0.Im.Value;
            x = b / (2 * Math.PI * getFrequency());
            // With a = 1e-6, y is 1e6. A larger real part gives a smaller y.
            y = 1 / a;
        }
        #endregion
    }
}
