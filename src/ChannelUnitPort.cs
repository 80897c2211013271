using System.Xml.Serialization;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	/// <summary>
	///     インスツルメントタイプを持つA110xAのチャネルユニットポート。
	/// </summary>
	[XmlRoot("ChannelUnitPort", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class ChannelUnitPort {
		#region Procedure

		/// <summary>
		///     指定チャネルユニットポートにバイアスされたポートが含まれていたら真。
		/// </summary>
		public static bool IsBiased(ChannelUnitPort[] ports) {
			// A null array counts as unbiased, so callers can pass an absent port list without
			// checking it first.
			if (ports == null) {
				return false;
			}

			for (int i = 0; i < ports.Length; ++i) {
				ChannelUnitPort port = ports[i];
				// Null entries are skipped rather than treated as biased.
				if (port == null) {
					continue;
				}

				// The first biased port ends the scan; the order of the ports does not affect the
				// result.
				if (port.ZeroBiased == false) {
					return true;
				}
			}

			return false;
		}

		#endregion

		#region Construction

		/// <summary>
		///     Initializes a new instance of the ChannelUnitPort class.
		/// </summary>
		public ChannelUnitPort()
			: this(Channel.Null) {}

		/// <summary>
		///     Initializes a new instance of the ChannelUnitPort class.
		/// </summary>
		public ChannelUnitPort(ChannelUnit unit)
			: this(Verify.NotNull(unit).Channel) {}

		/// <summary>
		///     Initializes a new instance of the ChannelUnitPort class.
		/// </summary>
		protected ChannelUnitPort(Channel channel) {
			this.channel = channel;
			// The selector port is never null; a NullSelectorPort stands in so the commands below
			// can call it without checking.
			this.selectorPort = new NullSelectorPort();
		}
		#endregion

		#region Property

		/// <summary>
		///     イニシャルポートならば真。
		/// </summary>
		[XmlIgnore]
		public bool ZeroBiased {
			get { return PredicateZeroBias(); }
		}

		/// <summary>
		///     チャネル。
		/// </summary>
		[XmlIgnore]
		public Channel Channel {
			get { return channel; }
		}

		/// <summary>
		///     シレクトポート。
		/// </summary>
		[XmlIgnore]
		public SelectorPort SelectorPort {
			get { return selectorPort; }
			// Assigning null puts a NullSelectorPort back in place, which keeps the never-null
			// rule.
			set { selectorPort = (value == null) ? new NullSelectorPort() : value; }
		}

		/// <summary>
		///     チャネルコード。
		/// </summary>
		public int ChannelCode {
			// The cast assumes the channel is an MbrIntegralAsciiCommandParameter; another Channel
			// type would throw InvalidCastException.
			get { return ((MbrIntegralAsciiCommandParameter)channel).Code; }
			// This setter lets XML deserialization rebuild the channel from its code, because
			// Channel itself is ignored.
			set { channel = (Channel.Decode(value)); }
		}

		#endregion

		#region Command

		/// <summary>
		///     アイドル状態にする。
		/// </summary>
		public void Idle(IControlUnitIO cuio) {
			Throw.ForNull(cuio);
			// The channel is handled before the selector port in every command, so the channel
			// settles before routing changes.
			IdleChannel(cuio);
			selectorPort.Idle(cuio);
		}

		/// <summary>
		///     活性化する。
		/// </summary>
		public void Activate(IControlUnitIO cuio) {
			Throw.ForNull(cuio);
			ActivateChannel(cuio);
			selectorPort.Activate(cuio);
		}

		/// <summary>
		///     不活性化する。
		/// </summary>
		public void Inactivate(IControlUnitIO cuio) {
			Throw.ForNull(cuio);
			InactivateChannel(cuio);
			selectorPort.Inactivate(cuio);
		}

		/// <summary>
		///     発電を終息させる。
		/// </summary>
		public void Damp(IControlUnitIO cuio) {
			Throw.ForNull(cuio);
			DampChannel(cuio);
			selectorPort.Damp(cuio);
		}

		/// <summary>
		///     発電を安定させる。
		/// </summary>
		public void Stabilize(IControlUnitIO cuio) {
			Throw.ForNull(cuio);
			StabilizeChannel(cuio);
			selectorPort.Stabilize(cuio);
		}

		/// <summary>
		///     前回設定に戻す。
		/// </summary>
		public void Resume(IControlUnitIO cuio) {
			Throw.ForNull(cuio);
			ResumeChannel(cuio);
			selectorPort.Resume(cuio);
		}

		/// <summary>
		///     チャネルをアイドル状態にする。
		/// </summary>
		protected virtual void IdleChannel(IControlUnitIO cuio) {
			// Write sends the command now, whereas Activate, Inactivate and Damp only Enqueue
			// theirs for a later flush.
			cuio.Write(new Cnx(channel));
			cuio.Write(new In(channel));
		}

		/// <summary>
		///     チャネルを能動状態にする。
		/// </summary>
		protected virtual void ActivateChannel(IControlUnitIO cuio) {
			cuio.Enqueue(new Cnx(channel));
		}

		/// <summary>
		///     チャネルを受動状態にする。
		/// </summary>
		protected virtual void InactivateChannel(IControlUnitIO cuio) {
			cuio.Enqueue(new Cl(channel));
		}

		/// <summary>
		///     チャネル発電を終息させる。
		/// </summary>
		protected virtual void DampChannel(IControlUnitIO cuio) {
			cuio.Enqueue(new Cnx(channel));
			cuio.Enqueue(new In(channel));
		}

		/// <summary>
		///     チャネル発電を安定させる。
		/// </summary>
		protected virtual void StabilizeChannel(IControlUnitIO cuio) {
			cuio.Write(new Cnx(channel));
			cuio.Write(new In(channel));
		}

		/// <summary>
		///     チャネル前回設定に戻す。
		/// </summary>
		protected virtual void ResumeChannel(IControlUnitIO cuio) {
			// By default, resuming is the same as stabilizing.
			StabilizeChannel(cuio);
		}

		/// <summary>
		///     チャネルがバイアスされていなければ真。
		/// </summary>
		protected virtual bool PredicateZeroBias() {
			// A plain port always reports zero bias; subclasses override this to report the real
			// state.
			return true;
		}

		#endregion

		#region Member

		/// <summary>
		///     ターゲットチャネル。
		/// </summary>
		protected Channel channel;

		/// <summary>
		///     シレクトポート。
		/// </summary>
		private SelectorPort selectorPort;

		#endregion
	}
}
