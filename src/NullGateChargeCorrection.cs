/*
 * Placeholder correction whose OpenC and ShortR read as NaN. HighVoltageGateCharge holds one until
 * GetCorrection replaces it during a measurement, and again after RetrieveJesd24_2 resets.
 */
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// NullGateChargeCorrection
    /// </summary>
    public sealed class NullGateChargeCorrection : IGateChargeCorrection
    {
        public IQualifiedDouble OpenC
        {
            get
            {
                return new FullScaleQualifiedDouble(double.NaN);
            }
        }

        public IQualifiedDouble ShortR
        {
            get
            {
                return new FullScaleQualifiedDouble(double.NaN);
            }
        }
    }
}
