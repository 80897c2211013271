using System;
using System.Collections.Generic;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.XxErhpr;
using Agilent.B1500.Instrumentation.Models.Spa.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Class to test the N1258A selector relay at the sense point of an HV/HP SMU pair.
    /// </summary>
    public class MineZoSelectorHpHvSenseRelayTest : MineZoSelectorRelayTest
    {
        /// <summary>
        /// Adds a new instance of <see cref="MineZoSelectorHpHvSenseRelayTest"/> to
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

            // Only the HV SMU is required, and it is also the unit that drives the test.
            if (hvSmu != null)
            {
                tests.Add(new MineZoSelectorHpHvSenseRelayTest(context, hvSmu));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MineZoSelectorHpHvSenseRelayTest"/> class.
        /// </summary>
        /// <param name="context">The calibration context.</param>
        /// <param name="smu">The HV SMU under test</param>
        public MineZoSelectorHpHvSenseRelayTest(ISetupContext context, HvSmu smu)
            : base(context, smu)
        {
        }

        /// <summary>
        /// Gets the sequence of relays to test.
        /// </summary>
        /// <returns>The sequence of relays to test.</returns>
        protected override DeviceAddress[] EnumerateRelays()
        {
            // J0, K3 and J3 make up the HV/HP sense path.
            return EnumerateRelays(DeviceAddress.RelayJ0, DeviceAddress.RelayK3, DeviceAddress.RelayJ3);
        }

        /// <summary>
        /// Tests series relays between HV/HP Sense paths.
        /// </summary>
        protected override void TestRelays()
        {
            // J0 is paired with K3 and with J3 in turn, so each relay is closed alongside J0.
            AssertClosedCircuit(DeviceAddress.RelayJ0, DeviceAddress.RelayK3);
            AssertClosedCircuit(DeviceAddress.RelayJ0, DeviceAddress.RelayJ3);

            AssertOpenCircuit(new[] { DeviceAddress.RelayK3, DeviceAddress.RelayJ3 }, DeviceAddress.RelayJ0);
            AssertOpenCircuit(DeviceAddress.RelayJ0, DeviceAddress.RelayK3);
            AssertOpenCircuit(DeviceAddress.RelayJ0, DeviceAddress.RelayJ3);
        }

        /// <summary>
        /// Tests parallel conduction between HV/HP Sense paths.
        /// </summary>
        protected override bool TestConduction()
        {
            // Current is forced and voltage is measured here. Unlike the compliance-based tests,
            // conduction means that the spot succeeded.
            return new IfVmSpot(Context, smu, PredicateForce(), TimeSpan.FromMilliseconds(300), PredicateMeasure())
                .ForceAndSucceeded();
        }

        private static Di PredicateForce()
        {
            // 1 nA with a 1 V limit: a conducting path stays well below 1 V, about 1 V per GΩ.
            return new Di { Source = 1e-9, Compliance = 1d };
        }

        private static Tv PredicateMeasure()
        {
            // A fixed 200 V range keeps the voltage reading on one range.
            return new Tv { Ranging = SmuVmRanging.Vm200VFixed };
        }
    }
}
