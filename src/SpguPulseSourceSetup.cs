/*
 * Shared base for one SPGU pulse source: it holds a level command (base and peak) and a timing
 * command (delay, width, leading and trailing edge), and SetUp writes both. Each property setter
 * replaces null with a default and wraps the value through the matching traits' CreateValue. It
 * then range-checks the value at once and throws an out-of-range exception, leaving the old value
 * in place. The cross-check between leading edge and width waits for Inspect, which SetUp runs
 * before anything is written. Subclasses only supply the source identifier through GetPulseSource.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    using System;

    using Agilent.B1500.DataModels;
    using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
    using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
    using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

    public abstract class SpguPulseSourceSetup : Setup, ISpguPulseSourceSetup
    {
        public struct Default
        {
            public const double PulsePeak = 0.5;
        }

        /// <summary>
        /// Suggested values offered through Bases, Peaks, Delays and the other list properties;
        /// validation does not use them and relies on the limits in the Inspect methods.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalBase;
        private static readonly IQualifiedDouble[] typicalPeak;
        private static readonly IQualifiedDouble[] typicalDelay;
        private static readonly IQualifiedDouble[] typicalWidth;
        private static readonly IQualifiedDouble[] typicalLeading;
        private static readonly IQualifiedDouble[] typicalTrailing;
        /// <summary>
        /// spgu caches SecureSpgu for spguDscr; GetSpgu fills it lazily, while Preset and the
        /// SpguDscr setter refresh it.
        /// </summary>
        private SpguDescriptor spguDscr;
        private Spgu spgu;
        private Spv spv;
        private Spt spt;
        /// <summary>
        /// enabled is only stored here; Inspect and SetUp in this class never read it, so callers
        /// such as the pulse setup decide whether to call them.
        /// </summary>
        private bool enabled;

        #region Construct

        static SpguPulseSourceSetup()
        {
            // Base and peak share one array instance, as do leading and trailing, and the list
            // properties return these arrays directly. Any caller writing into one changes it for
            // every setup and for its paired property too.
            typicalBase = typicalPeak = new IQualifiedDouble[]
            {
                new FullScaleQualifiedDouble(+40.00),
                new FullScaleQualifiedDouble(+10.00),
                new FullScaleQualifiedDouble(+01.00),
                new FullScaleQualifiedDouble(+00.10),
                new FullScaleQualifiedDouble(+00.01),
                new FullScaleQualifiedDouble(+00.00),
                new FullScaleQualifiedDouble(-00.01),
                new FullScaleQualifiedDouble(-00.10),
                new FullScaleQualifiedDouble(-01.00),
                new FullScaleQualifiedDouble(-10.00),
                new FullScaleQualifiedDouble(-40.00),
            };

            typicalDelay = new IQualifiedDouble[]
            {
                new FullScaleQualifiedDouble(0.00000000),
                new FullScaleQualifiedDouble(0.00000001),
                new FullScaleQualifiedDouble(0.00000010), 
                new FullScaleQualifiedDouble(0.00000100),
                new FullScaleQualifiedDouble(0.00001000), 
                new FullScaleQualifiedDouble(0.00010000),
                new FullScaleQualifiedDouble(0.00100000),
                new FullScaleQualifiedDouble(0.01000000), 
                new FullScaleQualifiedDouble(0.10000000),
                new FullScaleQualifiedDouble(1.00000000),
            };

            typicalWidth = new IQualifiedDouble[]
            {
                new FullScaleQualifiedDouble(0.00000001), 
                new FullScaleQualifiedDouble(0.00000010), 
                new FullScaleQualifiedDouble(0.00000100),
                new FullScaleQualifiedDouble(0.00001000),
                new FullScaleQualifiedDouble(0.00010000), 
                new FullScaleQualifiedDouble(0.00100000),
                new FullScaleQualifiedDouble(0.01000000),
                new FullScaleQualifiedDouble(0.10000000),
                new FullScaleQualifiedDouble(1.00000000),
            };

            typicalLeading = typicalTrailing = new IQualifiedDouble[]
            {
                new FullScaleQualifiedDouble(0.00000001),
                new FullScaleQualifiedDouble(0.00000010), 
                new FullScaleQualifiedDouble(0.00000100),
                new FullScaleQualifiedDouble(0.00001000),
                new FullScaleQualifiedDouble(0.00010000),
                new FullScaleQualifiedDouble(0.00100000),
                new FullScaleQualifiedDouble(0.01000000),
                new FullScaleQualifiedDouble(0.10000000), 
            };
        }

        protected SpguPulseSourceSetup()
            : this(new NullSetupContext(), SpguDescriptor.CreateVirtual(), true)
        {
        }

        /// <summary>
        /// Peak starts at 0.5, while base and the timing values keep whatever new Spv and new Spt
        /// hold.
        /// </summary>
        protected SpguPulseSourceSetup(ISetupContext context, SpguDescriptor spguDscr, bool enabled)
            : base(context)
        {
            this.spguDscr = Verify.NotNull(spguDscr);
            this.spgu = null;
            this.spv = new Spv();
            this.spv.PulsePeak = new QualifiedDouble(0.5);
            this.spt = new Spt();
            this.enabled = enabled;
        }

        protected SpguPulseSourceSetup(SpguPulseSourceSetup x) : base(x)
        {
            // Descriptor, level and timing commands are copied through Clone; the cached spgu
            // reference is shared.
            this.spguDscr = x.spguDscr.Clone();
            this.spgu = x.spgu;
            this.spv = (Spv)x.spv.Clone();
            this.spt = (Spt)x.spt.Clone();
            this.enabled = x.enabled;
        }

        #endregion

        #region ISpguPulseSourceSetup

        public SpguDescriptor SpguDscr
        {
            get { return this.spguDscr; }
            // Assigns the descriptor and refreshes the cached Spgu in one step.
            set { this.spgu = this.SecureSpgu(this.spguDscr = Verify.NotNull(value)); }
        }

        public Spgu Spgu
        {
            get { return this.GetSpgu(); }
        }

        /// <summary>
        /// Through the interface Enabled is read-only; the public property also lets it be set.
        /// </summary>
        bool ISpguPulseSourceSetup.Enabled
        {
            get { return this.enabled; }
        }

        public bool Enabled
        {
            get { return this.enabled; }
            set { this.enabled = value; }
        }

        /// <summary>
        /// These setters go through the protected Set methods below, which run the Inspect checks.
        /// </summary>
        public virtual IQualifiedDouble Base
        {
            get { return this.spv.PulseBase; }
            set { this.SetBase(value); }
        }

        public IQualifiedDouble[] Bases
        {
            get { return typicalBase; }
        }

        public virtual IQualifiedDouble Peak
        {
            get { return this.spv.PulsePeak; }
            set { this.SetPeak(value); }
        }

        public IQualifiedDouble[] Peaks
        {
            get { return typicalPeak; }
        }

        public virtual IQualifiedDouble Delay
        {
            get { return this.spt.Delay; }
            set { this.SetDelay(value); }
        }

        public IQualifiedDouble[] Delays
        {
            get { return typicalDelay; }
        }

        public virtual IQualifiedDouble Width
        {
            get { return this.spt.Width; }
            set { this.SetWidth(value); }
        }

        public IQualifiedDouble[] Widths
        {
            get { return typicalWidth; }
        }

        public virtual IQualifiedDouble Leading
        {
            get { return this.spt.Leading; }
            set { this.SetLeading(value); }
        }

        public IQualifiedDouble[] Leadings
        {
            get { return typicalLeading; }
        }

        public virtual IQualifiedDouble Trailing
        {
            get { return this.spt.Trailing; }
            set { this.SetTrailing(value); }
        }

        public IQualifiedDouble[] Trailings
        {
            get { return typicalTrailing; }
        }

        #endregion

        /// <summary>
        /// Runs base.Preset, then refreshes the cached Spgu.
        /// </summary>
        public override void Preset(ISetupContext context)
        {
            base.Preset(context);
            this.Preset();
        }

        /// <summary>
        /// Rejects a leading edge that, scaled by 1.25, exceeds the width by more than 1e-9 (half
        /// of Math.Min(2e-9, 2.5e-9)). With width 100e-9, a leading edge of 80e-9 gives 100e-9 -
        /// 100e-9 = 0 and passes, while 100e-9 gives 125e-9 - 100e-9 = 25e-9 and throws. The
        /// trailing edge is not part of this check.
        /// </summary>
        public SpguPulseSourceSetup Inspect()
        {
            // Leading
            if (spt.Leading.Value * 1.25 - spt.Width.Value > Math.Min(2e-9, 2.5e-9) / 2)
            {
                throw new SpguPulseSourceLeadingLongerThanWidthException(spguDscr.VName);
            }

            return this;
        }

        public override void SetUp()
        {
            // Inspect runs first, so an invalid leading/width pair throws before either command is
            // written.
            this.Inspect();

            // Channel and source are stamped onto both commands just before writing, from the
            // cached Spgu and the subclass's GetPulseSource.
            this.spv.Channel = this.GetSpgu().Channel;
            this.spv.Source = this.GetPulseSource();

            this.spt.Channel = this.GetSpgu().Channel;
            this.spt.Source = this.GetPulseSource();

            // The timing command is written before the level command.
            this.Context.Cuio.Write(this.spt);
            this.Context.Cuio.Write(this.spv);
        }

        /// <summary>
        /// A null value becomes 0. The wrapped value must fall within -40 to +40 inclusive, or
        /// InspectBase throws and PulseBase keeps its old value.
        /// </summary>
        protected void SetBase(
            IQualifiedDouble value)
        {
            this.spv.PulseBase = this.InspectBase(
                Spv.PulseTraits.CreateValue(value == null ? 0 : value.Value));
        }

        protected void SetPeak(
            IQualifiedDouble value)
        {
            // Same as SetBase: null becomes 0 and the range is -40 to +40.
            this.spv.PulsePeak = this.InspectPeak(
                Spv.PulseTraits.CreateValue(value == null ? 0 : value.Value));
        }

        protected void SetDelay(
            IQualifiedDouble value)
        {
            // Null becomes 0, which equals the lower limit InspectDelay checks.
            this.spt.Delay = this.InspectDelay(Spt.DelayTraits.CreateValue(value == null ? 0 : value.Value));
        }

        protected void SetWidth(
            IQualifiedDouble value)
        {
            // Null becomes 0.1e-6, inside the 1e-8 to 9.99999999 range.
            this.spt.Width = this.InspectWidth(
                Spt.WidthTraits.CreateValue(value == null ? 0.1e-6 : value.Value));
        }

        protected void SetLeading(
            IQualifiedDouble value)
        {
            // Null becomes 20e-9 for both edges, and the allowed range is 8e-9 to 0.4. Changing
            // the width does not recheck it against the leading edge here; that happens only in
            // Inspect.
            this.spt.Leading = this.InspectLeading(Spt.TransitionTraits.CreateValue(value == null ? 20e-9 : value.Value));
        }

        protected void SetTrailing(
            IQualifiedDouble value)
        {
            this.spt.Trailing =
                this.InspectTrailing(Spt.TransitionTraits.CreateValue(value == null ? 20e-9 : value.Value));
        }

        /// <summary>
        /// Subclasses return the source identifier that SetUp stamps onto both commands.
        /// </summary>
        protected abstract SpguSource GetPulseSource();

        private Spgu GetSpgu()
        {
            if (this.spgu != null)
            {
                return this.spgu;
            }

            return this.spgu = this.SecureSpgu(this.spguDscr);
        }

        /// <summary>
        /// Refreshes the cached Spgu unconditionally, unlike GetSpgu.
        /// </summary>
        private void Preset()
        {
            this.spgu = this.SecureSpgu(this.spguDscr);
        }

        private IQualifiedDouble InspectBase(
            IQualifiedDouble value)
        {
            double min = -40;
            double max = +40;

            // The bounds are wrapped through the same traits as the value, so whatever CreateValue
            // does to a value it also does to the limits before the comparison.
            if (InRange(value, Spv.PulseTraits.CreateValue(min), Spv.PulseTraits.CreateValue(max)))
            {
                return value;
            }

            throw new SpguPulseSourcePulseBaseOutOfRangeException(min, max, SpguDscr.VName);
        }

        private IQualifiedDouble InspectPeak(
            IQualifiedDouble value)
        {
            double min = -40;
            double max = +40;

            if (InRange(value, Spv.PulseTraits.CreateValue(min), Spv.PulseTraits.CreateValue(max)))
            {
                return value;
            }

            throw new SpguPulseSourcePulsePeakOutOfRangeException(min, max, this.SpguDscr.VName);
        }

        private IQualifiedDouble InspectDelay(IQualifiedDouble value)
        {
            double min = 0;
            // The upper delay limit 9.99999998 is inclusive, since InRange uses >= and <=.
            double max = 9.99999998;

            if (InRange(value, Spt.DelayTraits.CreateValue(min), Spt.DelayTraits.CreateValue(max)))
            {
                return value;
            }

            throw new SpguPulseSourceDelayOutOfRangeException(min, max, this.SpguDscr.VName);
        }

        private IQualifiedDouble InspectWidth(IQualifiedDouble value)
        {
            double min = 1e-8;
            double max = 9.99999999;

            if (InRange(value, Spt.WidthTraits.CreateValue(min), Spt.WidthTraits.CreateValue(max)))
            {
                return value;
            }

            throw new SpguPulseSourceWidthOutOfRangeException(min, max, this.SpguDscr.VName);
        }

        private IQualifiedDouble InspectLeading(IQualifiedDouble value)
        {
            double min = 8e-9;
            double max = 0.4;

            if (InRange(value, Spt.TransitionTraits.CreateValue(min), Spt.TransitionTraits.CreateValue(max)))
            {
                return value;
            }

            throw new SpguPulseSourceLeadingOutOfRangeException(min, max, this.SpguDscr.VName);
        }

        private IQualifiedDouble InspectTrailing(IQualifiedDouble value)
        {
            double min = 8e-9;
            double max = 0.4;

            if (InRange(value, Spt.TransitionTraits.CreateValue(min), Spt.TransitionTraits.CreateValue(max)))
            {
                return value;
            }

            throw new SpguPulseSourceTrailingOutOfRangeException(min, max, this.SpguDscr.VName);
        }

        /// <summary>
        /// Inclusive at both ends: for the edge range, 8e-9 and 0.4 themselves pass.
        /// </summary>
        private static bool InRange(
            IQualifiedDouble value,
            IQualifiedDouble min,
            IQualifiedDouble max)
        {
            return value.Value >= min.Value && value.Value <= max.Value;
        }
    }
}
