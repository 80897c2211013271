using System;
using System.Collections.Generic;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.XxErhpr;
using Agilent.B1500.Instrumentation.Models.Spa.Intrinsics;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Class to test the N1258A selector relay at a HV SMU Force point.
    /// </summary>
    public class MineZoSelectorHvForceRelayTest : MineZoSelectorRelayTest
    {
        /// <summary>
        /// Adds a new instance of <see cref="MineZoSelectorHvForceRelayTest"/> to
        /// the specified list if HV SMU is available.
        /// </summary>
        /// <param name="tests">The tests list to hold a new instance of this test.</param>
        /// <param name="context">The calibration context.</param>
        /// <param name="hvSmu">The available HV SMU.</param>
        /// <param name="hcSmu">The HC SMU for fallback.</param>
        /// <returns>
        /// Returns <see langword="true"/> if this test creates a new instance because
        /// required SMUs are all available.
        /// </returns>
        /// <remarks>
        /// This method doesn't test the validity of SMUs actually installed.
        /// A subsequent call of RelayTest.Run will do that.
        /// </remarks>
        public static bool Enqueue(List<MineZoSelectorRelayTest> tests, ISetupContext context, HvSmu hvSmu, HcSmu hcSmu)
        {
            // A null context fails here, before any test is built, even when no HV SMU is present.
            Throw.ForNull(context);

            // The HC SMU may be null. It only enables the fallback in TestClosedCircuit.
            if (hvSmu != null)
            {
                tests.Add(new MineZoSelectorHvForceRelayTest(context, hvSmu, hcSmu));
                return true;
            }

            return false;
        }

        /// <summary>
        /// The time interval to give HV SMU unprotected charging HR for 1nA.
        /// </summary>
        private static readonly TimeSpan unguarded1nAChargeTime = TimeSpan.FromSeconds(1.2);

        /// <summary>
        /// The HC SMU for fallback.
        /// </summary>
        private readonly HcSmu hcSmu;

        /// <summary>
        /// Initializes a new instance of the <see cref="MineZoSelectorHvForceRelayTest"/> class.
        /// </summary>
        /// <param name="context">The calibration context.</param>
        /// <param name="smu">The HV SMU under test</param>
        /// <param name="hcSmu">The HC SMU for fallback.</param>
        public MineZoSelectorHvForceRelayTest(ISetupContext context, HvSmu smu, HcSmu hcSmu)
            : base(context, smu)
        {
            // A null HC SMU is kept as is, and the fallback then reports failure.
            this.hcSmu = hcSmu;
        }

        /// <summary>
        /// Gets the sequence of relays to test.
        /// </summary>
        /// <returns>The sequence of relays to test.</returns>
        protected override DeviceAddress[] EnumerateRelays()
        {
            return EnumerateRelays(DeviceAddress.RelayK0, DeviceAddress.RelayK3);
        }

        /// <summary>
        /// Tests series relays K0 and K3 (non-series resistor).
        /// </summary>
        protected override void TestRelays()
        {
            // K0 and K3 are checked closed together, and then each is checked open with the other
            // one.
            AssertClosedCircuit(DeviceAddress.RelayK0, DeviceAddress.RelayK3);

            AssertOpenCircuit(DeviceAddress.RelayK0, DeviceAddress.RelayK3);
            AssertOpenCircuit(DeviceAddress.RelayK3, DeviceAddress.RelayK0);
        }

        /// <summary>
        /// Tests non-series resistor conduction through protected HR range.
        /// </summary>
        protected override bool TestConduction()
        {
            // The timeout is the default plus 1.2 s, because the settling time alone already takes
            // 1.2 s.
            return new IfVmSpot(Context, smu,
                                PredicateForce(), unguarded1nAChargeTime, PredicateMeasure())
                .ForceAndSucceeded(SmuSpot.DefaultReadingTimeout + unguarded1nAChargeTime);
        }

        /// <summary>
        /// Tests conductions of both protected and unprotected HR range.
        /// </summary>
        protected override bool TestClosedCircuit()
        {
            // The fallback runs only when the primary conduction test fails. Because of
            // short-circuit evaluation, a pass skips the HC SMU entirely.
            return TestConduction() || TestConductionFallback();
        }

        private bool TestConductionFallback()
        {
            // Without an HC SMU there is no second path to try, so the closed circuit is reported
            // as failed.
            if (hcSmu == null)
            {
                return false;
            }

            // The HV SMU is held at 1 V with a 100 µA limit as one end of the path. Its own result
            // is ignored.
            new VfImSpot(Context, smu, PredicateFallbackForce(1, 100e-6),
                         TimeSpan.FromMilliseconds(300), PredicateFallbackMeasure()).Force();

            // The HC SMU forces 0 V against the 1 V from the HV SMU. Reaching 20 µA compliance
            // shows current is flowing between the two units.
            return new VfImSpot(Context, hcSmu, PredicateFallbackForce(0, 20e-6),
                                TimeSpan.FromMilliseconds(300), PredicateFallbackMeasure()).ForceButComplied();
        }

        private static Dv PredicateFallbackForce(double voltage, double current)
        {
            return new Dv { Source = voltage, Compliance = current };
        }

        private static Ti PredicateFallbackMeasure()
        {
            // A fixed 100 µA range covers both compliance limits, 20 µA and 100 µA.
            return new Ti { Ranging = SmuImRanging.Im100uAFixed };
        }

        private static Di PredicateForce()
        {
            // 1 nA with a 1 V limit: a conducting path stays well below 1 V.
            return new Di { Source = 1e-9, Compliance = 1d };
        }

        private static Tv PredicateMeasure()
        {
            return new Tv { Ranging = SmuVmRanging.Vm200VFixed };
        }
    }
}
