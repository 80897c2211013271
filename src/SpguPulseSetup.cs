/*
 * Holds the pulse configuration for one SPGU channel, built from a primary and a secondary pulse
 * source setup and a pulse switch setup that share one descriptor. The pulse type is not stored:
 * it is read from the two sources' Enabled flags and written by setting those flags. SetUp runs
 * Inspect before anything is sent. It then writes the mode command and hands over to the primary,
 * the secondary (only when enabled) and the switch, in that order.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    using System;

    using Agilent.B1500.DataModels;
    using Agilent.B1500.InterOpModels;
    using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
    using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
    using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
    using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

    public class SpguPulseSetup : Setup, ISpguPulseSetup
    {
        /// <summary>
        /// Fixed list of the two pulse types; the static fields hold the canonical instances that
        /// the rest of the class compares against with Equals.
        /// </summary>
        public class SpguPulseType
        {
            public static readonly IDescriptor TwoLevel;
            public static readonly IDescriptor ThreeLevel;
            public static readonly IDescriptorSet Set;

            static SpguPulseType()
            {
                DescriptorSet l;

                l = new DescriptorSet();

                l.Add(TwoLevel = new Descriptor("2-Level Pulse"));
                l.Add(ThreeLevel = new Descriptor("3-Level Pulse"));

                Set = l;
            }

            /// <summary>
            /// Matches by ToString text and returns the instance held in Set, or null when no entry
            /// has that text; for example "3-Level Pulse" returns ThreeLevel.
            /// </summary>
            public static IDescriptor FindInSet(string value)
            {
                for (int i = 0; i < Set.Count; i++)
                {
                    if (Set[i].ToString() == value)
                    {
                        return Set[i];
                    }
                }

                return null;
            }

            /// <summary>
            /// Same text match for a descriptor that may be a different instance. A null argument
            /// throws NullReferenceException at value.ToString(), which is why the PulseType setter
            /// swaps null for TwoLevel first.
            /// </summary>
            public static IDescriptor FindInSet(IDescriptor value)
            {
                for (int i = 0; i < Set.Count; i++)
                {
                    if (Set[i].ToString() == value.ToString())
                    {
                        return Set[i];
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// spgu caches the result of SecureSpgu for spguDscr; it stays null until GetSpgu, Preset
        /// or the SpguDscr setter fills it.
        /// </summary>
        private SpguDescriptor spguDscr;
        private Spgu spgu;
        private SpguPrimaryPulseSourceSetup primary;
        private SpguSecondaryPulseSourceSetup secondary;
        private SpguPulseSwitchSetup pulseSwitch;

        public SpguPulseSetup()
            : this(new NullSetupContext(), SpguDescriptor.CreateVirtual())
        {
        }

        public SpguPulseSetup(
            ISetupContext context,
            SpguDescriptor spguDscr) : base(context)
        {
            this.spguDscr = Verify.NotNull(spguDscr);
            this.spgu = null;
            this.primary = new SpguPrimaryPulseSourceSetup(context, spguDscr);
            this.secondary = new SpguSecondaryPulseSourceSetup(context, spguDscr);
            this.pulseSwitch = new SpguPulseSwitchSetup(context, spguDscr);
        }

        protected SpguPulseSetup(
            ISetupContext context,
            SpguDescriptor spguDscr,
            SpguPrimaryPulseSourceSetup primary,
            SpguSecondaryPulseSourceSetup secondary,
            SpguPulseSwitchSetup pulseSwitch) : base(context)
        {
            Throw.ForNullArgs(primary, secondary, pulseSwitch);

            this.spguDscr = Verify.NotNull(spguDscr);
            this.spgu = null;

            // Prebuilt children are rebound to this descriptor through their SpguDscr setters and
            // preset with the given context, so any descriptor they carried before is replaced.
            this.primary = primary;
            this.primary.SpguDscr = spguDscr;
            this.primary.Preset(context);

            this.secondary = secondary;
            this.secondary.SpguDscr = spguDscr;
            this.secondary.Preset(context);

            this.pulseSwitch = pulseSwitch;
            this.pulseSwitch.SpguDscr = spguDscr;
            this.pulseSwitch.Preset(context);
        }

        public SpguPulseSetup(SpguPulseSetup x) : base(x)
        {
            // Children are copied through Clone so the copy can be edited on its own; the cached
            // spgu reference is shared with the source.
            this.spguDscr = x.spguDscr.Clone();
            this.spgu = x.spgu;
            this.primary = (SpguPrimaryPulseSourceSetup)x.primary.Clone();
            this.secondary = (SpguSecondaryPulseSourceSetup) x.secondary.Clone();
            this.pulseSwitch = (SpguPulseSwitchSetup) x.pulseSwitch.Clone();
        }

        #region ISpguPulseSetup

        IResourceDescriptor ISpguPulseSetup.SpguDscr
        {
            get { return this.spguDscr; }
        }

        public SpguDescriptor SpguDscr
        {
            get { return this.spguDscr; }
            set
            {
                // Assigns the descriptor and refreshes the cached Spgu, then pushes the same
                // descriptor to all three children, whose own setters refresh their caches.
                this.spgu = this.SecureSpgu(this.spguDscr = Verify.NotNull(value));
                this.primary.SpguDscr = this.spguDscr;
                this.secondary.SpguDscr = this.spguDscr;
                this.pulseSwitch.SpguDscr = this.spguDscr;
            }
        }

        public string VName
        {
            get { return this.spguDscr.VName; }
        }

        public Spgu Spgu
        {
            get { return this.GetSpgu(); }
        }

        public virtual IDescriptor PulseType
        {
            get { return this.GetEffectivePulseType(); }
            // A null value selects TwoLevel; any other value goes through SetEffectivePulseType,
            // which only toggles the sources' Enabled flags.
            set { this.SetEffectivePulseType(value ?? SpguPulseType.TwoLevel); }
        }

        public IDescriptorSet PulseTypes
        {
            get { return SpguPulseType.Set; }
        }

        ISpguPulseSourceSetup ISpguPulseSetup.Primary
        {
            get { return this.primary; }
        }

        public SpguPrimaryPulseSourceSetup Primary
        {
            get { return this.primary; }
        }

        ISpguPulseSourceSetup ISpguPulseSetup.Secondary
        {
            get { return this.secondary; }
        }

        public SpguSecondaryPulseSourceSetup Secondary
        {
            get { return this.secondary; }
        }

        ISpguPulseSwitchSetup ISpguPulseSetup.PulseSwitch
        {
            get { return this.pulseSwitch; }
        }

        public SpguPulseSwitchSetup PulseSwitch
        {
            get { return this.pulseSwitch; }
        }
        #endregion

        /// <summary>
        /// base.Preset runs first; then the private Preset refreshes the Spgu and presets each
        /// child with this.Context.
        /// </summary>
        public override void Preset(ISetupContext context)
        {
            base.Preset(context);
            this.Preset();
        }

        public override object Clone()
        {
            return new SpguPulseSetup(this);
        }

        /// <summary>
        /// Validates only what SetUp will send: the secondary is skipped while disabled, so its
        /// values are not checked in 2-level mode. Returns this for chaining.
        /// </summary>
        public SpguPulseSetup Inspect()
        {
            this.primary.Inspect();

            if (this.secondary.Enabled)
            {
                this.secondary.Inspect();
            }

            this.pulseSwitch.Inspect();

            return this;
        }

        public override void SetUp()
        {
            // All checks run before the first write, so a failing check leaves nothing sent; the
            // mode command then goes out before any child writes its own.
            this.Inspect();

            // Mode

            Spm spm = new Spm();

            spm.Channel = this.GetSpgu().Channel;

            // 2-level maps to PrimaryPulse and 3-level to CompositionPulse; GetEffectivePulseType
            // throws InvalidOperationException when the primary is disabled, still before any
            // write.
            if (this.GetEffectivePulseType().Equals(SpguPulseType.TwoLevel))
            {
                spm.Mode = SpguSource.PrimaryPulse;
            }
            else if (this.GetEffectivePulseType().Equals(SpguPulseType.ThreeLevel))
            {
                spm.Mode = SpguSource.CompositionPulse;
            }
            else
            {
                throw new InvalidOperationException();
            }

            this.Context.Cuio.Write(spm);

            // Primary

            this.primary.SetUp();

            // Secondary

            if (this.secondary.Enabled)
            {
                this.secondary.SetUp();
            }

            // Switch

            this.pulseSwitch.SetUp();
        }

        /// <summary>
        /// Lazy cache: SecureSpgu runs only when no Spgu is cached yet.
        /// </summary>
        private Spgu GetSpgu()
        {
            if (this.spgu != null)
            {
                return this.spgu;
            }

            return this.spgu = this.SecureSpgu(this.spguDscr);
        }

        private void Preset()
        {
            this.spgu = this.SecureSpgu(this.spguDscr);

            this.primary.Preset(this.Context);

            this.secondary.Preset(this.Context);

            this.pulseSwitch.Preset(this.Context);
        }

        /// <summary>
        /// Derived from the flags: primary and secondary enabled gives ThreeLevel, primary only
        /// gives TwoLevel, and a disabled primary throws InvalidOperationException whatever the
        /// secondary says.
        /// </summary>
        private IDescriptor GetEffectivePulseType()
        {
            if (this.primary.Enabled)
            {
                if (this.secondary.Enabled)
                {
                    return SpguPulseType.ThreeLevel;
                }

                return SpguPulseType.TwoLevel;
            }

            throw new InvalidOperationException();
        }

        private void SetEffectivePulseType(
            IDescriptor value)
        {
            // The lookup is by text, so an equal-named descriptor from elsewhere maps to the
            // canonical instance; unknown text throws SpguPulseTypeOutOfOptionsException carrying
            // the allowed set and VName.
            IDescriptor pt = SpguPulseType.FindInSet(value);

            if (pt == null)
            {
                throw new SpguPulseTypeOutOfOptionsException(value, SpguPulseType.Set, this.VName);
            }

            if (pt.Equals(SpguPulseType.TwoLevel))
            {
                this.primary.Enabled = true;
                this.secondary.Enabled = false;
            }
            else if (pt.Equals(SpguPulseType.ThreeLevel))
            {
                this.primary.Enabled = true;
                this.secondary.Enabled = true;
            }
            else
            {
                throw new InvalidOperationException();
            }
        }
    }
}
