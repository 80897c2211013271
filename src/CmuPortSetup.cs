using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Resources;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Primitives;
using System.Xml.Serialization;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// CmuPortSetup Class.
    /// </summary>
    [XmlRoot("CmuPortSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class CmuPortSetup : ChannelUnitPortSetup, ICmuPortSetup
    {
        /// <summary>
        /// Holds the port's resource descriptor; GetResDscr returns it, so it must never be null.
        /// </summary>
        private CmuDescriptor cmuDscr;

        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <remarks>Do not use for any reason.</remarks>
        public CmuPortSetup()
            : this(new NullSetupContext(), CmuDescriptor.CreateMf(0))
        {
        }

        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <param name="context">a setup context.</param>
        /// <param name="cmuDscr">a cmu resource descriptor.</param>
        public CmuPortSetup(ISetupContext context, CmuDescriptor cmuDscr)
            : base(context)
        {
            // A null descriptor is rejected here, because GetResDscr and copying both dereference
            // it.
            Verify.NotNull(cmuDscr);

            this.cmuDscr = cmuDscr;
        }

        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <param name="x">a original instance.</param>
        protected CmuPortSetup(CmuPortSetup x)
            : base(x)
        {
            // The descriptor is cloned so that changing the copy's descriptor leaves the original
            // untouched.
            this.cmuDscr = x.cmuDscr.Clone();
        }

        /// <summary>
        /// Gets the input and output resource descriptor of the CMU.
        /// </summary>
        [XmlIgnore]
        ICmuDescriptor ICmuPortSetup.CmuDscr
        {
            // The interface view returns the virtual property, so a subclass override of CmuDscr
            // applies here too.
            get { return this.CmuDscr; }
        }

        /// <summary>
        /// Gets or sets the resource descriptor of the CMU.
        /// </summary>
        [XmlIgnore]
        public virtual CmuDescriptor CmuDscr
        {
            get { return this.cmuDscr; }
            // This goes through SetCmuDscr so that subclasses route through one setter; null is
            // rejected.
            set { this.SetCmuDscr(Verify.NotNull(value)); }
        }

        /// <summary>
        /// Gets or sets the resource descriptor of the CMU for serialization.
        /// </summary>
        public CmuDescriptor CmuDscrIO
        {
            // This is the serialized form of the descriptor; CmuDscr itself is excluded from XML.
            get { return this.cmuDscr; }
            // Deserialization assigns the field directly, skipping SetCmuDscr; null is still
            // rejected.
            set { this.cmuDscr = Verify.NotNull(value); }
        }

        /// <summary>
        /// Create a clone instance.
        /// </summary>
        /// <returns>created instance.</returns>
        public override object Clone()
        {
            return new CmuPortSetup(this);
        }

        /// <summary>
        /// Set up the port.
        /// </summary>
        public override void SetUp()
        {
        }

        /// <summary>
        /// Get the associated resource descriptor.
        /// </summary>
        /// <returns>an associated resource descriptor.</returns>
        protected override ResourceDescriptor GetResDscr()
        {
            return this.cmuDscr;
        }

        private void SetCmuDscr(CmuDescriptor value)
        {
            this.cmuDscr = value;
        }
    }
}
