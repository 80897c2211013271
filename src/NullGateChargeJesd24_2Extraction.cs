/*
 * Stands in for an extraction where nothing was extracted. Each of its nine read-only quantities
 * returns a new full-scale value holding NaN, so callers see NaN rather than null.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
  using System;
  using Agilent.B1500.DataModels;

  public sealed class NullGateChargeJesd24_2Extraction : IGateChargeJesd24_2Extraction {
    /// <summary>
    /// Each read constructs a new object, so two reads of the same property are never the same
    /// instance.
    /// </summary>
    public IQualifiedDouble VgsPl {
      get {
        return new FullScaleQualifiedDouble(Double.NaN);
      }
    }
    public IQualifiedDouble Qgs {
      get {
        return new FullScaleQualifiedDouble(Double.NaN);
      }
    }
    public IQualifiedDouble Qgd {
      get {
        return new FullScaleQualifiedDouble(Double.NaN);
      }
    }
    public IQualifiedDouble QgTh {
      get {
        return new FullScaleQualifiedDouble(Double.NaN);
      }
    }
    public IQualifiedDouble QgOn {
      get {
        return new FullScaleQualifiedDouble(Double.NaN);
      }
    }
    public IQualifiedDouble S1 {
      get {
        return new FullScaleQualifiedDouble(Double.NaN);
      }
    }
    public IQualifiedDouble S2 {
      get {
        return new FullScaleQualifiedDouble(Double.NaN);
      }
    }
    public IQualifiedDouble C1 {
      get {
        return new FullScaleQualifiedDouble(Double.NaN);
      }
    }
    public IQualifiedDouble C2 {
      get {
        return new FullScaleQualifiedDouble(Double.NaN);
      }
    }
  }
}
