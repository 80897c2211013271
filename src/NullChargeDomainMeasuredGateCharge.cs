/*
 * Placeholder for measured charge-domain results, which HighVoltageGateCharge holds after
 * construction and after RetrieveJesd24_2 resets. Vgs, Vds and Id, like the inherited Qg and
 * Jesd24_2Vgs, each return a new one-element NaN array on every read.
 */
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// NullChargeDomainMeasuredGateCharge
    /// </summary>
    public sealed class NullChargeDomainMeasuredGateCharge : NullChargeDomainGateCharge, IChargeDomainMeasuredGateCharge
    {
        public IQualifiedDouble[] Vgs
        {
            get
            {
                return new IQualifiedDouble[]
                {
                    new FullScaleQualifiedDouble(double.NaN)
                };
            }
        }

        public IQualifiedDouble[] Vds
        {
            get
            {
                return new IQualifiedDouble[]
                {
                    new FullScaleQualifiedDouble(double.NaN)
                };
            }
        }

        public IQualifiedDouble[] Id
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
