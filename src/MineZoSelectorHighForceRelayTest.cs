/*
 * Checks selector relays 12, 14 and 17 by closing chosen subsets and forcing a small current-force
 * spot on one SMU to see whether a path exists. Each Assert call from the base class closes its
 * relays, calls back into TestConduction, and opens them again.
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
	///     SPOT(IF, VM)でHCリレー、HPリレー、GNDリレーをテストする。
	/// </summary>
	public class MineZoSelectorHighForceRelayTest : MineZoSelectorRelayTest {
		#region Construction

		/// <summary>
		///     Initializes a instance of the MineZoSelectorHighForceRelayTest class.
		/// </summary>
		public MineZoSelectorHighForceRelayTest(ISetupContext context, Smu smu)
			: base(context, smu) {}

		/// <summary>
		///     Initializes a instance of the MineZoSelectorHighForceRelayTest class.
		/// </summary>
		public MineZoSelectorHighForceRelayTest(ISetupContext context, HcSmu smu)
			: base(context, smu) {}

		/// <summary>
		///     生成したリレーテストを指定リストに追加する。
		/// </summary>
		public static bool Enqueue(List<MineZoSelectorRelayTest> tests, ISetupContext context, HcSmu hcSmu,
														Smu hpSmu) {
			// At most one test is added even when both SMUs are given, and hpSmu wins over hcSmu.
			// With neither SMU, the list is left unchanged and false is returned.
			Throw.ForNull(context);
			if (!(hpSmu == null)) {
				tests.Add(new MineZoSelectorHighForceRelayTest(context, hpSmu));
				return true;
			} else if (!(hcSmu == null)) {
				tests.Add(new MineZoSelectorHighForceRelayTest(context, hcSmu));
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
			return EnumerateRelays((DeviceAddress)12, (DeviceAddress)14, (DeviceAddress)17);
		}

		/// <summary>
		///     リレー操作、配線テストを実行する。
		/// </summary>
		protected override void TestRelays() {
			// With both relays of the pair closed, the circuit must conduct, or an open failure
			// naming both addresses is thrown. The next line repeats this for 14 with 17.
			AssertClosedCircuit((DeviceAddress)12, (DeviceAddress)17);

			AssertClosedCircuit((DeviceAddress)14, (DeviceAddress)17);

			// Only 12 is closed here, so conduction means 17 is shorted, and 17 is the address
			// reported. The next line does the same through 14.
			AssertOpenCircuit((DeviceAddress)17, (DeviceAddress)12);

			AssertOpenCircuit((DeviceAddress)17, (DeviceAddress)14);

			DeviceAddress[] all = new[] {(DeviceAddress)12, (DeviceAddress)14};
			// Only 17 is closed, and conduction then names both 12 and 14 in the short failure.
			AssertOpenCircuit(all, (DeviceAddress)17);
		}

		/// <summary>
		///     指定SMU出力が配線先と接続しているか否か。
		/// </summary>
		protected override bool TestConduction() {
			// Forces 1e-7 with compliance 0.1 for 100 ms and reads on the fixed 2 V range. The
			// path counts as closed when ForceAndSucceeded returns true.
			return new IfVmSpot(Context, smu, PredicateForce(),
				TimeSpan.FromMilliseconds(100), PredicateMeasure())
				.ForceAndSucceeded();
		}

		private static Di PredicateForce() {
			return new Di {
				Source = 1e-7,
				Compliance = 0.1,
			};
		}

		private static Tv PredicateMeasure() {
			return new Tv {
				Ranging = SmuVmRanging.Vm2VFixed,
			};
		}
		#endregion
	}
}
