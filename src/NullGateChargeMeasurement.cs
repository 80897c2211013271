/*
 * An inert gate-charge measurement. Aborting never signals, Targeting yields an empty string, the
 * setters drop their delegates, Adapter reports a fixed value, and each sub-model getter builds a
 * new null counterpart.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
  using System;

  public sealed class NullGateChargeMeasurement : IGateChargeMeasurement {
    /// <summary>
    /// The setter ignores its value, so an abort callback assigned here is never invoked through
    /// this object.
    /// </summary>
    public Func<bool> Aborting {
      get {
        return () => false;
      }
      set {
        // nop
      }
    }
    public Func<string> Targeting {
      get {
        return () => String.Empty;
      }
      set {
        // nop
      }
    }
    public GateChargeAdapter Adapter {
      get {
        return GateChargeAdapter.N1259A_Opt014;
      }
    }
    public IGateChargeDut Dut {
      get {
        return new NullGateChargeDut();
      }
    }
    public IGateChargeSwitching Switching {
      get {
        return new NullGateChargeSwitching();
      }
    }
    public IHighCurrentGateCharge HighCurrent {
      get {
        return new NullHighCurrentGateCharge();
      }
    }
    public IHighVoltageGateCharge HighVoltage {
      get {
        return new NullHighVoltageGateCharge();
      }
    }
    public IDerivedGateCharge Derived {
      get {
        return new NullDerivedGateCharge();
      }
    }
  }
}
