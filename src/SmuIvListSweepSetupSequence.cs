using System;
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// The channels of a primary list sweep, in output order. Each step of the list is sent as
	/// a one-point sweep: WV/WI (PWV/PWI) for the leading channel, WNX (MCPWNX) for the others.
	/// </summary>
	public class SmuIvListSweepSetupSequence : SetupSequence, ISmuIvListSweepSetupSequence
	{
		public SmuIvListSweepSetupSequence()
		{
		}

		public SmuIvListSweepSetupSequence(Entry[] setups)
			: base(setups)
		{
		}

		protected SmuIvListSweepSetupSequence(SmuIvListSweepSetupSequence x)
			: base(x)
		{
		}

		public new Entry this[int index]
		{
			get { return (Entry)base[index]; }
		}

		public Entry Add(SmuDescriptor smuDscr)
		{
			Throw.ForNull(smuDscr);
			var result = new Entry(Context, smuDscr);
			base.Add(result);
			return result;
		}

		public override object Clone()
		{
			return new SmuIvListSweepSetupSequence(this);
		}

		/// <summary>
		/// The list of levels of one SMU, voltage or current, with its compliances.
		/// </summary>
		[XmlRoot("SmuIvListSweepSetupSequenceEntry", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
		public class Entry : Setup
		{
			private SmuDescriptor smuDscr;
			private SmuIvSweepRangeSetup.Range range;
			private double[] sources;

			public Entry()
				: this(new NullSetupContext(), SmuDescriptor.CreateVirtual())
			{
			}

			public Entry(ISetupContext context, SmuDescriptor smuDscr)
				: base(context)
			{
				this.smuDscr = Verify.NotNull(smuDscr);
				this.range = new SmuIvSweepRangeSetup.Range(SecureSmu(smuDscr), false, 0, 0, 0.1);
				this.sources = new double[] { 0 };
			}

			protected Entry(Entry x)
				: base(x)
			{
				this.smuDscr = x.smuDscr;
				this.range = (SmuIvSweepRangeSetup.Range)x.range.Clone();
				this.sources = (double[])x.sources.Clone();
			}

			public SmuDescriptor SmuDscr
			{
				get { return smuDscr; }
				set { range.Smu = SecureSmu(smuDscr = Verify.NotNull(value)); }
			}

			/// <summary>Kind, compliances, ranging and pulse of the list.</summary>
			public SmuIvSweepRangeSetup.Range RangeIO
			{
				get { return range; }
				set { range = (SmuIvSweepRangeSetup.Range)Verify.NotNull(value).Clone(); range.Smu = SecureSmu(smuDscr); }
			}

			/// <summary>The levels in step order, one at least.</summary>
			public double[] Sources
			{
				get { return (double[])sources.Clone(); }
				set
				{
					if (Verify.NotNull(value).Length < 1) throw new ArgumentException();
					sources = (double[])value.Clone();
				}
			}

			[XmlIgnore]
			public int Count
			{
				get { return sources.Length; }
			}

			[XmlIgnore]
			public bool PulseSourced
			{
				get { return range.Pulsed; }
			}

			[XmlIgnore]
			public bool PowerCompliant
			{
				get { return !SetupIntrinsic.IsPwrCmpOff(range.PowerComplianceValue); }
			}

			[XmlIgnore]
			public string DatumName
			{
				get { return range.Current ? smuDscr.IName : smuDscr.VName; }
			}

			public override object Clone()
			{
				return new Entry(this);
			}

			public override void Preset(ISetupContext context)
			{
				base.Preset(context);
				range.Smu = SecureSmu(smuDscr);
			}

			/// <summary>
			/// Checks the extreme levels with the compliances.
			/// </summary>
			public void Inspect()
			{
				GetLevelRange().Inspect();
			}

			public void ConfineSourceRange()
			{
			}

			public void CollectData(DatumDescriptorSet collection)
			{
				Throw.ForNull(collection);
				SmuIvSweepRangeSetup.Range r = GetLevelRange();
				var values = new QualifiedDoubleRange();
				values.MinValue.Value = r.StartValue;
				values.MaxValue.Value = r.StopValue;
				var dscr = new DatumDescriptor(DatumName, null,
					range.Current ? PhysicalUnit.Current : PhysicalUnit.Voltage, values);
				if (collection.IndexOf(dscr) >= 0)
				{
					throw new DuplicateDataNameException(dscr.Name);
				}
				collection.Add(dscr);
			}

			/// <returns>
			/// The generator of the levels over a sweep of count points, the last level held when
			/// the list is shorter; null when the datum is not selected.
			/// </returns>
			public ChannelDataGenerator SelectDatum(DatumDescriptorSet selection, int count)
			{
				Throw.ForNull(selection);
				int i = selection.IndexOf(new DatumDescriptor(DatumName));
				if (i < 0)
				{
					return null;
				}
				var values = new IQualifiedDouble[Math.Max(count, 1)];
				for (int j = 0; j < values.Length; ++j)
				{
					values[j] = GetStepRange(j).Start;
				}
				return new SmuSecondarySweepSetup.StepDataGenerator(selection[i], range.Smu.Traits, values, 1);
			}

			/// <summary>
			/// Forces the first level before the list starts.
			/// </summary>
			public override void SetUp()
			{
				Context.Cuio.Enqueue(GetStepRange(0).ToLeadBiasCommand());
			}

			/// <summary>
			/// The leading channel's one-point sweep at the given step.
			/// </summary>
			public ICommand Step(int outputIndex)
			{
				return GetStepRange(outputIndex).ToCommand(LinearSweepMode.Single, 1);
			}

			/// <summary>
			/// A following channel's one-point sweep at the given step with its output order.
			/// </summary>
			public ICommand Step(int outputIndex, int outputOrder)
			{
				SmuIvSweepRangeSetup.Range r = GetStepRange(outputIndex);
				r.MultiChannelPulsed = r.Pulsed;
				return r.ToCommand(outputOrder);
			}

			/// <summary>
			/// The level at the step; a shorter list holds its last level.
			/// </summary>
			private double GetLevel(int index)
			{
				return sources[Math.Min(index, sources.Length - 1)];
			}

			private SmuIvSweepRangeSetup.Range GetStepRange(int index)
			{
				var r = (SmuIvSweepRangeSetup.Range)range.Clone();
				r.StartValue = r.StopValue = GetLevel(index);
				return r;
			}

			private SmuIvSweepRangeSetup.Range GetLevelRange()
			{
				var r = (SmuIvSweepRangeSetup.Range)range.Clone();
				double min = sources[0], max = sources[0];
				foreach (double v in sources)
				{
					min = Math.Min(min, v);
					max = Math.Max(max, v);
				}
				r.StartValue = min;
				r.StopValue = max;
				return r;
			}
		}
	}
}
