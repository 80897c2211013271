/*
 * A selector subordinate port whose only addition is the exception raised when the selector output
 * semaphore cannot be acquired for the target channel.
 */
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class MineZoSelectorSubordinatePort : SelectorSubordinatePort
    {
        public MineZoSelectorSubordinatePort(ChannelUnitPort target, SelectorOutputSemaphore semaphore)
            : base(target, semaphore)
        {
        }

        protected override void ThrowSelectorInputPortNotExclusiveException()
        {
            throw new MineZoSelectorInputPortNotExclusiveException();
        }
    }
}
