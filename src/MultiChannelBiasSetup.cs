using System;
using System.Collections;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	using IMultiChannelBiasSetupSrvItf = IMultiChannelBiasSetup;
	/// <summary>
	/// DCバイアスのマルチチャネル・セットアップです。
	/// </summary>
	[System.Xml.Serialization.XmlRootAttribute("MultiChannelBiasSetup",
		Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class MultiChannelBiasSetup
		: Setup, IMultiChannelBiasSetupSrvItf {

		/// <summary>
		/// Holds SPGU, SMU and CMU bias setups in one ordered sequence. The order decides which
		/// channel is set up last.
		/// </summary>
		private BiasSetupSequence sequence;
		
		/// <summary>
		/// 既定のコンストラクタです。
		/// </summary>
		public MultiChannelBiasSetup() : this(new NullSetupContext()) {}

		/// <summary>
		/// <see cref="ISetupContext"/> のインスタンスを使用して初期化を行います。
		/// </summary>
		/// <param name="context">
		/// セットアップが属するコンテキストです。
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="context"/> が null です。
		/// </exception>
		public MultiChannelBiasSetup(ISetupContext context)
			: this(context, new BiasSetupSequence()) {}
	
		/// <summary>
		/// <see cref="ISetupContext"/> と <see cref="BiasSetupSequence"/>
		/// のインスタンスを使用して初期化を行います。
		/// </summary>
		/// <param name="context">
		/// セットアップが属するコンテキストです。
		/// </param>
		/// <param name="sequence">
		/// バイアス・セットアップのシーケンスです。
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="context"/> または <paramref name="sequence"/> が
		/// null です。
		/// </exception>
		protected MultiChannelBiasSetup(ISetupContext context,
			                            BiasSetupSequence sequence) : base(context) {
			Throw.ForNull(sequence);
			this.sequence = sequence;
			// The injected sequence is preset against the new context right away, so its entries
			// never hold another context.
			this.sequence.Preset(context);
		}

		/// <summary>
		/// 複製コンストラクタです。
		/// </summary>
		/// <param name="x">
		/// 複製元の <see cref="MultiChannelBiasSetup"/> のインスタンスです。
		/// </param>
		protected MultiChannelBiasSetup(MultiChannelBiasSetup x) : base(x) {
			// A deep copy of the sequence, so the clone's bias values stay independent of the
			// source.
			this.sequence = (BiasSetupSequence) x.sequence.Clone();
		}
				
		/// <summary>
		/// I/O 用にシーケンスのバイアス・セットアップを取得/設定します。クライアントには非表示です。
		/// </summary>
		[System.Xml.Serialization.XmlArrayItemAttribute(typeof(SpguVBiasSetup))]
		[System.Xml.Serialization.XmlArrayItemAttribute(typeof(SmuIvBiasSetup))]
		[System.Xml.Serialization.XmlArrayItemAttribute(typeof(CmuVBiasSetup))]
		public virtual ChannelUnitBiasSetup[] SetupSequenceIO {
			get { return sequence.ToArray(); }
			// Serialization uses the XmlArrayItem types above. Any other bias setup type will not
			// round-trip.
			set { this.sequence = CreateSequence(value); }
		}
		
		/// <summary>
		/// I/O 用にシーケンスのインスタンスを取得します。
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute]
		IBiasSetupSequence IMultiChannelBiasSetupSrvItf.Sequence {
			get { return sequence; }
		}

		/// <summary>
		/// シーケンスのインスタンスを取得します。取得のみ。
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public BiasSetupSequence Sequence {
			get { return sequence; }
		}
		
		/// <summary>
		/// 複製コピーを作成します。
		/// </summary>
		/// <returns>
		/// 複製コピーのインスタンスです。
		/// </returns>
		public override object Clone() {
			return new MultiChannelBiasSetup(this);
		}
		
		/// <summary>
		/// 既定値にリセットします。
		/// </summary>
		/// <param name="context">
		/// セットアップが属するコンテキストです。
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="context"/> が null です。
		/// </exception>
		public override void Preset(ISetupContext context) {
			base.Preset(context);
			Preset();
		}

		/// <summary>
		/// シーケンスの各セットアップを機器の接続情報に従属させます。
		/// </summary>
		/// <param name="dscrs">
		/// 機器の接続情報のコレクションです。
		/// </param>
		public void Subordinate(ResourceDescriptorSet dscrs) {
			for (int i = 0; i < sequence.Count; ++i) {
				sequence[i].Subordinate(dscrs);
			}
		}
	
		/// <summary>
		/// DC 電源の設定範囲を有効範囲内に収めます。
		/// </summary>
		public void ConfineSourceRange() {
			for (int i = 0; i < sequence.Count; ++i) {
				// Dependent channels are skipped here and in CollectData and SelectData, so only
				// independent channels are confined or report data.
				if (!sequence[i].Dependent) {
					sequence[i].ConfineSourceRange();
				}
			}
		}

		/// <summary>
		/// 従属していないチャネル・ユニットが取得する測定データの
		/// データ・ディスクリプタをコレクションに追加します。
		/// </summary>
		/// <param name="collection">
		/// データ・ディスクリプタのコレクションです。
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="collection"/> が null です。
		/// </exception>
		public void CollectData(DatumDescriptorSet collection) {
			Throw.ForNull(collection);
			for (int i = 0; i < sequence.Count; ++i) {
				if (!sequence[i].Dependent) {
					sequence[i].CollectData(collection);
				}
			}
		}

		/// <summary>
		/// チャネル・ユニットが取得する測定データを公開するデータ・リーダを取得します。
		/// </summary>
		/// <param name="selection">
		/// 取得するチャネル・ユニットの選別条件です。
		/// </param>
		/// <returns>
		/// データ・リーダです。
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="selection"/> が null です。
		/// </exception>
		/// <exception cref="DuplicateDataNameException">
		/// 同名の測定データが既に存在しています。
		/// </exception>
		public IChannelDataReader SelectData(DatumDescriptorSet selection) {
			Throw.ForNull(selection);
			ChannelDataGeneratorSet subset
				= new ChannelDataGeneratorSet();
			for (int i = 0; i < sequence.Count; ++i) {
				if (sequence[i].Dependent) {
					continue;
				}
				ChannelDataGenerator gen
					= sequence[i].SelectDatum(selection);
				// A channel that matches nothing returns null and is left out of the reader.
				if (null != gen) {
					try {
						subset.Add(gen);
					} catch (ArgumentException) {
						throw new DuplicateDataNameException(gen.DatumDscr.Name);
					}
				}
			}
			return subset;
		}

		/// <summary>
		/// メジャー処理を開始する直前に行う検査。
		/// </summary>
		public void Inspect() {
			for (int i = 0; i < sequence.Count; ++i) {
				sequence[i].Inspect();
			}
		}

		/// <summary>
		/// セットアップ機器にセットアップを投入します。
		/// </summary>
		public override void SetUp() {
			// The sequence is preset again right before output, so each entry runs against the
			// current Context.
			Preset();
			ArrayList arrayList = new ArrayList();
			int i;
			for (i = 0; i < sequence.Count; ++i) {
				// GNDU and NullSmu entries are left out, so "last" below means the last real
				// output channel.
				if (!(sequence[i].ChannelUnit is GnduSmu) &&
					!(sequence[i].ChannelUnit is NullSmu)) {
					arrayList.Add(sequence[i]);
				}
			}
			BiasSetupSequence bs
				= new BiasSetupSequence((ChannelUnitBiasSetup[]) arrayList.ToArray(typeof(ChannelUnitBiasSetup)));
			// An empty filtered list sends nothing, not even Tsr.
			if (0 <= bs.Count - 1) {
				int lastIndex = bs.Count - 1;
				for (i = 0; i < lastIndex; ++i) {
					ChannelUnitBiasSetup setup = bs[i];
					setup.SetUp();
					setup.ThrowOnError();
				}
				ChannelUnitBiasSetup lastSetup = bs[lastIndex];
				// Tsr is queued for the last channel before its WrapUp. The last channel is
				// finished with WrapUp instead of SetUp.
				Context.Cuio.Enqueue(new Tsr(lastSetup.ChannelUnit.Channel));
				lastSetup.WrapUp();
				lastSetup.ThrowOnError();
			}
		}
		
		/// <summary>
		/// 指定した出力順序からセットアップを投入します。
		/// </summary>
		/// <param name="outputOrder">
		/// 出力順序です。
		/// </param>
		/// <returns>
		/// 現出力順序です。
		/// </returns>
		public int SetUp(int outputOrder) {
			Preset();
			ArrayList arrayList = new ArrayList();
			int i;
			for (i = 0; i < sequence.Count; ++i) {
				if (!(sequence[i].ChannelUnit is GnduSmu) &&
					!(sequence[i].ChannelUnit is NullSmu)) {
					arrayList.Add(sequence[i]);
				}
			}
			BiasSetupSequence bs
				= new BiasSetupSequence((ChannelUnitBiasSetup[]) arrayList.ToArray(typeof(ChannelUnitBiasSetup)));
			if (0 <= bs.Count - 1) {
				int lastIndex = bs.Count - 1;
				for (i = 0; i < lastIndex; ++i) {
					ChannelUnitBiasSetup setup = bs[i];
					// Only SMU bias setups take part in output ordering. Each one returns the
					// order value for the next, so processing order matters.
					SmuIvBiasSetup ivBsetup = setup as SmuIvBiasSetup;
					if (null != ivBsetup) {
						outputOrder = ivBsetup.SetUp(outputOrder);
					} else{
						setup.SetUp();
					}
					setup.ThrowOnError();
				}
				ChannelUnitBiasSetup lastSetup = bs[lastIndex];
				Context.Cuio.Enqueue(new Tsr(lastSetup.ChannelUnit.Channel));
				SmuIvBiasSetup lastIvBsetup = lastSetup as SmuIvBiasSetup;
				if (null != lastIvBsetup) {
					outputOrder = lastIvBsetup.WrapUp(outputOrder);
				} else {
					lastSetup.WrapUp();
				}
				lastSetup.ThrowOnError();
			}
			return outputOrder;
		}

		/// <summary>
		/// 機器のエラー等を検出した場合に例外を送出します。
		/// </summary>
		public override void ThrowOnError() {
			// The timeout value grows with the number of channels. For example, 3 channels give
			// 30000, and an empty sequence gives 10000.
			ThrowOnError(10000 * ((0 == sequence.Count)? 1: sequence.Count));
		}
		
		/// <summary>
		/// <see cref="BiasSetupSequence"/> のインスタンスを作成します。
		/// </summary>
		/// <param name="setups">
		/// 個々のバイアス・セットアップの配列です。
		/// </param>
		/// <returns>
		/// 作成したインスタンスです。
		/// </returns>
		protected virtual BiasSetupSequence CreateSequence(ChannelUnitBiasSetup[] setups) {
			return new BiasSetupSequence(setups);
		}

		/// <summary>
		/// シーケンスのプリセットを共通のコンテキストで行います。
		/// </summary>
		private void Preset() {
			sequence.Preset(Context);
		}
	}
}
