/*
 * Placeholder derived result. Its scalars read as NaN, and its charge-domain and extraction
 * children are new placeholder objects on each read. ExtractJesd24_2 reports failure by returning
 * false instead of throwing.
 */
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// NullDerivedGateCharge
    /// </summary>
    public sealed class NullDerivedGateCharge : IDerivedGateCharge
    {
        public IQualifiedDouble VdsOff
        {
            get
            {
                return new FullScaleQualifiedDouble(double.NaN);
            }
        }

        public IQualifiedDouble IdOn
        {
            get
            {
                return new FullScaleQualifiedDouble(double.NaN);
            }
        }

        public IChargeDomainDerivedGateCharge ChargeDomain
        {
            get
            {
                return new NullChargeDomainDerivedGateCharge();
            }
        }

        public IGateChargeJesd24_2Extraction Jesd24_2Extraction
        {
            get
            {
                return new NullGateChargeJesd24_2Extraction();
            }
        }

        /// <summary>
        /// Unlike HighVoltageGateCharge.ExtractJesd24_2, which throws when QgOn is NaN, this
        /// returns false without checking anything.
        /// </summary>
        public bool ExtractJesd24_2()
        {
            return false;
        }
    }
}
