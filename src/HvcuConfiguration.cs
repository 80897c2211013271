using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using System;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Represents a imformation item set for the HVCE configurator.
    /// </summary>
    public sealed class HvcuConfiguration : ICloneable
    {
        /// <summary>
        /// Initializes a new instance with default parameters.
        /// </summary>
        public HvcuConfiguration()
        {
            // Default: HVCE off and no unit chosen; a null descriptor means the unit is
            // unselected.
            enabled = false;
            vSmu = null;
            iSmu = null;
            hvSmu = null;
        }

        /// <summary>
        /// Initializes a new instance with the given parameters.
        /// </summary>
        /// <param name="x">Another instance to make a clone</param>
        /// <exception cref="ArgumentNullException"><paramref name="x"/> is <c>null</c></exception>
        public HvcuConfiguration(HvcuConfiguration x)
        {
            // Copy is shallow; descriptors are shared with the source instance.
            Throw.ForNull(x);
            enabled = x.enabled;
            vSmu = x.vSmu;
            iSmu = x.iSmu;
            hvSmu = x.hvSmu;
        }

        /// <summary>
        /// Gets/sets the status to indicate whether HVCE is used.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
            }
        }

        /// <summary>
        /// Gets/sets the information of the VSMU.
        /// </summary>
        public SmuDescriptor VSmu
        {
            get
            {
                return vSmu;
            }
            set
            {
                vSmu = value;
            }
        }

        /// <summary>
        /// Gets/sets the information of the ISMU.
        /// </summary>
        public SmuDescriptor ISmu
        {
            get
            {
                return iSmu;
            }
            set
            {
                iSmu = value;
            }
        }

        /// <summary>
        /// Gets/sets the information of the HV-SMU.
        /// </summary>
        public SmuDescriptor HvSmu
        {
            get
            {
                return hvSmu;
            }
            set
            {
                hvSmu = value;
            }
        }

        /// <summary>
        /// See <see cref="ICloneable"/>.
        /// </summary>
        public object Clone()
        {
            return new HvcuConfiguration(this);
        }
        #region fields
        private bool enabled;
        private SmuDescriptor vSmu;
        private SmuDescriptor iSmu;
        private SmuDescriptor hvSmu;
        #endregion
    }
}
