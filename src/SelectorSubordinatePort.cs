/*
 * Passes channel operations of a selector port on to its target port. Activation first takes the
 * shared selector output semaphore for the target's channel. If that fails, it raises the
 * subclass's exception before touching the target. Idle and resume do nothing.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// A selector port that forwards channel control to its target port
    /// and holds the selector output semaphore for the target channel.
    /// </summary>
    public abstract class SelectorSubordinatePort : SelectorChannelUnitPort
    {
        protected SelectorSubordinatePort(ChannelUnitPort target, SelectorOutputSemaphore semaphore)
            : base(target, semaphore)
        {
        }

        protected abstract void ThrowSelectorInputPortNotExclusiveException();

        protected override void IdleChannel(IControlUnitIO cuio)
        {
        }

        protected override void ActivateChannel(IControlUnitIO cuio)
        {
            if (!semaphore.Acquire(target.Channel))
            {
                ThrowSelectorInputPortNotExclusiveException();
            }
            target.Activate(cuio);
        }

        protected override void InactivateChannel(IControlUnitIO cuio)
        {
            // Inactivates the target only while the semaphore is held for its channel; otherwise
            // it returns silently.
            if (!semaphore.IsAcquiredBy(target.Channel))
            {
                return;
            }
            target.Inactivate(cuio);
        }

        protected override void DampChannel(IControlUnitIO cuio)
        {
            target.Damp(cuio);
        }

        protected override void StabilizeChannel(IControlUnitIO cuio)
        {
            target.Stabilize(cuio);
        }

        protected override void ResumeChannel(IControlUnitIO cuio)
        {
        }

        protected override bool PredicateZeroBias()
        {
            return target.ZeroBiased;
        }

        /// <summary>
        /// This parameter hides the target field, so the semaphore is taken for the passed port's
        /// channel.
        /// </summary>
        public override void AquireRouteSemaphore(ChannelUnitPort target)
        {
            if (!semaphore.Acquire(target.Channel))
            {
                ThrowSelectorInputPortNotExclusiveException();
            }
        }
    }
}
