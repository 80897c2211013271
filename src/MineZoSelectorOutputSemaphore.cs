/*
 * Lets the first non-null channel claim ownership. Later Acquire calls succeed only for a channel
 * equal to that owner, and IsAcquiredBy checks whether a given channel holds it.
 */
using System;

using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class MineZoSelectorOutputSemaphore
    {
        private Channel acquirer;

        public MineZoSelectorOutputSemaphore()
        {
            acquirer = null;
        }

        public Boolean Acquire(Channel channel)
        {

            Throw.ForNull(channel);

            // Nothing in this class clears acquirer, so the first owner keeps it for the object's
            // lifetime.
            if (acquirer != null)
                return acquirer.Equals(channel);

            else
            {
                acquirer = channel;
                return true;
            }
        }

        public Boolean IsAcquiredBy(Channel channel)
        {
            return channel != null && channel.Equals(acquirer);
        }
    }
}
