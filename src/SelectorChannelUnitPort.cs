using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	/// <summary>
	///     SelectorChannelUnitPort。
	/// </summary>
	public class SelectorChannelUnitPort : ChannelUnitPort {
		#region Construction

		/// <summary>
		///     Initializes a new instance of the SelectorChannelUnitPort class.
		/// </summary>
		public SelectorChannelUnitPort(ChannelUnitPort target, SelectorOutputSemaphore semaphore)
			: base(target.Channel) {
			// The base constructor reads target.Channel before this check runs, so a null target
			// throws NullReferenceException rather than the argument error.
			Throw.ForNullArgs(target, semaphore);
			this.target = target;
			this.semaphore = semaphore;
		}

		/// <summary>
		///     Initializes a new instance of the SelectorChannelUnitPort class.
		/// </summary>
		public SelectorChannelUnitPort(ChannelUnitPort target)
			: base(target.Channel) {
			Throw.ForNullArgs(target);
			this.target = target;
			// Each port built this way gets its own semaphore, so it competes with no other port
			// for the output.
			this.semaphore = new SelectorOutputSemaphore();
		}

		#endregion

		#region Property

		/// <summary>
		///     ターゲットのチャネルユニットポート。
		/// </summary>
		public ChannelUnitPort Target {
			get { return target; }
			// The setter does not check for null, and every forwarded command would fail on a null
			// target.
			set { target = value; }
		}

		#endregion

		#region Procedure

		/// <summary>
		///     経路付でアイドル状態にする。
		/// </summary>
		public void IdleByRoute(IControlUnitIO cuio) {
			Throw.ForNull(cuio);
			IdleChannelByRoute(cuio);
		}

		/// <summary>
		///     経路付で不活性化する。
		/// </summary>
		public void InactivateByRoute(IControlUnitIO cuio) {
			Throw.ForNull(cuio);
			InactivateChannelByRoute(cuio);
		}

		/// <summary>
		///     経路付でチャネルをアイドル状態にする。
		/// </summary>
		protected virtual void IdleChannelByRoute(IControlUnitIO cuio) {}

		/// <summary>
		///     経路付でチャネルを受動状態にする。
		/// </summary>
		protected virtual void InactivateChannelByRoute(IControlUnitIO cuio) {}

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
			// Bias state comes from the wrapped port, not from this wrapper.
			return target.ZeroBiased;
		}

		/// <summary>
		///     Select Output セマフォを取る。
		/// </summary>
		public virtual void AquireRouteSemaphore(ChannelUnitPort target) {}

		#endregion

		#region Override

		/// <summary>
		///     真ならば、Selectorの配線上、最優先ポートである。
		/// </summary>
		public virtual bool IsDominantPort() {
			return false;
		}

		#endregion

		#region Data

		/// <summary>
		///     ターゲットのチャネルユニットポート。
		/// </summary>
		protected ChannelUnitPort target;

		/// <summary>
		///     Select出力のセマフォ。
		/// </summary>
		protected SelectorOutputSemaphore semaphore;

		#endregion
	}
}
