/*
 * Models a unit pair made of a V-SMU slot and an I-SMU slot, and configures it through a setup.
 * Uhve owns one UhvuConfigurator and forwards SetUp and TearDown to it. The configurator keeps a
 * UhvuConfiguration preset and turns it into an Eruhva command. SetUp writes that command to the
 * instrument when online and otherwise only records it in the context configuration. Uhvu and its
 * collection types hold the discovered units and make their descriptors, data decoders and ports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Setup whose only work is done by its single UhvuConfigurator, created from the same context
    /// in the constructor.
    /// </summary>
    public class Uhve : Setup
        , IUhve
    {
        private UhvuConfigurator uhvu;

        public Uhve(ISetupContext context)
            : base(context)
        {
            this.uhvu = new UhvuConfigurator(context);
        }

        /// <summary>
        /// The explicit interface property and the public property return the same configurator
        /// instance, so a preset set through either view is seen by both.
        /// </summary>
        IUhvuConfigurator IUhve.Uhvu
        {
            get { return this.uhvu; }
        }

        public UhvuConfigurator Uhvu
        {
            get { return this.uhvu; }
        }

        public override void SetUp()
        {
            this.uhvu.SetUp();
        }

        public void TearDown()
        {
            this.uhvu.TearDown();
        }
    }

    /// <summary>
    /// Base for unit configurators: it picks SMU descriptors by qualifier type from the context's
    /// maps, turns descriptors into channels, and builds the option lists offered for selection.
    /// </summary>
    public abstract class UhveConfigurator : Setup
    {
        /// <summary>
        /// Shared blank descriptor that getters return when nothing is selected, so callers get a
        /// non-null value.
        /// </summary>
        protected static readonly IDescriptor empty = new Descriptor();

        public abstract void TearDown();

        protected UhveConfigurator(ISetupContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Uses the maskless map by default, so SMUs hidden by the mask are still offered.
        /// </summary>
        protected SmuDescriptorSet GetSmus<T>()
            where T : SmuQualifier
        {
            return this.GetSmus<T>(false);
        }

        /// <summary>
        /// Keeps, in map order, each descriptor whose Qualifier is an instance of T; a subclass of
        /// T matches too. The result is a new set, so adding to it leaves the map untouched.
        /// </summary>
        protected SmuDescriptorSet GetSmus<T>(bool masked)
            where T : SmuQualifier
        {
            SmuDescriptorSet subject = new SmuDescriptorSet();
            SmuDescriptorSet set = masked ? this.Context.Configuration.Map.GetSmuDescriptors()
                                        : this.Context.Configuration.MasklessMap.GetSmuDescriptors();

            for (int p = 0; p < set.Count; p++)
            {
                SmuDescriptor descriptor = set[p];
                if (descriptor.Qualifier is T)
                {
                    subject.Add(descriptor);
                }
            }
            return subject;
        }

        protected Channel PredicateChannel(SmuDescriptor smu)
        {
            return this.PredicateChannel(smu, false);
        }

        /// <summary>
        /// A null descriptor gives Channel.Null rather than an error. A descriptor the chosen map
        /// cannot resolve raises ArgumentOutOfRangeException, which is rethrown as
        /// InvalidResourceDescriptorException carrying the descriptor.
        /// </summary>
        protected Channel PredicateChannel(SmuDescriptor smu, bool masked)
        {
            try
            {
                return smu == null ? Channel.Null : masked ? this.Context.Configuration.Map[smu].Channel
                                                        : this.Context.Configuration.MasklessMap[smu].Channel;
            }
            catch (ArgumentOutOfRangeException)
            {
                throw new InvalidResourceDescriptorException(smu);
            }
        }

        protected static IDescriptorSet CreateOptions(SmuDescriptorSet smus)
        {
            return CreateOptions(smus, 1);
        }

        /// <summary>
        /// The blank descriptors come first, then the SMUs in their given order. For example, two
        /// SMUs with empties 1 give three options, with the blank at index 0. An empties value of
        /// zero or less adds no blanks.
        /// </summary>
        protected static IDescriptorSet CreateOptions(SmuDescriptorSet smus, int empties)
        {
            DescriptorSet options = new DescriptorSet();
            for (; 0 < empties; empties--)
            {
                options.Add(new Descriptor());
            }
            for (int p = 0; p < smus.Count; p++)
            {
                options.Add(smus[p]);
            }
            return options;
        }
    }

    /// <summary>
    /// XmlSerializer needs the public parameterless constructor below; that constructor leaves ISmu
    /// as ModuleSlot.Null and uses standard traits.
    /// </summary>
    [XmlRootAttribute("Uhvu", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class Uhvu : Smu, IUhvu
    {
        /// <summary>
        /// Factory chosen at construction, so CreateDescriptor makes the descriptor kind that
        /// matches the traits type.
        /// </summary>
        private delegate SmuDescriptor Describing(int number);

        private readonly SmuTraits traits;
        private readonly Describing describing;
        private readonly ModuleSlot iSmu;

        /// <summary> Constructs default. </summary>
        public Uhvu()
        {
            this.traits = new UhvuTraits();
            this.describing = new Describing(DescribeUhvu);
            this.iSmu = ModuleSlot.Null;
        }

        public Uhvu(ModuleSlot vSmu, ModuleSlot iSmu)
            : this(vSmu, iSmu, new UhvuTraits(), null)
        {
            ;
        }

        /// <summary>
        /// The exact Uhvu20kVTraits match makes this chain to the 20kV overload, which selects
        /// DescribeUhvu20kV.
        /// </summary>
        public Uhvu(ModuleSlot vSmu, ModuleSlot iSmu, Uhvu20kVTraits traits)
            : this(vSmu, iSmu, traits, null)
        {
            ;
        }

        public Uhvu(ModuleSlot vSmu, ModuleSlot iSmu, UhvuTraits traits, string revision)
            : base(vSmu, revision)
        {
            this.traits = Verify.NotNull(traits);
            this.describing = new Describing(DescribeUhvu);
            this.iSmu = Verify.NotNull(iSmu);
        }

        public Uhvu(ModuleSlot vSmu, ModuleSlot iSmu, Uhvu20kVTraits traits, string revision)
            : base(vSmu, revision)
        {
            this.traits = Verify.NotNull(traits);
            this.describing = new Describing(DescribeUhvu20kV);
            this.iSmu = Verify.NotNull(iSmu);
        }

        public override SmuTraits Traits
        {
            get { return this.traits; }
        }

        public ModuleSlot ISmu
        {
            get { return this.iSmu; }
        }

        public override SmuMonitorDataDecoder CreateImDataDecoder(DatumDescriptor datum)
        {
            return new UhvuImDataDecoder(datum);
        }

        /// <summary>
        /// QueryIOffsetInfo decides the decoder: a null result gives the plain decoder, and any
        /// offset info gives the adjusted decoder built with that info.
        /// </summary>
        public override SmuMonitorDataDecoder CreateImDataDecoder(DatumDescriptor datum, SmuImRanging ranging, Ait ait)
        {
            SmuIOffsetInfo info = this.QueryIOffsetInfo(ranging, ait);
            return info == null ? (SmuMonitorDataDecoder)new UhvuImDataDecoder(datum) : new UhvuImAdjustedDataDecoder(datum, info);
        }

        public override SmuMonitorDataDecoder CreateVmDataDecoder(DatumDescriptor datum)
        {
            return new UhvuVmDataDecoder(datum);
        }

        public override SmuDescriptor CreateDescriptor(int number)
        {
            return this.describing(number);
        }

        protected override string GetModel()
        {
            return "B1514A";
        }

        /// <summary>
        /// Auto ranging with a 10 mA limit is the equivalent this unit reports.
        /// </summary>
        protected override SmuImLimitedAutoRanging GetImAutoRangingEquivalent()
        {
            return new SmuIm10mALimitedAutoRanging();
        }

        private static SmuDescriptor DescribeUhvu(int number)
        {
            return SmuDescriptor.CreateUhvu(number);
        }

        private static SmuDescriptor DescribeUhvu20kV(int number)
        {
            return SmuDescriptor.CreateUhvu20kV(number);
        }
    }

    /// <summary>
    /// Public collection wrapper around a UhvuCollectionCore. Each constructor and ToCore clone the
    /// core, so a caller's core and this collection never share one list.
    /// </summary>
    public class UhvuCollection : ChannelUnitCollection
        , IChannelUnitCollectable
        , IUhvuCollection
    {
        private UhvuCollectionCore core;

        public UhvuCollection()
        {
            this.core = new UhvuCollectionCore();
        }

        public UhvuCollection(UhvuCollectionCore core)
        {
            this.core = (UhvuCollectionCore)Verify.NotNull(core).Clone();
        }

        protected UhvuCollection(UhvuCollection x)
            : base(x)
        {
            this.core = (UhvuCollectionCore)x.core.Clone();
        }

        IUhvu IUhvuCollection.this[int index]
        {
            get { return this.core[index]; }
        }

        public Uhvu this[int index]
        {
            get { return this.core[index]; }
        }

        public override object Clone()
        {
            return new UhvuCollection(this);
        }

        public UhvuCollectionCore ToCore()
        {
            return (UhvuCollectionCore)this.core.Clone();
        }

        ChannelUnit[] IChannelUnitCollectable.ToArray()
        {
            return this.ToArray();
        }

        public Uhvu[] ToArray()
        {
            return this.core.ToArray();
        }

        public bool Collect(ModuleSlot slot, UntQR untQR)
        {
            bool dirty = false;
            return dirty;
        }

        /// <summary>
        /// Replaces every registered unit that uses either slot of the new unit. An existing unit
        /// is removed when its Slot or ISmu equals the new unit's Slot or ISmu. For example, an
        /// existing pair (1,2) is dropped when (2,3) is registered.
        /// </summary>
        public void Register(Uhvu smu)
        {
            Throw.ForNull(smu);

            ModuleSlot[] slots = new ModuleSlot[]
            {
                smu.Slot,
                smu.ISmu
            };

            // Walks from the end so that RemoveAt does not shift indices still to be visited.
            for (int p = this.core.Count; 0 < p; )
            {
                Uhvu u = this.core[--p];
                if (0 <= Array.IndexOf<ModuleSlot>(slots, u.Slot)
                        || 0 <= Array.IndexOf<ModuleSlot>(slots, u.ISmu))
                {
                    this.core.RemoveAt(p);
                }
            }
            this.core.Add(smu);
        }

        /// <summary>
        /// Gives the base class the live core, not a clone, so base operations act on this
        /// collection's contents.
        /// </summary>
        protected override ChannelUnitCollectionCore GetCore()
        {
            return this.core;
        }
    }

    [XmlRootAttribute("UhvuCollectionCore", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class UhvuCollectionCore : ChannelUnitCollectionCore
    {
        public UhvuCollectionCore()
        {
            ;
        }

        protected UhvuCollectionCore(UhvuCollectionCore x)
            : base(x)
        {
            ;
        }

        /// <summary>
        /// The setter rejects null and duplicate entries through VerifyNoNullNoDup before clearing,
        /// so a rejected array leaves the old contents in place.
        /// </summary>
        public Uhvu[] Uhvus
        {
            get
            {
                return this.ToArray();
            }
            set
            {
                ChannelUnitCollectionCore.VerifyNoNullNoDup(value);
                this.Clear();
                this.AddRange(value);
            }
        }

        public new Uhvu this[int index]
        {
            get { return (Uhvu)base[index]; }
        }

        public override object Clone()
        {
            return new UhvuCollectionCore(this);
        }

        public new Uhvu[] ToArray()
        {
            return (Uhvu[])this.ToArray(typeof(Uhvu));
        }

        public void Add(Uhvu unit)
        {
            base.Add(unit);
        }
    }

    /// <summary>
    /// Plain value holder for the configurator preset. It starts disabled with no V-SMU or I-SMU
    /// chosen.
    /// </summary>
    public sealed class UhvuConfiguration : ICloneable
    {
        private bool enabled;
        private SmuDescriptor vSmu;
        private SmuDescriptor iSmu;

        public UhvuConfiguration()
        {
            this.enabled = false;
            this.vSmu = null;
            this.iSmu = null;
        }

        /// <summary>
        /// Rejects null through Throw.ForNull, then copies the flag and both descriptor fields.
        /// </summary>
        public UhvuConfiguration(UhvuConfiguration x)
        {
            Throw.ForNull(x);
            this.enabled = x.enabled;
            this.vSmu = x.vSmu;
            this.iSmu = x.iSmu;
        }

        public bool Enabled
        {
            get { return this.enabled; }
            set { this.enabled = value; }
        }

        public SmuDescriptor VSmu
        {
            get { return this.vSmu; }
            set { this.vSmu = value; }
        }

        public SmuDescriptor ISmu
        {
            get { return this.iSmu; }
            set { this.iSmu = value; }
        }

        public object Clone()
        {
            return new UhvuConfiguration(this);
        }
    }

    /// <summary>
    /// Holds the user's selection as a preset. The selection is validated only against the current
    /// map's candidate SMUs when it is set, and it is applied to the instrument and configuration
    /// only by SetUp.
    /// </summary>
    public class UhvuConfigurator : UhveConfigurator
        , IUhvuConfigurator
    {
        private UhvuConfiguration preset;

        public UhvuConfigurator(ISetupContext context)
            : base(context)
        {
            this.preset = new UhvuConfiguration();
        }

        /// <summary>
        /// Only the interface view can write Enabled; the public property is read-only.
        /// </summary>
        bool IUhvuConfigurator.Enabled
        {
            get { return this.preset.Enabled; }
            set { this.preset.Enabled = value; }
        }

        public bool Enabled
        {
            get { return this.preset.Enabled; }
        }

        IDescriptor IUhvuConfigurator.VSmu
        {
            get { return this.GetVSmu(); }
            set { this.SetVSmu(value); }
        }

        /// <summary>
        /// V-SMU candidates are PF and HC SMUs, while I-SMU candidates are PF SMUs only. Both lists
        /// lead with one blank option.
        /// </summary>
        IDescriptorSet IUhvuConfigurator.VSmus
        {
            get { return CreateOptions(this.GetPfSmusOrHcSmus()); }
        }

        IDescriptor IUhvuConfigurator.ISmu
        {
            get { return this.GetISmu(); }
            set { this.SetISmu(value); }
        }

        IDescriptorSet IUhvuConfigurator.ISmus
        {
            get { return CreateOptions(this.GetPfSmus()); }
        }

        /// <summary>
        /// Returns a copy of the preset, so later changes here do not affect it.
        /// </summary>
        public UhvuConfiguration Preserve()
        {
            return new UhvuConfiguration(this.preset);
        }

        /// <summary>
        /// A null preset resets to a disabled configuration with no SMUs. Any other preset is
        /// copied, so later changes to the argument do not reach this configurator.
        /// </summary>
        public void Restore(UhvuConfiguration preset)
        {
            this.preset = preset == null ? new UhvuConfiguration() : new UhvuConfiguration(preset);
        }

        void IUhvuConfigurator.Configure()
        {
            this.SetUp();
        }

        public override void SetUp()
        {
            // The command is built before the try, so the offline path applies the same command.
            Eruhva eruhva = this.PredicateEruhva();
            try
            {
                // Availability of the chosen pair is checked only when the preset is enabled; a
                // disabled preset skips the check.
                if (this.preset.Enabled)
                {
                    UnitComposition view = new UnitComposition(this.Context.Configuration);
                    view.AssertAvailability(eruhva, this.preset.VSmu, this.preset.ISmu);
                }
                this.Context.Cuio.AssertOnline();
                this.ConfigureOnline(eruhva);
            }
            catch (Spa.Primitives.ServiceInterface.OfflineOperationException)
            {
                this.ConfigureOffline(eruhva);
            }
        }

        /// <summary>
        /// Resets the configuration to an empty Eruhva without writing anything to the instrument.
        /// </summary>
        public override void TearDown()
        {
            this.Context.Configuration.Configure(new Eruhva());
        }

        private void ConfigureOnline(Eruhva eruhva)
        {
            // The error queue is cleared first so that ThrowOnError reports only errors caused by
            // the writes below.
            this.Context.Cuio.ClearError();

            // The value 10000 is kept when the instrument cannot answer the max query; otherwise
            // the parsed option replaces it and is passed to Configure.
            int option = 10000;
            if (this.Context.Cuio.UhvMaxQuerySupported)
            {
                EruhvmaxQ timeoutQ = new EruhvmaxQ();
                EruhvmaxQR timeoutQR = EruhvmaxQR.Parse(this.Context.Cuio.QueryAsString(timeoutQ, 10000));
                option = timeoutQR.Option;
            }

            // An empty Eruhva is written before the new one. Unless the new command is dissolving,
            // a Cl for both of its channels is sent in between.
            this.Context.Cuio.Write(new Eruhva());
            if (!eruhva.Dissolving)
            {
                this.Context.Cuio.Write(new Cl(new Channel[] { eruhva.VSmu, eruhva.ISmu }));
            }
            this.Context.Cuio.Write(eruhva);

            // Errors are checked before the configuration is updated, so a rejected command leaves
            // the configuration unchanged.
            this.ThrowOnError();

            this.Context.Configuration.Configure(eruhva, option);
        }

        private void ConfigureOffline(Eruhva eruhva)
        {
            this.Context.Configuration.Configure(eruhva);
        }

        private IDescriptor GetVSmu()
        {
            if (this.preset.VSmu != null)
            {
                return this.preset.VSmu;
            }
            return empty;
        }

        /// <summary>
        /// Looks up the given descriptor by name among the current candidates and stores the
        /// matching set entry. A name not found clears the selection; a null value is searched with
        /// an empty name.
        /// </summary>
        private void SetVSmu(IDescriptor value)
        {
            SmuDescriptorSet set = this.GetPfSmusOrHcSmus();
            int i = DescriptorFinder.IndexOf(value == null ? string.Empty : value.Name, set);
            this.preset.VSmu = i < 0 ? null : set[i];
        }

        private IDescriptor GetISmu()
        {
            if (this.preset.ISmu != null)
            {
                return this.preset.ISmu;
            }
            return empty;
        }

        private void SetISmu(IDescriptor value)
        {
            SmuDescriptorSet set = this.GetPfSmus();
            int i = DescriptorFinder.IndexOf(value == null ? string.Empty : value.Name, set);
            this.preset.ISmu = i < 0 ? null : set[i];
        }

        private SmuDescriptorSet GetPfSmus()
        {
            return this.GetSmus<PfSmuQualifier>();
        }

        /// <summary>
        /// PF SMUs come first and HC SMUs are appended after them, which fixes the order of the
        /// V-SMU options.
        /// </summary>
        private SmuDescriptorSet GetPfSmusOrHcSmus()
        {
            SmuDescriptorSet subject = this.GetSmus<PfSmuQualifier>();
            subject.Add(this.GetSmus<HcSmuQualifier>());
            return subject;
        }

        /// <summary>
        /// A disabled preset yields an empty Eruhva. An enabled one maps both descriptors to
        /// channels, and an unset descriptor becomes Channel.Null.
        /// </summary>
        private Eruhva PredicateEruhva()
        {
            if (!this.preset.Enabled)
            {
                return new Eruhva();
            }
            else
            {
                return new Eruhva(this.PredicateChannel(this.preset.VSmu),
                                    this.PredicateChannel(this.preset.ISmu));
            }
        }
    }

    /// <summary>
    /// Decodes current monitor data with the ADC fixed to HrHsAdc.
    /// </summary>
    public class UhvuImDataDecoder : SmuMonitorDataDecoder
    {
        public UhvuImDataDecoder()
            : base(AdcType.HrHsAdc)
        {
            ;
        }

        public UhvuImDataDecoder(DatumDescriptor datumDscr)
            : base(datumDscr, AdcType.HrHsAdc)
        {
            ;
        }

        /// <summary>
        /// Both ADC overrides return this unchanged, so the ADC type can never move away from
        /// HrHsAdc.
        /// </summary>
        public override SmuMonitorDataDecoder SetAdcType(AdcType adc)
        {
            return this;
        }

        public override SmuMonitorDataDecoder InvalidateAdcType()
        {
            return this;
        }

        /// <summary>
        /// Maps the range code to full scale in amps; for example, Range1mA gives 1e-3. Any other
        /// code throws ArgumentException.
        /// </summary>
        protected override double GetRangeFullScale(DataFmtXBin4B data)
        {
            switch ((DataFmtXBin4B.IRangeCodes)data.C)
            {
                case DataFmtXBin4B.IRangeCodes.Range10uA: return 10e-6;
                case DataFmtXBin4B.IRangeCodes.Range100uA: return 100e-6;
                case DataFmtXBin4B.IRangeCodes.Range1mA: return 1e-3;
                case DataFmtXBin4B.IRangeCodes.Range10mA: return 10e-3;
                case DataFmtXBin4B.IRangeCodes.Range100mA: return 100e-3;
                case DataFmtXBin4B.IRangeCodes.Range1A: return 1;
                default: throw new ArgumentException();
            }
        }

        protected override double GetRangeFullScale(DataFmt1XBin8B data)
        {
            switch ((DataFmt1XBin8B.IRangeCodes)data.C)
            {
                case DataFmt1XBin8B.IRangeCodes.Range10uA: return 10e-6;
                case DataFmt1XBin8B.IRangeCodes.Range100uA: return 100e-6;
                case DataFmt1XBin8B.IRangeCodes.Range1mA: return 1e-3;
                case DataFmt1XBin8B.IRangeCodes.Range10mA: return 10e-3;
                case DataFmt1XBin8B.IRangeCodes.Range100mA: return 100e-3;
                case DataFmt1XBin8B.IRangeCodes.Range1A: return 1;
                default: throw new ArgumentException();
            }
        }

        protected override AdcType ResolveAdc(DataFmt1XBin8B data)
        {
            return AdcType.HrHsAdc;
        }

        /// <summary>
        /// Accepts only MomValue and PidFixed data types; every other type is rejected.
        /// </summary>
        protected override bool TestType(DataFmt1XBin8B data)
        {
            switch ((int)data.B)
            {
                case (int)DataFmt1XBin8B.DataType.MomValue:
                case (int)DataFmt1XBin8B.DataType.PidFixed:
                    { return true; }
                default: { return false; }
            }
        }
    }

    public class UhvuImAdjustedDataDecoder : UhvuImDataDecoder
    {
        private SmuIOffsetInfo offsetInfo;

        public UhvuImAdjustedDataDecoder(DatumDescriptor datum)
            : this(datum, new SmuIOffsetInfo())
        {
            ;
        }

        public UhvuImAdjustedDataDecoder(DatumDescriptor datum, SmuIOffsetInfo offsetInfo)
            : base(datum)
        {
            this.offsetInfo = Verify.NotNull(offsetInfo);
        }

        public override IQualifiedDouble Decode(DataFmtXBin4B data)
        {
            throw new NotSupportedException();
        }

        protected override IQualifiedDouble CreateValue(DataFmt1XBin8B data, ValidityQualifier validity)
        {
            return base.CreateValue(data, validity);
        }
    }

    /// <summary>
    /// Makes ports only for Uhvu units and returns null for any other unit.
    /// </summary>
    public class UhvuPortProvider : ISmuPortProvider
    {
        public ChannelUnitPort CreateStandbyOn(SmuVStepBiasIntrinsic intrinsic)
        {
            if (intrinsic != null && intrinsic.Smu as Uhvu != null)
            {
                return new SmuVStandbyPort(intrinsic.Smu as Uhvu, intrinsic);
            }
            else
            {
                return null;
            }
        }

        public ChannelUnitPort CreateStandbyOn(SmuIStepBiasIntrinsic intrinsic)
        {
            if (intrinsic != null && intrinsic.Smu as Uhvu != null)
            {
                return new SmuIStandbyPort(intrinsic.Smu as Uhvu, intrinsic);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The current port is not consulted; a Uhvu always gets a new plain SmuPort, as in both
        /// off cases below.
        /// </summary>
        public ChannelUnitPort CreateNonStandbyOn(ChannelUnit unit, ChannelUnitPort currentPort)
        {
            if (unit as Uhvu != null)
            {
                return new SmuPort(unit as Uhvu);
            }
            else
            {
                return null;
            }
        }

        public ChannelUnitPort CreateStandbyOff(ChannelUnit unit)
        {
            if (unit as Uhvu != null)
            {
                return new SmuPort(unit as Uhvu);
            }
            else
            {
                return null;
            }
        }

        public ChannelUnitPort CreateNonStandbyOff(ChannelUnit unit, ChannelUnitPort currentPort)
        {
            if (unit as Uhvu != null)
            {
                return new SmuPort(unit as Uhvu);
            }
            else
            {
                return null;
            }
        }
    }
}
