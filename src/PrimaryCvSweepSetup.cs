/*
 * Holds two alternative primary sweep setups for a capacitance-voltage measurement, one driven by
 * the CMU and one by the SMU, and the Effective switch picks which one SetUp, CollectData and
 * SelectDatum use. A Wmdcv command object holds the stop condition and the post-sweep output.
 * SetUp presets the chosen sweep with this setup's Context, sets it up, and only then writes the
 * Wmdcv through Context.Cuio. Bias retention is a separate switch that SetUp does not write.
 * Setters that take a sweep or a Wmdcv store a clone of it, but Sweep only selects between the two
 * held sweeps.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	using System;
	using System.Xml.Serialization;

	using Agilent.B1500.DataModels;
	using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;
	using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
	using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
	using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
	using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

	[XmlRoot( Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives" )]
	public class PrimaryCvSweepSetup : Setup, IPrimaryCvSweepSetup, IPostOutputSetup
	{
		private CmuPrimarySweepSetup cmuSweep;
		
		private SmuPrimaryCvSweepSetup smuSweep;

		/// <summary>
		/// 特定的設定情報のスイープ・セットアップ情報中での物理的な相対配置を明示する．
		/// </summary>
		private SetupSwitch effective;

		/// <summary>
		/// 書き込みコマンド情報
		/// </summary>
		private Wmdcv wmdcv;
		
		/// <summary>
		/// ステップ・スイープ終了後にターゲットのバイアス出力を保持するかどうかに関する内部的な情報．
		/// </summary>
		private Switch biasRetention;

		/// <summary>
		/// Binds the setup to a NullSetupContext and virtual CMU and SMU descriptors, so an
		/// instance can exist without a real instrument; XmlSerializer also needs a public
		/// parameterless constructor to create the object.
		/// </summary>
		public PrimaryCvSweepSetup()
			:this( new NullSetupContext(), CmuDescriptor.CreateVirtual(), SmuDescriptor.CreateVirtual())
		{
		}
		
		public PrimaryCvSweepSetup( ISetupContext context, CmuDescriptor cmuDscr, SmuDescriptor smuDscr)
			:base( context)
		{
			// Only the descriptors are checked here; the context goes to the base constructor as
			// given.
			Throw.ForNullArgs( new Object[]{ cmuDscr, smuDscr});

			cmuSweep = new CmuPrimarySweepSetup( context, cmuDscr);
			smuSweep = new SmuPrimaryCvSweepSetup( context, smuDscr);

			// A new setup starts on the CMU sweep, with a default Wmdcv and bias retention off.
			effective = SetupSwitch.CmuSweep;
			wmdcv = new Wmdcv();	
			biasRetention = Switch.Off;
		}

		/// <summary>
		/// CloneableSetup を継承した派生クラスからのアクセスを想定する．
		/// </summary>
		protected PrimaryCvSweepSetup( ISetupContext context, CmuDescriptor cmuDscr, CmuPrimarySweepSetup cmuSweep,
									   SmuDescriptor smuDscr, SmuPrimaryCvSweepSetup smuSweep)
			:base( context)
		{
			// The given sweep objects are adopted rather than cloned, preset again with this
			// context, and given the passed descriptors in place of their own.
			Throw.ForNullArgs( new Object[]{ cmuDscr, cmuSweep, smuDscr, smuSweep});

			( this.cmuSweep = cmuSweep).Preset( context);
			this.cmuSweep.CmuDscr = cmuDscr;

			( this.smuSweep = smuSweep).Preset( context);
			this.smuSweep.SmuDscr = smuDscr;
			
			effective = SetupSwitch.CmuSweep;
			wmdcv = new Wmdcv();	
			biasRetention = Switch.Off;
		}

		/// <summary>
		/// CloneableSetup を継承した派生クラスからのアクセスを想定する．
		/// </summary>
		protected PrimaryCvSweepSetup( PrimaryCvSweepSetup x)
			:base( x)
		{
			// Makes a deep copy by cloning both sweeps and the Wmdcv, so the copy and the source
			// can be edited independently.
			cmuSweep = (CmuPrimarySweepSetup)x.cmuSweep.Clone();
			smuSweep = (SmuPrimaryCvSweepSetup)x.smuSweep.Clone();
			effective = x.effective;
			wmdcv = (Wmdcv)x.wmdcv.Clone();	
			biasRetention = x.biasRetention;
		}

		public Wmdcv WmdcvIO
		{
			// Returns a clone, so editing the returned object changes nothing here until it is
			// assigned back.
			get { return (Wmdcv)wmdcv.Clone();}
			set { wmdcv = (Wmdcv)Verify.NotNull( value).Clone();}
		}

		public bool BiasRetentive
		{
			get { return ( biasRetention == Switch.On);}
			set { biasRetention = value ? Switch.On : Switch.Off;}
		}

		[XmlIgnore]
		IChannelUnitPrimaryCvSweepSetup IPrimaryCvSweepSetup.Sweep
		{
			get { return Sweep;}
		}

		[XmlIgnore]
		public ChannelUnitPrimaryCvSweepSetup Sweep
		{
			// The setter does not store its argument; it only switches Effective. It compares
			// references, so assigning a clone of CmuSweep throws InvalidOperationException.
			get { return GetEffectiveSweep();}
			set { SetEffectiveSweep( value);}
		}

		/// <summary>
		/// This is the serialized selector; any value other than the two SetupSwitch members makes
		/// GetEffectiveSweep throw.
		/// </summary>
		[ XmlElement( typeof( SetupSwitch)) ]
		public SetupSwitch Effective
		{
			get { return effective;}
			set { effective = value;}
		}

		[XmlIgnore]
		public CmuPrimarySweepSetup CmuSweep
		{
			// CmuSweep and SweepIO share one field; the getter hands out the live object, so edits
			// through it change this setup, while the setter stores a clone.
			get { return cmuSweep;}
			set { cmuSweep = (CmuPrimarySweepSetup)Verify.NotNull( value).Clone();}
		}

		public virtual CmuPrimarySweepSetup SweepIO
		{
			get { return this.cmuSweep;}
			set { cmuSweep = (CmuPrimarySweepSetup)Verify.NotNull( value).Clone();}
		}

		[XmlIgnore]
		public SmuPrimaryCvSweepSetup SmuSweep
		{
			get { return smuSweep;}
			set { smuSweep = (SmuPrimaryCvSweepSetup)Verify.NotNull( value).Clone();}
		}

		public virtual SmuPrimaryCvSweepSetup SmuSweepIO
		{
			get { return smuSweep;}
			set { smuSweep = (SmuPrimaryCvSweepSetup)Verify.NotNull( value).Clone();}
		}

		/// <summary>
		/// 値を参照するだけの read-only性質のプロパティ定義を持たない．
		/// </summary>
		[XmlIgnore]
		public virtual IDescriptor StopCondition
		{
			get
			{
				// The stop condition is not stored; it is read back from Wmdcv.AutoSweepAbort,
				// where On maps to AnyAbnormal and any other value maps to None.
				if( wmdcv.AutoSweepAbort.Equals( AutoSweepAbortSwitch.On))
				{
					return StopCriterion.AnyAbnormal;
				}
				return StopCriterion.None;
			}
	
			set
			{
				// Only the two StopCriterion descriptors are accepted: AnyAbnormal turns
				// auto-abort on, None turns it off, and any other descriptor throws.
				if( StopCriterion.AnyAbnormal.Equals( value))
				{
					wmdcv.AutoSweepAbort = AutoSweepAbortSwitch.On;
				}
				else if( StopCriterion.None.Equals( value))
				{
					wmdcv.AutoSweepAbort = AutoSweepAbortSwitch.Off;
				}
				else
				{
					throw new CmuSweepStopConditionOutOfOptionsException( value.Name, StopConditions);
				}
			}
		}

		[XmlIgnore]
		public IDescriptorSet StopConditions
		{
			get{ return StopCriterion.Set;}
		}

		[XmlIgnore]
		public virtual IDescriptor PostOutput
		{
			get{ return GetPostOutput();}
			// A null value resets the post-sweep output to StartValue.
			set{ SetPostOutput( value==null ? PostSweepOutput.StartValue : value);}
		}

		[XmlIgnore]
		public virtual IDescriptorSet PostOutputs
		{
			get{ return PostSweepOutput.Set;}
		}

		[XmlIgnore]
		public virtual IDescriptor BiasRetention
		{
			get{ return GetBiasRetention();}
			// A null value means bias retention off.
			set{ SetBiasRetention( value==null ? Switch.Off : value);}
		}

		[XmlIgnore]
		public IDescriptorSet BiasRetentions
		{
			get { return Switch.Set;}
		}

		public override Object Clone()
		{
			return new PrimaryCvSweepSetup( this);
		}

		/// <summary>
		/// 設定情報を現状との整合性に関して検査する．
		/// </summary>
		public void Inspect()
		{
		}

		public void CollectData( DatumDescriptorSet collection)
		{
			// Only the sweep chosen by Effective contributes, so data defined on the other sweep
			// is not collected.
			GetEffectiveSweep().CollectData( collection);
		}

		public ChannelDataGenerator SelectDatum( DatumDescriptorSet selection)
		{
			return GetEffectiveSweep().SelectDatum( selection);
		}

		public override void Preset( ISetupContext context)
		{
			base.Preset( context);

			Preset();
		}

		public override void SetUp()
		{
			ChannelUnitPrimaryCvSweepSetup set = GetEffectiveSweep();

			// Presetting right before SetUp ties the chosen sweep to this setup's current Context;
			// the Wmdcv is written only after that sweep's SetUp returns.
			set.Preset( Context);
			set.SetUp();

			Context.Cuio.Write( wmdcv);
		}

		/// <summary>
		/// Both sweeps are preset, not only the chosen one, so switching Effective later finds the
		/// other sweep already bound to the context.
		/// </summary>
		private void Preset()
		{
			cmuSweep.Preset( Context);
			smuSweep.Preset( Context);
		}

		private ChannelUnitPrimaryCvSweepSetup GetEffectiveSweep()
		{
			switch( effective)
			{
				case SetupSwitch.CmuSweep:
				{
					return cmuSweep;
				}
				case SetupSwitch.SmuSweep:
				{
					return smuSweep;
				}
				default:
				{
					throw new InvalidOperationException();
				}
			}
		}

		private void SetEffectiveSweep( ChannelUnitPrimaryCvSweepSetup x)
		{
			if( x == cmuSweep)
			{
				effective = SetupSwitch.CmuSweep;
			}
			else if( x == smuSweep)
			{
				effective = SetupSwitch.SmuSweep;

			}
			else
			{
				throw new InvalidOperationException();
			}
		}

		private IDescriptor GetPostOutput()
		{
			return wmdcv.PostSweepOutput;
		}

		private void SetPostOutput( IDescriptor value)
		{
			// The lookup swaps the value for the set's own descriptor instance, so the stored
			// output is always a member of PostSweepOutput.Set.
			int v = PostSweepOutput.Set.IndexOf( value);
			if( v< 0)
			{
				throw new PostOutputOutOfOptionsException( value, PostSweepOutput.Set);
			}
			
			wmdcv.PostSweepOutput = PostSweepOutput.Set[ v];
		}
		
		private IDescriptor GetBiasRetention()
		{
			return biasRetention;
		}
		
		private void SetBiasRetention( IDescriptor value)
		{
			// As with the post output, the stored value is the set's own instance, and anything
			// not in Switch.Set throws.
			int v = Switch.Set.IndexOf( value);
			if( v< 0)
			{
				throw new BiasRetentionOutOfOptionsException( value, Switch.Set);
			}
			
			biasRetention = Switch.Set[ v];
		}

		/// <summary>
		/// Cmu系のスイープ実行を中断する条件の型．
		/// </summary>
		[XmlType(Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.PrimaryCvSweepSetup")]
		public class StopCriterion
		{
			/// <summary>
			/// Set lists None first and AnyAbnormal second.
			/// </summary>
			public static readonly IDescriptor None = new Descriptor( "CONTINUE AT ANY");

			public static readonly IDescriptor AnyAbnormal = new Descriptor( "STOP AT ANY ABNORMAL");

			public static readonly IDescriptorSet Set;

			static StopCriterion()
			{
				DescriptorSet set = new DescriptorSet();
				set.Add( None);
				set.Add( AnyAbnormal);

				Set = set;
			}
			
			public static IDescriptor FindInSet( string value)
			{
				// Compares each descriptor's ToString with the text and returns null when nothing
				// matches.
				for( int i = 0; i < Set.Count; ++i)
				{
					if( Set[ i].ToString() == value)
					{
						return Set[ i];
					}
				}
				return null;
			}
		}

		/// <summary>
		/// セットアップ情報上において，2個のDC-biasスイープセットアップ情報の物理配置を明示する．
		/// </summary>
		[XmlType(Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.PrimaryCvSweepSetup")]
		public enum SetupSwitch
		{
			CmuSweep   = 0,
			SmuSweep   = 1
		};
	}
}
