/*
 * Ordered list of per-channel monitor setups, each created from a resource descriptor by a
 * provider set. Every SmuIvMonitorSetup added through this class gets its current-monitor ranging
 * preset from a stored default, and PresetDefault also applies that default to setups already
 * present. GetMonitoredChannels lists, in sequence order, the channels of enabled setups that are
 * not NullSmu; IvtSamplingMonitorSetup uses it to count and configure channels.
 */
using System.Collections;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
    using ServiceInterface;
    using Generic.Primitives.ServiceInterface;
    using Intrinsics;
    using Spa.Primitives.ServiceInterface;
    public class MonitorSetupSequence : SetupSequence, IMonitorSetupSequence {
        /// <summary>
        /// Matches only ChannelUnitMonitorSetup items whose ResDscr equals the key; other Setup
        /// types never match.
        /// </summary>
        public class ResourceEquality : IPredicate {
            private readonly IResourceDescriptor key;
            public ResourceEquality(IResourceDescriptor key) {
                this.key = key;
            }
            public bool Test(Setup x) {
                var y = x as ChannelUnitMonitorSetup;
                return (y != null && y.ResDscr.Equals(key));
            }
        }
        public MonitorSetupSequence()
            : this(new ChannelUnitMonitorSetupProviderSet()) {
        }
        public MonitorSetupSequence(ChannelUnitMonitorSetup[] setups)
            : this(setups, new ChannelUnitMonitorSetupProviderSet()) {
        }
        protected MonitorSetupSequence(ChannelUnitMonitorSetupProviderSet providers) {
            Throw.ForNull(providers);
            this.providers = providers;
            this.defaultSmuImRanging = null;
        }
        protected MonitorSetupSequence(ChannelUnitMonitorSetup[] setups, ChannelUnitMonitorSetupProviderSet providers)
            : base(setups) {
            Throw.ForNull(providers);
            this.providers = providers;
            this.defaultSmuImRanging = null;
        }
        protected MonitorSetupSequence(MonitorSetupSequence x) : base(x) {
            this.providers = x.providers;
            // The copy shares the providers but not the default ranging, so it applies no preset
            // to added setups until PresetDefault is called on it.
            this.defaultSmuImRanging = null;
        }
        IChannelUnitMonitorSetup IMonitorSetupSequence.this[int index] {
            get { return this[index]; }
        }
        public new ChannelUnitMonitorSetup this[int index] {
            get { return (ChannelUnitMonitorSetup)base[index]; }
        }
        public override object Clone() {
            return new MonitorSetupSequence(this);
        }
        /// <summary>
        /// Stores the default for later Add, Insert and AddRange calls, applies it to all current
        /// setups, and returns this for chaining.
        /// </summary>
        public MonitorSetupSequence PresetDefault(SmuIMonitorSetup.RangingPredicate defaultRanging) {
            this.defaultSmuImRanging = defaultRanging;
            for (int i = 0; i < Count; i++) {
                PresetDefaultRanging(this[i]);
            }
            return this;
        }
        public int IndexOf(IChannelUnitMonitorSetup setup) {
            return base.IndexOf(setup as Setup);
        }
        public int IndexOf(IResourceDescriptor resDscr) {
            return base.IndexOf(new ResourceEquality(resDscr));
        }
        public ChannelUnitMonitorSetup Insert(int index, IResourceDescriptor resDscr) {
            Throw.ForNull(resDscr);
            // The provider may return null; then nothing is inserted and null is returned.
            var t = PresetDefaultRanging(providers.Create(Context, resDscr));
            if (t != null) {
                base.Insert(index, t);
            }
            return t;
        }
        public ChannelUnitMonitorSetup Add(IResourceDescriptor resDscr) {
            Throw.ForNull(resDscr);
            var t = PresetDefaultRanging(providers.Create(Context, resDscr));
            if (t != null) {
                base.Add(t);
            }
            return t;
        }
        public void AddRange(IResourceDescriptorSet resDscrs) {
            Throw.ForNull(resDscrs);
            // Every setup is created before any is added; if one comes back null, none are added.
            // For example, with three descriptors and a null from the second, the sequence stays
            // unchanged.
            var setups = new ChannelUnitMonitorSetup[resDscrs.Count];
            for (int i = 0; i < setups.Length; i++) {
                setups[i] = PresetDefaultRanging(providers.Create(Context, resDscrs[i]));
                if (setups[i] == null) {
                    return;
                }
            }
            base.AddRange(setups);
        }
        public int Move(IChannelUnitMonitorSetup setup, int step) {
            return base.Move(setup as Setup, step);
        }
        public void Remove(IChannelUnitMonitorSetup setup) {
            base.Remove(setup as Setup);
        }
        public new ChannelUnitMonitorSetup[] ToArray() {
            return (ChannelUnitMonitorSetup[])ToArray(typeof(ChannelUnitMonitorSetup));
        }
        public ChannelCollection GetMonitoredChannels() {
            var x = new ArrayList();
            for (int i = 0; i < Count; i++) {
                var y = this[i];
                // Skipping NullSmu and disabled setups keeps this list in step with the setups
                // that IvtSamplingMonitorSetup.SetUp configures.
                if ((y.ChannelUnit is NullSmu) || !y.Enabled) {
                    continue;
                }
                x.Add(y.ChannelUnit.Channel);
            }
            return new ChannelCollection((Channel[])x.ToArray(typeof(Channel)));
        }
        /// <summary>
        /// Only SmuIvMonitorSetup instances receive the ranging preset; other setups, and null, are
        /// returned unchanged.
        /// </summary>
        private ChannelUnitMonitorSetup PresetDefaultRanging(ChannelUnitMonitorSetup setup) {
            PresetDefaultRanging(setup as SmuIvMonitorSetup);
            return setup;
        }
        private void PresetDefaultRanging(SmuIvMonitorSetup setup) {
            if (setup == null) {
                return;
            }
            setup.IMonitor.PresetDefault(defaultSmuImRanging);
        }
        private ChannelUnitMonitorSetupProviderSet providers;
        private SmuIMonitorSetup.RangingPredicate defaultSmuImRanging;
    }
}
