/*
 * Creates a CmuCMonitorSetup for any resource descriptor that is a CmuDescriptor. Test reports
 * whether a descriptor qualifies.
 */
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class CmuCMonitorSetupProvider : ChannelUnitMonitorSetupProvider
    {
        #region ResourceSetupProvider Overridables
        public override bool Test(IResourceDescriptor dscr)
        {
            return (dscr is CmuDescriptor);
        }

        public override ChannelUnitMonitorSetup Create(ISetupContext context, IResourceDescriptor resDscr)
        {
            // For any other descriptor type the method returns null rather than throwing.
            CmuDescriptor cmuDscr = resDscr as CmuDescriptor;
            if (cmuDscr != null)
            {
                return Create(context, cmuDscr);
            }
            return null;
        }
        #endregion

        #region Protected Members
        /// <summary>
        /// Subclasses can override this hook to build a different setup for the same descriptor.
        /// </summary>
        protected virtual ChannelUnitMonitorSetup Create(ISetupContext context, CmuDescriptor cmuDscr)
        {
            return new CmuCMonitorSetup(context, cmuDscr);
        }
        #endregion
    }
}
