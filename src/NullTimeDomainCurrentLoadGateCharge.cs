/*
 * Adds the two current-load series to the null time-domain data. LoadVgs and LoadIg each return a
 * new one-element array holding a NaN full-scale value.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
  using System;
  using Agilent.B1500.DataModels;

  public sealed class NullTimeDomainCurrentLoadGateCharge : NullTimeDomainGateCharge, ITimeDomainCurrentLoadGateCharge {
    /// <summary>
    /// The array has one element rather than none, so index 0 can always be read.
    /// </summary>
    public IQualifiedDouble[] LoadVgs {
      get {
        return new IQualifiedDouble[] {
          new FullScaleQualifiedDouble(Double.NaN) 
        };
      }
    }
    public IQualifiedDouble[] LoadIg {
      get {
        return new IQualifiedDouble[] {
          new FullScaleQualifiedDouble(Double.NaN)
        };
      }
    }
  }
}
