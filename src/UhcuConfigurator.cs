/*
 * Holds a UhcuConfiguration preset chosen through IUhcuConfigurator and applies it to the
 * instrument through the setup context. The setters keep only SMU descriptors found in the
 * combined PfSmuQualifier and HcSmuQualifier list. SetUp turns the preset into an Erpfuhca command
 * and checks unit availability. It then programs the instrument online, or only records the
 * command in Context.Configuration when an OfflineOperationException arises. Two kinds of error
 * found while programming are kept and raised later by ThrowOperableException. Sync works the
 * other way, reading the instrument's current assignment back into the configuration and the
 * preset.
 */
using System;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Intrinsics;
using Agilent.B1500.Instrumentation.Models.AgB220xA.Primitives;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using IUhcuConfigurator = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface.IUhcuConfigurator;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
    public class UhcuConfigurator : PowerFixtureConfigurator, IUhcuConfigurator {
        UhcuConfiguration preset;
        SetupException operableException;

        public UhcuConfigurator(ISetupContext context) : base (context) {
            this.preset = new UhcuConfiguration();
            this.operableException = null;
        }

        #region [ interface IUhcuConfigurator ]

        /// <summary>
        /// The interface setter is the only way to change Enabled, because the public property at
        /// 29 is read-only.
        /// </summary>
        bool IUhcuConfigurator.Enabled {
            get { return this.preset.Enabled; }
            set { this.preset.Enabled = value; }
        }

        public bool Enabled {
            get { return this.preset.Enabled; }
        }

        IDescriptor IUhcuConfigurator.VSmu {
            get { return GetVSmu(); }
            set { SetVSmu(value); }
        }

        IDescriptorSet IUhcuConfigurator.VSmus {
            get { return CreateOptions(GetPfSmusOrHcSmus()); }
        }

        IDescriptor IUhcuConfigurator.ISmu {
            get { return GetISmu(); }
            set { SetISmu(value); }
        }

        IDescriptorSet IUhcuConfigurator.ISmus {
            get { return CreateOptions(GetPfSmusOrHcSmus()); }
        }

        /// <summary>
        /// The caller gets a new object, so replacing its fields does not alter the stored preset.
        /// </summary>
        public UhcuConfiguration Preserve() {
            return new UhcuConfiguration(this.preset);
        }

        /// <summary>
        /// A null argument resets to a default configuration; otherwise a new object built from the
        /// argument is stored, not the argument itself.
        /// </summary>
        public void Restore(UhcuConfiguration preset) {
            this.preset = preset == null
                        ? new UhcuConfiguration()
                        : new UhcuConfiguration(preset);
            return;
        }

        void IUhcuConfigurator.Configure() {
            this.SetUp();
            return;
        }

        #endregion // [ interface IUhcuConfigurator ]

        #region [ implement abstracts ]

        public override void SetUp() {
            Erpfuhca erpfuhca = PredicateErpfuhca();
            // The catch covers AssertAvailability and ConfigureOnline as well, so an
            // OfflineOperationException from any of the three steps falls back to the offline
            // path.
            try {
                AssertAvailability(erpfuhca);
                this.Context.Cuio.AssertOnline();
                ConfigureOnline(erpfuhca);
            } catch (OfflineOperationException) {
                ConfigureOffline(erpfuhca);
                return;
            }
            return;
        }

        /// <summary>
        /// The stored exception is raised at most once: the finally clears it, so a second call
        /// returns without throwing.
        /// </summary>
        public override void ThrowOperableException() {
            if (this.operableException == null)
                return;
            try {
                throw this.operableException;
            } finally {
                this.operableException = null;
            }
        }

        /// <summary>
        /// Records the parameterless Erpfuhca, the same form PredicateErpfuhca builds for a
        /// disabled preset, in the configuration only; nothing is written to the instrument here.
        /// </summary>
        public override void TearDown() {
            Erpfuhca erpfuhca = new Erpfuhca();
            this.Context.Configuration.Configure(erpfuhca);
        }

        #endregion // [ implement abstracts ]

        void ConfigureOnline(Erpfuhca erpfuhca) {
            ErpfuhcmaxQR erpfuhcmaxQR;
            ErpfuhcaQR erpfuhcaQR;
            bool passed;

            // Clearing first means the query replies and the ThrowOnError check below reflect only
            // this exchange.
            this.Context.Cuio.ClearError();
            this.Context.Cuio.ClearBuffer();

            // This query gets an explicit timeout argument of 10 * 1000 = 10000; its Option is
            // passed to Configure at the end.
            erpfuhcmaxQR = ErpfuhcmaxQR.Parse(((IQuery)this.Context.Cuio).QueryAsString(new ErpfuhcmaxQ(), 10 * 1000));
            erpfuhcaQR = ErpfuhcaQR.Parse(((IQuery)this.Context.Cuio).QueryAsString(new ErpfuhcaQ()));
            passed = TestConfiguration(erpfuhca, erpfuhcaQR);

            // Because of the short-circuit, IsFailed queries the instrument only when the readback
            // matched. For example, wanted codes V=1, I=2 with a reply of V=1, I=3 give passed
            // false, and the rewrite happens without that query. The rewrite order is: gate check,
            // parameterless Erpfuhca, Cl with both channels unless Dissolving, then the wanted
            // command.
            if (!passed || IsFailed(erpfuhca)) {
                DisableGateConfiguration(erpfuhca);
                ((ICommandWriter)this.Context.Cuio).Write(new Erpfuhca());
                if (!erpfuhca.Dissolving)
                    ((ICommandWriter)this.Context.Cuio).Write(new Cl(new Channel[] {erpfuhca.VSmu, erpfuhca.ISmu}));
                ((ICommandWriter)this.Context.Cuio).Write(erpfuhca);
            }
            // Only these two exception types are kept for ThrowOperableException; any other
            // propagates and skips the Configure call below.
            try {
                ThrowOnError();
            } catch (AgN1265AEepromCrcException e) {
                this.operableException = e;
            } catch (PowerFixtureUhcuSelfTestFailedException e) {
                this.operableException = e;
            }
            this.Context.Configuration.Configure(erpfuhca, erpfuhcmaxQR.Option);
            return;
        }

        void ConfigureOffline(Erpfuhca erpfuhca) {
            this.Context.Configuration.Configure(erpfuhca);
            return;
        }

        /// <summary>
        /// Never returns null; an unset channel is reported as the shared empty descriptor.
        /// </summary>
        IDescriptor GetVSmu() {
            return this.preset.VSmu != null
                 ? this.preset.VSmu
                 : PowerFixtureConfigurator.empty;
        }

        /// <summary>
        /// Matching is by name against the current list, so a null or unknown descriptor stores
        /// null, and a match stores the list's own descriptor, not the argument.
        /// </summary>
        void SetVSmu(IDescriptor value) {
            SmuDescriptorSet dss = GetPfSmusOrHcSmus();
            string name = value == null
                        ? String.Empty
                        : value.Name;
            int index = DescriptorFinder.IndexOf(name, dss);
            this.preset.VSmu = index < 0
                             ? null
                             : dss[index];
            return;
        }

        IDescriptor GetISmu() {
            return this.preset.ISmu != null
                 ? this.preset.ISmu
                 : PowerFixtureConfigurator.empty;
        }

        void SetISmu(IDescriptor value) {
            SmuDescriptorSet dss = GetPfSmusOrHcSmus();
            string name = value == null
                        ? String.Empty
                        : value.Name;
            int index = DescriptorFinder.IndexOf(name, dss);
            this.preset.ISmu = index < 0
                             ? null
                             : dss[index];
            return;
        }

        SmuDescriptorSet GetPfSmus() {
            return GetSmus<PfSmuQualifier>();
        }

        SmuDescriptorSet GetPfSmusOrHcSmus() {
            SmuDescriptorSet dss = GetSmus<PfSmuQualifier>();
            dss.Add(GetSmus<HcSmuQualifier>());
            return dss;
        }

        /// <summary>
        /// When the preset is disabled, its VSmu and ISmu are ignored and a parameterless command
        /// results.
        /// </summary>
        Erpfuhca PredicateErpfuhca() {
            return this.preset.Enabled
                 ? new Erpfuhca(PredicateChannel(this.preset.VSmu),
                                PredicateChannel(this.preset.ISmu))
                 : new Erpfuhca();
        }

        bool TestConfiguration(Erpfuhca erpfuhca, ErpfuhcaQR erpfuhcaQR) {
            return (erpfuhca.VSmuCode == erpfuhcaQR.Vsmu)
                && (erpfuhca.ISmuCode == erpfuhcaQR.Ismu);
        }

        void DisableGateConfiguration(Erpfuhca erpfuhca) {
            this.Context.Cuio.ClearBuffer();
            ((ICommandWriter)this.Context.Cuio).Write(new ErpfgaQ());
            ErpfgaQR erpfga = ErpfgaQR.Parse(((IResponseReader)this.Context.Cuio).ReadAsString());
            if ((erpfuhca.VSmuCode == erpfga.Gsmu) || (erpfuhca.ISmuCode == erpfga.Gsmu)) {
                ((ICommandWriter)this.Context.Cuio).Write(new Erpfga());
            }
        }

        /// <summary>
        /// Availability is asserted only for an enabled preset.
        /// </summary>
        void AssertAvailability(Erpfuhca erpfuhca) {
            if (this.preset.Enabled) {
                UnitComposition composition = new UnitComposition(this.Context.Configuration);
                composition.AssertAvailability(erpfuhca, this.preset.VSmu, this.preset.ISmu);
            }
            return;
        }

        /// <summary>
        /// Dissolving returns false before VSmu is read. Otherwise the query runs for the VSmu slot
        /// with Execution off, and the result is true when that slot number appears in FailedSlots.
        /// The ISmu slot is not checked.
        /// </summary>
        bool IsFailed(Erpfuhca erpfuhca) {
            if (erpfuhca.Dissolving)
                return false;
            TstQ tstQ = new TstQ();
            tstQ.SlotCode = erpfuhca.VSmu.Number;
            tstQ.Execution = Switch.Off; 
            ((ICommandWriter)this.Context.Cuio).Write(tstQ);
            TstQR tstQR = TstQR.Parse(((IResponseReader)this.Context.Cuio).ReadAsString());
            return Array.Exists(
                tstQR.FailedSlots,
                slot => slot.Number == erpfuhca.VSmu.Number);
        }

        #region [ sync ]

        public void Sync() {
            Erpfuhca erpfuhca = new Erpfuhca();
            ErpfuhcmaxQR erpfuhcmaxQR;
            ErpfuhcaQR erpfuhcaQR;

            this.Context.Cuio.ClearError();
            this.Context.Cuio.ClearBuffer();

            erpfuhcmaxQR = ErpfuhcmaxQR.Parse(((IQuery)this.Context.Cuio).QueryAsString(new ErpfuhcmaxQ(), 10 * 1000));
            erpfuhcaQR = ErpfuhcaQR.Parse(((IQuery)this.Context.Cuio).QueryAsString(new ErpfuhcaQ()));

            if (erpfuhcaQR.Vsmu > 0)
                erpfuhca.VSmuCode = erpfuhcaQR.Vsmu;
            if (erpfuhcaQR.Ismu > 0)
                erpfuhca.ISmuCode = erpfuhcaQR.Ismu;

            this.Context.Configuration.Configure(erpfuhca, erpfuhcmaxQR.Option);
            this.preset.VSmu = FindRawSmuDescriptor(erpfuhcaQR.Vsmu);
            this.preset.ISmu = FindRawSmuDescriptor(erpfuhcaQR.Ismu);
            return;
        }

        #endregion // [ sync ]

    }

}
