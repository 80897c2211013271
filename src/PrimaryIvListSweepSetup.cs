/*
 * Represents an IV list sweep built from a sequence of SMU list-sweep setups, together with a Wm
 * command object and a bias-retention switch. SetUp presets and inspects the whole sequence, sets
 * up each element in order, then writes the Wm after AdjustWm has forced auto-abort on if any
 * element is power compliant. Step builds the per-step command array and puts a pulse-sourced
 * element first when it is not already at index 0. The post-sweep output is fixed at StopValue:
 * every constructor sets it and the PostOutput setter ignores its value. Count is the largest
 * element count, which SelectData passes to each element.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	using System;
	using System.Collections;
	using System.Xml.Serialization;

	using Agilent.B1500.DataModels;
	using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;
	using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
	using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
	using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

	/// <summary>
	/// PrimaryIvListSweepSetup は、直下に IvListSweeps の組合せで悉皆的にセットアップ情報を表現する．
	/// 読み書きコマンド情報を IO るためのプロパティは定義しない．
	/// </summary>
	[XmlRoot( Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class PrimaryIvListSweepSetup : Setup, IPrimaryIvListSweepSetup, IPostOutputSetup
	{	
		/// <summary>
		/// セットアップ情報から読み書きコマンドを構成する際に用いる．
		/// </summary>
		private Wm wm;

		/// <summary>
		/// リストスイープパラメータ系のセットアップ情報．
		/// </summary>
		private SmuIvListSweepSetupSequence sequence;

		/// <summary>
		/// ステップ・スイープ終了後にターゲットのバイアス出力を保持するかどうかに関する内部的な情報．
		/// </summary>
		private Switch biasRetention;

		public PrimaryIvListSweepSetup( ISetupContext context)
			:base( context)
		{
			wm = new Wm();
			wm.PostSweepOutput = PostSweepOutput.StopValue;  // 固定的な意味を明示するためのコード．

			sequence = new SmuIvListSweepSetupSequence();
			
			biasRetention = Switch.Off;
		}
	
		protected PrimaryIvListSweepSetup( ISetupContext context, SmuIvListSweepSetupSequence sequence) : base( context)
		{
			Throw.ForNull( sequence);
			
			wm = new Wm();
			wm.PostSweepOutput = PostSweepOutput.StopValue; // 固定的な意味を明示するためのコード．

			// The sequence is adopted as given, not cloned, unlike in the copy constructor.
			this.sequence = sequence;
			
			BiasRetention = Switch.Off;
		}

		/// <summary>
		/// CloneableSetup を継承した派生クラスからのアクセスを想定する．
		/// </summary>
		protected PrimaryIvListSweepSetup( PrimaryIvListSweepSetup x)
			:base( x)
		{
			wm = (Wm)x.wm.Clone();
			// Setting it again after the clone keeps the post-sweep output at StopValue whatever
			// the source held.
			wm.PostSweepOutput = PostSweepOutput.StopValue; // 固定的な意味を明示するためのコード．
			
			sequence = (SmuIvListSweepSetupSequence)x.sequence.Clone();

			biasRetention = x.biasRetention;
		}

		/// <summary>
		/// 実装タイプに依存した Traversal 関数
		/// </summary>
		[XmlIgnore]
		ISmuIvListSweepSetupSequence IPrimaryIvListSweepSetup.Sequence
		{
			get { return sequence;}
		}

		[XmlIgnore]
		public SmuIvListSweepSetupSequence Sequence
		{
			get { return sequence;}
		}

		/// <summary>
		/// 値を参照するだけのプロパティであり IO 性質を持たない．
		/// </summary>
		[XmlIgnore]
		public int Count
		{
			get { return GetCount();}
		}

		/// <summary>
		/// 値を参照するだけのプロパティであり IO 性質を持たない．
		/// </summary>
		[XmlIgnore]
		public bool InPulseSourced
		{
			// True when any element is pulse-sourced, including the one at index 0.
			get { return (0 <= GetPulseSourcedIndex());}
		}

		/// <summary>
		/// 値を参照するだけの read-only性質なプロパティ定義を持たない．
		/// </summary>
		[XmlIgnore]
		public virtual IDescriptor StopCondition
		{
			get {
				// Reading goes through AdjustWm, so the getter can also switch wm's auto-abort on
				// as a side effect when any element is power compliant.
				if( AdjustWm().AutoSweepAbort.Equals( AutoSweepAbortSwitch.On))
				{
					return StopCriterion.StopAnyAbnormal;
				}
				return StopCriterion.None;
			}
	
			set
			{
				// The setter checks against the full Set, not PowerCompliantSet, so None is
				// accepted even under power compliance; the next read or SetUp turns auto-abort
				// back on through AdjustWm.
				if( StopCriterion.Set.IndexOf( value) < 0)
				{
					throw new SmuSweepStopConditionOutOfOptionsException( value, StopCriterion.Set);
				}

				wm.AutoSweepAbort = StopCriterion.StopAnyAbnormal.Equals( value) 
								  ? AutoSweepAbortSwitch.On
								  : AutoSweepAbortSwitch.Off;
			}
		}

		[XmlIgnore]
		public virtual IDescriptorSet StopConditions
		{
			// Under power compliance StopAnyAbnormal is the only choice offered.
			get { return IsPowerCompliant() ? StopCriterion.PowerCompliantSet : StopCriterion.Set;}
		}

		[XmlIgnore]
		public virtual IDescriptor PostOutput
		{
			get{ return GetOutput();}
			// The value is discarded, so the output stays StopValue.
			set{      /* 常に StopValue. */ }
		}

		[XmlIgnore]
		public virtual IDescriptorSet PostOutputs
		{
			get
			{
				// A new set holding only StopValue is built on each read.
				DescriptorSet values = new DescriptorSet();
				values.Add( PostSweepOutput.StopValue);

				return values;
			}
		}

		[XmlIgnore]
		public virtual IDescriptor BiasRetention
		{
			get{ return GetBiasRetention();}
			set{ SetBiasRetention( value==null ? Switch.Off : value);}
		}

		[XmlIgnore]
		public virtual IDescriptorSet BiasRetentions
		{
			get { return Switch.Set;}
		}

		[XmlIgnore]
		public bool BiasRetentive
		{
			get { return ( biasRetention == Switch.On);}
			set { biasRetention = value ? Switch.On : Switch.Off;}
		}

		[XmlIgnore]
		public bool PowerCompliant
		{
			get { return IsPowerCompliant();}
		}

		public override object Clone()
		{
			return new PrimaryIvListSweepSetup( this);
		}

		/// <summary>
		/// 設定情報を現状との整合性に関して検査する．
		/// </summary>
		public void Inspect()
		{
			InspectSequence();
		}

		public void ConfineSourceRange()
		{
			ConfineSourceRangeForSequence();
		}

		public void CollectData( DatumDescriptorSet collection)
		{
			Throw.ForNull( collection);

			for( int i = 0; i < sequence.Count; ++i)
			{
				sequence[ i].CollectData( collection);
			}
		}
		
		/// <summary>
		/// 初回リストスイープで取り扱われる測定データのデータ生成源を収集し直す．
		/// </summary>
		public void CollectFirstSweepData( DatumDescriptorSet collection)
		{
			Throw.ForNull( collection);
			
			sequence[ 0].CollectData( collection);
		}
		
		/// <summary>
		/// リストスイープセットアップからデータ生成源を取得．
		/// </summary>
		public ChannelDataGeneratorSet SelectData( DatumDescriptorSet selection)
		{
			Throw.ForNull( selection);

			ChannelDataGeneratorSet set = new ChannelDataGeneratorSet();

			// Count is the maximum over the elements; with counts 3, 5 and 2 it is 5.
			int count = GetCount();// 全体としての signal point 数;
			
			for( int i = 0; i < sequence.Count; ++i)
			{
				ChannelDataGenerator p = sequence[ i].SelectDatum( selection, count);
				if( p != null)
				{
					try
					{
						set.Add( p);
					}
					catch( ArgumentException)
					{
						// An ArgumentException from Add is reported as a duplicate data name,
						// naming the generator's datum.
						throw new DuplicateDataNameException( p.DatumDscr.Name);
					}
				}
			}
			return set;
		}

		public override void Preset( ISetupContext context)
		{
			base.Preset( context);

			Preset();
		}

		public override void SetUp()
		{
			// Presets and inspects the whole sequence before any element's SetUp is called, and
			// the Wm goes out last after AdjustWm.
			Preset();

			InspectSequence();
			for( int i = 0; i < sequence.Count; ++i)
			{
				sequence[ i].SetUp();
			}

			Context.Cuio.Write( AdjustWm());
		}

		public ICommand[] Step( int outputIndex)
		{
			ArrayList list = new ArrayList();
			// With a pulse-sourced element at index 1 of three, the order is element 1 with no
			// order argument, then element 0 with order 2, then element 2 with order 3. When ps is
			// 0 or -1, the else branch keeps the original order, which is the same result for ps
			// 0.
			int ps = GetPulseSourcedIndex();
			if( ps > 0)
			{
				list.Add( sequence[ ps].Step( outputIndex));

				int order = 2;
				for( int i = 0; i < ps; ++i)
				{
					list.Add( sequence[ i].Step( outputIndex,  order));
					++order;
				}
				for( int l = ps+1; l < sequence.Count; ++l)
				{
					list.Add( sequence[ l].Step( outputIndex,  order));
					++order;
				}
			}
			else
			{
				list.Add( sequence[ 0].Step( outputIndex));

				int order = 2;
				for( int i = 1; i < sequence.Count; ++i)
				{
					list.Add( sequence[ i].Step( outputIndex,  order));
					++order;
				}
			}
			return (ICommand[])list.ToArray( typeof( ICommand));
		}

		/// <summary>
		/// 組織的な引数指定で生成するための関数．
		/// </summary>
		public ICommand[] Step( int outputIndex, int outputOrder)
		{
			// Adds an Mcpws command first, in single mode with one step, ahead of every element's
			// commands.
			ArrayList list = new ArrayList();
			{
				Mcpws mcpws = new Mcpws();
				mcpws.Mode = LinearSweepMode.Single;
				mcpws.NumOfStep = 1;
				list.Add( mcpws);
			}
			for( int i = 0; i < sequence.Count; ++i)
			{
				list.Add( sequence[ i].Step( outputIndex, outputOrder));
				// Orders are consecutive from outputOrder; with outputOrder 4 and two elements
				// they are 4 and 5.
				++outputOrder;
			}
			return (ICommand[])list.ToArray( typeof( ICommand));
		}

		/// <summary>
		/// 当該セットアップ情報上において最大の signal point 数．
		/// </summary>
		private int GetCount()
		{
			// Starting at -1 makes an empty sequence report -1.
			int count = -1;

			for( int i = 0; i < sequence.Count; ++i)
			{
				count = Math.Max( count, sequence[i].Count);
			}

			return count;
		}

		private IDescriptor GetOutput()
		{
			return wm.PostSweepOutput;
		}

		private IDescriptor GetBiasRetention()
		{
			return biasRetention;
		}
		
		private void SetBiasRetention( IDescriptor value)
		{
			int v = Switch.Set.IndexOf( value);
			if( v < 0)
			{
				throw new BiasRetentionOutOfOptionsException( value, Switch.Set);
			}
			
			biasRetention = Switch.Set[ v];
		}

		private void InspectSequence()
		{
			for( int i = 0; i < sequence.Count; ++i)
			{
				sequence[ i].Inspect();
			}
		}

		private void ConfineSourceRangeForSequence()
		{
			for( int i = 0; i < sequence.Count; ++i)
			{
				sequence[ i].ConfineSourceRange();
			}
		}

		/// <summary>
		/// 値を参照するだけのメソッドであり、IO性質を持たない．
		/// </summary>
		private int GetPulseSourcedIndex()
		{
			// Returns the first pulse-sourced index; any later pulse-sourced element is not found.
			for( int i = 0; i < sequence.Count; ++i)
			{
				if( sequence[ i].PulseSourced)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// 値を参照するだけのメソッドであり、IO性質を持たない．
		/// </summary>
		private bool IsPowerCompliant()
		{
			for( int i = 0; i < sequence.Count; ++i)
			{
				if( sequence[ i].PowerCompliant)
				{
					return true;
				}
			}
			return false;
		}

		private void Preset()
		{
			sequence.Preset( Context);
		}
		
		/// <summary>
		/// 書き込みコマンドオブジェクトに設定値の合成に関しての検査結果を反映するための内部実装
		/// </summary>
		private Wm AdjustWm()
		{
			if( IsPowerCompliant()) 
			{
				// This only ever turns auto-abort on, so wm keeps On after power compliance goes
				// away until the StopCondition setter writes it again.
				wm.AutoSweepAbort = AutoSweepAbortSwitch.On;
			}
			return wm;
		}

		protected class StopCriterion
		{
			/// <summary>
			/// Reuses the Spa sweep stop descriptors. PowerCompliantSet holds only StopAnyAbnormal,
			/// while Set holds both.
			/// </summary>
			public static readonly IDescriptor None = Spa.Primitives.SweepStopCriterion.None;

			public static readonly IDescriptor StopAnyAbnormal = Spa.Primitives.SweepStopCriterion.StopAnyAbnormal;

			public static readonly IDescriptorSet Set;
			
			public static readonly IDescriptorSet PowerCompliantSet;

			static StopCriterion()
			{
				DescriptorSet set = new DescriptorSet();
				set.Add( StopCriterion.None);
				set.Add( StopCriterion.StopAnyAbnormal);

				Set = set;

				DescriptorSet powerCompliantSet = new DescriptorSet();
				powerCompliantSet.Add( StopCriterion.StopAnyAbnormal);

				PowerCompliantSet = powerCompliantSet;
			}

			public static IDescriptor FindInSet( string value)
			{
				// Looks only in Set, not in PowerCompliantSet.
				return Agilent.B1500.DataModels.DescriptorFinder.Find( value, Set);
			}
		}
	}
}
