using System;
using System.Collections.Generic;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.XxErhpr;
using Agilent.B1500.Instrumentation.Models.Spa.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Class to test the N1258A selector relay at the guard of a HP HV SMU pair.
    /// </summary>
    public class MineZoSelectorHpHvGuardRelayTest : MineZoSelectorRelayTest
    {
        /// <summary>
        /// Adds a new instance of <see cref="MineZoSelectorHpHvGuardRelayTest"/> to
        /// the specified list if both HP and HV SMUs are available.
        /// </summary>
        /// <param name="tests">The tests list to hold a new instance of this test.</param>
        /// <param name="context">The calibration context.</param>
        /// <param name="hvSmu">The available HV SMU.</param>
        /// <param name="hpSmu">The available HP SMU.</param>
        /// <returns>
        /// Returns <see langword="true"/> if this test creates a new instance because
        /// required SMUs are all available.
        /// </returns>
        /// <remarks>
        /// This method doesn't test the validity of SMUs actually installed.
        /// A subsequent call of RelayTest.Run will do that.
        /// </remarks>
        public static bool Enqueue(List<MineZoSelectorRelayTest> tests, ISetupContext context, HvSmu hvSmu, Smu hpSmu)
        {
            // A null context fails here, before any test is built, even when neither SMU is
            // present.
            Throw.ForNull(context);

            // This test needs both the HV and the HP SMU, so it is skipped when either is absent.
            if (hvSmu != null && hpSmu != null)
            {
                // The HP SMU is the one that drives the test; the HV SMU only decides whether it
                // runs.
                tests.Add(new MineZoSelectorHpHvGuardRelayTest(context, hpSmu));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MineZoSelectorHpHvGuardRelayTest"/> class.
        /// </summary>
        /// <param name="context">The calibration context.</param>
        /// <param name="smu">The HP SMU under test</param>
        public MineZoSelectorHpHvGuardRelayTest(ISetupContext context, Smu smu)
            : base(context, smu)
        {
        }

        /// <summary>
        /// Gets the sequence of relays to test.
        /// </summary>
        /// <returns>The sequence of relays to test.</returns>
        protected override DeviceAddress[] EnumerateRelays()
        {
            // The relays K1, K3 and J3 make up the HP/HV guard path that this test covers.
            return EnumerateRelays(DeviceAddress.RelayK1, DeviceAddress.RelayK3, DeviceAddress.RelayJ3);
        }

        /// <summary>
        /// Tests series relays between HP HV Guard/Sense paths.
        /// </summary>
        protected override void TestRelays()
        {
            // Each closed-circuit check is made with K1 and one of the other two relays, so K3 and
            // J3 are each checked on their own.
            AssertClosedCircuit(DeviceAddress.RelayK1, DeviceAddress.RelayK3);
            AssertClosedCircuit(DeviceAddress.RelayK1, DeviceAddress.RelayJ3);

            // K3 and J3 are named together here, so both are involved while K1 is checked on its
            // own.
            AssertOpenCircuit(new[] { DeviceAddress.RelayK3, DeviceAddress.RelayJ3 }, DeviceAddress.RelayK1);
            AssertOpenCircuit(DeviceAddress.RelayK1, DeviceAddress.RelayK3);
            AssertOpenCircuit(DeviceAddress.RelayK1, DeviceAddress.RelayJ3);
        }

        /// <summary>
        /// Tests parallel path between HP HV Guard/Sense paths.
        /// </summary>
        protected override bool TestConduction()
        {
            // Forces 10 V and settles for 100 ms. Reaching compliance counts as the path
            // conducting.
            return new VfImSpot(Context, smu, PredicateForce(), TimeSpan.FromMilliseconds(100), PredicateMeasure())
                .ForceButComplied();
        }

        private static Dv PredicateForce()
        {
            // 10 V into a 1 µA limit: only a path below about 10 MΩ reaches compliance.
            return new Dv { Source = 10d, Compliance = 1e-6 };
        }

        private static Ti PredicateMeasure()
        {
            // A fixed 1 µA range matches the compliance, so the reading is not auto-ranged away
            // from the limit.
            return new Ti { Ranging = SmuImRanging.Im1uAFixed };
        }
    }
}
