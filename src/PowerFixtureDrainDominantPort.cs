using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
  /// <summary>
  /// Defines a power fixture drain dominant port.
  /// </summary>
  public class PowerFixtureDrainDominantPort : SelectorDominantPort {

    /// <summary>
    /// Creates a power fixture dominant port instance specified by the given channel unit port,
    /// output semaphore and route.
    /// </summary>
    /// <param name="target">The channel unit port that is controlled by power fixture.</param>
    /// <param name="semaphore">The selector output semaphore shared by the ports.</param>
    /// <param name="route">The route used to idle the output channel.</param>
    public PowerFixtureDrainDominantPort(ChannelUnitPort target, SelectorOutputSemaphore semaphore, 
      Erpfdp.Route route)
      : base(target, semaphore) {
         // Kept so the channel can later be idled with this route.
         this.route = route;
    }

    #region Overrides

    /// <summary>
    /// Throw the power fixture input port not exclusive warning exception.
    /// </summary>
    protected override void ThrowSelectorInputPortNotExclusiveException() {
      // Raised when another input would drive the drain while this port holds the output.
      throw new ServiceInterface.PowerFixtureDrainInputPortNotExclusiveException();
    }

    /// <summary>
    /// Idle output channel by driver route command.
    /// </summary>
    /// <param name="cuio">The IO interface instance of current connected instrument.</param>
    protected override void IdleChannelByRoute(IControlUnitIO cuio) {
      // Idling is done by switching the fixture route rather than by acting on the unit itself.
      cuio.Write(new Erpfdp(this.route));
    }

    #endregion

    #region Trivials

    private Erpfdp.Route route;

    #endregion
  }
}
