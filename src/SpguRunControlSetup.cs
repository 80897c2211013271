/*
 * Chooses which of three run-mode setups (continuous, burst or duration) is in effect and forwards
 * Preset, Inspect and SetUp to that one only. The choice is held as a RunType descriptor.
 * Assigning Effective maps a setup object back to its descriptor by comparing it with the three
 * instances owned here. SetUp runs Preset, then Inspect, then the effective mode's own SetUp, so
 * the mode is preset against the current Context before it is checked and applied.
 * DisableContinuous drops the continuous setup and moves the choice to burst if continuous was in
 * effect.
 */
using System;
using Agilent.B1500.DataModels;
using ServiceModels = Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class SpguRunControlSetup : Setup, ServiceModels.ISpguRunControlSetup
	{
		public SpguRunControlSetup()
			: this(new NullSetupContext())
		{
		}

		public SpguRunControlSetup(ISetupContext context)
			: base(context)
		{
			// All three mode setups share the same context, and continuous is the starting choice.
			continuous = new SpguContinuousRunModeSetup(context);
			burst = new SpguBurstRunModeSetup(context);
			duration = new SpguDurationRunModeSetup(context);
			effective = RunType.Continuous;
			continuousEnabled = true;
		}

		/// <summary>
		/// Lets a subclass supply its own mode setups. Each one is preset with the given context as
		/// it is stored.
		/// </summary>
		protected SpguRunControlSetup(ISetupContext context, SpguContinuousRunModeSetup continuous, SpguBurstRunModeSetup burst, SpguDurationRunModeSetup duration)
			: base(context)
		{
			(this.continuous = continuous).Preset(context);
			(this.burst = burst).Preset(context);
			(this.duration = duration).Preset(context);
			effective = RunType.Continuous;
			continuousEnabled = true;
		}

		protected SpguRunControlSetup(SpguRunControlSetup x)
			: base(x)
		{
			// Continuous can be null after DisableContinuous, so it is the only one null-checked.
			// The mode setups are cloned rather than shared.
			continuous = x.continuous == null ? null : (SpguContinuousRunModeSetup)x.continuous.Clone();
			burst = (SpguBurstRunModeSetup)x.burst.Clone();
			duration = (SpguDurationRunModeSetup)x.duration.Clone();
			effective = x.effective;
			continuousEnabled = x.continuousEnabled;
		}

		public IDescriptor Type {
			get { return effective; }
		}

		/// <summary>
		/// The explicit interface view and the typed property share GetEffectiveMode and
		/// SetEffectiveMode, and both reject null before any matching.
		/// </summary>
		ServiceModels.ISpguRunModeSetup ServiceModels.ISpguRunControlSetup.Effective {
			get { return GetEffectiveMode(); }
			set {
				Throw.ForNull(value);
				SetEffectiveMode(value);
			}
		}

		public SpguRunModeSetup Effective {
			get { return GetEffectiveMode(); }
			set {
				Throw.ForNull(value);
				SetEffectiveMode(value);
			}
		}

		ServiceModels.ISpguContinuousRunModeSetup ServiceModels.ISpguRunControlSetup.Continuous {
			get { return Continuous; }
		}

		public SpguContinuousRunModeSetup Continuous {
			get { return continuous; }
		}

		ServiceModels.ISpguBurstRunModeSetup ServiceModels.ISpguRunControlSetup.Burst {
			get { return Burst; }
		}

		public SpguBurstRunModeSetup Burst {
			get { return burst; }
		}

		ServiceModels.ISpguDurationRunModeSetup ServiceModels.ISpguRunControlSetup.Duration {
			get { return Duration; }
		}

		public SpguDurationRunModeSetup Duration {
			get { return duration; }
		}

		public override object Clone()
		{
			return new SpguRunControlSetup(this);
		}

		public override void Preset(ISetupContext context)
		{
			base.Preset(context);
			Preset();
		}

		public SpguRunControlSetup Inspect()
		{
			GetEffectiveMode().Inspect();
			return this;
		}

		public override void SetUp()
		{
			// Preset runs first so the effective mode picks up the current Context before Inspect
			// checks it.
			Preset();
			Inspect();
			GetEffectiveMode().SetUp();
		}

		public void DisableContinuous()
		{
			// After this call, Continuous returns null. If continuous was in effect, the choice
			// moves to burst so that GetEffectiveMode does not return the dropped setup.
			continuous = null;
			if (effective.Equals(RunType.Continuous))
				effective = RunType.Burst;
		}

		//
		// Supports setups.
		//

		public class RunType
		{
			public static readonly IDescriptor Continuous;
			public static readonly IDescriptor Burst;
			public static readonly IDescriptor Duration;
			public static readonly IDescriptorSet Set;

			static RunType()
			{
				var set = new DescriptorSet();
				// The continuous run type carries the text FREE RUN.
				set.Add(Continuous = new Descriptor("FREE RUN"));
				set.Add(Burst = new Descriptor("BURST"));
				set.Add(Duration = new Descriptor("DURATION"));
				Set = set;
			}

			public static IDescriptor FindInSet(string value)
			{
				for (int k = 0; k < Set.Count; k++) {
					if (Set[k].ToString() == value)
						return Set[k];
				}
				return null;
			}

			public static IDescriptor FindInSet(IDescriptor value)
			{
				for (int k = 0; k < Set.Count; k++) {
					if (Set[k].ToString() == value.ToString())
						return Set[k];
				}
				return null;
			}
		}

		//
		// Setup implementation.
		//

		private void Preset()
		{
			GetEffectiveMode().Preset(Context);
		}

		private SpguRunModeSetup GetEffectiveMode()
		{
			// Any effective value other than the three RunType descriptors raises
			// InvalidOperationException.
			if (effective.Equals(RunType.Continuous))
				return continuous;
			if (effective.Equals(RunType.Burst))
				return burst;
			if (effective.Equals(RunType.Duration))
				return duration;
			throw new InvalidOperationException();
		}

		private void SetEffectiveMode(ServiceModels.ISpguRunModeSetup x)
		{
			// The argument must be one of the three setups held here; any other setup raises
			// InvalidOperationException.
			if (x == continuous) {
				effective = RunType.Continuous;
				return;
			}
			if (x == burst) {
				effective = RunType.Burst;
				return;
			}
			if (x == duration) {
				effective = RunType.Duration;
				return;
			}
			throw new InvalidOperationException();
		}

		private SpguContinuousRunModeSetup continuous;
		private SpguBurstRunModeSetup burst;
		private SpguDurationRunModeSetup duration;
		private IDescriptor effective;
		private bool continuousEnabled;
	}
}
