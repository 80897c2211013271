using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Erpfdp = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Erpfdp;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Specialized PowerFixtureDrain port.
    /// </summary>
    /// <remarks>
    /// Derived from SelectorSubordinatePort. Uses the Erpfdp command.
    /// </remarks>
    public class PowerFixtureDrainSubordinatePort : SelectorSubordinatePort
    {        
        /// <summary>
        /// Initializes a new instance of the PowerFixtureDrainSubordinatePort class.
        /// </summary>
        /// <param name="target">A target to manipulate.</param>
        /// <param name="semaphore">A semaphore to control the selector.</param>
        /// <param name="route">A route to use.</param>
        public PowerFixtureDrainSubordinatePort(
            ChannelUnitPort target,
            SelectorOutputSemaphore semaphore,
            Erpfdp.Route route)
            : base(target, semaphore)
        {
            // The route is fixed at construction and is what every later idle call writes.
            this.route = route;
        }

        /// <summary>
        /// Invoked when a hardware needs to be idle.
        /// </summary>
        /// <param name="cuio">A control unit to use.</param>
        protected override void IdleChannel(IControlUnitIO cuio)
        {
            // Idling by channel and idling by route both end in the same drain write, so the two
            // paths stay consistent.
            SetOutput(cuio);
        }

        /// <summary>
        /// Invoked when a hardware needs to be idle.
        /// </summary>
        /// <param name="cuio">A control unit to use.</param>
        protected override void IdleChannelByRoute(IControlUnitIO cuio)
        {
            SetOutput(cuio);
        }

        /// <summary>
        /// Invoked when an input port in use.
        /// </summary>
        protected override void ThrowSelectorInputPortNotExclusiveException()
        {
            // Raised through the base class when the shared selector input is already held by
            // another port.
            throw new PowerFixtureDrainInputPortNotExclusiveException();
        }

        /// <summary>
        /// Sets output.
        /// </summary>
        /// <param name="cuio">A control unit in use.</param>
        private void SetOutput(IControlUnitIO cuio)
        {
            // Only the Disconnected and VDrain200V routes are written while idling; any other
            // route leaves the drain output as the instrument already has it.
            if (route == Erpfdp.Route.Disconnected || route == Erpfdp.Route.VDrain200V)
            {
            	cuio.Write(new Erpfdp(route));
            }
        }
        
        /// <summary>
        /// A predicated route to set to.
        /// </summary>
        private Erpfdp.Route route;
    }
}
