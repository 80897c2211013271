using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// Represents one or multiple SPGU setups in pulse inspection and execution mode.
	/// </summary>
	public class MultiChannelSpguPulseSetup : Setup, IMultiChannelSpguPulseSetup
	{
		/// <summary>
		/// Choices offered through Periods, from 20 ns to 10 s. These are the same two bounds
		/// InspectPeriod enforces.
		/// </summary>
		static readonly IQualifiedDouble[] typicalPeriods = new IQualifiedDouble[] {
			new FullScaleQualifiedDouble(2.0E-8),
			new FullScaleQualifiedDouble(1.0E-7),
			new FullScaleQualifiedDouble(1.0E-6),
			new FullScaleQualifiedDouble(1.0E-5),
			new FullScaleQualifiedDouble(1.0E-4),
			new FullScaleQualifiedDouble(1.0E-3),
			new FullScaleQualifiedDouble(1.0E-2),
			new FullScaleQualifiedDouble(1.0E-1),
			new FullScaleQualifiedDouble(1),
			new FullScaleQualifiedDouble(10)
		};
		/// <summary>
		/// Holds the single period shared by every pulse channel and written once in SetUp.
		/// </summary>
		private Spper spper;
		private SpguPulseSetupSequence sequence;

		/// <summary>
		/// Initializes a new instance of the <see cref="MultiChannelSpguPulseSetup"/> class.
		/// </summary>
		public MultiChannelSpguPulseSetup() : this((ISetupContext)new NullSetupContext())
		{
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="MultiChannelSpguPulseSetup"/> class with single SPGU in pulse mode.
		/// </summary>
		/// <param name="context">Setup context.</param>
		public MultiChannelSpguPulseSetup(ISetupContext context) : this(context, new SpguPulseSetupSequence())
		{
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="MultiChannelSpguPulseSetup"/> class with the specified sequence of SPGU setups.
		/// </summary>
		/// <param name="context">Setup context.</param>
		/// <param name="sequence">Sequence of SPGU setups.</param>
		public MultiChannelSpguPulseSetup(ISetupContext context, SpguPulseSetupSequence sequence) : base(context)
		{
			spper = new Intrinsics.Spper();
			(this.sequence = sequence).Preset(context);
		}
		/// <summary>
		/// Initializes a new instace of the <see cref="MultiChannelSpguPulseSetup"/> class
		/// with the specified SPGU setup.
		/// </summary>
		/// <param name="x">SPGU setup.</param>
		protected MultiChannelSpguPulseSetup(MultiChannelSpguPulseSetup x) : base(x)
		{
			spper = (Spper)x.spper.Clone();
			sequence = (SpguPulseSetupSequence)x.sequence.Clone();
		}
		/// <summary>
		/// Gets or sets the pulse period.
		/// </summary>
		public virtual IQualifiedDouble Period { get { return spper.Period; } set { spper.Period = value; } }
		/// <summary>
		/// Gets typical pulse periods.
		/// </summary>
		public IQualifiedDouble[] Periods { get { return typicalPeriods; } }
		ISpguPulseSetupSequence IMultiChannelSpguPulseSetup.Sequence { get { return sequence; } }
		/// <summary>
		/// Gets the sequence of SPGU setups.
		/// </summary>
		public SpguPulseSetupSequence Sequence { get { return sequence; } }
		bool IMultiChannelSpguPulseSetup.PulseSwitchCapable { get { return true; } }
		/// <summary>
		/// Clones this SPGU setup.
		/// </summary>
		/// <returns>A cloned SPGU setup.</returns>
		public override object Clone()
		{
			return new MultiChannelSpguPulseSetup(this);
		}
		/// <summary>
		/// Applies abstract setup values of <see cref="Spa.IPrimitiveUnitSetup"/> to this SPGU setup.
		/// </summary>
		public override void Preset(ISetupContext context)
		{
			base.Preset(context);
			Preset();
		}
		/// <summary>
		/// Aligns this SPGU setup to match to the specified SMU-only setup.
		/// </summary>
		/// <param name="bias">SMU-only setup to be referred.</param>
		public void Align(MultiChannelBiasSetup bias)
		{
			BiasSetupSequence seq = bias.Sequence;
			int i = 0;
			for(int j=0; j<seq.Count; j++)
			{
				SpguVBiasSetup setup = seq[j] as SpguVBiasSetup;
				// Only bias entries whose Bias equals PulseBias take part, so pulse entries follow
				// a subset of the SPGU bias channels.
				if(setup != null && setup.Bias == setup.PulseBias)
				{
					int k = sequence.IndexOf(setup.SpguDscr);
					if(k < 0)
					{
						sequence.Insert(i, setup.SpguDscr.Clone());
					}
					else if(k != i) {
						sequence.Move(k, i);
						sequence[i].SpguDscr = setup.SpguDscr.Clone();
					}
					i++;
				}
			}
			if(sequence.Count > i)
			{
				sequence.RemoveRange(i, sequence.Count - i);
			}
		}
		/// <summary>
		/// Aligns this SPGU setup to match to the specified SMU-only setup.
		/// </summary>
		/// <param name="bias">SMU-only setup to be referred.</param>
		public void UpdateUnit(MultiChannelBiasSetup bias) {
			BiasSetupSequence bss = bias.Sequence;
			for(int i=0, j=0; i<bss.Count && j<Sequence.Count; i++)
			{
				SpguVBiasSetup b = bss[i] as SpguVBiasSetup;
				// Uses the same Bias == PulseBias filter as Align, so the n-th matching bias entry
				// pairs with sequence entry n.
				if(b != null && b.Bias == b.PulseBias)
				{
					sequence[j].SpguDscr = b.SpguDscr.Clone();
					j++;
				}
			}
		}
		/// <summary>
		/// Inspects this SPGU setup.
		/// </summary>
		public void Inspect()
		{
			for(int i=0; i<sequence.Count; i++)
			{
				SpguPulseSetup s = sequence[i];
				s.Inspect();
				InspectPulse(s);
			}
		}
		/// <summary>
		/// Preset the instrument and then sets up this SPGU setup.
		/// </summary>
		public override void SetUp()
		{
			// With no pulse channels, nothing is sent, not even the mode or period commands.
			if(sequence.Count == 0)
				return;
			Preset();
		    Inspect();
			// The pulse mode and the period are written before any channel, so each channel's
			// setup is sent under pulse mode.
			Sim sim = new Sim();
			sim.Mode = SpguOperationMode.Pulse;
			Context.Cuio.Write(sim);
			Context.Cuio.Write(spper);
			for(int i=0; i<sequence.Count; i++)
			{
				sequence[i].SetUp();
			}
		}
		/// <summary>
		/// Sets the pulse period.
		/// </summary>
		/// <param name="value">Pulse period.</param>
		protected void SetPeriod(IQualifiedDouble value)
		{
			// A null period falls back to 1 µs. The result is range-checked before it is stored,
			// so an out-of-range value leaves the old period in place.
			spper.Period = InspectPeriod(Spper.PeriodTraits.CreateValue(value == null ? 1.0E-6 : value.Value));
		}
		private void Preset()
		{
			sequence.Preset(this.Context);
		}
		private IQualifiedDouble InspectPeriod(IQualifiedDouble period)
		{
			// Both bounds are inclusive. 2.0E-8 passes, and anything below it throws.
			double min = 2.0E-8, max = 10.0;
			if(!InRange(period, Spper.PeriodTraits.CreateValue(min), Spper.PeriodTraits.CreateValue(max)))
				throw new Spa.Primitives.ServiceInterface.SpguPulsePeriodOutOfRangeException(min, max);
			return period;
		}
		private void InspectPulse(SpguPulseSetup setup)
		{
			if(setup.Primary.Enabled)
				InspectPulseSource(setup.Primary);
			if(setup.Secondary.Enabled)
				InspectPulseSource(setup.Secondary);
			if(setup.PulseSwitch.Enabled)
				InspectPulseSwitch(setup.PulseSwitch);
		}
		private void InspectPulseSource(SpguPulseSourceSetup source)
		{
			// Trailing is weighted by 1.25. For example, delay 0, width 1 µs and trailing 100 ns
			// give 1.125 µs, which needs a period of at least 1.125 µs minus the slack.
			double pw = source.Delay.Value + source.Width.Value + source.Trailing.Value * 1.25;
			// The nested Min evaluates to 2.0E-9, so the slack is 1 ns. The pulse may run past the
			// period by at most that much.
			if(pw - spper.Period.Value > Math.Min(2.5E-9, Math.Min(2.5E-9, Math.Min(2.0E-9, 1.0E-8))) / 2.0)
				throw new Spa.Primitives.ServiceInterface.SpguPulseSourceProtrudingPulseException(source.SpguDscr.VName);
		}
		private void InspectPulseSwitch(SpguPulseSwitchSetup pulseSwitch)
		{
			// The switch window is delay plus width, with no trailing term.
			double pw = pulseSwitch.Delay.Value + pulseSwitch.Width.Value;
			// The expression evaluates to 1.0E-8 / 2, so the switch may run past the period by at
			// most 5 ns.
			if(pw - spper.Period.Value > Math.Min(1.0E-8, Math.Min(1.0E-8, 1.0E-8)) / 2.0)
				throw new SpguPulseSwitchProtrudingPulseException(pulseSwitch.SpguDscr.VName);
		}
		private static bool InRange(IQualifiedDouble value, IQualifiedDouble min, IQualifiedDouble max)
		{
			return value.Value >= min.Value && value.Value <= max.Value;
		}
	}
}
