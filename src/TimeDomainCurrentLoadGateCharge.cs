/*
 * Time-domain gate-charge data with load Vgs and load Ig series added. The base handles the five
 * common series, and this class applies the same fallback to the two load series: the null class's
 * one-element NaN array replaces an argument for which IsNullOrEmpty holds. Arrays that are kept
 * are stored by reference, not copied.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
  using Agilent.B1500.DataModels;

  public class TimeDomainCurrentLoadGateCharge : TimeDomainGateCharge, ITimeDomainCurrentLoadGateCharge {
    /// <summary>
    /// Protected and readonly: the reference is fixed at construction, but the elements stay
    /// writable.
    /// </summary>
    protected readonly IQualifiedDouble[] loadVgs;
    protected readonly IQualifiedDouble[] loadIg;
    public TimeDomainCurrentLoadGateCharge(
      IQualifiedDouble[] time = null,
      IQualifiedDouble[] vgs = null,
      IQualifiedDouble[] ig = null,
      IQualifiedDouble[] vds = null,
      IQualifiedDouble[] id = null,
      IQualifiedDouble[] loadVgs = null,
      IQualifiedDouble[] loadIg = null)
      : base(time, vgs, ig, vds, id) {
      // When IsNullOrEmpty holds, a new null instance supplies its NaN array in place of the
      // argument.
      this.loadVgs = loadVgs.IsNullOrEmpty()
        ? new NullTimeDomainCurrentLoadGateCharge().LoadVgs
        : loadVgs;
      this.loadIg = loadIg.IsNullOrEmpty()
        ? new NullTimeDomainCurrentLoadGateCharge().LoadIg
        : loadIg;
    }
    public IQualifiedDouble[] LoadVgs {
      get {
        return this.loadVgs;
      }
    }
    public IQualifiedDouble[] LoadIg {
      get {
        return this.loadIg;
      }
    }
  }
}
