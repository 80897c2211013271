using System;
using System.Collections.Generic;

using Agilent.B1500.DataModels;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Instrumentation.Models.AgB220xA.Primitives;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using SA = Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    using XmlRootAttribute = System.Xml.Serialization.XmlRootAttribute;
    using XmlIgnoreAttribute = System.Xml.Serialization.XmlIgnoreAttribute;
    using XmlTypeAttribute = System.Xml.Serialization.XmlTypeAttribute;

    //
    // Secondary I-V sweep setup of an SMU.
    //
    [XmlRootAttribute("SecondaryIvSweepSetup",
        Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class SecondaryIvSweepSetup : Setup,
        SA.ISecondaryIvSweepSetup
    {
        /// <summary>
        /// Both sweeps are kept at all times, so switching Effective back and forth preserves each
        /// one's settings; effective picks which of them Sweep, Inspect, ConfineSourceRange and
        /// SetUp act on.
        /// </summary>
        private SmuSecondaryISweepSetup iSweep;
        private SmuSecondaryVSweepSetup vSweep;
        private SetupSwitch effective;

        //
        // Creates an uncertain instance of TalroBex.Primitives.SecondaryIvSweepSetup
        // class.  Unless you set an SMU descriptor to this instance, it can not be
        // part of a real measurement configuration.
        public SecondaryIvSweepSetup() :
            this(new NullSetupContext(),
                 SmuDescriptor.CreateVirtual())
        {
        }

        public SecondaryIvSweepSetup(ISetupContext context,
            SmuDescriptor smuDscr) : base(context)
        {
            Throw.ForNull(smuDscr);

            iSweep = new SmuSecondaryISweepSetup(context, smuDscr);
            vSweep = new SmuSecondaryVSweepSetup(context, smuDscr);
            effective = SetupSwitch.ISweep;
        }

        /// <summary>
        /// Adopts the supplied sweep objects instead of creating new ones, presetting each against
        /// context and then setting the shared descriptor on both, so both refer to the same SMU.
        /// Unlike the IO setters, these instances are stored without cloning, so the caller still
        /// holds references to them.
        /// </summary>
        protected SecondaryIvSweepSetup(ISetupContext context,
            SmuDescriptor smuDscr,
            SmuSecondaryISweepSetup iSweep,
            SmuSecondaryVSweepSetup vSweep)
            : base(context)
        {
            Throw.ForNullArgs(smuDscr, iSweep, vSweep);

            (this.iSweep = iSweep).Preset(context);
            this.iSweep.SmuDscr = smuDscr;

            (this.vSweep = vSweep).Preset(context);
            this.vSweep.SmuDscr = smuDscr;

            this.effective = SetupSwitch.ISweep;
        }

        /// <summary>
        /// Deep copy: both sweeps are cloned so the copy and the original can be edited
        /// independently, and the effective choice is carried over.
        /// </summary>
        protected SecondaryIvSweepSetup(SecondaryIvSweepSetup x) : base(x)
        {
            this.iSweep = (SmuSecondaryISweepSetup)x.iSweep.Clone();
            this.vSweep = (SmuSecondaryVSweepSetup)x.vSweep.Clone();
            this.effective = x.effective;
        }

        //
        // Provides the explicit interface member to fit in with the interface described
        // in the spec.  However, in order to avoid the ambiguity in the XML serialization
        // and deserialization, ensure that it is to be treated as the XML ignore
        // element from the context of the XML serialization/deserialization.
        //
        [XmlIgnoreAttribute()]
        SA.ISmuSecondarySweepSetup SA.ISecondaryIvSweepSetup.Sweep
        {
            get { return this.Sweep; }
        }

        [XmlIgnoreAttribute()]
        public SmuSecondarySweepSetup Sweep
        {
            // Resolved through effective on every read, so the result follows any later change to
            // Effective.
            get { return GetEffectiveSweep(); }
            set { SetEffectiveSweep(value); }
        }

        public SetupSwitch Effective
        {
            get { return effective; }
            // No validation: an enum value outside ISweep and VSweep is stored and later makes
            // GetEffectiveSweep throw InvalidOperationException.
            set { effective = value; }
        }

        [XmlIgnoreAttribute()]
        SA.ISmuSecondaryISweepSetup SA.ISecondaryIvSweepSetup.ISweep
        {
            get { return this.ISweep; }
        }

        [XmlIgnoreAttribute()]
        public SmuSecondaryISweepSetup ISweep
        {
            get { return this.iSweep; }
        }

        /// <summary>
        /// ISweepIO and VSweepIO are the serialized counterparts of the XML-ignored ISweep and
        /// VSweep. The setter stores a clone, so later changes to the object passed in do not reach
        /// this setup, and the value goes through Verify.NotNull first.
        /// </summary>
        public virtual SmuSecondaryISweepSetup ISweepIO
        {
            get { return this.iSweep; }
            set
            {
                this.iSweep = (SmuSecondaryISweepSetup)Verify.NotNull(value).Clone();
            }
        }

        [XmlIgnoreAttribute()]
        SA.ISmuSecondaryVSweepSetup SA.ISecondaryIvSweepSetup.VSweep
        {
            get { return this.VSweep; }
        }

        [XmlIgnoreAttribute()]
        public SmuSecondaryVSweepSetup VSweep
        {
            get { return this.vSweep; }
        }

        public virtual SmuSecondaryVSweepSetup VSweepIO
        {
            get { return this.vSweep; }
            set
            {
                this.vSweep = (SmuSecondaryVSweepSetup)Verify.NotNull(value).Clone();
            }
        }

        #region ISetup<SecondaryIvSweepSetup> members

        public override object Clone()
        {
            return new SecondaryIvSweepSetup(this);
        }

        /// <summary>
        /// Clears Enabled on both sweeps, so afterwards Inspect, ConfineSourceRange and SetUp do
        /// nothing, whichever sweep is effective.
        /// </summary>
        public void Disable()
        {
            this.iSweep.Enabled = false;
            this.vSweep.Enabled = false;
        }

        public void Inspect()
        {
            // Only the effective sweep is checked, and only when it is enabled; the other sweep is
            // never inspected here.
            SmuSecondarySweepSetup sweep = this.GetEffectiveSweep();
            if (sweep.Enabled) { sweep.Inspect(); }
        }

        public void ConfineSourceRange()
        {
            SmuSecondarySweepSetup sweep = this.GetEffectiveSweep();
            if (sweep.Enabled) { sweep.ConfineSourceRange(); }
        }

        public override void Preset(ISetupContext context)
        {
            // The base call comes first; the private Preset then presets both sweeps, not only the
            // effective one, against this.Context.
            base.Preset(context);
            this.Preset();
        }

        public override void SetUp()
        {
            SmuSecondarySweepSetup sweep = this.GetEffectiveSweep();
            if (sweep.Enabled)
            {
                // Presetting immediately before SetUp ties the sweep to this setup's Context at
                // that moment; a disabled effective sweep sends nothing.
                sweep.Preset(this.Context);
                sweep.SetUp();
            }
        }

        #endregion

        #region Private methods

        private void Preset()
        {
            this.iSweep.Preset(this.Context);
            this.vSweep.Preset(this.Context);
        }

        private SmuSecondarySweepSetup GetEffectiveSweep()
        {
            switch (this.effective)
            {
                case SetupSwitch.ISweep:
                    return this.iSweep;
                case SetupSwitch.VSweep:
                    return this.vSweep;
                default:
                    // Reached only when effective holds a value other than the two enum members,
                    // which the unchecked Effective setter allows.
                    throw new InvalidOperationException();
            }
        }

        private void SetEffectiveSweep(SmuSecondarySweepSetup x)
        {
            if (x == this.iSweep)
            {
                this.effective = SetupSwitch.ISweep;
                return;
            }
            if (x == this.vSweep)
            {
                this.effective = SetupSwitch.VSweep;
                return;
            }
            // Any other object, including null, ends here with the effective choice unchanged.
            throw new ArgumentException();
        }

        #endregion

        [XmlTypeAttribute(Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.SecondaryIvSweepSetup")]
        public enum SetupSwitch
        {
            ISweep,
            VSweep
        }
    }

    /// <summary>
    /// Drives the selector through the setup context by editing per-channel selector port entries
    /// in Context.Configuration.Ports and writing selector commands through Context.Cuio; its only
    /// own state is the cached availability status.
    /// </summary>
    public class SelectorController : Setup, Agilent.B1500.Instrumentation.Models.Spa.Primitives.ISelectorController
    {
        /// <summary>
        /// Starts as Unknown and is settled on the first Available query that passes the model
        /// check; the shown code never sets it back to Unknown, so the instrument is probed at most
        /// once per instance.
        /// </summary>
        private ControllerStatus status;

        public SelectorController(ISetupContext context) : base(context)
        {
            this.status = ControllerStatus.Unknown;
        }

        #region ISelectorController members

        public bool Available
        {
            get { return GetAvailablilty(); }
        }

        /// <summary>
        /// Returns a new set filled with the configuration's SMU descriptors, so adding to or
        /// removing from the result leaves the configuration's map unchanged.
        /// </summary>
        public ResourceDescriptorSet GetSmuDscrs()
        {
            ResourceDescriptorSet set = new ResourceDescriptorSet();

            SmuDescriptorSet smuDscrs = this.Context.Configuration.Map.GetSmuDescriptors();
            for (int i = 0; i < smuDscrs.Count; ++i) { set.Add(smuDscrs[i]); }

            return set;
        }

        public void Clear()
        {
            // Resets the selector port entry of every SMU's channel to a NullSelectorPort, undoing
            // earlier SetSmuFixedFor and SetAuxBasedFor calls; nothing is written to the
            // instrument here.
            ChannelUnitPortMap chAddrMap = this.Context.Configuration.Ports;

            SmuDescriptorSet smuDscrs = this.Context.Configuration.Map.GetSmuDescriptors();
            for (int i = 0; i < smuDscrs.Count; ++i)
            {
                Smu smu = this.MapInCtxt(smuDscrs[i]);
                chAddrMap[smu.Channel].SelectorPort = new NullSelectorPort();
            }
        }

        public void Activate()
        {
            var setting = new Intrinsics.Ermod(Intrinsics.DigitalPortMode.SelectorControl);
            // The assignment stores the setting in the context and the same object is then
            // written, so Context.SelectorSetting holds the last mode sent by this method or
            // Inactivate; GetAvailablilty and the relay setup both read it back.
            this.Context.Cuio.Write(this.Context.SelectorSetting = setting);
        }

        public void Inactivate()
        {
            // Same pattern as Activate, switching the port back to digital I/O mode; after this
            // the relay setup reports Enabled as false.
            var setting = new Intrinsics.Ermod(Intrinsics.DigitalPortMode.DigitalIO);
            this.Context.Cuio.Write(this.Context.SelectorSetting = setting);
        }

        public void SwitchToSmu(Agilent.B1500.Instrumentation.Models.Spa.Intrinsics.SelectorChannel ch)
        {
            // Sent at once through Cuio rather than recorded in the port map, unlike
            // SetSmuFixedFor and SetAuxBasedFor.
            this.Context.Cuio.Write(SelectorPort.ConnectSmu(ch));
        }

        public void SwitchToAux(Agilent.B1500.Instrumentation.Models.Spa.Intrinsics.SelectorChannel ch)
        {
            this.Context.Cuio.Write(SelectorPort.ConnectAux(ch));
        }

        public void SetSmuFixedFor(Agilent.B1500.Instrumentation.Models.Spa.Intrinsics.SelectorChannel ch, IResourceDescriptor unit)
        {
            SmuDescriptorSet smuDscrs = this.Context.Configuration.Map.GetSmuDescriptors();
            // The unit must be one of the configuration's SMU descriptors; any other gives index
            // -1 and an ArgumentException before any port entry is touched.
            int i = smuDscrs.IndexOf(unit);
            if (i < 0) { throw new ArgumentException(); }

            Smu smu = this.MapInCtxt(smuDscrs[i]);

            ChannelUnitPortMap chPortMap = this.Context.Configuration.Ports;
            // Only the configuration's port map changes; nothing is written to the instrument
            // here.
            chPortMap[smu.Channel].SelectorPort = new SmuFixedSelectorPort(ch);
        }

        /// <summary>
        /// Same lookup as SetSmuFixedFor but installs an AuxBasedSelectorPort; a later call for the
        /// same unit replaces whatever port entry an earlier call set.
        /// </summary>
        public void SetAuxBasedFor(Agilent.B1500.Instrumentation.Models.Spa.Intrinsics.SelectorChannel ch, IResourceDescriptor unit)
        {
            SmuDescriptorSet smuDscrs = this.Context.Configuration.Map.GetSmuDescriptors();
            int i = smuDscrs.IndexOf(unit);
            if (i < 0) { throw new ArgumentException(); }

            Smu smu = this.MapInCtxt(smuDscrs[i]);

            ChannelUnitPortMap chPortMap = this.Context.Configuration.Ports;
            chPortMap[smu.Channel].SelectorPort = new AuxBasedSelectorPort(ch);
        }

        #endregion

        #region Overrides for base class Setup

        public override void SetUp()
        {
            //
            // This method is overridden because nothing in TalroBex.Primitives.SelectorController
            // instance is the setting for measurement.  The method SetUp is the
            // place where an interface controller should send its setting information
            // to the instrument.  The availability of this instance doesn't
            // affect the measurement configuration.
        }

        #endregion

        #region Private members

        private enum ControllerStatus
        {
            Unknown,
            Connected,
            NotConnected
        }

        private bool GetAvailablilty()
        {
            // A mainframe whose model is not one of the two strings checked in IsTalroBex is
            // reported unavailable without touching the instrument or the cached status.
            if (!this.IsTalroBex()) { return false; }

            if (this.status == ControllerStatus.Unknown)
            {
                // Set before the probe, so an exception other than GenericSetupException, which
                // propagates, still leaves NotConnected cached rather than Unknown.
                this.status = ControllerStatus.NotConnected;
                try
                {
                    var b11500ASelectorControls = new Intrinsics.Ermod(Intrinsics.DigitalPortMode.SelectorControl);
                    this.Context.Cuio.Write(b11500ASelectorControls);
                    // A GenericSetupException from either the write or ThrowOnError is what marks
                    // the selector as absent; reaching the next line means both passed.
                    this.ThrowOnError();
                    this.status = ControllerStatus.Connected;
                }
                catch (SA.GenericSetupException)
                {
                    this.status = ControllerStatus.NotConnected;
                }
                finally
                {
                    // Runs whether or not the probe succeeded, rewriting whatever mode
                    // Context.SelectorSetting holds so the probe does not leave the port in
                    // selector-control mode.
                    this.Context.Cuio.Write(this.Context.SelectorSetting);
                }
            }

            return (this.status == ControllerStatus.Connected);
        }

        private bool IsTalroBex()
        {
            var model = this.Context.Configuration.MainFrame.Model;
            return (model == "B1500A" || model == "B1500X");
        }

        #endregion
    }

    /// <summary>
    /// Lets one channel claim selector output control: the first channel to call Acquire becomes
    /// the holder, and every later caller gets true only if it equals that channel.
    /// </summary>
    public class SelectorOutputSemaphore
    {
        private Intrinsics.Channel acquirer;

        //
        // Creates an uninitialized instance of
        // TalroBex.Primitives.SelectorOutputSemaphore class.
        //
        public SelectorOutputSemaphore()
        {
            this.acquirer = null;
        }

        //
        // Tries to acquire the semaphore for selector output control.
        // This method returns true when it acquires the lock even if
        // it has successfully acquired the lock already by the caller.
        public bool Acquire(Intrinsics.Channel channel)
        {
            Throw.ForNull(channel);

            // Equality uses Channel.Equals, so an equal but distinct Channel object also counts as
            // the holder; once set, the holder is never replaced by this class.
            if (this.acquirer != null) { return this.acquirer.Equals(channel); }

            this.acquirer = channel;
            return true;
        }

        //
        // Tests if the semaphore has been acquired by the argument.
        public bool IsAcquiredBy(Intrinsics.Channel channel)
        {
            // Before any acquisition acquirer is null, so the answer then rests on
            // channel.Equals(null); a null argument always gives false.
            return (channel != null && channel.Equals(this.acquirer));
        }
    }

    /// <summary>
    /// Combines three selector port wrappers, treating the hvce wrapper as superior to the other
    /// two when they wrap a port.
    /// </summary>
    public class SelectorPortWrapperCollector
    {
        private ISelectorPortWrapper mineZoSelector;
        private ISelectorPortWrapper powerFixtureSelector;
        private ISelectorPortWrapper hvceSelector;

        public SelectorPortWrapperCollector(ISelectorPortWrapper mineZo,
            ISelectorPortWrapper powerFixture,
            ISelectorPortWrapper hvce)
        {
            this.mineZoSelector = mineZo;
            this.powerFixtureSelector = powerFixture;
            this.hvceSelector = hvce;
        }

        public bool IsSubordinate(ChannelUnitPort port)
        {
            // True if any of the three claims the port; hvce is asked first and a true answer
            // skips the others.
            return (this.hvceSelector.IsSubordinate(port) ||
                this.mineZoSelector.IsSubordinate(port) ||
                this.powerFixtureSelector.IsSubordinate(port));
        }

        public MultiSelectorChannelUnitPort Wrap(ChannelUnitPort port)
        {
            var superiors = new List<ISelectorPortWrapper>();
            // hvce is passed as the superior for the mineZo and power-fixture wrappers, while it
            // wraps the port itself without a superiors list.
            superiors.Add(this.hvceSelector);

            var ports = new MultiSelectorChannelUnitPort();
            var selectorPort = new SelectorChannelUnitPort(port);
            SelectorChannelUnitPort newPort;

            // Every wrapper receives the same untouched selectorPort, not the previous wrapper's
            // output, so the results are alternatives rather than a chain.
            newPort = hvceSelector.Wrap(selectorPort);
            // A wrapper that does not apply returns its input unchanged; the reference comparison
            // detects that and leaves it out. For example, if only hvce and powerFixture wrap,
            // ports ends with two entries.
            if (newPort != selectorPort) { ports.Add(newPort); }

            newPort = this.mineZoSelector.Wrap(selectorPort, superiors);
            if (newPort != selectorPort) { ports.Add(newPort); }

            newPort = this.powerFixtureSelector.Wrap(selectorPort, superiors);
            if (newPort != selectorPort) { ports.Add(newPort); }

            // Guarantees at least one entry: when no wrapper applies, the plain selector port
            // stands alone.
            if (ports.Count == 0) { ports.Add(selectorPort); }

            return ports;
        }
    }

    /// <summary>
    /// Holds one wrapper provider per selector kind and turns them into a
    /// SelectorPortWrapperCollector on demand.
    /// </summary>
    public class SelectorPortWrapperProviderCollector : ISelectorPortWrapperProviderCollector
    {
        /// <summary>
        /// Each slot starts as, and falls back to, a NullSelectorPortWrapperProvider, so Create can
        /// call Create on all three without null checks.
        /// </summary>
        private ISelectorPortWrapperProvider mineZoSelectorPortWrapperProvider =
            new NullSelectorPortWrapperProvider();
        private ISelectorPortWrapperProvider powerFixtureDrainPortWrapperProvider =
            new NullSelectorPortWrapperProvider();
        private ISelectorPortWrapperProvider hvceRoutePortWrapperProvider =
            new NullSelectorPortWrapperProvider();

        public SelectorPortWrapperProviderCollector()
        {
        }

        #region ISelectorPortWrapperProviderCollector members

        public ISelectorPortWrapperProvider MineZo
        {
            get { return this.mineZoSelectorPortWrapperProvider; }
            // Assigning null restores a null provider instead of storing null; the other two
            // setters follow the same rule.
            set { this.mineZoSelectorPortWrapperProvider = (value != null) ? value : new NullSelectorPortWrapperProvider(); }
        }

        public ISelectorPortWrapperProvider PowerFixture
        {
            get { return this.powerFixtureDrainPortWrapperProvider; }
            set { this.powerFixtureDrainPortWrapperProvider = (value != null) ? value : new NullSelectorPortWrapperProvider(); }
        }

        public ISelectorPortWrapperProvider Hvce
        {
            get { return this.hvceRoutePortWrapperProvider; }
            set { this.hvceRoutePortWrapperProvider = (value != null) ? value : new NullSelectorPortWrapperProvider(); }
        }

        #endregion

        #region Public method

        /// <summary>
        /// Builds a new collector with freshly created wrappers on each call; the argument order
        /// matches the collector constructor's mineZo, powerFixture, hvce.
        /// </summary>
        public SelectorPortWrapperCollector Create()
        {
            return new SelectorPortWrapperCollector(
                this.mineZoSelectorPortWrapperProvider.Create(),
                this.powerFixtureDrainPortWrapperProvider.Create(),
                this.hvceRoutePortWrapperProvider.Create());
        }

        #endregion
    }

    //
    // Semiconductor relay setup for the selector, which contains two
    // semiconductor relays on channel 1 and channel 3.
    //
    [XmlRootAttribute("SelectorSemiconductorRelaySetup",
        Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class SelectorSemiconductorRelaySetup : Setup,
        SA.ISelectorSemiconductorRelaySetup
    {
        /// <summary>
        /// Switch.On is the default state; Off corresponds to the PGOpen descriptor and is the only
        /// state that makes SetUp send a command.
        /// </summary>
        private Intrinsics.Switch ch1Relay;
        private Intrinsics.Switch ch3Relay;

        //
        // Creates an initialized instance of
        // TalroBex.Primitives.SelectorSemiconductorRelaySetup class.
        //
        public SelectorSemiconductorRelaySetup() : this(new NullSetupContext())
        {
        }

        public SelectorSemiconductorRelaySetup(ISetupContext context)
            : base(context)
        {
            // Both relays start On, which reads back as SemiconductorRelayState.Default.
            this.ch1Relay = Intrinsics.Switch.On;
            this.ch3Relay = Intrinsics.Switch.On;
        }

        protected SelectorSemiconductorRelaySetup(SelectorSemiconductorRelaySetup x)
            : base(x)
        {
            // The switch values are cloned so the copy does not share them with the original.
            this.ch1Relay = (Intrinsics.Switch)x.ch1Relay.Clone();
            this.ch3Relay = (Intrinsics.Switch)x.ch3Relay.Clone();
        }

        #region ISelectorSemiconductorRelaySetup members

        [XmlIgnoreAttribute()]
        public bool Enabled
        {
            // Derived from the context's stored selector mode, not from the relays; for example,
            // it becomes true after SelectorController.Activate stores selector-control mode in
            // the same context.
            get { return this.GetEnabled(); }
        }

        [XmlIgnoreAttribute()]
        public virtual IDescriptor Channel1
        {
            get { return this.GetChannel1(); }
            set
            {
                // Null maps to Default, which turns the relay back On instead of throwing.
                this.SetChannel1((value == null) ? SemiconductorRelayState.Default : value);
            }
        }

        [XmlIgnoreAttribute()]
        public virtual IDescriptor Channel3
        {
            get { return this.GetChannel3(); }
            set
            {
                this.SetChannel3((value == null) ? SemiconductorRelayState.Default : value);
            }
        }

        [XmlIgnoreAttribute()]
        public IDescriptorSet Candidates
        {
            // The candidate set is the shared SemiconductorRelayState.Set, the same set
            // SetChannel1 and SetChannel3 search.
            get { return SemiconductorRelayState.Set; }
        }

        #endregion

        #region ISelectorSemiconductorRelaySetup members for pluggable devices

        /// <summary>
        /// Numeric mirrors of the relay switches that stay serialized while the descriptor
        /// properties are XML-ignored; the setter goes through Switch.Decode.
        /// </summary>
        public Int32 Channel1Code
        {
            get { return this.ch1Relay.Code; }
            set { this.ch1Relay = Intrinsics.Switch.Decode(value); }
        }

        public Int32 Channel3Code
        {
            get { return this.ch3Relay.Code; }
            set { this.ch3Relay = Intrinsics.Switch.Decode(value); }
        }

        #endregion

        #region ISetup<SelectorSemiconductorRelaySetup> members

        public override Object Clone()
        {
            return new SelectorSemiconductorRelaySetup(this);
        }

        public override void SetUp()
        {
            // With the selector not in selector-control mode nothing is written, whatever the
            // relay settings.
            if (!this.GetEnabled()) { return; }

            // Only Off relays produce a DisconnectAux command; an On relay sends nothing for that
            // channel.
            if (this.ch1Relay.Equals(Intrinsics.Switch.Off))
            {
                this.Context.Cuio.Write(SelectorPort.DisconnectAux(Agilent.B1500.Instrumentation.Models.Spa.Intrinsics.SelectorChannel.Ch1));
            }
            if (this.ch3Relay.Equals(Intrinsics.Switch.Off))
            {
                this.Context.Cuio.Write(SelectorPort.DisconnectAux(Agilent.B1500.Instrumentation.Models.Spa.Intrinsics.SelectorChannel.Ch3));
            }
        }

        #endregion

        #region Private methods

        private Boolean GetEnabled()
        {
            return (this.Context.SelectorSetting.Mode.Equals(Intrinsics.DigitalPortMode.SelectorControl));
        }

        private IDescriptor GetChannel1()
        {
            return (this.ch1Relay.Equals(Intrinsics.Switch.Off)) ?
                SemiconductorRelayState.PGOpen : SemiconductorRelayState.Default;
        }

        private void SetChannel1(IDescriptor value)
        {
            // FindInSet maps the argument onto a member of the candidate set; a descriptor not
            // found there raises an out-of-options exception naming the channel and listing the
            // candidates, and the relay is left unchanged.
            IDescriptor state = SemiconductorRelayState.FindInSet(value);
            if (state == null)
            {
                throw new SA.SelectorSemiconductorRelayOutOfOptionsException(
                    "CH 1", value, SemiconductorRelayState.Set);
            }

            // Any candidate other than PGOpen, not only Default, turns the relay On, so reading
            // Channel1 back can return Default after another candidate was set.
            this.ch1Relay =
                state.Equals(SemiconductorRelayState.PGOpen) ?
                Intrinsics.Switch.Off : Intrinsics.Switch.On;
        }

        private IDescriptor GetChannel3()
        {
            return (this.ch3Relay.Equals(Intrinsics.Switch.Off)) ?
                SemiconductorRelayState.PGOpen : SemiconductorRelayState.Default;
        }

        private void SetChannel3(IDescriptor value)
        {
            IDescriptor state = SemiconductorRelayState.FindInSet(value);
            // Same lookup and error as SetChannel1, labelled for channel 3.
            if (state == null)
            {
                throw new SA.SelectorSemiconductorRelayOutOfOptionsException(
                    "CH 3", value, SemiconductorRelayState.Set);
            }

            this.ch3Relay =
                state.Equals(SemiconductorRelayState.PGOpen) ?
                Intrinsics.Switch.Off : Intrinsics.Switch.On;
        }

        #endregion
    }

    //
    // Series of samples generation.
    //
    [XmlRootAttribute("Series", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public abstract class Series : AutoMarshalByRefObject,
        Agilent.B1500.DataModels.IDescriptor, IComparable, ICloneable
    {
        //
        // Gets the designation string.
        protected abstract string GetName();

        /// <summary>
        /// The shown subclasses hold no fields, so identity, equality, hashing and text all come
        /// from GetName.
        /// </summary>
        protected Series()
        {
        }

        #region IDescriptor members

        public string Name
        {
            get { return this.GetName(); }
        }

        public string Description
        {
            get { return this.GetDescription(); }
        }

        public string Tag
        {
            // Tag is always null, and Description is an empty string unless a subclass overrides
            // GetDescription.
            get { return null; }
        }

        #endregion

        #region ICloneable members

        public object Clone()
        {
            // Returns the same instance rather than a copy; the shown series classes hold no
            // fields to copy.
            return this;
        }

        #endregion

        #region IComparable members

        public int CompareTo(object obj)
        {
            try
            {
                Series x = (Series)obj;
                // A null argument casts without error and compares as greater (1); a non-Series
                // throws InvalidCastException, turned into ArgumentException. Names compare as
                // strings, so "LINEAR" sorts before "LOG10".
                return (x != null) ? this.GetName().CompareTo(x.GetName()) : 1;
            }
            catch (InvalidCastException) { throw new ArgumentException(); }
        }

        #endregion

        public override bool Equals(object obj)
        {
            try
            {
                // Any two series with the same name are equal; null and the ArgumentException that
                // CompareTo raises for non-Series both yield false here.
                return (this.CompareTo(obj) == 0);
            }
            catch { return false; }
        }

        public override int GetHashCode()
        {
            // Hashes the name, consistent with Equals, so equal series give equal hash codes.
            return this.GetName().GetHashCode();
        }

        public override string ToString()
        {
            return this.GetName();
        }

        protected virtual string GetDescription()
        {
            return String.Empty;
        }
    }

    //
    // Series of linear samples generation.
    //
    [XmlRootAttribute("LinearSeries", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class LinearSeries : Series
    {
        public LinearSeries()
        {
        }

        public static double Sample(double start, double stop, int count, int index)
        {
            // Weighted average of the endpoints: index 0 gives start and index last gives stop.
            // Example: start 0, stop 10, count 6, index 2 gives last 5 and (3*0 + 2*10)/5 = 4.
            int last = count - 1;
            return ((last - index) * start + index * stop) / last;
        }

        #region Overrides for base class Series

        protected override string GetName()
        {
            return "LINEAR";
        }

        #endregion
    }

    //
    // Series of exponential samples generation.
    //
    [XmlRootAttribute("ExponentialSeries", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public abstract class ExponentialSeries : Series
    {
        public abstract int CalcSampleCount(double start, double stop);

        protected ExponentialSeries()
        {
        }

        //
        // Returns a double representing the index-th element of the set.
        // count refers the number of elements in the set.
        public static double Sample(double start, double stop, int count, int index)
        {
            //
            // Return NaN if sign(start) != sign(stop).
            if (start * stop <= 0) { return Double.NaN; }

            // Interpolates in log space, |start|^((last-index)/last) times |stop|^(index/last),
            // then restores start's sign, which matches stop's after the check above. Example:
            // start 1, stop 100, count 3, index 1 gives 1^0.5 * 100^0.5 = 10; start -1 and stop
            // -100 give -10.
            int last = count - 1;
            return (Math.Pow(Math.Abs(start), (last - index) / (double)last) *
                Math.Pow(Math.Abs(stop), index / (double)last) * Math.Sign(start));
        }

        //
        // Returns an integer representing the number of elements contained in the set.
        public static int CalcSampleCount(double start, double stop, int stepPerDecade)
        {
            //
            // Return -1 if sign(start) != sign(stop) or stepPerDecade is less than 1.
            if (start * stop <= 0 || stepPerDecade < 1) { return -1; }

            // Signs are already known to match, so magnitudes suffice, and a descending sweep
            // counts the same as an ascending one.
            start = Math.Abs(start);
            stop = Math.Abs(stop);

            double smaller = Math.Log10(Math.Min(start, stop));
            double greater = Math.Log10(Math.Max(start, stop));

            // Decades spanned times steps per decade, rounded up, plus one for the first point.
            // Example: 1 to 100 at 10 steps per decade gives 2*10+1 = 21; 1 to 50 spans about
            // 1.699 decades, so ceil(16.99)+1 = 18; equal endpoints give 1.
            return (start != stop) ? (int)Math.Ceiling((greater - smaller) * stepPerDecade) + 1 : 1;
        }
    }

    //
    // Series of 10 steps/dec exponential samples generation.
    //
    [XmlRootAttribute("Decadal10Series", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class Decadal10Series : ExponentialSeries
    {
        public Decadal10Series()
        {
        }

        #region Overrides for base class Series

        public override int CalcSampleCount(double start, double stop)
        {
            // Fixes the density at 10 steps per decade; the name "LOG10" is what identifies this
            // series in comparisons.
            return ExponentialSeries.CalcSampleCount(start, stop, 10);
        }

        protected override string GetName()
        {
            return "LOG10";
        }

        #endregion
    }

    //
    // Series of 25 steps/dec exponential samples generation.
    //
    [XmlRootAttribute("Decadal25Series", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class Decadal25Series : ExponentialSeries
    {
        public Decadal25Series()
        {
        }

        #region Overrides for base class Series

        public override int CalcSampleCount(double start, double stop)
        {
            // Same as the 10-step series but with 25 steps per decade.
            return ExponentialSeries.CalcSampleCount(start, stop, 25);
        }

        protected override string GetName()
        {
            return "LOG25";
        }

        #endregion
    }

    //
    // Series of 50 steps/dec exponential samples generation.
    //
    [XmlRootAttribute("Decadal50Series", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class Decadal50Series : ExponentialSeries
    {
        public Decadal50Series()
        {
        }

        #region Overrides for base class Series

        public override int CalcSampleCount(double start, double stop)
        {
            // Same as the 10-step series but with 50 steps per decade.
            return ExponentialSeries.CalcSampleCount(start, stop, 50);
        }

        protected override string GetName()
        {
            return "LOG50";
        }

        #endregion
    }

    //
    // Series of samples generation set.
    //
    public class SeriesSet : AutoMarshalByRefObject,
        IDescriptorSet, ICloneable
    {
        /// <summary>
        /// Elements are Series stored in an untyped ArrayList; the typed indexer casts each one
        /// back.
        /// </summary>
        private System.Collections.ArrayList items;

        public SeriesSet()
        {
            this.items = new System.Collections.ArrayList();
        }

        /// <summary>
        /// The array's elements are copied into a new list; a null array is rejected by
        /// Throw.ForNullArgs.
        /// </summary>
        public SeriesSet(params Series[] items)
        {
            Throw.ForNullArgs(items);

            this.items = new System.Collections.ArrayList(items);
        }

        protected SeriesSet(SeriesSet x)
        {
            // Copies the list, not the series; since Series.Clone returns the same object, sharing
            // the elements matches how a series itself is cloned.
            this.items = (System.Collections.ArrayList)x.items.Clone();
        }

        #region IDescriptorSet members

        public int Count
        {
            get { return this.items.Count; }
        }

        IDescriptor IDescriptorSet.this[int index]
        {
            get { return this[index]; }
        }

        #endregion

        #region IDescriptorSet members for class specific usage

        public Series this[int index]
        {
            get { return (Series)this.items[index]; }
        }

        #endregion

        #region ICloneable members

        public Object Clone()
        {
            return new SeriesSet(this);
        }

        #endregion

        #region Public methods

        public bool Contains(IDescriptor item)
        {
            // Lookup goes through Equals rather than reference identity, so for Series elements a
            // distinct instance with the same name is found.
            return this.items.Contains(item);
        }

        public int IndexOf(IDescriptor item)
        {
            return this.items.IndexOf(item);
        }

        #endregion

        #region IDescriptorSet explicit interface members

        IDescriptor[] IDescriptorSet.ToArray()
        {
            // Builds a new array on each call, so callers can modify it without affecting the set.
            IDescriptor[] array = new IDescriptor[this.items.Count];
            for (int i = 0; i < array.Length; ++i)
            {
                array[i] = (IDescriptor)this.items[i];
            }

            return array;
        }

        #endregion
    }
}
