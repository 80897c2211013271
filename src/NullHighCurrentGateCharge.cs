/*
 * An inert high-current gate-charge model. The flag and delegates read false or empty, and their
 * setters discard input. Each sub-model read returns a new null object, and the three operations
 * return false without acting.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
  using System;

  public sealed class NullHighCurrentGateCharge : IHighCurrentGateCharge {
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
    /// <summary>
    /// Assigning true has no effect; the flag always reads false.
    /// </summary>
    public bool CurrentLoading {
      get {
        return false;
      }
      set {
        // nop
      }
    }
    public ICurrentLoadGateChargeDrive Drive {
      get {
        return new NullCurrentLoadGateChargeDrive();
      }
    }
    public ITimeDomainCurrentLoadGateCharge TimeDomain {
      get {
        return new NullTimeDomainCurrentLoadGateCharge();
      }
    }
    public IChargeDomainMeasuredGateCharge ChargeDomain {
      get {
        return new NullChargeDomainMeasuredGateCharge();
      }
    }
    public IGateChargeJesd24_2Extraction Jesd24_2Extraction {
      get {
        return new NullGateChargeJesd24_2Extraction();
      }
    }
    public IGateChargeCorrection Correction {
      get {
        return new NullGateChargeCorrection();
      }
    }
    /// <summary>
    /// MeasureSwitching, ExtractJesd24_2 and RetrieveJesd24_2 touch no state and return false on
    /// every call.
    /// </summary>
    public bool MeasureSwitching() {
      return false;
    }
    public bool ExtractJesd24_2() {
      return false;
    }
    public bool RetrieveJesd24_2() {
      return false;
    }
  }
}
