/*
 * A do-nothing current-load gate-charge drive. Each quantity getter builds a new full-scale value
 * holding NaN, each setter discards its input, and AutoLoadVgs reads false.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
  using System;
  using Agilent.B1500.DataModels;

  public sealed class NullCurrentLoadGateChargeDrive : NullGateChargeDrive, ICurrentLoadGateChargeDrive {
    /// <summary>
    /// A fresh NaN instance is built on each read, so a value written through the setter is never
    /// read back.
    /// </summary>
    public IQualifiedDouble VdsDelay {
      get {
        return new FullScaleQualifiedDouble(Double.NaN);
      }
      set {
        // nop
      }
    }
    public IQualifiedDouble LoadVgsOff {
      get {
        return new FullScaleQualifiedDouble(Double.NaN);
      }
      set {
        // nop
      }
    }
    public IQualifiedDouble LoadVgsOn {
      get {
        return new FullScaleQualifiedDouble(Double.NaN);
      }
      set {
        // nop
      }
    }
    public IQualifiedDouble LoadIg {
      get {
        return new FullScaleQualifiedDouble(Double.NaN);
      }
      set {
        // nop
      }
    }
    public IQualifiedDouble LoadVgs {
      get {
        return new FullScaleQualifiedDouble(Double.NaN);
      }
      set {
        // nop
      }
    }
    /// <summary>
    /// This class gives no setter, and the getter is fixed at false.
    /// </summary>
    public Boolean AutoLoadVgs {
      get {
        return false;
      }
    }
  }
}
