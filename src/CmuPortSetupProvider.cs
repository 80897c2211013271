using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// CmuPortSetupProvider class.
    /// </summary>
    public class CmuPortSetupProvider : ChannelUnitPortSetupProvider
    {
        /// <summary>
        /// Test if this instance can provide.
        /// </summary>
        /// <param name="dscr">a resource descriptor.</param>
        /// <returns><c>true</c> if the instance can create the setup for the specified resource descriptor; <c>false</c> to exclude.</returns>
        public override bool Test(IResourceDescriptor dscr)
        {
            // Only CMU descriptors are accepted; Create depends on this test.
            return (dscr is CmuDescriptor);
        }

        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <param name="context">a setup context.</param>
        /// <param name="resDscr">a resource descriptor.</param>
        /// <returns>a new instance.</returns>
        public override ChannelUnitPortSetup Create(ISetupContext context, IResourceDescriptor resDscr)
        {
            // A descriptor of another type yields null instead of throwing.
            CmuDescriptor descriptor = resDscr as CmuDescriptor;
            if (descriptor != null) {
                return this.Create(context, descriptor);
            }
            return null;
        }

        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <param name="context">a setup context.</param>
        /// <param name="cmuDscr">a resource descriptor.</param>
        /// <returns>a new instance.</returns>
        protected virtual ChannelUnitPortSetup Create(ISetupContext context, CmuDescriptor cmuDscr)
        {
            // Subclasses override this to supply a derived port setup for the same descriptor.
            return new CmuPortSetup(context, cmuDscr);
        }
    }
}
