using System.Collections.Generic;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Defines the factory methods to create N1258A selector relay test.
    /// </summary>
    public static class MineZoSelectorRelayTestFactory
    {
        /// <summary>
        /// Creates test sequences for testing a selector preset.
        /// </summary>
        /// <param name="context">The calibration context.</param>
        /// <param name="hvSmu">The HV SMU under test if any.</param>
        /// <param name="hcSmu">The HC SMU for fallback.</param>
        /// <param name="hpSmu">The HP SMU under test if any.</param>
        /// <returns>The test list object.</returns>
        public static List<MineZoSelectorRelayTest> Create(ISetupContext context, HvSmu hvSmu, HcSmu hcSmu, Smu hpSmu)
        {
            // A null context fails before any SMU check.
            Throw.ForNull(context);

            // The order of Enqueue calls is the order in which the tests run, and each call adds
            // at most one test.
            List<MineZoSelectorRelayTest> tests = new List<MineZoSelectorRelayTest>();

            // A test is added only when the units it needs are not null. With every SMU null, the
            // list is empty.
            MineZoSelectorHighForceRelayTest.Enqueue(tests, context, hcSmu, hpSmu);

            MineZoSelectorHpGuardRelayTest.Enqueue(tests, context, hpSmu);

            MineZoSelectorHvGuardRelayTest.Enqueue(tests, context, hvSmu);
            MineZoSelectorHpHvGuardRelayTest.Enqueue(tests, context, hvSmu, hpSmu);

            // This test is queued whenever an HV SMU exists, even without an HP SMU.
            MineZoSelectorHpHvSenseRelayTest.Enqueue(tests, context, hvSmu);

            // The HC SMU is passed along only for the fallback, and this test is still queued when
            // it is null.
            MineZoSelectorHvForceRelayTest.Enqueue(tests, context, hvSmu, hcSmu);

            MineZoSelectorHpSenseRelayTest.Enqueue(tests, context, hcSmu, hpSmu);

            return tests;
        }
    }
}
