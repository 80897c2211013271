/*
 * A power fixture configurator whose SetUp and TearDown do nothing; only the base constructor
 * runs, with the given context.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
  public class NullPowerFixtureConfigurator : PowerFixtureConfigurator {
    public NullPowerFixtureConfigurator(
      ISetupContext context)
      : base(context) {
      // nop
    }
    public override void TearDown() {
      // nop
    }
    public override void SetUp() {
      // nop
    }
  }
}
