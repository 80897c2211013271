using System;
using System.Collections.Generic;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.XxErhpr;
using Agilent.B1500.Instrumentation.Models.Spa.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Class to test the N1258A selector relay at the sense point of an HP SMU
    /// in the absence of a HC SMU.
    /// </summary>
    public class MineZoSelectorHpSenseRelayTest : MineZoSelectorRelayTest
    {
        /// <summary>
        /// Adds a new instance of <see cref="MineZoSelectorHpSenseRelayTest"/> to
        /// the specified list if HP SMU is available but HC SMU is absent.
        /// </summary>
        /// <param name="tests">The tests list to hold a new instance of this test.</param>
        /// <param name="context">The calibration context.</param>
        /// <param name="hcSmu">The available HC SMU if any.</param>
        /// <param name="hpSmu">The available HP SMU.</param>
        /// <returns>
        /// Returns <see langword="true"/> if this test creates a new instance because
        /// required SMUs are all available.
        /// </returns>
        /// <remarks>
        /// This method doesn't test the validity of SMUs actually installed.
        /// A subsequent call of RelayTest.Run will do that.
        /// </remarks>
        public static bool Enqueue(List<MineZoSelectorRelayTest> tests, ISetupContext context, HcSmu hcSmu, Smu hpSmu)
        {
            // A null context fails here, before any test is built, even when neither SMU is
            // present.
            Throw.ForNull(context);

            // This runs only when there is no HC SMU. With an HC SMU present, this sense path is
            // not tested here.
            if (hcSmu == null && hpSmu != null)
            {
                // The HP SMU both selects this test and drives it.
                tests.Add(new MineZoSelectorHpSenseRelayTest(context, hpSmu));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MineZoSelectorHpSenseRelayTest"/> class.
        /// </summary>
        /// <param name="context">The calibration context.</param>
        /// <param name="smu">The HP SMU under test</param>
        public MineZoSelectorHpSenseRelayTest(ISetupContext context, Smu smu)
            : base(context, smu)
        {
        }

        /// <summary>
        /// Gets the sequence of relays to test.
        /// </summary>
        /// <returns>The sequence of relays to test.</returns>
        protected override DeviceAddress[] EnumerateRelays()
        {
            // Only K0 and J0 are in the HP sense path.
            return EnumerateRelays(DeviceAddress.RelayK0, DeviceAddress.RelayJ0);
        }

        /// <summary>
        /// Tests series relays between HP Guard/Sense paths.
        /// </summary>
        protected override void TestRelays()
        {
            // K0 and J0 are checked together closed, and then each is checked open in turn with
            // the other one.
            AssertClosedCircuit(DeviceAddress.RelayK0, DeviceAddress.RelayJ0);

            AssertOpenCircuit(DeviceAddress.RelayK0, DeviceAddress.RelayJ0);
            AssertOpenCircuit(DeviceAddress.RelayJ0, DeviceAddress.RelayK0);
        }

        /// <summary>
        /// Tests parallel path between HP Guard/Sense paths.
        /// </summary>
        protected override bool TestConduction()
        {
            // Forces a small voltage and settles for 50 ms. Reaching compliance counts as
            // conduction.
            return new VfImSpot(Context, smu, PredicateForce(), TimeSpan.FromMilliseconds(50), PredicateMeasure())
                .ForceButComplied();
        }

        private static Dv PredicateForce()
        {
            // 2 mV into a 10 nA limit: compliance is reached only below about 200 kΩ, so the sense
            // path must be close to a short.
            return new Dv { Source = 2e-3, Compliance = 10e-9 };
        }

        private static Ti PredicateMeasure()
        {
            // A fixed 10 nA range matches the compliance, so the reading is not auto-ranged away
            // from the limit.
            return new Ti { Ranging = SmuImRanging.Im10nAFixed };
        }
    }
}
