using System.Xml.Serialization;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Represents an intrinsic that sets up the auto integration mode on the A/D converter.
    /// <remarks>
    /// This class is the root of a type hierarchy of CmuAdcAutoIntegTimeSetup.
    /// </remarks>
    /// </summary>
    [XmlRoot("CmuAdcAutoIntegTimeSetup", Namespace =
        "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class CmuAdcAutoIntegTimeSetup : CmuAdcIntegTimeSetup,
        ICmuAdcAutoIntegTimeSetup
    {
        /// <summary>
        /// Gets the mode of auto integration setup object.
        /// </summary>
        [XmlIgnore]
        public override IDescriptor Mode
        {
            get
            {
                // Returns the shared Auto descriptor, which CmuAdcSetup compares to choose the
                // effective mode.
                return CmuAdcIntegTimeSetup.IntegrationMode.Auto;
            }
        }

        /// <summary>
        /// The auto integration setup object.
        /// </summary>
        private ActAuto actAuto;

        /// <summary>
        /// Initializes a new instance of the <see cref="CmuAdcAutoIntegTimeSetup"/> class.
        /// </summary>
        public CmuAdcAutoIntegTimeSetup()
            : this(new NullSetupContext())
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CmuAdcAutoIntegTimeSetup"/> class
        /// with the specified context.
        /// </summary>
        /// <param name="context">
        /// The <see cref="ISetupContext"/> which provides the resources the object requires when
        /// it performs the setup.
        /// </param>
        public CmuAdcAutoIntegTimeSetup(ISetupContext context)
            : base(context)
        {
            // Each setup owns its own command object, which holds the coefficient.
            actAuto = new ActAuto();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CmuAdcAutoIntegTimeSetup"/> class
        /// that is copied from a specified auto integration setup object.
        /// </summary>
        /// <param name="x">The source auto range setup object to copy.</param>
        protected CmuAdcAutoIntegTimeSetup(CmuAdcAutoIntegTimeSetup x)
            : base(x)
        {
            // The command is deep-cloned so the copy's coefficient can change on its own.
            actAuto = (ActAuto)x.actAuto.Clone();
        }

        /// <summary>
        /// Creates an instance which is a copy of this instance.
        /// </summary>
        /// <returns>An object that is a clone of this instance.</returns>
        public override object Clone()
        {
            // The copy constructor clones the command object, so changes to the clone do not reach
            // this instance.
            return new CmuAdcAutoIntegTimeSetup(this);
        }

        /// <summary>
        /// Gets the <see cref="Act"/> object of this class.
        /// </summary>
        protected override Act Act
        {
            get
            {
                // Exposes the auto command to the base class for coefficient access and for the
                // write in SetUp.
                return actAuto;
            }
        }
    }
}
