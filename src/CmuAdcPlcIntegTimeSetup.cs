using System.Xml.Serialization;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Represents an intrinsic that sets up the PLC integration mode on the A/D converter.
    /// <remarks>
    /// This class is the root of a type hierarchy of CmuAdcPlcIntegTimeSetup.
    /// </remarks>
    /// </summary>
    [XmlRoot("CmuAdcPlcIntegTimeSetup", Namespace =
        "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class CmuAdcPlcIntegTimeSetup : CmuAdcIntegTimeSetup,
        ICmuAdcPlcIntegTimeSetup
    {
        /// <summary>
        /// Gets the mode of PLC integration setup object.
        /// </summary>
        [XmlIgnore]
        public override IDescriptor Mode
        {
            get
            {
                // Returns the shared Plc descriptor, used to select PLC mode in CmuAdcSetup.
                return CmuAdcIntegTimeSetup.IntegrationMode.Plc;
            }
        }

        /// <summary>
        /// The PLC integration setup object.
        /// </summary>
        private ActPlc actPlc;

        /// <summary>
        /// Initializes a new instance of the <see cref="CmuAdcPlcIntegTimeSetup"/> class.
        /// </summary>
        public CmuAdcPlcIntegTimeSetup()
            : this(new NullSetupContext())
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CmuAdcPlcIntegTimeSetup"/> class
        /// with the specified context.
        /// </summary>
        /// <param name="context">
        /// The <see cref="ISetupContext"/> which provides the resources the object requires when
        /// it performs the setup.
        /// </param>
        public CmuAdcPlcIntegTimeSetup(ISetupContext context)
            : base(context)
        {
            // Each setup owns its own PLC command object.
            actPlc = new ActPlc();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CmuAdcPlcIntegTimeSetup"/> class
        /// that is copied from a specified PLC integration setup object.
        /// </summary>
        /// <param name="x">The source PLC integration setup object to copy.</param>
        protected CmuAdcPlcIntegTimeSetup(CmuAdcPlcIntegTimeSetup x)
            : base(x)
        {
            // The command is deep-cloned so the coefficients of the copy and the source stay
            // separate.
            actPlc = (ActPlc)x.actPlc.Clone();
        }

        /// <summary>
        /// Creates an instance which is a copy of this instance.
        /// </summary>
        /// <returns>An object that is a clone of this instance.</returns>
        public override object Clone()
        {
            // Returns a copy whose command object is cloned.
            return new CmuAdcPlcIntegTimeSetup(this);
        }

        /// <summary>
        /// Gets the <see cref="Act"/> object of this class.
        /// </summary>
        protected override Act Act
        {
            get
            {
                // The PLC command object is what the base class reads, writes and sends.
                return actPlc;
            }
        }
    }
}
