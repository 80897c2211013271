/*
 * Creates the port object for an HvSpgu channel unit. Both the standby-on and standby-off variants
 * build the same SpguPort.
 */
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class HvSpguPortProvider : ISpguPortProvider
    {
        #region INonStendbyPortProvider
        public ChannelUnitPort CreateNonStandbyOn(ChannelUnit unit)
        {
            HvSpgu spgu = unit as HvSpgu;
            // Any unit that is not an HvSpgu, including null, gets null instead of a port.
            if (spgu == null)
            {
                return null;
            }

            return new SpguPort(spgu);
        }

        public ChannelUnitPort CreateNonStandbyOff(ChannelUnit unit)
        {
            HvSpgu spgu = unit as HvSpgu;
            if (spgu == null)
            {
                return null;
            }

            return new SpguPort(spgu);
        }
        #endregion INonStendbyPortProvider
    }
}
