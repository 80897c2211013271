/*
 * Checks selector relays 16 and 18 with a voltage-force, current-measure spot on the HP SMU. It
 * uses the base class's connect, measure and disconnect cycle.
 */
using System;
using System.Collections.Generic;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Intrinsics;
using DeviceAddress = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.XxErhpr.DeviceAddress;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	/// <summary>
	///     SPOT(VF, IM)でHPガードリレーをテストする。
	/// </summary>
	public class MineZoSelectorHpGuardRelayTest : MineZoSelectorRelayTest {
		#region Construction

		/// <summary>
		///     Initializes a instance of the MineZoSelectorHpGuardRelayTest class.
		/// </summary>
		public MineZoSelectorHpGuardRelayTest(ISetupContext context, Smu smu)
			: base(context, smu) {}

		/// <summary>
		///     生成したリレーテストを指定リストに追加する。
		/// </summary>
		public static bool Enqueue(List<MineZoSelectorRelayTest> tests, ISetupContext context, Smu hpSmu) {
			// Without an hpSmu, no test is added and false is returned.
			Throw.ForNull(context);
			if (!(hpSmu == null)) {
				tests.Add(new MineZoSelectorHpGuardRelayTest(context, hpSmu));
				return true;
			} else {
				return false;
			}
		}
		#endregion

		#region Procedure

		/// <summary>
		///     推奨配線先を取得する。
		/// </summary>
		protected override DeviceAddress[] EnumerateRelays() {
			return EnumerateRelays((DeviceAddress)16, (DeviceAddress)18);
		}

		/// <summary>
		///     リレー操作、配線テストを実行する。
		/// </summary>
		protected override void TestRelays() {
			// Closing 16 and 18 together must conduct. Each of the two following calls closes only
			// one relay, expects no conduction, and reports the other address as shorted.
			AssertClosedCircuit((DeviceAddress)16, (DeviceAddress)18);

			AssertOpenCircuit((DeviceAddress)18, (DeviceAddress)16);

			AssertOpenCircuit((DeviceAddress)16, (DeviceAddress)18);
		}

		/// <summary>
		///     指定SMU出力が配線先と接続しているか否か。
		/// </summary>
		protected override bool TestConduction() {
			// Forces 3 with compliance 1e-6 for 100 ms on the fixed 1 uA range. Conduction is
			// taken as a true result from ForceButComplied, meaning the spot reached its
			// compliance instead of succeeding outright.
			return new VfImSpot(Context, smu, PredicateForce(),
				TimeSpan.FromMilliseconds(100), PredicateMeasure())
				.ForceButComplied();
		}

		private static Dv PredicateForce() {
			return new Dv {
				Source = 3,
				Compliance = 1e-6,
			};
		}

		private static Ti PredicateMeasure() {
			return new Ti {
				Ranging = SmuImRanging.Im1uAFixed,
			};
		}
		#endregion
	}
}
