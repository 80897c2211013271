/*
 * Placeholder switching conditions: VdsOff, IdOn, VgsOff and VgsOn each return a new NaN value on
 * every read and ignore writes.
 */
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// NullGateChargeSwitching
    /// </summary>
    public sealed class NullGateChargeSwitching : IGateChargeSwitching
    {
        public IQualifiedDouble VdsOff
        {
            get
            {
                return new FullScaleQualifiedDouble(double.NaN);
            }
            set
            {
            }
        }

        public IQualifiedDouble IdOn
        {
            get
            {
                return new FullScaleQualifiedDouble(double.NaN);
            }
            set
            {
            }
        }

        /// <summary>
        /// HighVoltageGateCharge uses VgsOff and VgsOn as the charge accumulation range, so when
        /// given this object that range runs from NaN to NaN.
        /// </summary>
        public IQualifiedDouble VgsOff
        {
            get
            {
                return new FullScaleQualifiedDouble(double.NaN);
            }
            set
            {
            }
        }

        public IQualifiedDouble VgsOn
        {
            get
            {
                return new FullScaleQualifiedDouble(double.NaN);
            }
            set
            {
            }
        }
    }
}
