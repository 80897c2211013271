using System;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    ///     Configures the signal path to the drain(and source) port of the PFU.
    /// </summary>
    public sealed class PowerFixtureDrainConfiguration : ICloneable
    {
        /// <summary>
        ///     Constructor.
        /// </summary>
        public PowerFixtureDrainConfiguration()
        {
            enabled = false;
            hvSmu = null;
            hpSmu = null;
            // The output starts connected to ground; null means open, not ground.
            output = ServiceInterface.SmuDescriptor.CreateGndu();
            hvSmuSeriesResistorEnabled = false;
        }

        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="x">The source.</param>
        public PowerFixtureDrainConfiguration(PowerFixtureDrainConfiguration x)
        {
            Throw.ForNull(x);
            enabled = x.enabled;
            // SMU descriptors are copied by reference, making this a shallow copy.
            hvSmu = x.hvSmu;
            hpSmu = x.hpSmu;
            output = x.output;
            hvSmuSeriesResistorEnabled = x.hvSmuSeriesResistorEnabled;
        }

        /// <summary>
        ///     Gets or sets the value indicating the enable/disable of the signal conditioning for the drain(and source) port.
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        /// <summary>
        ///     Gets or sets the SMU that should be connected to the HV SMU port of the power fixture.
        ///     Not connected, if null is set.
        /// </summary>
        public ServiceInterface.SmuDescriptor HvSmu
        {
            get { return hvSmu; }
            set { hvSmu = value; }
        }

        /// <summary>
        ///     Gets or sets the SMU that should be connected to the HP SMU port of the power fixture.
        ///     Not connected, if null is set.
        /// </summary>
        public ServiceInterface.SmuDescriptor HpSmu
        {
            get { return hpSmu; }
            set { hpSmu = value; }
        }

        /// <summary>
        ///     Gets or sets the output of the power fixture.
        /// </summary>
        public ServiceInterface.SmuDescriptor Output
        {
            get { return output; }
            set { output = value; }
        }

        /// <summary>
        ///     Gets or sets the value indicating whether the output of the power fixture is open.
        /// </summary>
        public bool IsOutputOpen
        {
            get { return (null == output); }
            // Setting false does nothing; to close the output, assign a descriptor to Output
            // instead.
            set { if (value) output = null; }
        }

        /// <summary>
        ///     Gets or sets the value indicating whether the series resistor of the HV SMU path is enabled/disabled.
        /// </summary>
        public bool HvSmuSeriesResistorEnabled
        {
            get { return hvSmuSeriesResistorEnabled; }
            set { hvSmuSeriesResistorEnabled = value; }
        }

        #region ICloneable Members

        /// <summary>
        ///     Creates a shallow copy.
        /// </summary>
        /// <returns>A clone of this instance.</returns>
        public object Clone()
        {
            return new PowerFixtureDrainConfiguration(this);
        }

        #endregion

        private bool enabled;
        private ServiceInterface.SmuDescriptor hvSmu;
        private ServiceInterface.SmuDescriptor hpSmu;
        private ServiceInterface.SmuDescriptor output;
        private bool hvSmuSeriesResistorEnabled;
    }
}
