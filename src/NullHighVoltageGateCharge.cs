/*
 * An inert high-voltage gate-charge model with no current-load flag. Its drive and time-domain
 * sub-models are the plain null types, not the current-load ones. Each getter builds a new null
 * object, and the operations return false.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
  using System;

  public sealed class NullHighVoltageGateCharge : IHighVoltageGateCharge {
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
    /// The plain null drive matches IGateChargeDrive, which needs no load settings.
    /// </summary>
    public IGateChargeDrive Drive {
      get {
        return new NullGateChargeDrive();
      }
    }
    public ITimeDomainGateCharge TimeDomain {
      get {
        return new NullTimeDomainGateCharge();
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
    /// No measurement or extraction takes place; each of these returns false.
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
