/*
 * Turns a compensated admittance a + jb into b/(2πf) and |b|/a.
 */
using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.AgB220xA.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class CmuCpQDataConverter : CmuCmDataConverter
    {
        #region Construction
        public CmuCpQDataConverter(GetFrequency getFrequency)
            : this(getFrequency, new NullImpedanceCompensator())
        {
        }

        public CmuCpQDataConverter(GetFrequency getFrequency, IImpedanceCompensator compensator)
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
            // This computes ω inline from getFrequency, which gives the same value as Omega. With
            // a = 1e-6 and b = 2e-3, y is 2000.
            x = b / (2 * Math.PI * getFrequency());
            y = Math.Abs(b) / a;
        }
        #endregion
    }
}
