/*
 * Turns a compensated admittance a + jb into b/ω and the conductance a, unchanged.
 */
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.AgB220xA.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class CmuCpGDataConverter : CmuCmDataConverter
    {
        #region Construction
        public CmuCpGDataConverter(GetFrequency getFrequency)
            : this(getFrequency, new NullImpedanceCompensator())
        {
        }

        public CmuCpGDataConverter(GetFrequency getFrequency, IImpedanceCompensator compensator)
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
            // With b = 6.283e-3 at ω = 6.283e6, x is 1e-9. The second output is the real part as
            // read.
            x = b / Omega;
            y = a;
        }
        #endregion
    }
}
