/*
 * Placeholder device description whose VgsTh and Rg return a new NaN value on every get and whose
 * setters discard any assigned value.
 */
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// NullGateChargeDut
    /// </summary>
    public sealed class NullGateChargeDut : IGateChargeDut
    {
        public IQualifiedDouble VgsTh
        {
            get
            {
                return new FullScaleQualifiedDouble(double.NaN);
            }
            set
            {
            }
        }

        public IQualifiedDouble Rg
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
