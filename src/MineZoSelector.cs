/*
 * Models a selector unit on the control unit. It records which SMU feeds each of three inputs (HV,
 * HC, HP) and which of those inputs is the output, offers the candidate descriptors for each slot
 * from the configuration map, and moves the unit through a small nested state machine. Interface
 * setters resolve descriptors by name and then call Adjust, which keeps the output among the
 * assigned inputs. SetUp, Shutdown and AbortCommunication replace the State object and raise
 * StatusChanged only when the state's type changes. Diagnose locks the control unit, connects the
 * assigned SMUs and runs relay tests, while Preserve and Restore copy settings to and from a
 * preset.
 */
using System;

using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Bus.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class MineZoSelector : Setup, IMineZoSelector
    {
        /// <summary>
        /// Delegates to the preset overload with a default MineZoSelectorPreset, so every field
        /// comes from that preset's defaults.
        /// </summary>
        public MineZoSelector(ISetupContext context)
            : this(context, new MineZoSelectorPreset())
        {
            return;
        }

        /// <summary>
        /// Both preset and preset.Connection must be non-null. The descriptors are copied as given,
        /// without VerifyConnections or Adjust, and the unit always starts in UndetectedState
        /// whatever the preset says.
        /// </summary>
        public MineZoSelector(ISetupContext context, MineZoSelectorPreset preset)
            : base(context)
        {
            Throw.ForNull(preset);
            Throw.ForNull(preset.Connection);
            this.enabled = preset.Enabled;
            this.hvSmuSeriesResistorEnabled = preset.HvSmuSeriesResistorEnabled;
            this.output = preset.Connection.Output;
            this.hvSmuInput = preset.Connection.HvSmuInput;
            this.hcSmuInput = preset.Connection.HcSmuInput;
            this.hpSmuInput = preset.Connection.HpSmuInput;
            this.state = new UndetectedState();
            // Each event starts with the no-op Fallback handler, so the raising code can invoke
            // these delegates without a null check. Removing subscribers with -= never removes
            // Fallback.
            this.enabledChanged = new EventHandler(Fallback);
            this.statusChanged = new EventHandler(Fallback);
            this.diagnosing = new EventHandler(Fallback);
            this.diagnosed = new EventHandler(Fallback);
            return;
        }

        /// <summary>
        /// The interface setter goes through SetEnabled, which raises EnabledChanged. The public
        /// Enabled below is read-only.
        /// </summary>
        bool IMineZoSelector.Enabled
	    {
		    get
		    {
			    return this.enabled;
		    }
		    set
		    {
			    this.SetEnabled(value);
			    return;
		    }
	    }

        public bool Enabled
        {
            get
            {
                return this.enabled;
            }
        }

        /// <summary>
        /// Neither setter for this flag raises an event or writes to the control unit; the value is
        /// only sent by the next SetUp, inside the Erhps command.
        /// </summary>
        bool IMineZoSelector.HvSmuSeriesResistorEnabled
        {
            get
            {
                return this.hvSmuSeriesResistorEnabled;
            }
            set
            {
                this.hvSmuSeriesResistorEnabled = value;
            }
        }

        public bool HvSmuSeriesResistorEnabled
        {
            get
            {
                return this.hvSmuSeriesResistorEnabled;
            }
            set
            {
                this.hvSmuSeriesResistorEnabled = value;
                return;
            }
        }

        string IMineZoSelector.Status
        {
            get
            {
                return this.state.Status;
            }
        }

        /// <summary>
        /// Reading never returns null: an unassigned output is reported as NonSelection. Writing
        /// looks the name up among Outputs and leaves the output unchanged when nothing matches.
        /// </summary>
        IDescriptor IMineZoSelector.Output
        {
            get
            {
                return this.GetOutput();
            }
            set
            {
                Throw.ForNull(value);
                this.SetOutput(value);
                return;
            }
        }

        IDescriptorSet IMineZoSelector.Outputs
        {
            get
            {
                return this.CreateOutputs();
            }
        }

        /// <summary>
        /// Input setters, unlike the Output setter, always finish by calling Adjust, so changing an
        /// input can move the output or turn the selector off.
        /// </summary>
        IDescriptor IMineZoSelector.HvSmuInput
        {
            get
            {
                return this.GetHvSmuInput();
            }
            set
            {
                Throw.ForNull(value);
                this.SetHvSmuInput(value);
                return;
            }
        }

        IDescriptorSet IMineZoSelector.HvSmuInputs
        {
            get
            {
                return this.CreateHvSmuInputs();
            }
        }

        IDescriptor IMineZoSelector.HcSmuInput
        {
            get
            {
                return this.GetHcSmuInput();
            }
            set
            {
                Throw.ForNull(value);
                this.SetHcSmuInput(value);
                return;
            }
        }

        IDescriptorSet IMineZoSelector.HcSmuInputs
        {
            get
            {
                return this.CreateHcSmuInputs();
            }
        }

        IDescriptor IMineZoSelector.HpSmuInput
        {
            get
            {
                return this.GetHpSmuInput();
            }
            set
            {
                Throw.ForNull(value);
                this.SetHpSmuInput(value);
                return;
            }
        }

        IDescriptorSet IMineZoSelector.HpSmuInputs
        {
            get
            {
                return this.CreateHpSmuInputs();
            }
        }

        /// <summary>
        /// True only when the selector is enabled, has reached DetectedState, and has at least two
        /// inputs assigned.
        /// </summary>
        bool IMineZoSelector.Diagnosable
        {
            get
            {
                return this.PredicateDiagnosisOperability();
            }
        }

        /// <summary>
        /// Each channel property returns Channel.Null for an unassigned input or for a descriptor
        /// the configuration map does not hold.
        /// </summary>
        public Channel OutputChannel
        {
            get
            {
                return this.SecureSmuChannel(this.output);
            }
        }

        public Channel InputHvSmuChannel
        {
            get
            {
                return this.SecureSmuChannel(this.hvSmuInput);
            }
        }

        public Channel InputHcSmuChannel
        {
            get
            {
                return this.SecureSmuChannel(this.hcSmuInput);
            }
        }

        public Channel InputHpSmuChannel
        {
            get
            {
                return this.SecureSmuChannel(this.hpSmuInput);
            }
        }

        public event EventHandler EnabledChanged
        {
            add
            {
                this.enabledChanged += value;
                return;
            }
            remove
            {
                this.enabledChanged -= value;
                return;
            }
        }

        public event EventHandler StatusChanged
        {
            add
            {
                this.statusChanged += value;
                return;
            }
            remove
            {
                this.statusChanged -= value;
                return;
            }
        }

        public event EventHandler Diagnosing
        {
            add
            {
                this.diagnosing += value;
                return;
            }
            remove
            {
                this.diagnosing -= value;
                return;
            }
        }

        public event EventHandler Diagnosed
        {
            add
            {
                this.diagnosed += value;
                return;
            }
            remove
            {
                this.diagnosed -= value;
                return;
            }
        }

        /// <summary>
        /// Captures the current settings only. The state machine and the event subscribers are not
        /// part of the preset.
        /// </summary>
        public MineZoSelectorPreset Preserve()
        {
            return new MineZoSelectorPreset(
                this.enabled,
                this.hvSmuSeriesResistorEnabled,
                new MineZoSelectorConnectionPreset(
                    this.output,
                    this.hvSmuInput,
                    this.hcSmuInput,
                    this.hpSmuInput));
        }

        /// <summary>
        /// Overwrites the fields directly. No event is raised and Adjust is not called, so the
        /// stored output is taken exactly as the preset gives it.
        /// </summary>
        public void Restore(MineZoSelectorPreset preset)
        {
            this.enabled = preset.Enabled;
            this.hvSmuSeriesResistorEnabled = preset.HvSmuSeriesResistorEnabled;
            this.output = preset.Connection.Output;
            this.hvSmuInput = preset.Connection.HvSmuInput;
            this.hcSmuInput = preset.Connection.HcSmuInput;
            this.hpSmuInput = preset.Connection.HpSmuInput;
            return;
        }

        /// <summary>
        /// The state transitions reached from here write nothing to the control unit, and no lock
        /// is taken. For example, Detected/Connected becomes Detected/Disconnected, the types
        /// differ, and StatusChanged fires.
        /// </summary>
        public void AbortCommunication()
        {
            State oldState = this.state;
            this.state = this.state.AbortCommunication();
            if (!(oldState.Equals(this.state)))
            {
                this.statusChanged(this, EventArgs.Empty);
            }
            return;
        }

        /// <summary>
        /// The transition runs under the control unit lock. A DetectedState always becomes
        /// UndetectedState here, so StatusChanged fires; an UndetectedState stays as it is.
        /// </summary>
        public void Shutdown()
        {
            State oldState = this.state;
            using (this.Context.Cuio.LockContext())
            {
                this.state = this.state.Shutdown();
            }
            if (!(oldState.Equals(this.state)))
            {
                this.statusChanged(this, EventArgs.Empty);
            }
            return;
        }

        /// <summary>
        /// VerifyConnections runs first, so a descriptor missing from the configuration map throws
        /// before anything is written. The transition then runs under the lock. Because State
        /// equality compares types, a repeated SetUp that stays Detected/Connected raises no
        /// StatusChanged.
        /// </summary>
        public override void SetUp()
        {
            this.VerifyConnections();
            State oldState = this.state;
            using (this.Context.Cuio.LockContext())
            {
                this.state = this.state.SetUp(this);
            }
            this.ThrowOnError();
            if (!(oldState.Equals(this.state)))
            {
                this.statusChanged(this, EventArgs.Empty);
            }
            return;
        }

        /// <summary>
        /// Diagnosing is raised before the lock is taken. Diagnosed is raised in finally, so it
        /// fires even when a relay test throws.
        /// </summary>
        public bool Diagnose()
        {
            this.diagnosing(this, EventArgs.Empty);
            try
            {
                using (this.Context.Cuio.LockContext())
                {
                    return this.DiagnoseRelays();
                }
            }
            finally
            {
                this.diagnosed(this, EventArgs.Empty);
            }
        }

        private HvSmu GetAssignedHvSmu()
        {
            return this.SecureSmu(this.hvSmuInput) as HvSmu;
        }

        /// <summary>
        /// If the HC input resolves to a DualHcSmu rather than an HcSmu, an HcSmu is built from its
        /// slot and revision, so the relay tests always receive the HcSmu type. Any other type
        /// yields null.
        /// </summary>
        private HcSmu GetAssignedHcSmu()
        {
            HcSmu smu = this.SecureSmu(this.hcSmuInput) as HcSmu;
            return smu != null
                    ? smu : this.GetHcSmuProxyForAssignedDualHcSmu();
        }

        private HcSmu GetHcSmuProxyForAssignedDualHcSmu()
        {
            DualHcSmu dualHcSmu = this.SecureSmu(this.hcSmuInput) as DualHcSmu;
            return dualHcSmu != null
                    ? new HcSmu(dualHcSmu.Slot, dualHcSmu.Revision)
                    : null;
        }

        /// <summary>
        /// Accepts either an HpSmu or an MpSmu on the HP input. Any other SMU type gives null.
        /// </summary>
        private Smu GetAssignedHpSmu()
        {
            Smu smu = this.SecureSmu(this.hpSmuInput);
            return (smu is HpSmu || smu is MpSmu) ? smu : null;
        }

        /// <summary>
        /// Each input resolves to a SMU object, or to null when it is unassigned or has the wrong
        /// type. The relay tests are built from these three values before any command is written.
        /// </summary>
        private bool DiagnoseRelays()
        {
            var hvSmu = this.hvSmuInput == null
                        ? null : this.GetAssignedHvSmu();
            var hcSmu = this.hcSmuInput == null
                        ? null : this.GetAssignedHcSmu();
            var hpSmu = this.hpSmuInput == null
                        ? null : this.GetAssignedHpSmu();
            var relayTests = MineZoSelectorRelayTestFactory.Create(
                                this.Context, hvSmu, hcSmu, hpSmu);
            this.Context.Cuio.Write(new In());
            this.Context.Cuio.Write(
                new Ermod(DigitalPortMode.MineZoSelectorControl));
            // The current Led value is read back and saved before it is switched off, so the
            // finally block can restore it whatever the tests do.
            this.Context.Cuio.Write(new ErhplQ());
            var portLedTemp = ErhplQR.Parse(
                                this.Context.Cuio.ReadAsString()).Led;
            this.Context.Cuio.Write(new Erhpl(Switch.Off));
            try
            {
                // Each assigned SMU is then connected on its channel. Tests run in the factory's
                // order and stop at the first failure, returning false; true means every test
                // passed, including the case of an empty list.
                this.Context.Cuio.Write(new Erhpp());
                this.ConnectIfAny(hvSmu);
                this.ConnectIfAny(hcSmu);
                this.ConnectIfAny(hpSmu);
                for (int i = 0; i < relayTests.Count; i++)
                {
                    if (!relayTests[i].Test())
                    {
                        return false;
                    }
                }
                return true;
            }
            finally
            {
                this.Context.Cuio.Write(new Erhpl(portLedTemp));
            }
        }

        private bool ConnectIfAny(Smu smu)
        {
            if (smu != null)
            {
                this.Context.Cuio.Write(new Cnx(smu.Channel));
                return true;
            }
            return false;
        }

        /// <summary>
        /// EnabledChanged fires only when the value actually changes, so setting true twice raises
        /// it once.
        /// </summary>
        private void SetEnabled(bool enabled)
        {
            bool oldEnabled = this.enabled;
            this.enabled = enabled;
            if (oldEnabled != this.enabled)
            {
                this.enabledChanged(this, EventArgs.Empty);
            }
            return;
        }

        private IDescriptor GetOutput()
        {
            return this.SecureDescriptor(this.output);
        }

        /// <summary>
        /// The new value is matched by Name against the current candidates, which are the assigned
        /// inputs. If it matches NonSelection, the `as` cast yields null, because NonSelection is a
        /// plain Descriptor, and the output is cleared.
        /// </summary>
        private void SetOutput(IDescriptor value)
        {
            IDescriptor dscr = DescriptorFinder.Find(
                            value.Name, this.CreateOutputs());
            if (dscr != null)
            {
                this.output = dscr as SmuDescriptor;
            }
            return;
        }

        private IDescriptor GetHvSmuInput()
        {
            return this.SecureDescriptor(this.hvSmuInput);
        }

        /// <summary>
        /// Adjust runs even when no descriptor matched, so the output is re-checked against the
        /// inputs on every set.
        /// </summary>
        private void SetHvSmuInput(IDescriptor value)
        {
            IDescriptor dscr = DescriptorFinder.Find(
                            value.Name, this.CreateHvSmuInputs());
            if (dscr != null)
            {
                this.hvSmuInput = dscr as SmuDescriptor;
            }
            this.Adjust();
            return;
        }

        private IDescriptor GetHcSmuInput()
        {
            return this.SecureDescriptor(this.hcSmuInput);
        }

        private void SetHcSmuInput(IDescriptor value)
        {
            IDescriptor dscr = DescriptorFinder.Find(
                            value.Name, this.CreateHcSmuInputs());
            if (dscr != null)
            {
                this.hcSmuInput = dscr as SmuDescriptor;
            }
            this.Adjust();
            return;
        }

        private IDescriptor GetHpSmuInput()
        {
            return this.SecureDescriptor(this.hpSmuInput);
        }

        private void SetHpSmuInput(IDescriptor value)
        {
            IDescriptor dscr = DescriptorFinder.Find(
                            value.Name, this.CreateHpSmuInputs());
            if (dscr != null)
            {
                this.hpSmuInput = dscr as SmuDescriptor;
            }
            this.Adjust();
            return;
        }

        /// <summary>
        /// The candidates are the assigned inputs in the order HV, HC, HP. NonSelection is offered
        /// only when none is assigned, so the output cannot be cleared while an input exists.
        /// </summary>
        private IDescriptorSet CreateOutputs()
        {
            var outputs = new DescriptorSet();
            var inputSmus = this.GetInputSmuDscrs();
            for (int i = 0; i < inputSmus.Count; i++)
            {
                outputs.Add(inputSmus[i]);
            }
            if (outputs.Count == 0)
            {
                outputs.Add(MineZoSelector.NonSelection);
            }
            return outputs;
        }

        private IDescriptorSet CreateHvSmuInputs()
        {
            return this.CreateSmuInputs(this.GetHvSmuDscrs());
        }

        private IDescriptorSet CreateHcSmuInputs()
        {
            return this.CreateSmuInputs(this.GetHcSmuDscrs());
        }

        private IDescriptorSet CreateHpSmuInputs()
        {
            return this.CreateSmuInputs(this.GetHpSmuOrMpSmuDscrs());
        }

        /// <summary>
        /// NonSelection is always the first entry, followed by the qualified SMUs in map order, so
        /// an input can always be cleared.
        /// </summary>
        private IDescriptorSet CreateSmuInputs(SmuDescriptorSet smus)
        {
            var inputs = new DescriptorSet();
            inputs.Add(MineZoSelector.NonSelection);
            for (int i = 0; i < smus.Count; i++)
            {
                inputs.Add(smus[i]);
            }
            return inputs;
        }

        private SmuDescriptorSet GetInputSmuDscrs()
        {
            var smus = new SmuDescriptorSet();
            if (this.hvSmuInput != null)
            {
                smus.Add(this.hvSmuInput);
            }
            if (this.hcSmuInput != null)
            {
                smus.Add(this.hcSmuInput);
            }
            if (this.hpSmuInput != null)
            {
                smus.Add(this.hpSmuInput);
            }
            return smus;
        }

        private SmuDescriptorSet GetHvSmuDscrs()
        {
            var hvSmus = new SmuDescriptorSet();
            var smus = this.Context.Configuration.Map.GetSmuDescriptors();
            for (int i = 0; i < smus.Count; i++)
            {
                if (smus[i].Qualifier is HvSmuQualifier)
                {
                    hvSmus.Add(smus[i]);
                }
            }
            return hvSmus;
        }

        /// <summary>
        /// Single and dual HC SMUs both qualify. GetAssignedHcSmu later converts a dual one into an
        /// HcSmu.
        /// </summary>
        private SmuDescriptorSet GetHcSmuDscrs()
        {
            var hcSmus = new SmuDescriptorSet();
            var smus = this.Context.Configuration.Map.GetSmuDescriptors();
            for (int i = 0; i < smus.Count; i++)
            {
                var qualifier = smus[i].Qualifier;
                if (qualifier is HcSmuQualifier ||
                    qualifier is DualHcSmuQualifier)
                {
                    hcSmus.Add(smus[i]);
                }
            }
            return hcSmus;
        }

        private SmuDescriptorSet GetHpSmuDscrs()
        {
            var hpSmus = new SmuDescriptorSet();
            var smus = this.Context.Configuration.Map.GetSmuDescriptors();
            for (int i = 0; i < smus.Count; i++)
            {
                if (smus[i].Qualifier is HpSmuQualifier)
                {
                    hpSmus.Add(smus[i]);
                }
            }
            return hpSmus;
        }

        private SmuDescriptorSet GetMpSmuDscrs()
        {
            var mpSmus = new SmuDescriptorSet();
            var smus = this.Context.Configuration.Map.GetSmuDescriptors();
            for (int i = 0; i < smus.Count; i++)
            {
                if (smus[i].Qualifier is MpSmuQualifier)
                {
                    mpSmus.Add(smus[i]);
                }
            }
            return mpSmus;
        }

        /// <summary>
        /// HP descriptors come first, followed by the entries of the MP set, so the HP input list
        /// shows HP SMUs before MP SMUs.
        /// </summary>
        private SmuDescriptorSet GetHpSmuOrMpSmuDscrs()
        {
            var hpOrMpSmus = this.GetHpSmuDscrs();
            hpOrMpSmus.Add(this.GetMpSmuDscrs());
            return hpOrMpSmus;
        }

        /// <summary>
        /// When no input is left to serve as output, the selector is forced off and EnabledChanged
        /// fires if it had been on.
        /// </summary>
        private void Adjust()
        {
            this.AdjustOutput();
            if ((object)this.output == null)
            {
                bool oldEnabled = this.enabled;
                this.enabled = false;
                if (oldEnabled != this.enabled)
                {
                    this.enabledChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The output is first re-found by name among the assigned inputs and becomes null if it is
        /// no longer among them. A null output then takes the first assigned input. For example,
        /// with output equal to the HC input, clearing HC while HV is assigned moves the output to
        /// HV.
        /// </summary>
        private void AdjustOutput()
        {
            var inputSmus = this.GetInputSmuDscrs();
            if (this.output != null)
            {
                this.output = DescriptorFinder.Find(
                                this.output.Name, inputSmus)
                                as SmuDescriptor;
            }
            if (this.output == null && inputSmus.Count != 0)
            {
                this.output = inputSmus[0];
            }
            return;
        }

        /// <summary>
        /// The checks run in the order HV, HC, HP, output. The first descriptor not found in the
        /// configuration map is thrown in an InvalidResourceDescriptorException, and unassigned
        /// slots are skipped.
        /// </summary>
        private void VerifyConnections()
        {
            var smus = this.Context.Configuration.Map.GetSmuDescriptors();
            if (this.hvSmuInput != null &&
                !smus.Contains(this.hvSmuInput))
            {
                throw new InvalidResourceDescriptorException(
                    this.hvSmuInput);
            }
            if (this.hcSmuInput != null &&
                !smus.Contains(this.hcSmuInput))
            {
                throw new InvalidResourceDescriptorException(
                    this.hcSmuInput);
            }
            if (this.hpSmuInput != null &&
                !smus.Contains(this.hpSmuInput))
            {
                throw new InvalidResourceDescriptorException(
                    this.hpSmuInput);
            }
            if (this.output != null && !smus.Contains(this.output))
            {
                throw new InvalidResourceDescriptorException(
                    this.output);
            }
        }

        private IDescriptor SecureDescriptor(SmuDescriptor smuDscr)
        {
            return smuDscr != null
                    ? smuDscr : MineZoSelector.NonSelection;
        }

        /// <summary>
        /// The map indexer throws ArgumentOutOfRangeException for a descriptor it does not hold.
        /// That case is mapped to Channel.Null, like an unassigned input, so the Erhpa command
        /// still gets three channels.
        /// </summary>
        private Channel SecureSmuChannel(SmuDescriptor smuDscr)
        {
            if (smuDscr == null)
            {
                return Channel.Null;
            }
            try
            {
                return this.Context.Configuration.Map[smuDscr].Channel;
            }
            catch (ArgumentOutOfRangeException)
            {
                return Channel.Null;
            }
        }

        /// <summary>
        /// Activate and Inactivate are static and work on any IControlUnitIO. They need no selector
        /// instance and do not touch the state machine.
        /// </summary>
        public static void Activate(IControlUnitIO cuio)
        {
            Throw.ForNull(cuio);
            cuio.Write(
                new Ermod(DigitalPortMode.MineZoSelectorControl,
                        Switch.On));
        }

        public static void Inactivate(IControlUnitIO cuio)
        {
            Throw.ForNull(cuio);
            cuio.Write(
                new Ermod(DigitalPortMode.MineZoSelectorControl,
                        Switch.Off));
        }

        private bool PredicateDiagnosisOperability()
        {
            return this.enabled &&
                this.state is DetectedState &&
                this.GetInputSmuDscrs().Count > 1;
        }

        private static void Fallback(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// Sentinel shown for "no SMU" in the descriptor sets and returned by the getters in place
        /// of null.
        /// </summary>
        public static readonly Descriptor NonSelection = new Descriptor();

        #region States

        /// <summary>
        /// States are compared by type through their Equals overrides. The owner relies on this to
        /// decide whether to raise StatusChanged.
        /// </summary>
        private abstract class State
        {
            public abstract string Status
            {
                get;
            }

            public abstract State SetUp(MineZoSelector selector);

            public abstract State AbortCommunication();

            public abstract State Shutdown();
        }

        private class UndetectedState : State
        {
            public override string Status
            {
                get
                {
                    return "Not Detected";
                }
            }

            /// <summary>
            /// A disabled selector stays undetected without any I/O. Otherwise three commands are
            /// written (Erhpp with Disconnect, Erhps from the series-resistor flag, and Erhpa with
            /// the three input channels), and the result is a new DetectedState whose connection
            /// state is Connected.
            /// </summary>
            public override State SetUp(MineZoSelector selector)
            {
                Throw.ForNull(selector);
                if (!selector.Enabled)
                {
                    return this;
                }
                selector.Context.Cuio.Write(
                    new Erhpp(Erhpp.Paths.Disconnect));
                selector.Context.Cuio.Write(
                    new Erhps(selector.HvSmuSeriesResistorEnabled
                            ? Switch.On : Switch.Off));
                selector.Context.Cuio.Write(
                    new Erhpa(
                        selector.InputHvSmuChannel,
                        selector.InputHcSmuChannel,
                        selector.InputHpSmuChannel));
                return new DetectedState();
            }

            public override State AbortCommunication()
            {
                return this;
            }

            public override State Shutdown()
            {
                return this;
            }

            /// <summary>
            /// Every UndetectedState equals every other, and GetHashCode uses the constant status
            /// string to match.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == null)
                {
                    return false;
                }
                UndetectedState that = obj as UndetectedState;
                if (that == null)
                {
                    return false;
                }
                return true;
            }

            public override int GetHashCode()
            {
                return this.Status.GetHashCode();
            }
        }

        /// <summary>
        /// Wraps a ConnectionState. Status comes from that inner state, so a detected unit reports
        /// either established or lost communication.
        /// </summary>
        private class DetectedState : State
        {
            public DetectedState()
            {
                this.state = new ConnectedState();
            }

            protected DetectedState(ConnectionState connection)
            {
                Throw.ForNull(connection);
                this.state = connection;
            }

            public override string Status
            {
                get
                {
                    return this.state.Status;
                }
            }

            /// <summary>
            /// Disabling drops back to UndetectedState. Otherwise the inner state's SetUp rewrites
            /// the configuration commands and, if communication was lost, reconnects.
            /// </summary>
            public override State SetUp(MineZoSelector selector)
            {
                Throw.ForNull(selector);
                if (!selector.Enabled)
                {
                    return new UndetectedState();
                }
                return new DetectedState(this.state.SetUp(selector));
            }

            public override State AbortCommunication()
            {
                return new DetectedState(this.state.AbortCommunication());
            }

            public override State Shutdown()
            {
                this.state = this.state.Shutdown();
                return new UndetectedState();
            }

            /// <summary>
            /// Two DetectedStates are equal only when their inner connection states have the same
            /// type.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == null)
                {
                    return false;
                }
                DetectedState that = obj as DetectedState;
                if (that == null)
                {
                    return false;
                }
                return this.state.Equals(that.state);
            }

            public override int GetHashCode()
            {
                return this.state.GetHashCode();
            }

            private ConnectionState state;
        }

        private abstract class ConnectionState
        {
            public abstract string Status
            {
                get;
            }

            public abstract ConnectionState AbortCommunication();

            public abstract ConnectionState Shutdown();

            /// <summary>
            /// Writes the same three commands as UndetectedState.SetUp, so a re-setup after a
            /// settings change pushes the new channels and resistor flag. A disabled selector
            /// returns this unchanged.
            /// </summary>
            public ConnectionState SetUp(MineZoSelector selector)
            {
                if (selector.Enabled)
                {
                    selector.Context.Cuio.Write(
                        new Erhpp(Erhpp.Paths.Disconnect));
                    selector.Context.Cuio.Write(
                        new Erhps(selector.HvSmuSeriesResistorEnabled
                                    ? Switch.On : Switch.Off));
                    selector.Context.Cuio.Write(
                        new Erhpa(
                            selector.InputHvSmuChannel,
                            selector.InputHcSmuChannel,
                            selector.InputHpSmuChannel));
                    return this.GetSetUpSucceedState();
                }
                return this;
            }

            protected abstract ConnectionState GetSetUpSucceedState();
        }

        private class ConnectedState : ConnectionState
        {
            public override string Status
            {
                get
                {
                    return "Communication Established";
                }
            }

            /// <summary>
            /// Both abort and shutdown move a connected unit to DisconnectedState.
            /// </summary>
            public override ConnectionState AbortCommunication()
            {
                return new DisconnectedState();
            }

            public override ConnectionState Shutdown()
            {
                return new DisconnectedState();
            }

            public override bool Equals(object obj)
            {
                if (obj == null)
                {
                    return false;
                }
                ConnectedState that = obj as ConnectedState;
                if (that == null)
                {
                    return false;
                }
                return true;
            }

            public override int GetHashCode()
            {
                return this.Status.GetHashCode();
            }

            /// <summary>
            /// A successful set-up keeps the same object, so the enclosing DetectedState still
            /// compares equal and no StatusChanged fires.
            /// </summary>
            protected override ConnectionState GetSetUpSucceedState()
            {
                return this;
            }
        }

        private class DisconnectedState : ConnectionState
        {
            public override string Status
            {
                get
                {
                    return "Communication Lost";
                }
            }

            /// <summary>
            /// A disconnected unit ignores abort and shutdown. Only SetUp moves it, through
            /// GetSetUpSucceedState, back to ConnectedState.
            /// </summary>
            public override ConnectionState AbortCommunication()
            {
                return this;
            }

            public override ConnectionState Shutdown()
            {
                return this;
            }

            public override bool Equals(object obj)
            {
                if (obj == null)
                {
                    return false;
                }
                DisconnectedState that = obj as DisconnectedState;
                if (that == null)
                {
                    return false;
                }
                return true;
            }

            public override int GetHashCode()
            {
                return this.Status.GetHashCode();
            }

            protected override ConnectionState GetSetUpSucceedState()
            {
                return new ConnectedState();
            }
        }

        #endregion

        #region Event Declarations

        /// <summary>
        /// Private backing delegates for the public events, seeded with Fallback in the
        /// constructor.
        /// </summary>
        private event EventHandler enabledChanged;

        private event EventHandler statusChanged;

        private event EventHandler diagnosing;

        private event EventHandler diagnosed;

        #endregion

        private bool enabled;
        private bool hvSmuSeriesResistorEnabled;
        /// <summary>
        /// Adjust keeps this equal to one of the assigned input descriptors, or null when none is
        /// assigned.
        /// </summary>
        private SmuDescriptor output;
        private SmuDescriptor hvSmuInput;
        private SmuDescriptor hcSmuInput;
        private SmuDescriptor hpSmuInput;
        /// <summary>
        /// Starts as UndetectedState. It is replaced, never mutated in place by the owner, on each
        /// SetUp, Shutdown or AbortCommunication.
        /// </summary>
        private State state;
    }
}
