/*
 * Keeps the chosen high-current SMU for a power fixture and turns it into an Erpfhca command. The
 * selection lives in an HcuConfiguration preset, which Preserve and Restore copy out and in. SetUp
 * builds the command from the preset and checks unit availability. When online, it writes the
 * command to the instrument only if the queried state differs, then records it in the context
 * configuration. When offline, it only records the command. Two fixture errors found after writing
 * are stored and thrown later by ThrowOperableException instead of stopping setup. Sync reads the
 * instrument's current setting back into both the context configuration and the preset.
 */
using System;

using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

using ICommand = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ICommand;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class HcuConfigurator : PowerFixtureConfigurator, IHcuConfigurator
    {
        /// <summary>
        /// Holds the current selection; Preserve and Restore exchange only copies, so outside code
        /// never holds this instance.
        /// </summary>
        private HcuConfiguration preset;
        /// <summary>
        /// Error captured during online setup, kept until ThrowOperableException throws it and
        /// clears it.
        /// </summary>
        private SetupException operableException;

        public HcuConfigurator(ISetupContext context)
            : base(context)
        {
            // The new preset starts empty, and the next call selects the first available
            // high-current SMU, leaving none selected if the list is empty.
            this.preset = new HcuConfiguration();
            this.SetHcSmu();
            this.operableException = null;
        }

        IDescriptor IHcuConfigurator.HcSmu
        {
            get
            {
                return this.GetHcSmu();
            }

            // A null value, or a name that matches no available SMU, clears the selection instead
            // of falling back to the first SMU as Restore does.
            set
            {
                this.SetHcSmu(value);
            }
        }

        IDescriptorSet IHcuConfigurator.HcSmus
        {
            get
            {
                return CreateOptions(this.GetHcSmus());
            }
        }

        public HcuConfiguration Preserve()
        {
            return new HcuConfiguration(this.preset);
        }

        public void Restore(HcuConfiguration preset)
        {
            // A null argument resets to an empty configuration rather than failing. The default
            // channel is picked when no channel is selected, so a usable selection remains.
            this.preset = (preset == null) ? new HcuConfiguration() : new HcuConfiguration(preset);
            if (this.preset.HcSmu == null)
            {
                this.SetHcSmu();
            }
        }

        void IHcuConfigurator.Configure()
        {
            this.SetUp();
        }

        public override void SetUp()
        {
            // The command is built before the try block so that both the online and the offline
            // path apply the same command.
            Erpfhca erpfhca = this.PredicateErpfhca();

            try
            {
                this.AssertAvailability(erpfhca);
                Context.Cuio.AssertOnline();
                this.ConfigureOnline(erpfhca);
            }
            catch (OfflineOperationException)
            {
                // An OfflineOperationException from the availability check, the online assertion
                // or the online configuration leads here, where the command is only recorded in
                // the context configuration.
                this.ConfigureOffline(erpfhca);
            }
        }

        public override void ThrowOperableException()
        {
            SetupException ex = this.operableException;

            if (ex == null)
            {
                return;
            }

            // The finally clears the field even as the exception leaves, so each stored error is
            // thrown at most once.
            try
            {
                throw ex;
            }
            finally
            {
                this.operableException = null;
            }
        }

        public override void TearDown()
        {
            // Records an Erpfhca built with no arguments in the context configuration; nothing is
            // written to the instrument here.
            Context.Configuration.Configure(new Erpfhca());
        }

        private void ConfigureOnline(Erpfhca erpfhca)
        {
            // Clears pending errors and buffered data before the query, so the reply that is
            // parsed belongs to this query.
            Context.Cuio.ClearError();
            Context.Cuio.ClearBuffer();

            ErpfhcaQR current = ErpfhcaQR.Parse(Context.Cuio.QueryAsString(new ErpfhcaQ()));

            if (!this.TestConfiguration(erpfhca, current))
            {
                // When the command is not dissolving, a Cl command for the chosen channel is
                // written before the new setting.
                if (!erpfhca.Dissolving)
                {
                    Context.Cuio.Write(new Cl(new Channel[] { erpfhca.HcSmu }));
                }

                Context.Cuio.Write(erpfhca);
            }

            // Only these two exception types are stored for later; any other error from
            // ThrowOnError propagates and skips the configuration record below.
            try
            {
                this.ThrowOnError();
            }
            catch (AgN1265AEepromCrcException ex)
            {
                this.operableException = ex;
            }
            catch (PowerFixtureUhcuSelfTestFailedException ex)
            {
                this.operableException = ex;
            }

            // Reached even when a fixture error was stored, so the context configuration still
            // records the command that was written.
            Context.Configuration.Configure(erpfhca);
        }

        private void ConfigureOffline(Erpfhca erpfhca)
        {
            Context.Configuration.Configure(erpfhca);
        }

        private IDescriptor GetHcSmu()
        {
            if (this.preset.HcSmu != null)
            {
                return this.preset.HcSmu;
            }

            // With no selection, the getter returns empty rather than null.
            return empty;
        }

        private void SetHcSmu(IDescriptor value)
        {
            SmuDescriptorSet descriptors = this.GetHcSmus();

            // A null value is looked up by the empty string; an index below zero, as for an
            // unknown name, makes the selection null.
            int index = DescriptorFinder.IndexOf((value == null) ? string.Empty : value.Name, descriptors);

            this.preset.HcSmu = (index < 0) ? null : descriptors[index];
        }

        private void SetHcSmu()
        {
            SmuDescriptorSet descriptors = this.GetHcSmus();

            if (descriptors.Count > 0)
            {
                this.preset.HcSmu = descriptors[0];
            }
        }

        private SmuDescriptorSet GetHcSmus()
        {
            return this.GetSmus<HcSmuQualifier>();
        }

        private Erpfhca PredicateErpfhca()
        {
            return new Erpfhca(PredicateChannel(this.preset.HcSmu));
        }

        private bool TestConfiguration(Erpfhca erpfhca, ErpfhcaQR erpfhcaQR)
        {
            // Only the SMU code is compared: if the command's code equals the queried Hcsmu,
            // nothing is written to the instrument.
            return erpfhca.HcSmuCode == erpfhcaQR.Hcsmu;
        }

        private void AssertAvailability(Erpfhca erpfhca)
        {
            UnitComposition composition = new UnitComposition(Context.Configuration);

            // The availability check uses a unit composition built from the context configuration
            // and runs before the online assertion.
            composition.AssertAvailability(erpfhca, this.preset.HcSmu);
        }

        public void Sync()
        {
            Erpfhca erpfhca = new Erpfhca();

            Context.Cuio.ClearError();
            Context.Cuio.ClearBuffer();

            ErpfhcaQR erpfhcaQR = ErpfhcaQR.Parse(Context.Cuio.QueryAsString(new ErpfhcaQ()));

            // Only a positive queried code is copied; a code of zero or less leaves the Erpfhca
            // built with no arguments.
            if (erpfhcaQR.Hcsmu > 0)
            {
                erpfhca.HcSmuCode = erpfhcaQR.Hcsmu;
            }

            Context.Configuration.Configure(erpfhca);

            // The lookup uses the raw queried code even when it is zero or less, so the preset
            // takes whatever FindRawSmuDescriptor returns for that code.
            this.preset.HcSmu = this.FindRawSmuDescriptor(erpfhcaQR.Hcsmu);
        }
    }

    public sealed class HcuConfiguration : ICloneable
    {
        private SmuDescriptor hcSmu;

        public HcuConfiguration()
        {
            this.hcSmu = null;
        }

        /// <summary>
        /// A null source throws via Throw.ForNull; the copy shares the same descriptor object as
        /// the source.
        /// </summary>
        public HcuConfiguration(HcuConfiguration x)
        {
            Throw.ForNull(x);

            this.hcSmu = x.hcSmu;
        }

        public SmuDescriptor HcSmu
        {
            get
            {
                return this.hcSmu;
            }

            set
            {
                this.hcSmu = value;
            }
        }

        public object Clone()
        {
            return new HcuConfiguration(this);
        }
    }
}
