using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Represents HVCE route management subordinate port.
    /// </summary>
    public class HvceRouteSubordinatePort : SelectorSubordinatePort
    {
        /// <summary>
        /// Initializes a new instance with the given parameters.
        /// </summary>
        /// <param name="target">The port instance to be handled</param>
        /// <param name="semaphore">The semaphore which represents output path state for the target port</param>
        /// <param name="route">The route which is set on the target port when IDLE state is changed</param>
        /// <exception cref="ArgumentNullException"><paramref name="target"/> is <c>null</c></exception>
        /// <exception cref="ArgumentNullException"><paramref name="semaphore"/> is <c>null</c></exception>
        public HvceRouteSubordinatePort(ChannelUnitPort target, 
                                        SelectorOutputSemaphore semaphore, 
                                        Erhvp.Route route)
                                        : base(target, semaphore)
        {
            // The route is fixed at construction; a later change on the selector does not reach
            // this port.
            this.route = route;
        }

        /// <summary>
        /// See <see cref="SelectorPort"/>.
        /// </summary>
        protected override void ThrowSelectorInputPortNotExclusiveException()
        {
            // Raises the HVCE-specific exception in place of the generic selector one, so callers
            // can tell which selector refused.
            throw new HvceInputPortNotExclusiveException();
        }

        /// <summary>
        /// See <see cref="SelectorPort"/>.
        /// </summary>
        /// <remarks>sets the route</remarks>
        protected override void IdleChannel(IControlUnitIO cuio)
        {
            // Idling this port is done only by writing the route command, with no other channel
            // action.
            SetOutputRoute(cuio);
        }

        /// <summary>
        /// See <see cref="SelectorPort"/>.
        /// </summary>
        /// <remarks>sets the route</remarks>
        protected override void IdleChannelByRoute(IControlUnitIO cuio)
        {
            // Idling by route takes the same path as plain idling.
            SetOutputRoute(cuio);
        }
        private void SetOutputRoute(IControlUnitIO cuio)
        {
            // The route command is written only when the stored route is known; an Unknown stored
            // route leaves the instrument untouched.
            if (route != Erhvp.Route.Unknown)
            {
                cuio.Write(new Erhvp(route));
            }
        }

        private Erhvp.Route route;
    }
}
