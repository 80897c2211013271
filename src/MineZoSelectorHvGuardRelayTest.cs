using System;
using System.Collections.Generic;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.XxErhpr;
using Agilent.B1500.Instrumentation.Models.Spa.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Class to test the N1258A selector relay at the guard of an HV SMU
    /// in the absence of an HP SMU.
    /// </summary>
    public class MineZoSelectorHvGuardRelayTest : MineZoSelectorRelayTest
    {
        /// <summary>
        /// Adds a new instance of <see cref="MineZoSelectorHvGuardRelayTest"/> to
        /// the specified list if HV SMU is available.
        /// </summary>
        /// <param name="tests">The tests list to hold a new instance of this test.</param>
        /// <param name="context">The calibration context.</param>
        /// <param name="hvSmu">The available HV SMU.</param>
        /// <returns>
        /// Returns <see langword="true"/> if this test creates a new instance because
        /// required SMUs are all available.
        /// </returns>
        /// <remarks>
        /// This method doesn't test the validity of SMUs actually installed.
        /// A subsequent call of RelayTest.Run will do that.
        /// </remarks>
        public static bool Enqueue(List<MineZoSelectorRelayTest> tests, ISetupContext context, HvSmu hvSmu)
        {
            // A null context fails here, before any test is built, even when no HV SMU is present.
            Throw.ForNull(context);

            // Only the HV SMU is required. The HP-present case is covered separately by the HP/HV
            // guard test.
            if (hvSmu != null)
            {
                // The HV SMU both selects this test and drives it.
                tests.Add(new MineZoSelectorHvGuardRelayTest(context, hvSmu));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MineZoSelectorHvGuardRelayTest"/> class.
        /// </summary>
        /// <param name="context">The calibration context.</param>
        /// <param name="smu">The HV SMU under test</param>
        public MineZoSelectorHvGuardRelayTest(ISetupContext context, HvSmu smu)
            : base(context, smu)
        {
        }

        /// <summary>
        /// Gets the sequence of relays to test.
        /// </summary>
        /// <returns>The sequence of relays to test.</returns>
        protected override DeviceAddress[] EnumerateRelays()
        {
            // K0 and J3 make up the HV guard path.
            return EnumerateRelays(DeviceAddress.RelayK0, DeviceAddress.RelayJ3);
        }

        /// <summary>
        /// Tests series relays between HV Guard/Sense paths.
        /// </summary>
        protected override void TestRelays()
        {
            // Both relays are checked closed together, then each is checked open in turn with the
            // other one.
            AssertClosedCircuit(DeviceAddress.RelayK0, DeviceAddress.RelayJ3);

            AssertOpenCircuit(DeviceAddress.RelayJ3, DeviceAddress.RelayK0);
            AssertOpenCircuit(DeviceAddress.RelayK0, DeviceAddress.RelayJ3);
        }

        /// <summary>
        /// Tests parallel path between HV Guard/Sense paths.
        /// </summary>
        protected override bool TestConduction()
        {
            // This uses the same 10 V and 1 µA criterion and 100 ms settling as the HP/HV guard
            // test.
            return new VfImSpot(Context, smu, PredicateForce(), TimeSpan.FromMilliseconds(100), PredicateMeasure())
                .ForceButComplied();
        }

        private static Dv PredicateForce()
        {
            // 10 V into 1 µA: compliance is reached only when the resistance is below about 10 MΩ.
            return new Dv { Source = 10d, Compliance = 1e-6 };
        }

        private static Ti PredicateMeasure()
        {
            return new Ti { Ranging = SmuImRanging.Im1uAFixed };
        }
    }
}
