using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	/// <summary>
	///     Dominant SelectorChannelUnitPort。
	/// </summary>
	public abstract class SelectorDominantPort : SelectorChannelUnitPort {
		#region Construction

		/// <summary>
		///     Initializes a new instance of the SelectorDominantPort class.
		/// </summary>
		protected SelectorDominantPort(ChannelUnitPort target, SelectorOutputSemaphore semaphore)
			: base(target, semaphore) {}

		#endregion

		#region Procedure

		/// <summary>
		///     出力のセマフォが取れない場合の例外処理。
		/// </summary>
		protected abstract void ThrowSelectorInputPortNotExclusiveException();

		/// <summary>
		///     チャネルをアイドル状態にする。
		/// </summary>
		protected override void IdleChannel(IControlUnitIO cuio) {
			target.Idle(cuio);
		}

		/// <summary>
		///     チャネルを能動状態にする。
		/// </summary>
		protected override void ActivateChannel(IControlUnitIO cuio) {
			// The semaphore is acquired before the target is activated, so a second input never
			// drives the shared output; if acquisition fails, the abstract throw must not return.
			if (semaphore.Acquire(target.Channel) == false) {
				ThrowSelectorInputPortNotExclusiveException();
			}
			target.Activate(cuio);
		}

		/// <summary>
		///     チャネルを受動状態にする。
		/// </summary>
		protected override void InactivateChannel(IControlUnitIO cuio) {
			target.Inactivate(cuio);
		}

		/// <summary>
		///     チャネル発電を終息させる。
		/// </summary>
		protected override void DampChannel(IControlUnitIO cuio) {
			target.Damp(cuio);
		}

		/// <summary>
		///     チャネル発電を安定させる。
		/// </summary>
		protected override void StabilizeChannel(IControlUnitIO cuio) {
			target.Stabilize(cuio);
		}

		/// <summary>
		///     チャネル前回設定に戻す。
		/// </summary>
		protected override void ResumeChannel(IControlUnitIO cuio) {
			target.Resume(cuio);
		}

		/// <summary>
		///     チャネルがバイアスされていなければ真。
		/// </summary>
		protected override bool PredicateZeroBias() {
			return target.ZeroBiased;
		}

		/// <summary>
		///     Select Output セマフォを取得する。
		/// </summary>
		public override void AquireRouteSemaphore(ChannelUnitPort target) {
			// The semaphore is keyed by the target passed in, which can differ from the wrapped
			// target field.
			if (semaphore.Acquire(target.Channel) == false) {
				ThrowSelectorInputPortNotExclusiveException();
			}
		}

		#endregion

		#region Override

		/// <summary>
		///     常に真。
		/// </summary>
		public override bool IsDominantPort() {
			return true;
		}

		#endregion
	}
}
