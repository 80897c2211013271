/*
 * Recognizes SMU descriptors and creates an SmuPortSetup for them; other descriptors get false
 * from Test and null from Create.
 */
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class SmuPortSetupProvider : ChannelUnitPortSetupProvider
    {
        public override bool Test(IResourceDescriptor dscr)
        {
            return (dscr is SmuDescriptor);
        }
        
        public override ChannelUnitPortSetup Create(ISetupContext context, IResourceDescriptor resDscr)
        {
            SmuDescriptor smuDscr = resDscr as SmuDescriptor;
            return (null != smuDscr) ? Create(context, smuDscr) : null;
        }
        
        /// <summary>
        /// Virtual so a subclass can return a derived port setup behind the same descriptor test.
        /// </summary>
        protected virtual ChannelUnitPortSetup Create(ISetupContext context, SmuDescriptor smuDscr)
        {
            return new SmuPortSetup(context, smuDscr);
        }
    }
}
