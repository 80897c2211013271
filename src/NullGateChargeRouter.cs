/*
 * Routing that switches nothing: Route ignores the control unit and returns a new Allocation for
 * the caller to dispose.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
  using System;
  using Agilent.B1500.ObjectModels;

  public sealed class NullGateChargeRouter: IGateChargeRouter {
    public IDisposable Route( IControlUnitIO cuio ) {
      return new Allocation();
    }
  }
}
