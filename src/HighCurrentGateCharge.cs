/*
 * Runs a high-current gate-charge switching measurement on an instrument and keeps its results for
 * later lookup. The constructor wires the adapter, DUT and switching settings into load-gating and
 * load-bias helpers and sets every result to a null placeholder. MeasureSwitching routes the
 * adapter, switches the instrument into an extended mode and runs a current-load or resistive-load
 * sequence, chosen by CurrentLoading. Each sequence programs the SMU channels, arms samplers,
 * triggers, reads samples and derives the time domain, correction, charge domain and extraction. A
 * successful analytic result is stored under the current target key, which RetrieveJesd24_2 looks
 * up again.
 */
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Bus.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Nls;
using System;
using System.Collections.Generic;
using TimeoutException = Agilent.B1500.Instrumentation.Bus.ServiceInterface.TimeoutException;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    #region class HighCurrentGateCharge

    /// <summary>
    /// Every public property and public method locks sync, so a measurement, a retrieval and
    /// property reads never interleave; SetAborting does not take the lock.
    /// </summary>
    public sealed class HighCurrentGateCharge : GateChargeSetup,
                                                IHighCurrentGateCharge
    {
        #region .ctors

        /// <summary>
        /// All four reference arguments must be non-null; adapter is verified before GetUnits reads
        /// it, so the unit set never comes from a null adapter.
        /// </summary>
        public HighCurrentGateCharge(ISetupContext context,
                                     GateChargeAdapterConfiguration adapter,
                                     GateChargeAdapterCalibrationConfigurator calibration,
                                     IGateChargeDut dut,
                                     IGateChargeSwitching switching)
            : base(context)
        {
            this.adapter = Verify.NotNull(adapter);
            this.calibration = Verify.NotNull(calibration);
            this.units = GetUnits(this.adapter);

            this.dut = Verify.NotNull(dut);
            this.switching = Verify.NotNull(switching);

            // Current-load switching is the default mode until CurrentLoading is set to false.
            currentLoading = true;

            // The drive is built here with fixed values and never reassigned, but IssueDrainSetup
            // overwrites its BiasVds on every measurement.
            drive = new CurrentLoadGateChargeDrive(5.0e-3, 0.0, -3.0, 0.5, 0.0, 15.0, 1.0, -30.0, 50.0e-6, 50.0e-6, 400.0e-6);

            // Both helpers receive this object's own switching, drive and units instances, and
            // SetAborting later gives them the abort predicate.
            loadGating = new GateChargeLoadGating(context, this.switching, drive, this.units);
            loadBias = new GateChargeLoadBias(context, this.switching, drive, this.units);
            jesd24_2 = new AnalyticJesd24_2(this.dut, this.switching);
            // Null placeholders let the result properties return an object before any measurement
            // or retrieval has run.
            timeDomain = new NullTimeDomainCurrentLoadGateCharge();
            chargeDomain = new NullChargeDomainMeasuredGateCharge();
            jesd24_2Extraction = new NullGateChargeJesd24_2Extraction();
            correction = new NullGateChargeCorrection();
            // The store keeps analytic results across measurements, keyed by the string that
            // targeting() returns.
            store = new GateChargeStore<string, AnalyticJesd24_2>();
        }

        #endregion // .ctors

        #region properties

        #region write-read, atomic

        /// <summary>
        /// Read by PerformSwitchingMeasurement under the same lock, so a change made during a
        /// measurement only takes effect on the next one.
        /// </summary>
        public bool CurrentLoading
        {
            get
            {
                lock (sync)
                {
                    return currentLoading;
                }
            }

            set
            {
                lock (sync)
                {
                    currentLoading = value;
                }
            }
        }

        #endregion // write-read, atomic

        #region readable, atomic

        public Jesd24_2 Jesd24_2
        {
            get
            {
                lock (sync)
                {
                    return jesd24_2;
                }
            }
        }

        public ICurrentLoadGateChargeDrive Drive
        {
            get
            {
                lock (sync)
                {
                    return drive;
                }
            }
        }

        public ITimeDomainCurrentLoadGateCharge TimeDomain
        {
            get
            {
                lock (sync)
                {
                    return timeDomain;
                }
            }
        }

        public IChargeDomainMeasuredGateCharge ChargeDomain
        {
            get
            {
                lock (sync)
                {
                    return chargeDomain;
                }
            }
        }

        public IGateChargeJesd24_2Extraction Jesd24_2Extraction
        {
            get
            {
                lock (sync)
                {
                    return jesd24_2Extraction;
                }
            }
        }

        public IGateChargeCorrection Correction
        {
            get
            {
                lock (sync)
                {
                    return correction;
                }
            }
        }

        #endregion // readable, atomic

        #endregion // properties

        #region methods

        #region command, atomic

        /// <summary>
        /// Takes sync first and then the bus context lock with contextLockTimeout; returns false
        /// only when the measurement was aborted before it started issuing commands.
        /// </summary>
        public bool MeasureSwitching()
        {
            lock (sync)
            {
                using (Cuio.LockContext(contextLockTimeout))
                using (AllocateErrorHandling())
                {
                    return PerformSwitchingMeasurement();
                }
            }
        }

        /// <summary>
        /// Never returns false: it either returns true or throws when the extraction's QgOn is NaN.
        /// </summary>
        public bool ExtractJesd24_2()
        {
            lock (sync)
            {
                if (Double.IsNaN(jesd24_2Extraction.QgOn.Value))
                {
                    throw new GateChargeJesd24_2ExtractionFailedException();
                }

                return true;
            }
        }

        /// <summary>
        /// Replaces the time domain, charge domain, correction, extraction and the analytic result
        /// with fresh objects before the lookup.
        /// If the target has no stored entry, no data from an earlier measurement stays visible.
        /// </summary>
        public bool RetrieveJesd24_2()
        {
            lock (sync)
            {
                timeDomain = new NullTimeDomainCurrentLoadGateCharge();
                chargeDomain = new NullChargeDomainMeasuredGateCharge();
                jesd24_2Extraction = new NullGateChargeJesd24_2Extraction();
                correction = new NullGateChargeCorrection();
                jesd24_2 = new AnalyticJesd24_2(dut, switching);

                // Retrieve gets jesd24_2 by ref and can replace it with the stored object; the
                // extraction is rebuilt only on a hit, so a miss leaves the null extraction in
                // place.
                bool found = store.Retrieve(targeting(), ref jesd24_2);
                if (found)
                {
                    jesd24_2Extraction = new GateChargeJesd24_2Extraction(jesd24_2);
                }
                return found;
            }
        }

        #endregion // command, atomic

        #region aborting

        /// <summary>
        /// The gating and bias helpers get the same predicate as this object, so an abort request
        /// reaches their adjustment as well.
        /// </summary>
        protected override void SetAborting(Func<bool> aborting)
        {
            base.SetAborting(aborting);

            loadGating.Aborting = aborting;
            loadBias.Aborting = aborting;
        }

        #endregion // aborting

        #region implementation

        #region prepare

        private bool PerformSwitchingMeasurement()
        {
            // The route stays active until after the finally block, so the modes are reset and In
            // is issued while still routed.
            using (adapter.Adapter.GetRouter(units, drive.RgExt.Value).Route(Cuio))
            {
                Cuio.EnterExtendedCommandMode();
                Issue(new XxParam3(XxParam3.Mode.LptMode));
                Issue(new XxParam4(XxParam4.Mode.RscErrorDetection));

                try
                {
                    // The old entry is removed before measuring, so a failed, aborted or throwing
                    // measurement leaves nothing stored for this target; Store runs only on
                    // success.
                    store.Remove(targeting());
                    jesd24_2 = new AnalyticJesd24_2(dut, switching);

                    // False here means aborted; the finally block still restores the instrument
                    // modes.
                    if (!(currentLoading ? MeasureCurrentLoadSwitching() : MeasureResistiveLoadSwitching()))
                    {
                        return false;
                    }

                    store.Store(targeting(), jesd24_2);

                    return true;
                }
                finally
                {
                    // Reset runs in reverse order of setup: XxParam4, then XxParam3, then leaving
                    // extended mode, then In.
                    Issue(new XxParam4());
                    Issue(new XxParam3());
                    Cuio.ExitExtendedCommandMode();
                    Issue(new In());
                }
            }
        }

        private bool MeasureCurrentLoadSwitching()
        {
            // Channel assignment errors are raised before any adjustment or pulse setup is
            // attempted.
            units.ChannelCurrentLoadHighCurrent(Cuio);
            this.ThrowOnError();

            // AdjustLoadGating can set maxCurrent; IssueDrainSetup then uses the channel's maximum
            // Id instead of one derived from IdOn. With AutoLoadVgs off it stays false.
            bool maxCurrent = false;
            if (drive.AutoLoadVgs && !loadGating.AdjustLoadGating(ref maxCurrent))
            {
                // Even when adjustment fails, the measurement runs with the resulting maxCurrent,
                // so the result fields are filled unless aborted. The exception then skips the
                // Store in PerformSwitchingMeasurement.
                MeasureCurrentLoadSwitching(maxCurrent);
                throw new GateChargeLoadGatingFailedException();
            }

            return MeasureCurrentLoadSwitching(maxCurrent);
        }

        private bool MeasureCurrentLoadSwitching(bool maxCurrent)
        {
            // Checked before any command is sent, so an abort leaves the channels untouched.
            if (aborting())
            {
                return false;
            }

            // Order matters: pulse setups and prebias come first, samplers are armed, errors are
            // checked and the buffer cleared, and only then does Xe trigger.
            Issue(new Wncc());
            IssueDrainSetup(maxCurrent, switching.VdsOff.Value);
            IssueGateSetup();
            IssueLoadGateSetup();
            IssueCurrentLoadPrebias();

            // Drain, gate and load gate are sampled over the same duration, so the three lists
            // cover one time window.
            IGateChargeSmuSampler highCurrent = new GateChargeSmuSampler<Smu>(Context, units.HighCurrent);
            IGateChargeSmuSampler gate = new GateChargeSmuSampler<Smu>(Context, units.Gate);
            IGateChargeSmuSampler loadGate = new GateChargeSmuSampler<Smu>(Context, units.LoadGate);

            double samplingDuration = GetSamplingDuration(drive);
            highCurrent.Duration = samplingDuration;
            gate.Duration = samplingDuration;
            loadGate.Duration = samplingDuration;

            highCurrent.Arm();
            gate.Arm();
            loadGate.Arm();

            Issue(GetMcpt(0.0, 0.0, 0.0, 1));
            Issue(GetFmt(Fmt.Formats.AsciiFloat, Fmt.Modes.WithByteSizePrefix));
            Issue(GetMm27(new Channel[0]));
            // Setup errors surface before the trigger; ClearBuffer drops earlier output so Feed
            // reads only data from this run.
            this.ThrowOnError();
            Cuio.ClearBuffer();

            Issue(new Xe());
            // Postbias is sent after the trigger and before the samples are read.
            IssueCurrentLoadPostbias();

            try
            {
                List<GateChargeTimeDomainSample> highCurrentSamples = highCurrent.Feed();
                List<GateChargeTimeDomainSample> gateSamples = gate.Feed();
                List<GateChargeTimeDomainSample> loadGateSamples = loadGate.Feed();

                // GetTimeDomain takes gate samples first, then drain, then load gate, which is not
                // the order the samplers were fed.
                GetTimeDomain(out timeDomain, gateSamples, highCurrentSamples, loadGateSamples);

                GetCorrection(out correction, adapter.Adapter, calibration, dut, drive);

                List<GateChargeChargeDomainSample> cgStampSamples;
                List<GateChargeChargeDomainSample> cgsStampSamples;
                List<GateChargeChargeDomainSample> cgdStampSamples;
                // Charge is accumulated over the Vgs range from VgsOff to VgsOn using gate and
                // drain samples, giving separate Cg, Cgs and Cgd stamp lists.
                correction.AccumulateCharge(new Range<double>(switching.VgsOff.Value, switching.VgsOn.Value), 1, gateSamples, highCurrentSamples, out cgStampSamples, out cgsStampSamples, out cgdStampSamples);
                // Interpolation also receives the analytic object created in
                // PerformSwitchingMeasurement, which is the one later stored and wrapped by the
                // extraction.
                List<GateChargeChargeDomainSample> timefittedSamples = Interpolate(jesd24_2, cgStampSamples, cgsStampSamples, cgdStampSamples);
                GetChargeDomain(out chargeDomain, timefittedSamples, cgStampSamples, cgsStampSamples, cgdStampSamples);

                jesd24_2Extraction = new GateChargeJesd24_2Extraction(jesd24_2);

                return true;
            }
            catch (TimeoutException e)
            {
                this.ThrowOnError();
                throw e;
            }
        }

        /// <summary>
        /// Mirrors the current-load path but uses loadBias, gated by AutoBiasVds, and throws the
        /// resistive-load bias exception.
        /// </summary>
        private bool MeasureResistiveLoadSwitching()
        {
            units.ChannelResistiveLoadHighCurrent(Cuio);
            this.ThrowOnError();

            bool maxCurrent = false;
            if (drive.AutoBiasVds && !loadBias.AdjustLoadGating(ref maxCurrent))
            {
                MeasureResistiveLoadSwitching(maxCurrent);
                throw new GateChargeResistiveLoadBiasFailedException();
            }

            return MeasureResistiveLoadSwitching(maxCurrent);
        }

        private bool MeasureResistiveLoadSwitching(bool maxCurrent)
        {
            if (aborting())
            {
                return false;
            }

            Issue(new Wncc());
            // The drain level comes from drive.BiasVds, not switching.VdsOff. No load gate channel
            // is programmed on this path.
            IssueDrainSetup(maxCurrent, drive.BiasVds.Value);
            IssueGateSetup();
            IssueResistiveLoadPrebias();

            IGateChargeSmuSampler highCurrent = new GateChargeSmuSampler<Smu>(Context, units.HighCurrent);
            IGateChargeSmuSampler gate = new GateChargeSmuSampler<Smu>(Context, units.Gate);

            double samplingDuration = GetSamplingDuration(drive);
            highCurrent.Duration = samplingDuration;
            gate.Duration = samplingDuration;

            highCurrent.Arm();
            gate.Arm();

            Issue(GetMcpt(0.0, 0.0, 0.0, 1));
            Issue(GetFmt(Fmt.Formats.AsciiFloat, Fmt.Modes.WithByteSizePrefix));
            Issue(GetMm27(new Channel[0]));
            // LptMode and RscErrorDetection are issued again just before the error check; the
            // finally block in PerformSwitchingMeasurement resets both.
            Issue(new XxParam3(XxParam3.Mode.LptMode));
            Issue(new XxParam4(XxParam4.Mode.RscErrorDetection));

            this.ThrowOnError();
            Cuio.ClearBuffer();

            Issue(new Xe());
            IssueResistiveLoadPostbias();

            try
            {
                List<GateChargeTimeDomainSample> highCurrentSamples = highCurrent.Feed();
                List<GateChargeTimeDomainSample> gateSamples = gate.Feed();

                // An empty load gate list stands in for the channel that this path does not
                // sample.
                GetTimeDomain(out timeDomain, gateSamples, highCurrentSamples, new List<GateChargeTimeDomainSample>());

                GetCorrection(out correction, adapter.Adapter, calibration, dut, drive);

                List<GateChargeChargeDomainSample> cgStampSamples;
                List<GateChargeChargeDomainSample> cgsStampSamples;
                List<GateChargeChargeDomainSample> cgdStampSamples;
                correction.AccumulateCharge(new Range<double>(switching.VgsOff.Value, switching.VgsOn.Value), 1, gateSamples, highCurrentSamples, out cgStampSamples, out cgsStampSamples, out cgdStampSamples);
                List<GateChargeChargeDomainSample> timefittedSamples = Interpolate(jesd24_2, cgStampSamples, cgsStampSamples, cgdStampSamples);
                GetChargeDomain(out chargeDomain, timefittedSamples, cgStampSamples, cgsStampSamples, cgdStampSamples);

                jesd24_2Extraction = new GateChargeJesd24_2Extraction(jesd24_2);

                return true;
            }
            catch (TimeoutException e)
            {
                this.ThrowOnError();
                throw e;
            }
        }

        /// <summary>
        /// Programs the drain pulse (index 1) and records the targets it used. targetId takes the
        /// sign of IdOn and a magnitude of either the maximum Id or the Id derived from IdOn.
        /// Example: IdOn -20 and a derived Id of 15 give targetId -15.
        /// </summary>
        private void IssueDrainSetup(bool maxCurrent, double vdsOff)
        {
            Channel channel = units.HighCurrent.Channel;
            Issue(GetCmm(channel, Cmm.Modes.SmuPath));
            Issue(GetRi(channel));
            Issue(GetRv(channel));

            double targetId = double.NaN;
            double targetVds = double.NaN;
            Issue(GetMcpnx(1, channel,
                           0.0,
                           targetVds = GetHighCurrentVds(units.HighCurrent, vdsOff),
                           targetId = Math.Sign(switching.IdOn.Value) * (maxCurrent
                                          ? GetHighCurrentMaxId(units.HighCurrent)
                                          : GetHighCurrentId(units.HighCurrent, switching.IdOn.Value))));
            // targetId was assigned inside the previous call's arguments, so the delay and width
            // here are computed from the same target.
            Issue(GetMcpnt(channel,
                           GetVdsPeakDelay(units.HighCurrent, targetId, drive),
                           GetVdsPeakWidth(units.HighCurrent, targetId, drive)));

            // Side effects: BiasVds always becomes the issued Vds, and IdOn is lowered to targetId
            // only when its magnitude is smaller; in the example IdOn becomes -15. It is never
            // raised.
            drive.BiasVds = new FullScaleQualifiedDouble(targetVds);
            if (Math.Abs(targetId) < Math.Abs(switching.IdOn.Value))
            {
                switching.IdOn = new FullScaleQualifiedDouble(targetId);
            }
        }

        /// <summary>
        /// Gate pulse (index 2): it runs from GetVgsBase to GetVgsPeak with the drive's Ig, timed
        /// by gate-specific delay and width.
        /// </summary>
        private void IssueGateSetup()
        {
            Channel channel = units.Gate.Channel;
            Issue(GetCmm(channel, Cmm.Modes.SmuPath));
            Issue(GetRi(channel));
            Issue(GetRv(channel));
            Issue(GetMcpnx(2, channel,
                           GetVgsBase(switching, drive),
                           GetVgsPeak(switching, drive),
                           drive.Ig.Value));
            Issue(GetMcpnt(channel,
                           GetVgsPeakDelay(units.Gate, drive),
                           GetVgsPeakWidth(units.Gate, drive)));
        }

        /// <summary>
        /// Load gate pulse (index 3): base and peak are both LoadVgs, so the level stays flat with
        /// no delay for the computed width.
        /// </summary>
        private void IssueLoadGateSetup()
        {
            Channel channel = units.LoadGate.Channel;
            Issue(GetCmm(channel, Cmm.Modes.SmuPath));
            Issue(GetRi(channel));
            Issue(GetRv(channel));
            Issue(GetMcpnx(3, channel,
                           drive.LoadVgs.Value,
                           drive.LoadVgs.Value,
                           drive.LoadIg.Value));
            Issue(GetMcpnt(channel,
                           0.0,
                           GetLoadVgsPeakWidth(units.LoadGate, drive)));
        }


        /// <summary>
        /// Before the trigger, the gate is held at its base level and the load gate at LoadVgs.
        /// Current values come from GetCurrentBase over each channel's off/on range.
        /// </summary>
        private void IssueCurrentLoadPrebias()
        {
            Issue(GetDv(units.Gate.Channel,
                        GetVgsBase(switching, drive),
                        GetCurrentBase(units.Gate, GetVgsBase(switching, drive), GetVgsPeak(switching, drive), drive.Ig.Value)));
            Issue(GetDv(units.LoadGate.Channel,
                        drive.LoadVgs.Value,
                        GetCurrentBase(units.LoadGate, drive.LoadVgsOff.Value, drive.LoadVgsOn.Value, drive.LoadIg.Value)));
        }

        /// <summary>
        /// Only the gate needs prebias here, because the resistive path has no load gate channel.
        /// </summary>
        private void IssueResistiveLoadPrebias()
        {
            Issue(GetDv(units.Gate.Channel,
                        GetVgsBase(switching, drive),
                        GetCurrentBase(units.Gate, GetVgsBase(switching, drive), GetVgsPeak(switching, drive), drive.Ig.Value)));
        }

        #endregion // prepare

        #region post-measurement

        /// <summary>
        /// After the trigger, the load gate returns to LoadVgsOff with the same current value used
        /// in prebias.
        /// </summary>
        private void IssueCurrentLoadPostbias()
        {
            Issue(GetDv(units.LoadGate.Channel,
                        drive.LoadVgsOff.Value,
                        GetCurrentBase(units.LoadGate, drive.LoadVgsOff.Value, drive.LoadVgsOn.Value, drive.LoadIg.Value)));
        }

        /// <summary>
        /// The resistive path has no load gate to return, so there is nothing to restore.
        /// </summary>
        private void IssueResistiveLoadPostbias()
        {
            // Do nothing
        }

        #endregion // post-measurement

        #endregion // implementation

        #endregion // methods

        #region fields

        private readonly GateChargeAdapterConfiguration adapter;
        private readonly GateChargeAdapterCalibrationConfigurator calibration;
        /// <summary>
        /// Derived once from the adapter in the constructor; it supplies the high-current, gate and
        /// load gate channels.
        /// </summary>
        private readonly UnitSet units;
        private readonly IGateChargeDut dut;
        private readonly IGateChargeSwitching switching;

        #region write-read, atomic

        private bool currentLoading;

        #endregion // write-read, atomic

        #region readable, atomic

        private readonly ICurrentLoadGateChargeDrive drive;
        private readonly GateChargeLoadGating loadGating;
        private readonly GateChargeLoadBias loadBias;
        /// <summary>
        /// Replaced at the start of every measurement or retrieval, and possibly by the stored
        /// object after a hit.
        /// </summary>
        private AnalyticJesd24_2 jesd24_2;
        /// <summary>
        /// This field and the next three are replaced by measurements and reset to null
        /// placeholders by RetrieveJesd24_2, always under sync.
        /// </summary>
        private ITimeDomainCurrentLoadGateCharge timeDomain;
        private IChargeDomainMeasuredGateCharge chargeDomain;
        private IGateChargeJesd24_2Extraction jesd24_2Extraction;
        private IGateChargeCorrection correction;
        private readonly IGateChargeStore<string, AnalyticJesd24_2> store;

        #endregion // readable, atomic

        #endregion // fields
    }

    #endregion // class HighCurrentGateCharge
}
