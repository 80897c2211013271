/*
 * A placeholder set of time-domain series. Time, Vgs, Ig, Vds and Id each return a newly allocated
 * one-element array holding a NaN full-scale value. TimeDomainGateCharge uses these arrays in
 * place of constructor arguments that are missing.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
  using System;
  using Agilent.B1500.DataModels;

  public class NullTimeDomainGateCharge : ITimeDomainGateCharge {
    /// <summary>
    /// A new array is built on each read, so a caller writing into one array cannot change what
    /// later reads return.
    /// </summary>
    public IQualifiedDouble[] Time {
      get {
        return new IQualifiedDouble[] {
          new FullScaleQualifiedDouble(Double.NaN)
        };
      }
    }
    public IQualifiedDouble[] Vgs {
      get {
        return new IQualifiedDouble[] {
          new FullScaleQualifiedDouble(Double.NaN)
        };
      }
    }
    public IQualifiedDouble[] Ig {
      get {
        return new IQualifiedDouble[] {
          new FullScaleQualifiedDouble(Double.NaN)
        };
      }
    }
    public IQualifiedDouble[] Vds {
      get {
        return new IQualifiedDouble[] {
          new FullScaleQualifiedDouble(Double.NaN)
        };
      }
    }
    public IQualifiedDouble[] Id {
      get {
        return new IQualifiedDouble[] {
          new FullScaleQualifiedDouble(Double.NaN)
        };
      }
    }
  }
}
