/*
 * Gives placeholder charge-domain results for the derived high-current and high-voltage points,
 * adding to the Qg and Jesd24_2Vgs placeholders of its base class. Each of the six properties
 * builds a new one-element array holding NaN on every read. Callers that index element 0 therefore
 * get NaN instead of an IndexOutOfRangeException, and changing a returned array never affects
 * later reads.
 */
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// NullChargeDomainDerivedGateCharge
    /// </summary>
    public sealed class NullChargeDomainDerivedGateCharge : NullChargeDomainGateCharge, IChargeDomainDerivedGateCharge
    {
        public IQualifiedDouble[] HighCurrentVgs
        {
            get
            {
                // Each element is a FullScaleQualifiedDouble around NaN, the same value
                // NullDerivedGateCharge returns for its scalars.
                return new IQualifiedDouble[]
                {
                    new FullScaleQualifiedDouble(double.NaN)
                };
            }
        }

        public IQualifiedDouble[] HighCurrentVds
        {
            get
            {
                return new IQualifiedDouble[]
                {
                    new FullScaleQualifiedDouble(double.NaN)
                };
            }
        }

        public IQualifiedDouble[] HighCurrentId
        {
            get
            {
                return new IQualifiedDouble[]
                {
                    new FullScaleQualifiedDouble(double.NaN)
                };
            }
        }

        public IQualifiedDouble[] HighVoltageVgs
        {
            get
            {
                return new IQualifiedDouble[]
                {
                    new FullScaleQualifiedDouble(double.NaN)
                };
            }
        }

        public IQualifiedDouble[] HighVoltageVds
        {
            get
            {
                return new IQualifiedDouble[]
                {
                    new FullScaleQualifiedDouble(double.NaN)
                };
            }
        }

        public IQualifiedDouble[] HighVoltageId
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
