/*
 * Builds port setups for SPGU resources. Test accepts only SpguDescriptor instances, and Create
 * returns null for any other descriptor rather than throwing. The protected overload is the point
 * where a subclass can return its own ChannelUnitPortSetup.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
    using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;

    public class SpguPortSetupProvider : ChannelUnitPortSetupProvider
    {
        public override bool Test(IResourceDescriptor dscr)
        {
            return dscr is SpguDescriptor;
        }

        public override ChannelUnitPortSetup Create(ISetupContext context, IResourceDescriptor resDscr)
        {
            SpguDescriptor spguDscr = resDscr as SpguDescriptor;

            return spguDscr != null ? Create(context, spguDscr) : null;
        }

        protected virtual ChannelUnitPortSetup Create(ISetupContext context, SpguDescriptor spguDscr)
        {
            return new SpguPortSetup(context, spguDscr);
        }
    }
}
