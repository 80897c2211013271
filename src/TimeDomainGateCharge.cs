/*
 * Holds the five sampled series of a time-domain gate-charge measurement: time, Vgs, Ig, Vds and
 * Id. Every constructor argument is optional. Any argument for which IsNullOrEmpty holds is
 * replaced by the matching one-element NaN array from NullTimeDomainGateCharge; the others are
 * kept by reference. The constructor does not compare the lengths of the series.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
  using Agilent.B1500.DataModels;

  public class TimeDomainGateCharge : ITimeDomainGateCharge {
    /// <summary>
    /// Protected so that derived classes, such as the current-load variant, can read the series.
    /// Readonly fixes the array reference, not its elements.
    /// </summary>
    protected readonly IQualifiedDouble[] time;
    protected readonly IQualifiedDouble[] vgs;
    protected readonly IQualifiedDouble[] ig;
    protected readonly IQualifiedDouble[] vds;
    protected readonly IQualifiedDouble[] id;
    public TimeDomainGateCharge(
      IQualifiedDouble[] time = null,
      IQualifiedDouble[] vgs = null,
      IQualifiedDouble[] ig = null,
      IQualifiedDouble[] vds = null,
      IQualifiedDouble[] id = null) {
      // Each fallback builds a new null object and reads one property from it; for example, a null
      // time argument yields a one-element array holding NaN.
      this.time = time.IsNullOrEmpty()
        ? new NullTimeDomainGateCharge().Time
        : time;
      this.vgs = vgs.IsNullOrEmpty()
        ? new NullTimeDomainGateCharge().Vgs
        : vgs;
      this.ig = ig.IsNullOrEmpty()
        ? new NullTimeDomainGateCharge().Ig
        : ig;
      this.vds = vds.IsNullOrEmpty()
        ? new NullTimeDomainGateCharge().Vds
        : vds;
      this.id = id.IsNullOrEmpty()
        ? new NullTimeDomainGateCharge().Id
        : id;
    }
    public IQualifiedDouble[] Time {
      get {
        return this.time;
      }
    }
    public IQualifiedDouble[] Vgs {
      get {
        return this.vgs;
      }
    }
    public IQualifiedDouble[] Ig {
      get {
        return this.ig;
      }
    }
    public IQualifiedDouble[] Vds {
      get {
        return this.vds;
      }
    }
    public IQualifiedDouble[] Id {
      get {
        return this.id;
      }
    }
  }
}
