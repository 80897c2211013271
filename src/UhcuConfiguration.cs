/*
 * Holds an enabled flag and two SmuDescriptor settings, VSmu and ISmu, as plain mutable state. A
 * new instance starts disabled with both descriptors null. Clone goes through the copy
 * constructor, which rejects a null source and copies the three fields as they are.
 */
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using System;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public sealed class UhcuConfiguration : ICloneable
    {
        private bool enabled;
        private SmuDescriptor vSmu;
        private SmuDescriptor iSmu;

        public UhcuConfiguration()
        {
            enabled = false;
            vSmu = null;
            iSmu = null;
        }

        public UhcuConfiguration(UhcuConfiguration x)
        {
            Throw.ForNull(x);
            enabled = x.enabled;
            vSmu = x.vSmu;
            iSmu = x.iSmu;
        }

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
        /// Setters perform no checks; null is accepted and is also the default for both
        /// descriptors.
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

        public Object Clone()
        {
            return new UhcuConfiguration(this);
        }
    }
}
