/*
 * Turns a compensated admittance a + jb into b/ω and a/|b|.
 */
using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.AgB220xA.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class CmuCpDDataConverter : CmuCmDataConverter
    {
        #region Construction
        public CmuCpDDataConverter(GetFrequency getFrequency)
            : this(getFrequency, new NullImpedanceCompensator())
        {
        }

        public CmuCpDDataConverter(GetFrequency getFrequency, IImpedanceCompensator compensator)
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
            // With a = 1e-6, b = 2e-3 and ω = 6.283e6, x is about 3.18e-10 and y is 5e-4. The sign
            // of x follows b, while y uses |b|.
            x = b / Omega;
            y = a / Math.Abs(b);
        }
        #endregion
    }
}
