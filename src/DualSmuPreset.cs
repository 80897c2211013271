using System;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Represents the parameters of one SMU to use dual-SMU bias feature.
    /// </summary>
    public class DualSmuPreset : ICloneable
    {
        /// <summary>
        /// Constructs default object.
        /// </summary>
        public DualSmuPreset()
        {
            this.enabled = false;
            this.master = null;
            this.slave = null;
        }

        /// <summary>
        /// Copies field by field, so the copy shares the same master and slave descriptor objects
        /// as the source.
        /// </summary>
        public DualSmuPreset(DualSmuPreset x)
        {
            this.enabled = x.enabled;
            this.master = x.master;
            this.slave = x.slave;
        }

        /// <summary>
        /// Gets or sets whether to use dual-SMU bias feature.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.enabled;
            }
            set
            {
                this.enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets the master SMU.
        /// </summary>
        public SmuDescriptor Master
        {
            get
            {
                return this.master;
            }

            set
            {
                this.master = value;
            }
        }

        /// <summary>
        /// Gets or sets the slave SMU.
        /// </summary>
        public SmuDescriptor Slave
        {
            get
            {
                return this.slave;
            }

            set
            {
                this.slave = value;
            }
        }

        /// <summary>
        /// The clone is shallow: the master and slave descriptors are not cloned, only the
        /// references are copied.
        /// </summary>
        object ICloneable.Clone()
        {
            return new DualSmuPreset(this);
        }

        private bool enabled;
        private SmuDescriptor master;
        private SmuDescriptor slave;
    }
}
