using System;
using System.Xml.Serialization;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Represents an intrinsic that specifies an integration time mode to be set up one of
    /// integration time setup objects, <see cref="CmuAdcIntegTimeSetup"/> class.
    /// <remarks>
    /// This class is the root of a type hierarchy of CmuAdcSetup.
    /// </remarks>
    /// </summary>
    [XmlRoot("CmuAdcSetup", Namespace =
        "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class CmuAdcSetup : Setup, ICmuAdcSetup
    {
        #region Types
        /// <summary>
        /// Specifies the A/D converter integration time mode to be selected.
        /// </summary>
        [XmlType(Namespace =
            "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.CmuAdcSetup")]
        public enum SetupSwitch
        {
            /// <summary>
            /// The auto integration mode is selected.
            /// </summary>
            Auto,
            /// <summary>
            /// The PLC integration mode is selected.
            /// </summary>
            Plc
        }
        #endregion Types

        #region Fields
        /// <summary>
        /// The info value of auto or PLC mode of the integration time.
        /// </summary>
        private CmuAdcSetup.SetupSwitch effective;

        /// <summary>
        /// The auto integration time setup object.
        /// </summary>
        private CmuAdcAutoIntegTimeSetup auto;

        /// <summary>
        /// The PLC integration time setup object.
        /// </summary>
        private CmuAdcPlcIntegTimeSetup plc;
        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="CmuAdcSetup"/> class.
        /// </summary>
        public CmuAdcSetup()
            : this(new NullSetupContext())
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CmuAdcSetup"/> class
        /// with the specified context.
        /// </summary>
        /// <param name="context">
        /// The <see cref="ISetupContext"/> which provides the resources the object requires when
        /// it performs the setup.
        /// </param>
        public CmuAdcSetup(ISetupContext context)
            : base(context)
        {
            // Both mode setups always exist and keep their own coefficients; only the effective
            // switch picks which one is sent.
            auto      = new CmuAdcAutoIntegTimeSetup(context);
            plc       = new CmuAdcPlcIntegTimeSetup(context);
            // Auto is the default mode.
            effective = CmuAdcSetup.SetupSwitch.Auto;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CmuAdcSetup"/> class
        /// with the specified context, auto integration time and plc integration time.
        /// </summary>
        /// <param name="context">
        /// The <see cref="ISetupContext"/> which provides the resources the object requires when
        /// it performs the setup.
        /// </param>
        /// <param name="auto">The auto integration setup object.</param>
        /// <param name="plc">The plc integration setup object.</param>
        protected CmuAdcSetup(
            ISetupContext context,
            CmuAdcAutoIntegTimeSetup auto,
            CmuAdcPlcIntegTimeSetup plc)
            : base(context)
        {
            // Both mode objects are required, because the switch may select either one.
            this.auto = Verify.NotNull(auto);
            this.plc = Verify.NotNull(plc);
            effective = CmuAdcSetup.SetupSwitch.Auto;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CmuAdcSetup"/> class
        /// that is copied from a specified CmuAdc setup object.
        /// </summary>
        /// <param name="x">The source CmuAdc setup object to copy.</param>
        protected CmuAdcSetup(CmuAdcSetup x)
            : base(x)
        {
            // Both mode setups are cloned so the copy's coefficients are independent of the
            // source.
            auto = (CmuAdcAutoIntegTimeSetup)x.auto.Clone();
            plc = (CmuAdcPlcIntegTimeSetup)x.plc.Clone();
            effective = x.effective;
        }

        #region Property

        /// <summary>
        /// Gets or sets the effective mode of integration time.
        /// </summary>
        [XmlIgnore]
        public virtual IDescriptor Mode
        {
            get
            {
                return GetEffectiveIntegTime().Mode;
            }

            set
            {
                // Only the Auto and Plc descriptors are accepted; any other mode throws
                // ArgumentException.
                SetEffectiveIntegTime(value);
            }
        }

        /// <summary>
        /// Gets all possible integration modes.
        /// </summary>
        [XmlIgnore]
        public IDescriptorSet Modes
        {
            get
            {
                return CmuAdcIntegTimeSetup.IntegrationMode.Set;
            }
        }

        /// <summary>
        /// Gets and sets integration time setup object effective.
        /// </summary>
        [XmlIgnore]
        public ICmuAdcIntegTimeSetup IntegTime
        {
            get
            {
                return GetEffectiveIntegTime();
            }
            set
            {
                // The argument must be one of this object's own instances, matched by reference;
                // an equal clone is rejected.
                SetEffectiveIntegTime(value);
            }
        }

        /// <summary>
        /// Gets and sets the integration time information of effective.
        /// </summary>
        public SetupSwitch Effective
        {
            get
            {
                return effective;
            }
            set
            {
                // This is the only serialized selector; Mode and IntegTime derive from it.
                effective = value;
            }
        }

        /// <summary>
        /// Gets the auto integration time setup object.
        /// </summary>
        [XmlIgnore]
        ICmuAdcAutoIntegTimeSetup ICmuAdcSetup.Auto
        {
            get
            {
                return auto;
            }
        }

        /// <summary>
        /// Gets the auto integration time object of this setup object.
        /// </summary>
        [XmlIgnore]
        public CmuAdcAutoIntegTimeSetup Auto
        {
            get
            {
                return auto;
            }
        }

        /// <summary>
        /// Gets and sets the auto integration setup object of this setup object.
        /// </summary>
        public virtual CmuAdcAutoIntegTimeSetup AutoIO
        {
            get
            {
                return auto;
            }
            set
            {
                // A clone is stored, so the object the caller passed is not the one held
                // afterwards.
                auto = (CmuAdcAutoIntegTimeSetup)Verify.NotNull(value).Clone();
            }
        }

        /// <summary>
        /// Gets the PLC integration time setup object.
        /// </summary>
        [XmlIgnore]
        ICmuAdcPlcIntegTimeSetup ICmuAdcSetup.Plc
        {
            get
            {
                return plc;
            }
        }

        /// <summary>
        /// Gets the PLC integration setup object of this setup object.
        /// </summary>
        [XmlIgnore]
        public CmuAdcPlcIntegTimeSetup Plc
        {
            get
            {
                return plc;
            }
        }

        /// <summary>
        /// Gets and sets the PLC integration time object of this setup object.
        /// </summary>
        public virtual CmuAdcPlcIntegTimeSetup PlcIO
        {
            get
            {
                return plc;
            }
            set
            {
                // Cloned on set, the same way as AutoIO.
                plc = (CmuAdcPlcIntegTimeSetup)Verify.NotNull(value).Clone();
            }
        }
        #endregion Property

        #region Setup

        /// <summary>
        /// Initializes the specified setup objects to its default state.
        /// </summary>
        /// <param name="context">
        /// The <see cref="ISetupContext"/> which provides the resources the object requires when
        /// it preset the setup object.
        /// </param>
        public override void Preset(ISetupContext context)
        {
            base.Preset(context);
            // Both modes are preset, not only the effective one.
            Preset();
        }

        /// <summary>
        /// Sets up the hardware with the specified integration setup object of this instance.
        /// </summary>
        public override void SetUp()
        {
            CmuAdcIntegTimeSetup effIntegTime = GetEffectiveIntegTime();
            // The effective mode is preset with this context before it is written, so only that
            // mode's command reaches the hardware.
            effIntegTime.Preset(Context);
            effIntegTime.SetUp();
        }
        #endregion Setup

        #region Methods
        /// <summary>
        /// Creates and returns another setup object equivalent to this setup object.
        /// </summary>
        /// <returns>A clone of this setup object.</returns>
        public override object Clone()
        {
            return new CmuAdcSetup(this);
        }

        private void Preset()
        {
            // Each mode object is preset with this setup's current context.
            auto.Preset(Context);
            plc.Preset(Context);
        }

        private CmuAdcIntegTimeSetup GetEffectiveIntegTime()
        {
            switch(effective)
            {
            case CmuAdcSetup.SetupSwitch.Auto:
                return auto;
            case CmuAdcSetup.SetupSwitch.Plc:
                return plc;
            }

            // Reached only when the switch holds a value outside the enum, for example a value
            // cast from an integer.
            throw new System.InvalidOperationException();
        }

        private void SetEffectiveIntegTime(ICmuAdcIntegTimeSetup x)
        {
            // Reference equality is used, so only the held auto and plc instances match.
            if(x == auto)
            {
                effective = CmuAdcSetup.SetupSwitch.Auto;
                return;
            }

            if(x == plc)
            {
                effective = CmuAdcSetup.SetupSwitch.Plc;
                return;
            }

            throw new System.ArgumentException();
        }

        private void SetEffectiveIntegTime(IDescriptor mode)
        {
            // Matches by descriptor equality against the shared static Auto and Plc descriptors.
            if(plc.Mode.Equals(mode))
            {
                effective = CmuAdcSetup.SetupSwitch.Plc;
                return;
            }

            if(auto.Mode.Equals(mode))
            {
                effective = CmuAdcSetup.SetupSwitch.Auto;
                return;
            }

            throw new System.ArgumentException();
        }
        #endregion Methods
    }
}
