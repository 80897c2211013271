/*
 * Groups a CMA configurator and a CMA calibration configurator behind one setup object, both built
 * from the same setup context. SetUp runs the CMA configurator before the calibration one, only
 * the CMA configurator's stored error is rethrown, and tear-down does nothing. CmaConfiguration is
 * a plain value holder for the CMA selection whose copy constructor and Clone copy fields one by
 * one, so descriptor objects are shared between copies, not duplicated.
 */
using System;

using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class DeviceCapacitanceSelector : Setup, IDeviceCapacitanceSelector
    {
        /// <summary>
        /// Created once in the constructor and returned by both the interface property and the
        /// public property, so callers of either get the same instance.
        /// </summary>
        private CmaConfigurator cma;
        private CmaCalibrationConfigurator calibration;

        public DeviceCapacitanceSelector(ISetupContext context)
            : base(context)
        {
            this.cma = new CmaConfigurator(context);
            this.calibration = new CmaCalibrationConfigurator(context);
        }

        ICmaConfigurator IDeviceCapacitanceSelector.Cma
        {
            get
            {
                return this.cma;
            }
        }

        public CmaConfigurator Cma
        {
            get
            {
                return this.cma;
            }
        }

        ICmaCalibrationConfigurator IDeviceCapacitanceSelector.Calibration
        {
            get
            {
                return this.calibration;
            }
        }

        public CmaCalibrationConfigurator Calibration
        {
            get
            {
                return this.calibration;
            }
        }

        /// <summary>
        /// The CMA configurator is set up first; if it throws, the calibration configurator is not
        /// set up.
        /// </summary>
        public override void SetUp()
        {
            this.cma.SetUp();
            this.calibration.SetUp();
        }

        /// <summary>
        /// Delegates to the CMA configurator alone; the calibration configurator is not asked to
        /// rethrow anything.
        /// </summary>
        public void ThrowOperableException()
        {
            this.cma.ThrowOperableException();
        }

        public void TearDown()
        {
        }
    }

    public sealed class CmaConfiguration : ICloneable
    {
        private bool enabled;
        private CmuDescriptor mfCmu;
        private SmuDescriptor hvSmu;
        private SmuDescriptor smu;
        private DefaultPath defaultPath;

        /// <summary>
        /// A fresh configuration is disabled, names no CMU or SMU, and uses the Open default path.
        /// </summary>
        public CmaConfiguration()
        {
            this.enabled = false;
            this.mfCmu = null;
            this.hvSmu = null;
            this.smu = null;
            this.defaultPath = DefaultPath.Open;
        }

        /// <summary>
        /// A null source throws via Throw.ForNull; the copy is shallow, so the descriptors stay
        /// shared with the source.
        /// </summary>
        public CmaConfiguration(CmaConfiguration x)
        {
            Throw.ForNull(x);

            this.enabled = x.enabled;
            this.mfCmu = x.mfCmu;
            this.hvSmu = x.hvSmu;
            this.smu = x.smu;
            this.defaultPath = x.defaultPath;
        }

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

        public CmuDescriptor MfCmu
        {
            get
            {
                return this.mfCmu;
            }

            set
            {
                this.mfCmu = value;
            }
        }

        public SmuDescriptor HvSmu
        {
            get
            {
                return this.hvSmu;
            }

            set
            {
                this.hvSmu = value;
            }
        }

        public SmuDescriptor Smu
        {
            get
            {
                return this.smu;
            }

            set
            {
                this.smu = value;
            }
        }

        public DefaultPath DefaultPath
        {
            get
            {
                return this.defaultPath;
            }

            set
            {
                this.defaultPath = value;
            }
        }

        /// <summary>
        /// Returns a shallow copy made by the copy constructor, typed as object as ICloneable
        /// requires.
        /// </summary>
        public object Clone()
        {
            return new CmaConfiguration(this);
        }
    }
}
