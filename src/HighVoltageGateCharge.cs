/*
 * Runs one switching measurement on a high-voltage channel and a gate channel, and turns the
 * sampled waveforms into time-domain, corrected charge-domain and extraction results. The
 * extraction input is cached per targeting() key. Construction sets every result to a placeholder
 * that reads as NaN. MeasureSwitching holds the sync lock, the Cuio context lock and an
 * error-handling scope, then routes the adapter, enables extended command mode and measures, and
 * restores the instrument in a finally block. RetrieveJesd24_2 resets all results and brings back
 * only the cached AnalyticJesd24_2 and its extraction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Agilent.B1500.Instrumentation.Bus.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.ObjectModels;
using Ch = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Channel;
using TimeoutException = Agilent.B1500.Instrumentation.Bus.ServiceInterface.TimeoutException;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public sealed class HighVoltageGateCharge : GateChargeSetup, IHighVoltageGateCharge, IGateChargeAbortable, IGateChargeRetrievable
    {
        readonly GateChargeAdapterConfiguration adapter;
        readonly GateChargeAdapterCalibrationConfigurator calibration;
        readonly GateChargeSetup.UnitSet units;
        readonly IGateChargeDut dut;
        readonly IGateChargeSwitching switching;
        readonly IGateChargeDrive drive;
        AnalyticJesd24_2 jesd24_2;
        ITimeDomainGateCharge timeDomain;
        IChargeDomainMeasuredGateCharge chargeDomain;
        IGateChargeJesd24_2Extraction jesd24_2Extraction;
        IGateChargeCorrection correction;
        /// <summary>
        /// Keyed by targeting(). The entry is removed at the start of each measurement and written
        /// back only when the measurement completes.
        /// </summary>
        readonly IGateChargeStore<string, AnalyticJesd24_2> store;

        public HighVoltageGateCharge(ISetupContext context, GateChargeAdapterConfiguration adapter, GateChargeAdapterCalibrationConfigurator calibration, IGateChargeDut dut, IGateChargeSwitching switching) : base(context)
        {
            this.adapter = Verify.NotNull(adapter);
            this.calibration = Verify.NotNull(calibration);
            this.units = GetUnits(this.adapter);
            this.dut = Verify.NotNull(dut);
            this.switching = Verify.NotNull(switching);
            // The drive is built once from fixed arguments and is readonly, so every measurement
            // and the router selection read the same drive values.
            this.drive = new GateChargeDrive(0.005, 0.0, -3.0, 0.5, 50.0E-6, 400.0E-6, 0.0);
            this.jesd24_2 = new AnalyticJesd24_2(this.dut, this.switching);
            this.timeDomain = new NullTimeDomainGateCharge();
            this.chargeDomain = new NullChargeDomainMeasuredGateCharge();
            this.jesd24_2Extraction = new NullGateChargeJesd24_2Extraction();
            this.correction = new NullGateChargeCorrection();
            this.store = new GateChargeStore<string, AnalyticJesd24_2>();
        }

        /// <summary>
        /// Each getter reads under sync, so a read waits until any running MeasureSwitching or
        /// RetrieveJesd24_2 call has finished reassigning the fields.
        /// </summary>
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

        public IGateChargeDrive Drive
        {
            get
            {
                lock (sync)
                {
                    return drive;
                }
            } 
        }

        public ITimeDomainGateCharge TimeDomain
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

        public bool MeasureSwitching()
        {
            lock (sync)
            {
                using (Cuio.LockContext(contextLockTimeout)) using (AllocateErrorHandling())
                {
                    return PerformSwitchingMeasurement();
                }
            }
        }

        public bool ExtractJesd24_2()
        {
            lock (sync)
            {
                // Computes nothing itself. It only checks the current extraction: it throws
                // GateChargeJesd24_2ExtractionFailedException when QgOn is NaN and otherwise
                // returns true.
                if (double.IsNaN(jesd24_2Extraction.QgOn.Value))
                {
                    throw new GateChargeJesd24_2ExtractionFailedException();
                }

                return true;
            }
        }

        public bool RetrieveJesd24_2()
        {
            lock (sync)
            {
                // Every result is reset first, so a miss leaves placeholders and a fresh
                // AnalyticJesd24_2 rather than data from an earlier measurement. The time-domain,
                // charge-domain and correction results stay placeholders even on a hit.
                chargeDomain = new NullChargeDomainMeasuredGateCharge();
                timeDomain = new NullTimeDomainGateCharge();
                jesd24_2Extraction = new NullGateChargeJesd24_2Extraction();
                correction = new NullGateChargeCorrection();
                jesd24_2 = new AnalyticJesd24_2(dut, switching);

                // Retrieve
                bool found = store.Retrieve(targeting(), ref jesd24_2);
                // On a hit the stored instance replaces jesd24_2 through the ref argument, and the
                // extraction is rebuilt from it.
                if (found)
                {
                    jesd24_2Extraction = new GateChargeJesd24_2Extraction(jesd24_2);
                }
                return found;
            }
        }

        private bool PerformSwitchingMeasurement()
        {
            // The router is chosen from units and drive.RgExt. Disposing it at the end of the
            // using block runs its release step after the finally block's restore commands.
            using (adapter.Adapter.GetRouter(units, drive.RgExt.Value).Route(Cuio))
            {
                Cuio.EnterExtendedCommandMode();
                Issue(new XxParam3(XxParam3.Mode.Enabled));
                Issue(new XxParam4(XxParam4.Mode.Enabled));

                try
                {
                    // Remove
                    store.Remove(targeting());
                    // The old entry is removed before measuring, so an aborted or failing run
                    // leaves no stale result under this key. A false return from
                    // MeasureSmuLoadSwitching skips the Store.
                    jesd24_2 = new AnalyticJesd24_2(dut, switching);

                    if (MeasureSmuLoadSwitching() == false)
                    {
                        return false;
                    }
                    
                    // Store
                    store.Store(targeting(), jesd24_2);
                    return true;

                }
                finally
                {
                    // Restore
                    Issue(new XxParam4());
                    Issue(new XxParam3());
                    Cuio.ExitExtendedCommandMode();
                    Issue(new In());
                }
            }

        }

        private bool MeasureSmuLoadSwitching()
        {
            units.ChannelHighVoltage(Cuio);
            this.ThrowOnError();

            // Abortable!
            if (aborting() == true)
            {
                // An abort here returns false after channel selection but before any bias or setup
                // command is issued.
                return false;
            }

            Issue(new Wncc());

            IssueDrainSetup();
            IssueGateSetup();
            IssuePrebias();

            // Both samplers get the same duration from GetSamplingDuration(drive), and both are
            // armed before Xe is issued.
            IGateChargeSmuSampler drain = new GateChargeSmuSampler<Smu>(Context, units.HighVoltage);
            IGateChargeSmuSampler gate = new GateChargeSmuSampler<Smu>(Context, units.Gate);
            double actual = GetSamplingDuration(drive);
            drain.Duration = actual;
            gate.Duration = actual;
            drain.Arm();
            gate.Arm();

            Issue(GetMcpt(0.0, 0.0, 0.0, 1));
            Issue(GetFmt(Fmt.Formats.Ascii, Fmt.Modes.XValue));
            Issue(GetMm27());

            this.ThrowOnError();
            // Pending errors are checked and the buffer is cleared before Xe, so nothing left from
            // earlier commands remains in it when the run starts.
            Cuio.ClearBuffer();

            Issue(new Xe());

            IssuePostbias();

            try
            {
                List<GateChargeTimeDomainSample> vd = drain.Feed();
                List<GateChargeTimeDomainSample> vg = gate.Feed();

                GetTimeDomain(out timeDomain, vg, vd);
                GetCorrection(out correction, adapter.Adapter, calibration, dut, drive);

                List<GateChargeChargeDomainSample> qg, vgs, id;

                // Charge is accumulated over the range from switching.VgsOff to switching.VgsOn.
                // This produces matching qg, vgs and id lists, which both Interpolate and
                // GetChargeDomain use.
                correction.AccumulateCharge(new Range<double>(switching.VgsOff.Value, switching.VgsOn.Value), 1, vg, vd, out qg, out vgs, out id);

                var jesdvgs = Interpolate(jesd24_2, qg, vgs, id);

                GetChargeDomain(out chargeDomain, jesdvgs, qg, vgs, id);
                jesd24_2Extraction = new GateChargeJesd24_2Extraction(jesd24_2);
            }
            catch (TimeoutException ex)
            {
                // On a sampling timeout, a pending instrument error is thrown in place of the
                // timeout; if there is none, the timeout is rethrown.
                this.ThrowOnError();
                throw ex;
            }

            return true;
        }

        private void IssueDrainSetup()
        {
            var id = this.units.HighVoltage.Channel;

            Issue(GetCmm(id, Cmm.Modes.IntegralCapacitance));
            Issue(GetRi(id));
            Issue(GetRv(id));

            double holdoffduration = double.NaN;
            // The value from GetHighVoltageId is passed as the last GetMcpnx argument and is also
            // kept in holdoffduration, which the next line uses for the peak width. The drain's
            // base and peak both use VdsOff.
            Issue(GetMcpnx(1, id, switching.VdsOff.Value, switching.VdsOff.Value, holdoffduration = GetHighVoltageId(this.units.HighVoltage, switching)));
            Issue(GetMcpnt(id, 0.0, GetVdsPeakWidth(this.units.HighVoltage, holdoffduration, drive)));
        }

        private void IssueGateSetup()
        {
            var id = this.units.Gate.Channel;

            Issue(GetCmm(id, Cmm.Modes.IntegralCapacitance));
            Issue(GetRi(id));
            Issue(GetRv(id));
            // The gate uses index 2 where the drain uses 1. Its base and peak voltages come from
            // GetVgsBase and GetVgsPeak, and drive.Ig is the current value.
            Issue(GetMcpnx(2, id, GetVgsBase(switching, drive), GetVgsPeak(switching, drive), drive.Ig.Value));

            Issue(GetMcpnt(id, GetVgsPeakDelay(this.units.Gate, drive), GetVgsPeakWidth(this.units.Gate, drive)));
        }

        private void IssuePrebias()
        {
            // Before the run, the gate is held at its base voltage and the drain at VdsOff. Each
            // gets a current from GetCurrentBase, computed from the same values its setup used.
            Issue(GetDv(this.units.Gate.Channel, GetVgsBase(switching, drive), GetCurrentBase(this.units.Gate, GetVgsBase(switching, drive), GetVgsPeak(switching, drive), drive.Ig.Value)));
            Issue(GetDv(this.units.HighVoltage.Channel, switching.VdsOff.Value, GetCurrentBase(this.units.HighVoltage, switching.VdsOff.Value, switching.VdsOff.Value, GetHighVoltageId(this.units.HighVoltage, switching))));
        }

        private void IssuePostbias()
        {
            // After Xe only the high-voltage channel is forced, to 0.0, reusing its prebias
            // current value; the gate is not changed here.
            Issue(GetDv(this.units.HighVoltage.Channel, 0.0, GetCurrentBase(this.units.HighVoltage, switching.VdsOff.Value, switching.VdsOff.Value, GetHighVoltageId(this.units.HighVoltage, switching))));
        }
    }
}
