/*
 * Placeholder drive whose seven numeric settings each return a new NaN value on every get. Each
 * setter discards the value, so a read after a write still returns NaN, and AutoBiasVds always
 * reads false.
 */
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// NullGateChargeDrive
    /// </summary>
    public class NullGateChargeDrive : IGateChargeDrive
    {
        public IQualifiedDouble Ig
        {
            get
            {
                return new FullScaleQualifiedDouble(double.NaN);
            }
            // The empty setter accepts null as well; nothing is stored or checked.
            set
            {
            }
        }

        public IQualifiedDouble RgExt
        {
            get
            {
                return new FullScaleQualifiedDouble(double.NaN);
            }
            set
            {
            }
        }

        public IQualifiedDouble VgsStartOffset
        {
            get
            {
                return new FullScaleQualifiedDouble(double.NaN);
            }
            set
            {
            }
        }

        public IQualifiedDouble VgsStopOffset
        {
            get
            {
                return new FullScaleQualifiedDouble(double.NaN);
            }
            set
            {
            }
        }

        public IQualifiedDouble VgsDelay
        {
            get
            {
                return new FullScaleQualifiedDouble(double.NaN);
            }
            set
            {
            }
        }

        public IQualifiedDouble OnPeriod
        {
            get
            {
                return new FullScaleQualifiedDouble(double.NaN);
            }
            set
            {
            }
        }

        public IQualifiedDouble BiasVds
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
        /// Unlike the numeric properties, AutoBiasVds has no setter here. The class is unsealed but
        /// its members are not virtual, so a subclass can only hide them or re-implement the
        /// interface.
        /// </summary>
        public bool AutoBiasVds
        {
            get
            {
                return false;
            }
        }
    }
}
