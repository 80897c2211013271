/*
 * Placeholder charge-domain result whose Qg and Jesd24_2Vgs each return a new one-element NaN
 * array on every read. The class is left unsealed so that the derived and measured placeholders
 * can add their own NaN arrays.
 */
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// NullChargeDomainGateCharge
    /// </summary>
    public class NullChargeDomainGateCharge : IChargeDomainGateCharge
    {
        public IQualifiedDouble[] Qg
        {
            get
            {
                return new IQualifiedDouble[]
                {
                    new FullScaleQualifiedDouble(double.NaN)
                };
            }
        }

        public IQualifiedDouble[] Jesd24_2Vgs
        {
            get
            {
                return new IQualifiedDouble[]
                {
                    new FullScaleQualifiedDouble(double.NaN)
                };
            }
        }
    }
}
