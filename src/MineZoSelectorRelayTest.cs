/*
 * Base for relay tests run as a Setup. SetUp calls Test, which enters extended command mode and
 * runs the subclass's TestRelays. TestRelays is built from AssertClosedCircuit and
 * AssertOpenCircuit, each of which closes the given relays, asks the subclass's TestConduction
 * whether the SMU sees a path, then opens them again. A failed assertion throws a
 * RelayTestException subtype, which Test turns into a false result plus a log file; any other
 * exception is rethrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Intrinsics;
using DeviceAddress = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.XxErhpr.DeviceAddress;
using DeviceState = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.XxErhpr.DeviceState;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	/// <summary>
	///     N1258A リレーテストの基底クラスを提供する。
	/// </summary>
	public abstract class MineZoSelectorRelayTest : Setup {
		#region RelayTestException

		/// <summary>
		///     リレーテスト例外の基底クラスを提供する。
		/// </summary>
		protected class RelayTestException : ApplicationException {
			#region Construction

			/// <summary>
			///     Initializes a new instance of the RelayTestException class.
			/// </summary>
			public RelayTestException(string message)
				: base(message) {}

			/// <summary>
			///     Initializes a new instance of the RelayTestException class.
			/// </summary>
			public RelayTestException(string message, Exception inner)
				: base(message, inner) {}

			#endregion
		}

		/// <summary>
		///     オープン故障を検出した旨の例外を提供する。
		/// </summary>
		protected class OpenFailureException : RelayTestException {
			#region Construction

			/// <summary>
			///     Initializes a new instance of the OpenFailureException class.
			/// </summary>
			public OpenFailureException(DeviceAddress[] relays, params DeviceAddress[] failed)
				: base(CreateMessage(relays, failed)) {}

			/// <summary>
			/// Builds two lines: "Path:" followed by every address from the subclass's
			/// EnumerateRelays, then the failure label followed by the failing addresses, each item
			/// preceded by a space.
			/// </summary>
			private static string CreateMessage(DeviceAddress[] relays, DeviceAddress[] failed) {
				StringBuilder info = new StringBuilder("Path:");
				foreach (DeviceAddress relay in relays) {
					info.Append(' ').Append(relay);
				}
				info.Append(Environment.NewLine).Append("Open failure:");
				foreach (DeviceAddress device in failed) {
					info.Append(' ').Append(device);
				}
				return info.ToString();
			}

			#endregion
		}

		/// <summary>
		///     ショート故障を検出した旨の例外を提供する。
		/// </summary>
		protected class ShortFailureException : RelayTestException {
			#region Construction

			/// <summary>
			///     Initializes a new instance of the ShortFailureException class.
			/// </summary>
			public ShortFailureException(DeviceAddress[] relays, params DeviceAddress[] failed)
				: base(CreateMessage(relays, failed)) {}

			/// <summary>
			/// Same layout as the open-failure message, but labelled "Short failure:".
			/// </summary>
			private static string CreateMessage(DeviceAddress[] relays, DeviceAddress[] failed) {
				StringBuilder info = new StringBuilder("Path:");
				foreach (DeviceAddress relay in relays) {
					info.Append(' ').Append(relay);
				}
				info.Append(Environment.NewLine).Append("Short failure:");
				foreach (DeviceAddress device in failed) {
					info.Append(' ').Append(device);
				}
				return info.ToString();
			}

			#endregion
		}

		/// <summary>
		///     推奨配線先を取得する。
		/// </summary>
		protected abstract DeviceAddress[] EnumerateRelays();

		/// <summary>
		///     リレー操作、配線テストを実行する。
		/// </summary>
		protected abstract void TestRelays();

		/// <summary>
		///     指定SMU出力が配線先と接続しているか否か。
		/// </summary>
		protected abstract bool TestConduction();
		#endregion

		#region Construction

		/// <summary>
		///     Initializes a instance of the MineZoSelectorRelayTest.
		/// </summary>
		protected MineZoSelectorRelayTest(ISetupContext context, Smu smu)
			: base(context) {
			Throw.ForNull(smu);
			this.smu = smu;
		}

		/// <summary>
		///     テストを実行する。
		/// </summary>
		public override void SetUp() {
			// The pass or fail result of Test is discarded here, so only exceptions other than
			// relay failures reach the caller.
			Test();
		}

		/// <summary>
		///     テストを実行する。
		/// </summary>
		public bool Test() {
			try {
				// Extended mode is left in finally, whether the test succeeds or throws.
				Context.Cuio.EnterExtendedCommandMode();
				TestRelays();
				return true;
			} catch (RelayTestException e) {
				Trace.WriteLine(e.ToString());
				Log(e);
				return false;
			} catch (Exception e) {
				Trace.WriteLine(e.ToString());
				throw;
			} finally {
				Context.Cuio.ExitExtendedCommandMode();
			}
		}

		/// <summary>
		///     閉回路であるか。
		/// </summary>
		protected virtual bool TestClosedCircuit() {
			return TestConduction();
		}

		/// <summary>
		///     開回路であるか。
		/// </summary>
		protected virtual bool TestOpenCircuit() {
			return (TestConduction() == false);
		}

		/// <summary>
		///     MineZoSelectorRelayTest固有のDeviceAddressをDeviceAddress列挙に展開する。
		/// </summary>
		protected DeviceAddress[] EnumerateRelays(params DeviceAddress[] relays) {
			// Returns the argument array itself, so the subclass's addresses are used exactly as
			// given.
			return relays;
		}

		#endregion

		#region Procedure

		/// <summary>
		///     指定配線により回路が閉じているか判定する。
		/// </summary>
		protected void AssertClosedCircuit(params DeviceAddress[] relays) {
			// Disconnect runs in finally, so the relays reopen even when the failure exception is
			// thrown, and that exception leaves after the cleanup.
			Connect(relays);

			try {
				if (TestClosedCircuit() == false) {
					throw new OpenFailureException(EnumerateRelays(), relays);
				}
			} finally {
				Disconnect(relays);
			}
		}

		/// <summary>
		///     指定配線により回路が開いているか判定する。
		/// </summary>
		protected void AssertOpenCircuit(DeviceAddress open, params DeviceAddress[] relays) {
			// Only the addresses in relays are closed. The open address serves only as the name in
			// the short-failure message if conduction is seen.
			Connect(relays);

			try {
				if (TestOpenCircuit() == false) {
					throw new ShortFailureException(EnumerateRelays(), new[] {open});
				}
			} finally {
				Disconnect(relays);
			}
		}

		/// <summary>
		///     指定配線により回路が開いているか判定する。
		/// </summary>
		protected void AssertOpenCircuit(DeviceAddress[] opens, params DeviceAddress[] relays) {
			// Same as the single-address overload, except that every address in opens is reported.
			Connect(relays);

			try {
				if (TestOpenCircuit() == false) {
					throw new ShortFailureException(EnumerateRelays(), opens);
				}
			} finally {
				Disconnect(relays);
			}
		}

		private void Connect(DeviceAddress[] relays) {
			// A null array skips every write, including the error check and the pause.
			if (!(relays == null)) {
				for (int i = 0; i < relays.Length; ++i) {
					// Each relay is closed in order, and errors are checked once after all writes.
					// Then a pause of waitTimeForRelaySettling, written as 0.005 seconds, follows
					// before any measurement.
					Context.Cuio.Write(new XxErhpr(relays[i], DeviceState.Closed));
				}
				ThrowOnError();

				Context.Cuio.Write(new Pa(waitTimeForRelaySettling.TotalSeconds));
			}
		}

		private void Disconnect(DeviceAddress[] relays) {
			// In is written before the relays are set Open. Errors are then checked and the same
			// 0.005 s pause follows.
			Context.Cuio.Write(new In());
			for (int i = 0; i < relays.Length; ++i) {
				Context.Cuio.Write(new XxErhpr(relays[i], DeviceState.Open));
			}
			ThrowOnError();

			Context.Cuio.Write(new Pa(waitTimeForRelaySettling.TotalSeconds));
		}

		#endregion

		#region Statics

		/// <summary>
		///     リレー解放時間。
		/// </summary>
		protected static readonly TimeSpan waitTimeForRelaySettling = TimeSpan.FromMilliseconds(5);

		private static void Log(RelayTestException e) {
			try {
				// A StreamWriter built from a path alone overwrites the file, so it holds only the
				// latest failure: a timestamp, the exception text and a blank line. Any I/O error
				// is swallowed.
				using (StreamWriter writer = new StreamWriter(GetLogFilePath())) {
					writer.WriteLine(DateTime.Now);
					writer.WriteLine(e);
					writer.WriteLine();
				}
			} catch {}
		}

		private static string GetLogFilePath() {
			// The file name is fixed and placed in the user's temporary directory.
			return Path.Combine(Path.GetTempPath(), "MineZoSelectorRelayTest.err");
		}

		#endregion

		#region Member

		/// <summary>
		///     テスト対象SMU。
		/// </summary>
		protected readonly Smu smu;

		#endregion
	}
}
