/*
 * Holds the channel units found in an instrument mainframe, and the combined units built from
 * configuration commands, as typed collections. It exposes them through a lazily built resource
 * map, a maskless map and a port table. The cuio constructor queries the instrument for per-slot
 * replies and offers each reply to the concrete collections in turn. It then sets a process-wide
 * high-voltage trait from the number of HvSmus found. The mock-up factories fill the collections
 * by hand instead. Configure overloads clear and re-register combined units from command objects,
 * and the mutators here drop the cached maps or ports so the next read rebuilds them from current
 * state.
 */
using System;
using System.Xml.Serialization;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// The interface-typed views are marked XmlIgnore, so XmlSerializer writes and reads the
    /// configuration through the public read/write Core properties and the parameterless
    /// constructor.
    /// </summary>
    [XmlRootAttribute("UnitConfiguration",
		Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class UnitConfiguration: ICloneable
	{
		#region Constructors
		/// <summary>
		/// Builds a configuration with every collection empty and a default MainFrame and
		/// Accessory. XmlSerializer uses this constructor before assigning the Core properties.
		/// </summary>
		public UnitConfiguration(): this(new MainFrame(),
				new HpSmuCollection(), new MpSmuCollection(),
				new HrSmuCollection(), new AsHrSmuCollection(),
				new HcSmuCollection(), new N1265AGateControlHcSmuCollection(),
				new PfSmuCollection(), new HpSmuCollection(), new MpSmuCollection(),
				new DualHcSmuCollection(), new UhcuCollection(),
				new HvcuCollection(), new UhvuCollection(),
				new PfSmuCollection(),
				new HvSmuCollection(), new MfCmuCollection(), new ScuuMfCmuCollection(),
				new HvSpguCollection(), new RsWgfmuCollection(), new MpSmuCollection(),
                new Accessory())
		{
		}

        /// <summary>
        /// Creates the mainframe and accessory on the same cuio, then fills the concrete
        /// collections from the live unit query. The chained constructor must finish first, because
        /// Collect writes into the collections it creates.
        /// </summary>
        public UnitConfiguration(IControlUnitIO cuio)
            : this(new MainFrame(Verify.NotNull(cuio)),
                new HpSmuCollection(), new MpSmuCollection(),
                new HrSmuCollection(), new AsHrSmuCollection(),
                new HcSmuCollection(), new N1265AGateControlHcSmuCollection(),
                new PfSmuCollection(), new HpSmuCollection(), new MpSmuCollection(),
                new DualHcSmuCollection(), new UhcuCollection(),
                new HvcuCollection(), new UhvuCollection(),
                new PfSmuCollection(),
                new HvSmuCollection(), new MfCmuCollection(), new ScuuMfCmuCollection(),
                new HvSpguCollection(), new RsWgfmuCollection(), new MpSmuCollection(),
                new Accessory(Verify.NotNull(cuio)))
		{
            // GetUntQRs does a write then a read on cuio. Collect hands reply i to slot i, so the
            // reply order decides which slot each unit lands in.
            Collect(GetUntQRs(cuio));

			// This must come after Collect, since it reads the HvSmu count that Collect has just
			// filled in. HvSmuTraits.Coexisting is static, so the value set here holds for every
			// configuration in the process.
			PresetTraits(hvSmus);
        }

		/// <summary>
		/// The copy shares the same MainFrame reference, passes each collection through its own
		/// Clone, and copies the accessory into a fresh Accessory. The private constructor then
		/// rebinds that accessory to the cloned AsHrSmu and ScuuMfCmu collections and resets the
		/// slot mask and caches.
		/// </summary>
		protected UnitConfiguration(UnitConfiguration x)
			: this(x.mainFrame,
				(HpSmuCollection)x.hpSmus.Clone(), (MpSmuCollection)x.mpSmus.Clone(),
				(HrSmuCollection)x.hrSmus.Clone(), (AsHrSmuCollection)x.asHrSmus.Clone(),
				(HcSmuCollection)x.hcSmus.Clone(), (N1265AGateControlHcSmuCollection)x.n1265AGateControlHcSmus.Clone(),
				(PfSmuCollection)x.n1265AGateControlPfSmus.Clone(),
				(HpSmuCollection)x.n1265AHpSmus.Clone(), (MpSmuCollection)x.n1265AMpSmus.Clone(),
				(DualHcSmuCollection)x.dualHcSmus.Clone(), (UhcuCollection)x.uhcus.Clone(),
				(HvcuCollection)x.hvcus.Clone(), (UhvuCollection)x.uhvus.Clone(),
				(PfSmuCollection)x.pfSmus.Clone(),
				(HvSmuCollection)x.hvSmus.Clone(), (MfCmuCollection)x.mfCmus.Clone(),
				(ScuuMfCmuCollection)x.scuuMfCmus.Clone(),
				(HvSpguCollection)x.hvSpgus.Clone(), (RsWgfmuCollection)x.rsWgfmus.Clone(),
				(MpSmuCollection)x.n1272AGateControlMpSmus.Clone(),
                new Accessory().Assign(x.Accessory))
		{
		}

		/// <summary>
		/// This is the only place the fields are assigned. Several parameters share a type (two
		/// PfSmuCollection, two HpSmuCollection, three MpSmuCollection), so swapping arguments at a
		/// call site still compiles but fills the wrong field. The accessory is bound after all
		/// fields are set, so it sees this instance's AsHrSmu and ScuuMfCmu collections.
		/// </summary>
		private UnitConfiguration(MainFrame mainFrame,
					HpSmuCollection hpSmus, MpSmuCollection mpSmus,
					HrSmuCollection hrSmus, AsHrSmuCollection asHrSmus,
					HcSmuCollection hcSmus, N1265AGateControlHcSmuCollection n1265AGateControlHcSmus,
					PfSmuCollection n1265AGateControlPfSmus,
					HpSmuCollection n1265AHpSmus, MpSmuCollection n1265AMpSmus,
					DualHcSmuCollection dualHcSmus, UhcuCollection uhcus,
					HvcuCollection hvcus, UhvuCollection uhvus,
					PfSmuCollection pfSmus,
					HvSmuCollection hvSmus, MfCmuCollection mfCmus, ScuuMfCmuCollection scuuMfCmus,
					HvSpguCollection hvSpgus, RsWgfmuCollection rsWgfmus,
					MpSmuCollection n1272AGateControlMpSmus,
                    Accessory accessory)
		{
			this.mainFrame = mainFrame;
			this.hpSmus = hpSmus;
			this.mpSmus = mpSmus;
			this.hrSmus = hrSmus;
			this.asHrSmus = asHrSmus;
			this.hcSmus = hcSmus;
			this.n1265AGateControlHcSmus = n1265AGateControlHcSmus;
			this.n1265AGateControlPfSmus = n1265AGateControlPfSmus;
			this.n1265AHpSmus = n1265AHpSmus;
			this.n1265AMpSmus = n1265AMpSmus;
			this.dualHcSmus = dualHcSmus;
			this.uhcus = uhcus;
			this.hvcus = hvcus;
			this.uhvus = uhvus;
			this.pfSmus = pfSmus;
			this.hvSmus = hvSmus;
			this.mfCmus = mfCmus;
			this.scuuMfCmus = scuuMfCmus;
			this.hvSpgus = hvSpgus;
			this.rsWgfmus = rsWgfmus;
			this.n1272AGateControlMpSmus = n1272AGateControlMpSmus;
            (this.accessory = accessory).Assign(this.asHrSmus, this.scuuMfCmus);

            // Volatile members.
            slotMask = new System.Collections.ArrayList();
            // Every new instance, clones included, starts with no masked slots, no cached maps or
            // ports, and no power fixture model.
            map = null;
            masklessMap = null;
            ports = null;
            powerFixtureModel = null;
        }
		#endregion

		#region Properties
        /// <summary>
        /// This setter is write-only. It changes a static flag on ResourceMap that every instance
        /// reads, but it drops only this instance's two cached maps.
        /// </summary>
        [XmlIgnore()]
        public bool UseNullSmus
        {
            set
            {
                ResourceMap.UseNullSmus = value;
                ClearMap();
                ClearMasklessMap();
            }
        }

        /// <summary>
        /// This map is built on first read with the masked slots excluded and stays cached until a
        /// mutator clears it.
        /// </summary>
        [XmlIgnore()]
        public ResourceMap Map { get { return GetMap(); } }

        /// <summary>
        /// This is the same map content as Map, but it is built with an empty slot mask, so masking
        /// a slot leaves it unchanged.
        /// </summary>
        [XmlIgnore()]
        public ResourceMap MasklessMap { get { return GetMasklessMap(); } }

        /// <summary>
        /// The port table is derived from the masked Map, so masking a slot also removes its port.
        /// </summary>
        [XmlIgnore()]
        public ChannelUnitPortMap Ports { get { return GetPorts(); } }

		[XmlIgnore()]
		public MainFrame MainFrame { get { return mainFrame; } }

		/// <summary>
		/// Returns the live collection, so changes made through it do not clear the cached map or
		/// ports.
		/// </summary>
		[XmlIgnore()]
		public ServiceInterface.IHpSmuCollection HpSmus { get { return hpSmus; } }

		/// <summary>
		/// The getter converts the live collection with ToCore on every read. The setter wraps the
		/// given core in a new collection and clears all three caches, which forces a rebuild of
		/// the maps and ports. The other Core properties below follow this same pattern.
		/// </summary>
		public HpSmuCollectionCore HpSmusCore
		{
			get { return hpSmus.ToCore(); }
			set
			{
				hpSmus = new HpSmuCollection(value);
				ClearMasklessMap();
				ClearMap();
				ClearPorts();
			}
		}

		[XmlIgnore()]
		public ServiceInterface.IMpSmuCollection MpSmus { get { return mpSmus; } }

		public MpSmuCollectionCore MpSmusCore
		{
			get { return mpSmus.ToCore(); }
			set
			{
				mpSmus = new MpSmuCollection(value);
				ClearMasklessMap();
				ClearMap();
				ClearPorts();
			}
		}

		[XmlIgnore()]
		public ServiceInterface.IHrSmuCollection HrSmus { get { return hrSmus; } }

		public HrSmuCollectionCore HrSmusCore
		{
			get { return hrSmus.ToCore(); }
			set
			{
				hrSmus = new HrSmuCollection(value);
				ClearMasklessMap();
				ClearMap();
				ClearPorts();
			}
		}

		[XmlIgnore()]
		public ServiceInterface.IAsHrSmuCollection AsHrSmus { get { return asHrSmus; } }

		public AsHrSmuCollectionCore AsHrSmusCore
		{
			get { return asHrSmus.ToCore(); }
			set
			{
				asHrSmus = new AsHrSmuCollection(value);
				ClearMasklessMap();
				ClearMap();
				ClearPorts();
			}
		}

		[XmlIgnore()]
		public ServiceInterface.IHcSmuCollection HcSmus { get { return hcSmus; } }

		public HcSmuCollectionCore HcSmusCore
		{
			get { return hcSmus.ToCore(); }
			set
			{
				hcSmus = new HcSmuCollection(value);
				ClearMasklessMap();
				ClearMap();
				ClearPorts();
			}
		}

		/// <summary>
		/// Filled by Configure(Erpfga) with HcSmus chosen as gate control; this collection is
		/// passed into the resource map.
		/// </summary>
		[XmlIgnore()]
		public ServiceInterface.IN1265AGateControlHcSmuCollection N1265AGateControlHcSmus
		{ get { return n1265AGateControlHcSmus; } }

		public N1265AGateControlHcSmuCollectionCore N1265AGateControlHcSmusCore
		{
			get { return n1265AGateControlHcSmus.ToCore(); }
			set
			{
				n1265AGateControlHcSmus = new N1265AGateControlHcSmuCollection(value);
				ClearMasklessMap();
				ClearMap();
				ClearPorts();
			}
		}

		/// <summary>
		/// Filled by Configure(Erpfga) with PfSmus chosen as gate control. It is not passed to
		/// ResourceMap, so callers reach it only through this property.
		/// </summary>
		[XmlIgnore()]
		public ServiceInterface.IPfSmuCollection N1265AGateControlPfSmus
		{ get { return n1265AGateControlPfSmus; } }

		public PfSmuCollectionCore N1265AGateControlPfSmusCore
		{
			get { return n1265AGateControlPfSmus.ToCore(); }
			set
			{
				n1265AGateControlPfSmus = new PfSmuCollection(value);
				ClearMasklessMap();
				ClearMap();
				ClearPorts();
			}
		}

		/// <summary>
		/// Filled by Configure(Erpfda) when the named slot holds an HpSmu. It is not part of the
		/// resource map.
		/// </summary>
		[XmlIgnore()]
		public ServiceInterface.IHpSmuCollection N1265AHpSmus { get { return n1265AHpSmus; } }

		public HpSmuCollectionCore N1265AHpSmusCore
		{
			get { return n1265AHpSmus.ToCore(); }
			set
			{
				n1265AHpSmus = new HpSmuCollection(value);
				ClearMasklessMap();
				ClearMap();
				ClearPorts();
			}
		}

		/// <summary>
		/// Filled by Configure(Erpfda) when the named slot holds an MpSmu rather than an HpSmu. It
		/// is not part of the resource map.
		/// </summary>
		[XmlIgnore()]
		public ServiceInterface.IMpSmuCollection N1265AMpSmus { get { return n1265AMpSmus; } }

		public MpSmuCollectionCore N1265AMpSmusCore
		{
			get { return n1265AMpSmus.ToCore(); }
			set
			{
				n1265AMpSmus = new MpSmuCollection(value);
				ClearMasklessMap();
				ClearMap();
				ClearPorts();
			}
		}

		/// <summary>
		/// Holds the pairs registered by Configure(Pch). Pairs accumulate until a Pch command with
		/// DissolvingAll empties the collection.
		/// </summary>
		[XmlIgnore()]
		public ServiceInterface.IDualHcSmuCollection DualHcSmus { get { return dualHcSmus; } }

		public DualHcSmuCollectionCore DualHcSmusCore
		{
			get { return dualHcSmus.ToCore(); }
			set
			{
				dualHcSmus = new DualHcSmuCollection(value);
				ClearMasklessMap();
				ClearMap();
				ClearPorts();
			}
		}

		[XmlIgnore()]
		public ServiceInterface.IUhcuCollection Uhcus { get { return uhcus; } }

		public UhcuCollectionCore UhcusCore
		{
			get { return uhcus.ToCore(); }
			set
			{
				uhcus = new UhcuCollection(value);
				ClearMasklessMap();
				ClearMap();
				ClearPorts();
			}
		}

		[XmlIgnore()]
		public ServiceInterface.IHvcuCollection Hvcus { get { return hvcus; } }

		public HvcuCollectionCore HvcusCore
		{
			get { return hvcus.ToCore(); }
			set
			{
				hvcus = new HvcuCollection(value);
				ClearMasklessMap();
				ClearMap();
				ClearPorts();
			}
		}

		[XmlIgnore()]
		public ServiceInterface.IUhvuCollection Uhvus { get { return uhvus; } }

		public UhvuCollectionCore UhvusCore
		{
			get { return uhvus.ToCore(); }
			set
			{
				uhvus = new UhvuCollection(value);
				ClearMasklessMap();
				ClearMap();
				ClearPorts();
			}
		}

		[XmlIgnore()]
		public ServiceInterface.IPfSmuCollection PfSmus { get { return pfSmus; } }

		public PfSmuCollectionCore PfSmusCore
		{
			get { return pfSmus.ToCore(); }
			set
			{
				pfSmus = new PfSmuCollection(value);
				ClearMasklessMap();
				ClearMap();
				ClearPorts();
			}
		}

		[XmlIgnore()]
		public ServiceInterface.IHvSmuCollection HvSmus { get { return hvSmus; } }

		public HvSmuCollectionCore HvSmusCore
		{
			get { return hvSmus.ToCore(); }
			set
			{
				hvSmus = new HvSmuCollection(value);
				ClearMasklessMap();
				ClearMap();
				ClearPorts();
			}
		}

		[XmlIgnore()]
		public ServiceInterface.IMfCmuCollection MfCmus { get { return mfCmus; } }

		public MfCmuCollectionCore MfCmusCore
		{
			get { return mfCmus.ToCore(); }
			set
			{
				mfCmus = new MfCmuCollection(value);
				ClearMasklessMap();
				ClearMap();
				ClearPorts();
			}
		}

		[XmlIgnore()]
		public ServiceInterface.IScuuMfCmuCollection ScuuMfCmus { get { return scuuMfCmus; } }

		public ScuuMfCmuCollectionCore ScuuMfCmusCore
		{
			get { return scuuMfCmus.ToCore(); }
			set
			{
				scuuMfCmus = new ScuuMfCmuCollection(value);
				ClearMasklessMap();
				ClearMap();
				ClearPorts();
			}
		}

		[XmlIgnore()]
		public ServiceInterface.IHvSpguCollection HvSpgus { get { return hvSpgus; } }

		public HvSpguCollectionCore HvSpgusCore
		{
			get { return hvSpgus.ToCore(); }
			set
			{
				hvSpgus = new HvSpguCollection(value);
				ClearMasklessMap();
				ClearMap();
				ClearPorts();
			}
		}

		[XmlIgnore()]
		public ServiceInterface.IRsWgfmuCollection RsWgfmus { get { return rsWgfmus; } }

		public RsWgfmuCollectionCore RsWgfmusCore
		{
			get { return rsWgfmus.ToCore(); }
			set
			{
				rsWgfmus = new RsWgfmuCollection(value);
				ClearMasklessMap();
				ClearMap();
				ClearPorts();
			}
		}

		/// <summary>
		/// Filled by Configure(Ercmaa) from the MpSmus. It is not passed to ResourceMap.
		/// </summary>
		[XmlIgnore()]
		public ServiceInterface.IMpSmuCollection N1272AGateControlMpSmus { get { return n1272AGateControlMpSmus; } }

		public MpSmuCollectionCore N1272AGateControlMpSmusCore
		{
			get { return n1272AGateControlMpSmus.ToCore(); }
			set
			{
				n1272AGateControlMpSmus = new MpSmuCollection(value);
				ClearMasklessMap();
				ClearMap();
				ClearPorts();
			}
		}

		/// <summary>
		/// Its state is tied to this instance's AsHrSmu and ScuuMfCmu collections through the
		/// Assign call in the private constructor.
		/// </summary>
		[XmlIgnore()]
		public Accessory Accessory { get { return accessory; } }
		#endregion

		#region Instance Methods
		/// <summary>
		/// Returns a new UnitConfiguration that shares the MainFrame and has cloned collections.
		/// The slot mask and cached maps are not carried over.
		/// </summary>
		public object Clone()
		{
			return new UnitConfiguration(this);
		}

		/// <summary>
		/// Returns a copy of x that keeps this instance's MainFrame. When x is this same instance,
		/// it returns the instance itself rather than a copy.
		/// </summary>
		public UnitConfiguration Remodel(UnitConfiguration x)
		{
			Throw.ForNull(x);
			if (ReferenceEquals(this, x))
			{
				return this;
			}

			return new UnitConfiguration(x)
			{
				mainFrame = this.mainFrame,
			};
		}

        /// <summary>
        /// These typed getters, through GetWgfmuss, all read the masked map, so units in masked
        /// slots are left out.
        /// </summary>
        public ChannelUnit[] GetChannelUnits()
        {
            return GetMap().GetChannelUnits();
        }

        public Smu[] GetSmus()
        {
            return GetMap().GetSmus();
        }

        public Cmu[] GetCmus()
        {
            return GetMap().GetCmus();
        }

        public Spgu[] GetSpgus()
        {
            return GetMap().GetSpgus();
        }

        public Wgfmu[] GetWgfmuss()
        {
            return GetMap().GetWgfmus();
        }

        /// <summary>
        /// Scans the masked map's channel units in order and returns the first one the comparer
        /// reports equal to target (result 0), or null when none matches. The target is passed to
        /// the comparer as given, even when it is null.
        /// </summary>
        public ChannelUnit Find(ChannelUnit target, System.Collections.IComparer comparer)
        {
            Verify.NotNull(comparer);

            var channelUnits = GetMap().GetChannelUnits();
            foreach (var channelUnit in channelUnits)
            {
                if (comparer.Compare(channelUnit, target) == 0) { return channelUnit; }
            }

            return null;
        }

        /// <summary>
        /// ArrayList.IndexOf compares with Equals, so masking an already-masked slot does nothing
        /// and keeps the caches. Only the masked map and the ports are cleared, because the
        /// maskless map never uses the mask.
        /// </summary>
        public void Mask(Intrinsics.Slot slot)
        {
            if (slotMask.IndexOf(slot) < 0)
            {
                slotMask.Add(slot);
                ClearMap();
                ClearPorts();
            }
        }

        /// <summary>
        /// Unmasking a slot that isn't in the mask does nothing. Otherwise it removes the one
        /// matching entry and clears the masked map and ports.
        /// </summary>
        public void Unmask(Intrinsics.Slot slot)
        {
            int index = slotMask.IndexOf(slot);
            if (index >= 0)
            {
                slotMask.RemoveAt(index);
                ClearMap();
                ClearPorts();
            }
        }

        /// <summary>
        /// A Pch command either dissolves every dual pair or adds one pair. The masked map and
        /// ports are cleared afterwards so they pick up the change.
        /// </summary>
        public void Configure(Models.TalroBex.Intrinsics.Pch pch)
        {
            UpdateDualSmus(Verify.NotNull(pch));

            ClearMap();
            ClearPorts();
        }

        /// <summary>
        /// Uses option 1500. Only option 500 selects the special traits in RegisterUhcu, so 1500
        /// takes the default construction.
        /// </summary>
        public void Configure(Models.TalroBex.Intrinsics.Erpfuhca uhca)
        {
            Configure(uhca, 1500);
        }

        /// <summary>
        /// The previous Uhcu registration is always cleared first. A command that fails validation
        /// therefore leaves no Uhcu registered.
        /// </summary>
        public void Configure(Intrinsics.Erpfuhca uhca, int option)
        {
            UpdateUhcu(Verify.NotNull(uhca), option);

            ClearMap();
            ClearPorts();
        }

        public void Configure(Models.TalroBex.Intrinsics.Erpfhca hca)
        {
        }

        /// <summary>
        /// Replaces the gate-control selection: both gate-control collections are emptied, then at
        /// most one unit is added.
        /// </summary>
        public void Configure(Models.TalroBex.Intrinsics.Erpfga erpfga)
        {
            UpdateN1265AGateControl(Verify.NotNull(erpfga));

            ClearMap();
            ClearPorts();
        }

        /// <summary>
        /// Clears any Hvcu, then registers a new one only when all three named slots hold suitable
        /// units.
        /// </summary>
        public void Configure(Models.TalroBex.Intrinsics.Erhvca hvca)
        {
            UpdateHvcu(Verify.NotNull(hvca));

            ClearMap();
            ClearPorts();
        }

        /// <summary>
        /// Uses option 10000. Only option 20000 selects special traits in RegisterUhvu, so 10000
        /// takes the default construction.
        /// </summary>
        public void Configure(Models.TalroBex.Intrinsics.Eruhva uhva)
        {
            Configure(uhva, 10000);
        }

        /// <summary>
        /// As with the Uhcu overload, the old Uhvu is cleared before validation, so a rejected
        /// command leaves none registered.
        /// </summary>
        public void Configure(Intrinsics.Eruhva uhva, int option)
        {
            UpdateUhvu(Verify.NotNull(uhva), option);

            ClearMap();
            ClearPorts();
        }

        /// <summary>
        /// Unlike the other Configure overloads, this one checks no Dissolving flag. It always
        /// clears and then tries to register.
        /// </summary>
        public void Configure(Models.TalroBex.Intrinsics.Erpfda erpfda)
        {
            UpdateN1265ASmu(Verify.NotNull(erpfda));

            ClearMap();
            ClearPorts();
        }

        /// <summary>
        /// Replaces the MpSmu chosen for gate control by the Ercmaa command.
        /// </summary>
        public void Configure(Models.TalroBex.Intrinsics.Ercmaa cmaa)
        {
            UpdateCma(Verify.NotNull(cmaa));

            ClearMap();
            ClearPorts();
        }

        /// <summary>
        /// The value is held in a volatile field, so Clone and Remodel reset it to null.
        /// </summary>
        public void SetPowerFixtureModel(string model)
        {
            powerFixtureModel = model;
        }

        /// <summary>
        /// True if B1506A has HCSMU for current feedback.
        /// </summary>
        public bool IsAgB1506A_HC()
        {
            // Reads HcSmusCore, which builds a core copy on each call. The check is true only when
            // the model is in the IsAgB1506A list and exactly one HcSmu is installed.
            return (IsAgB1506A() && ((int)HcSmusCore.Count == 1));
        }

        /// <summary>
        /// True if B1506A has no MFCMU.
        /// </summary>
        public bool IsAgB1506A_Hx0()
        {
            // True only for a model in the IsAgB1506A list with zero MfCmus installed.
            return (IsAgB1506A() && ((int)MfCmusCore.Count == 0));
        }
		#endregion

		#region Static Methods and Operators
		[Obsolete("Use MockUpB1500() instead of this.")]
        public static UnitConfiguration CreateMockUp(IControlUnitIO cuio)
        {
            return MockUpB1500A(cuio);
        }

        /// <summary>
        /// The cuio argument must be a NullControlUnitIO, otherwise the cast throws
        /// InvalidCastException. The mock-ups skip Collect and PresetTraits, so
        /// HvSmuTraits.Coexisting keeps whatever value it already had.
        /// </summary>
        public static UnitConfiguration MockUpB1500A(IControlUnitIO cuio, string model = null)
        {
            // Specify model is passed. *IDN? does not work.
            ((NullControlUnitIO)cuio).ModelName = model;

            // Fixed layout: two HvSpgu sub-slots in slot 1, two RsWgfmu sub-slots in slot 2, an
            // HpSmu in slot 3, AsHrSmus in slots 5 and 6, an HrSmu in slot 7, MpSmus in slots 8
            // and 9, and an MfCmu in slot 10. The ScuuMfCmu collection stays empty.
            HvSpguCollectionCore hvSpguCollection = new HvSpguCollectionCore();
            hvSpguCollection.Add(new HvSpgu(Intrinsics.ModuleSlot.Slot1, Intrinsics.ModuleSubSlot.SubSlot1));
            hvSpguCollection.Add(new HvSpgu(Intrinsics.ModuleSlot.Slot1, Intrinsics.ModuleSubSlot.SubSlot2));
            RsWgfmuCollectionCore rsWgfmuCollection = new RsWgfmuCollectionCore();
            rsWgfmuCollection.Add(new RsWgfmu(Intrinsics.ModuleSlot.Slot2, Intrinsics.ModuleSubSlot.SubSlot1));
            rsWgfmuCollection.Add(new RsWgfmu(Intrinsics.ModuleSlot.Slot2, Intrinsics.ModuleSubSlot.SubSlot2));
            HpSmuCollectionCore hpSmus = new HpSmuCollectionCore();
            hpSmus.Add(new HpSmu(Intrinsics.ModuleSlot.Slot3));
            AsHrSmuCollectionCore asHrSmus = new AsHrSmuCollectionCore();
            asHrSmus.Add(new AsHrSmu(Intrinsics.ModuleSlot.Slot5));
            asHrSmus.Add(new AsHrSmu(Intrinsics.ModuleSlot.Slot6));
            HrSmuCollectionCore hrSmus = new HrSmuCollectionCore();
            hrSmus.Add(new HrSmu(Intrinsics.ModuleSlot.Slot7));
            MpSmuCollectionCore mpSmus = new MpSmuCollectionCore();
            mpSmus.Add(new MpSmu(Intrinsics.ModuleSlot.Slot8));
            mpSmus.Add(new MpSmu(Intrinsics.ModuleSlot.Slot9));
            MfCmuCollectionCore mfCmus = new MfCmuCollectionCore();
            mfCmus.Add(new MfCmu(Intrinsics.ModuleSlot.Slot10));
            ScuuMfCmuCollectionCore scuuMfCmus = new ScuuMfCmuCollectionCore();

            return new UnitConfiguration(
                MainFrame.AssumeB1500A(cuio),
                new HpSmuCollection(hpSmus), new MpSmuCollection(mpSmus),
                new HrSmuCollection(hrSmus), new AsHrSmuCollection(asHrSmus),
                    new HcSmuCollection(), new N1265AGateControlHcSmuCollection(), new PfSmuCollection(), new HpSmuCollection(), new MpSmuCollection(),
                new DualHcSmuCollection(), new UhcuCollection(), new HvcuCollection(), new UhvuCollection(), new PfSmuCollection(),
                new HvSmuCollection(), new MfCmuCollection(mfCmus), new ScuuMfCmuCollection(scuuMfCmus),
                new HvSpguCollection(hvSpguCollection), new RsWgfmuCollection(rsWgfmuCollection), new MpSmuCollection(),
                new Accessory(cuio));
        }

        /// <summary>
        /// Same cast rule as the other mock-ups. The layout is an HpSmu in slot 1, an MfCmu in slot
        /// 3, HcSmus in slots 4 and 6, and an HvSmu in slot 8.
        /// </summary>
        public static UnitConfiguration MockUpB1505A(IControlUnitIO cuio, string model = null)
        {
            // Specify model is passed. *IDN? does not work.
            ((NullControlUnitIO)cuio).ModelName = model;

            HpSmuCollectionCore hpSmus = new HpSmuCollectionCore();
            hpSmus.Add(new HpSmu(Intrinsics.ModuleSlot.Slot1));
            MfCmuCollectionCore mfCmus = new MfCmuCollectionCore();
            mfCmus.Add(new MfCmu(Intrinsics.ModuleSlot.Slot3));

            HcSmuCollectionCore hcSmus = new HcSmuCollectionCore();
            hcSmus.Add(new HcSmu(Intrinsics.ModuleSlot.Slot4));
            hcSmus.Add(new HcSmu(Intrinsics.ModuleSlot.Slot6));

            HvSmuCollectionCore hvSmus = new HvSmuCollectionCore();
            hvSmus.Add(new HvSmu(Intrinsics.ModuleSlot.Slot8));

            return new UnitConfiguration(
                MainFrame.AssumeB1505A(cuio),
                new HpSmuCollection(hpSmus), new MpSmuCollection(),
                new HrSmuCollection(), new AsHrSmuCollection(),
                    new HcSmuCollection(hcSmus), new N1265AGateControlHcSmuCollection(), new PfSmuCollection(), new HpSmuCollection(), new MpSmuCollection(),
                new DualHcSmuCollection(), new UhcuCollection(), new HvcuCollection(), new UhvuCollection(), new PfSmuCollection(),
                new HvSmuCollection(hvSmus), new MfCmuCollection(mfCmus), new ScuuMfCmuCollection(),
                new HvSpguCollection(), new RsWgfmuCollection(), new MpSmuCollection(),
                new Accessory(cuio));
        }

        /// <summary>
        /// The base layout is an MpSmu in slot 1, an MfCmu in slot 2, PfSmus in slots 3 and 4, and
        /// an HvSmu in slot 7. The model string then adds units to slots 5 and 6.
        /// </summary>
        public static UnitConfiguration MockUpB1506A(IControlUnitIO cuio, string model = null)
        {
            // Specify model is passed. *IDN? does not work.
            ((NullControlUnitIO)cuio).ModelName = model;

            MpSmuCollectionCore mpSmus = new MpSmuCollectionCore();
            mpSmus.Add(new MpSmu(Intrinsics.ModuleSlot.Slot1));
            MfCmuCollectionCore mfCmus = new MfCmuCollectionCore();
            mfCmus.Add(new MfCmu(Intrinsics.ModuleSlot.Slot2));
            PfSmuCollectionCore pfSmus = new PfSmuCollectionCore();
            pfSmus.Add(new PfSmu(Intrinsics.ModuleSlot.Slot3));
            pfSmus.Add(new PfSmu(Intrinsics.ModuleSlot.Slot4));
            
            // For the UHC model string, PfSmus also go into slots 5 and 6, which gives four PfSmus
            // in total. The Uhcu collection is still created empty.
            if (model == "B1506A-UHC")
            {
                pfSmus.Add(new PfSmu(Intrinsics.ModuleSlot.Slot5));
                pfSmus.Add(new PfSmu(Intrinsics.ModuleSlot.Slot6));
            }

            UhcuCollectionCore uhcus = new UhcuCollectionCore();

            HcSmuCollectionCore hcSmus = new HcSmuCollectionCore();
            // For the HC model string, a single HcSmu goes into slot 5. With two PfSmus and one
            // HcSmu, IsAgB1506A_HC can then return true, provided the mainframe reports a model in
            // the IsAgB1506A list.
            switch (model)
            {
                case "B1506A-HC":
                    hcSmus.Add(new HcSmu(Intrinsics.ModuleSlot.Slot5));
                    break;

                case "B1506A-UHC":
                    break;

                default:
                    break;
            }

            HvSmuCollectionCore hvSmus = new HvSmuCollectionCore();
            hvSmus.Add(new HvSmu(Intrinsics.ModuleSlot.Slot7));

           return new UnitConfiguration(
                MainFrame.AssumeB1506A(cuio),
                new HpSmuCollection(), new MpSmuCollection(mpSmus), new HrSmuCollection(), new AsHrSmuCollection(),
                    new HcSmuCollection(hcSmus), new N1265AGateControlHcSmuCollection(), new PfSmuCollection(), new HpSmuCollection(), new MpSmuCollection(),
                new DualHcSmuCollection(), new UhcuCollection(uhcus), new HvcuCollection(), new UhvuCollection(), new PfSmuCollection(pfSmus), 
                new HvSmuCollection(hvSmus), new MfCmuCollection(mfCmus), new ScuuMfCmuCollection(),
                new HvSpguCollection(), new RsWgfmuCollection(), new MpSmuCollection(),
                new Accessory(cuio));
        }

        /// <summary>
        /// Same cast rule as the other mock-ups. The layout is an MpSmu in slot 1, an MfCmu in slot
        /// 2, and an HvSmu in slot 3.
        /// </summary>
        public static UnitConfiguration MockUpB1507A(IControlUnitIO cuio, string model = null)
        {
            // Specify model is passed. *IDN? does not work.
            ((NullControlUnitIO)cuio).ModelName = model;

            MpSmuCollectionCore mpSmus = new MpSmuCollectionCore();
            mpSmus.Add(new MpSmu(Intrinsics.ModuleSlot.Slot1));
            MfCmuCollectionCore mfCmus = new MfCmuCollectionCore();
            mfCmus.Add(new MfCmu(Intrinsics.ModuleSlot.Slot2));
            HvSmuCollectionCore hvSmus = new HvSmuCollectionCore();
            hvSmus.Add(new HvSmu(Intrinsics.ModuleSlot.Slot3));

            return new UnitConfiguration(
                MainFrame.AssumeB1507A(cuio),
                new HpSmuCollection(), new MpSmuCollection(mpSmus), new HrSmuCollection(), new AsHrSmuCollection(),
                    new HcSmuCollection(), new N1265AGateControlHcSmuCollection(), new PfSmuCollection(), new HpSmuCollection(), new MpSmuCollection(),
                new DualHcSmuCollection(), new UhcuCollection(), new HvcuCollection(), new UhvuCollection(), new PfSmuCollection(),
                new HvSmuCollection(hvSmus), new MfCmuCollection(mfCmus), new ScuuMfCmuCollection(),
                new HvSpguCollection(), new RsWgfmuCollection(),  new MpSmuCollection(),
                new Accessory(cuio));
        }
        #endregion

        #region Instance Methods: Configurator-use only
        /// <summary>
        /// Updates dualSmus.
        /// </summary>
        /// <param name="pch">PCH command instance.</param>
        private void UpdateDualSmus(Intrinsics.Pch pch)
        {
            // DissolvingAll takes priority over the master and slave fields. When it is set, no
            // pair is registered.
            if (pch.DissolvingAll)
            {
                ClearAllDualSmus();
                return;
            }

            RegisterDualSmus(pch);
        }

        /// <summary>
        /// Clear always runs first, so a Dissolving command simply leaves the Uhcu collection
        /// empty.
        /// </summary>
        private void UpdateUhcu(Intrinsics.Erpfuhca uhca, int option)
        {
            ClearUhcu();
            if (uhca.Dissolving) { return; }

            RegisterUhcu(uhca, option);
        }

        /// <summary>
        /// Dissolving only empties both gate-control collections; otherwise the named gate SMU is
        /// looked up afresh.
        /// </summary>
        private void UpdateN1265AGateControl(Intrinsics.Erpfga erpfga)
        {
            ClearN1265AGateControl();
            if (erpfga.Dissolving) { return; }

            RegisterN1265AGateControl(erpfga);
        }

        /// <summary>
        /// Clears, then re-registers unless the command is Dissolving.
        /// </summary>
        private void UpdateHvcu(Intrinsics.Erhvca hvca)
        {
            ClearHvcu();
            if (hvca.Dissolving) { return; }

            RegisterHvcu(hvca);
        }

        /// <summary>
        /// Clears, then re-registers with the given option unless the command is Dissolving.
        /// </summary>
        private void UpdateUhvu(Intrinsics.Eruhva uhva, int option)
        {
            ClearUhvu();
            if (uhva.Dissolving) { return; }

            RegisterUhvu(uhva, option);
        }

        /// <summary>
        /// Clears, then re-registers unless the command is Dissolving.
        /// </summary>
        private void UpdateCma(Intrinsics.Ercmaa ercmaa)
        {
            ClearN1272AGateControlMpSmu();
            if (ercmaa.Dissolving) { return; }

            RegisterN1272AGateControlMpSmu(ercmaa);
        }

        /// <summary>
        /// There is no Dissolving path here; RegisterN1265ASmu runs after every clear.
        /// </summary>
        private void UpdateN1265ASmu(Intrinsics.Erpfda erpfda)
        {
            ClearN1265ASmu();
            RegisterN1265ASmu(erpfda);
        }

        /// <summary>
        /// Only this path removes dual pairs; RegisterDualHcSmus only ever adds.
        /// </summary>
        private void ClearAllDualSmus()
        {
            dualHcSmus.Clear();
        }

        /// <summary>
        /// Saves dual SMUs information.
        /// </summary>
        /// <param name="pch">PCH command instance.</param>
        /// <returns>True: saved; False: ignored.</returns>
        private bool RegisterDualSmus(Intrinsics.Pch pch)
        {
            return RegisterDualHcSmus(pch);
        }

        /// <summary>
        /// A side given as Slot.All becomes ModuleSlot.Null before the lookup. A pair is registered
        /// only when both the master and the slave are found in hcSmus; otherwise it returns false
        /// and the collection is unchanged.
        /// </summary>
        private bool RegisterDualHcSmus(Intrinsics.Pch pch)
        {
            var master = pch.Master == Intrinsics.Slot.All ?
                Intrinsics.ModuleSlot.Null :
                Intrinsics.ModuleSlot.Decode(pch.Master.Code);
            var slave = pch.Slave == Intrinsics.Slot.All ?
        		Intrinsics.ModuleSlot.Null :
        		Intrinsics.ModuleSlot.Decode(pch.Slave.Code);
            if (hcSmus.IndexOf(master) < 0 || hcSmus.IndexOf(slave) < 0)
            {
                return false;
            }

            dualHcSmus.Register(new DualHcSmu(master, slave));
            return true;
        }

        private void ClearUhcu()
        {
            uhcus.Clear();
        }

        /// <summary>
        /// The VSmu and the ISmu must each be found in pfSmus or in hcSmus; if either is missing,
        /// nothing is registered and it returns false. Example: with PfSmus in slots 3 and 4 and a
        /// command naming 3 and 4, both lookups succeed.
        /// </summary>
        private bool RegisterUhcu(Models.TalroBex.Intrinsics.Erpfuhca uhca,
            int option)
        {
            var vSmu = ModuleSlot.Decode(uhca.VSmu.Number);
            var iSmu = ModuleSlot.Decode(uhca.ISmu.Number);
            if ((pfSmus.IndexOf(vSmu) < 0 && hcSmus.IndexOf(vSmu) < 0)
                || (pfSmus.IndexOf(iSmu) < 0 && hcSmus.IndexOf(iSmu) < 0))
            {
                return false;
            }

            int supportedMax = option;
            // Option 500 builds the Uhcu with Uhcu500ATraits. Every other value, including the
            // default 1500, uses the constructor without traits.
            switch (supportedMax)
            {
                case 500:
                    uhcus.Register(new Uhcu(vSmu, iSmu, new Uhcu500ATraits()));
                    break;

                default:
                    uhcus.Register(new Uhcu(vSmu, iSmu));
                    break;
            }

            return true;
        }

        private void ClearN1265AGateControl()
        {
            n1265AGateControlHcSmus.Clear();
            n1265AGateControlPfSmus.Clear();
        }

        /// <summary>
        /// PfSmus are searched before HcSmus, and the first hit is collected. A slot found in
        /// neither collection leaves both gate-control collections empty.
        /// </summary>
        private bool RegisterN1265AGateControl(Intrinsics.Erpfga erpfga)
        {
            var gSmu = ModuleSlot.Decode(erpfga.GSmu.Number);

            int index = -1;
            if ((index = pfSmus.IndexOf(gSmu)) >= 0)
            {
                // As HPSMU, MPSMU, or HCSMU.
                n1265AGateControlPfSmus.Collect(pfSmus[index]);
                return true;
            }

            if ((index = hcSmus.IndexOf(gSmu)) >= 0)
            {
                // As HPSMU, MPSMU, or HCSMU.
                n1265AGateControlHcSmus.Collect(hcSmus[index]);
                return true;
            }

            return false;
        }

        private void ClearN1265ASmu()
        {
            n1265AHpSmus.Clear();
            n1265AMpSmus.Clear();
        }

        /// <summary>
        /// HpSmus are searched before MpSmus, and the slot is collected into the matching N1265A
        /// collection. A slot holding neither returns false with both collections empty.
        /// </summary>
        private bool RegisterN1265ASmu(Intrinsics.Erpfda erpfda)
        {
            var hpSmu = ModuleSlot.Decode(erpfda.HpSmu.Number);

            int index = -1;
            if ((index = hpSmus.IndexOf(hpSmu)) >= 0)
            {
                // As HPSMU, MPSMU, or HCSMU.
                n1265AHpSmus.Collect(hpSmus[index]);
                return true;
            }

            if ((index = mpSmus.IndexOf(hpSmu)) >= 0)
            {
                // As HPSMU, MPSMU, or HCSMU.
                n1265AMpSmus.Collect(mpSmus[index]);
                return true;
            }

            return false;
        }

        private void ClearHvcu()
        {
            hvcus.Clear();
        }

        /// <summary>
        /// All three checks must pass: the VSmu and the ISmu each in pfSmus or hcSmus, and the
        /// HvSmu slot in hvSmus.
        /// </summary>
        private bool RegisterHvcu(Intrinsics.Erhvca hvca)
        {
            var vSmu = ModuleSlot.Decode(hvca.VSmu.Number);
            var iSmu = ModuleSlot.Decode(hvca.ISmu.Number);
            var hvSmu = ModuleSlot.Decode(hvca.HvSmu.Number);
            if ((pfSmus.IndexOf(vSmu) < 0 && hcSmus.IndexOf(vSmu) < 0)
                || (pfSmus.IndexOf(iSmu) < 0 && hcSmus.IndexOf(iSmu) < 0)
                || hvSmus.IndexOf(hvSmu) < 0)
            {
                return false;
            }

            hvcus.Register(new Hvcu(vSmu, iSmu, hvSmu));
            return true;
        }

        private void ClearUhvu()
        {
            uhvus.Clear();
        }

        private bool RegisterUhvu(Intrinsics.Eruhva uhva, int option)
        {
            var vSmu = ModuleSlot.Decode(uhva.VSmu.Number);
            var iSmu = ModuleSlot.Decode(uhva.ISmu.Number);
            // The ISmu check here is stricter than for Uhcu and Hvcu: only pfSmus qualifies, so an
            // ISmu found only in hcSmus rejects the command.
            if ((pfSmus.IndexOf(vSmu) < 0 && hcSmus.IndexOf(vSmu) < 0)
                || (pfSmus.IndexOf(iSmu) < 0))
            {
                return false;
            }

            var supportedMax = option;
            // Option 20000 builds the Uhvu with Uhvu20kVTraits. Every other value, including the
            // default 10000, uses the constructor without traits.
            switch (supportedMax)
            {
                case 20000:
                    uhvus.Register(new Uhvu(vSmu, iSmu, new Uhvu20kVTraits()));
                    break;

                default:
                    uhvus.Register(new Uhvu(vSmu, iSmu));
                    break;
            }

            return true;
        }

        private void ClearN1272AGateControlMpSmu()
        {
            n1272AGateControlMpSmus.Clear();
        }

        /// <summary>
        /// Only mpSmus is searched. Any other gate slot leaves n1272AGateControlMpSmus empty and
        /// returns false.
        /// </summary>
        private bool RegisterN1272AGateControlMpSmu(Intrinsics.Ercmaa cmaa)
        {
            var gSmu = ModuleSlot.Decode(cmaa.GSmu.Number);

            int index = -1;
            if ((index = mpSmus.IndexOf(gSmu)) >= 0)
            {
                n1272AGateControlMpSmus.Collect(mpSmus[index]);
                return true;
            }

            return false;
        }
        #endregion

        #region Instance Methods: Get Mainframe
        /// <summary>
        /// Lists only the collections that are filled directly from slot replies, in the order
        /// Collect tries them. Combined and gate-control collections are built by Configure
        /// instead, so they are absent.
        /// </summary>
        private IChannelUnitCollectable[] EnumerateConcretes()
        {
            IChannelUnitCollectable[] concretes = new IChannelUnitCollectable[]
            {
                hpSmus, mpSmus, hrSmus, asHrSmus, hcSmus, pfSmus, hvSmus, mfCmus, scuuMfCmus, hvSpgus, rsWgfmus
            };
            return concretes;
        }

        /// <summary>
        /// Pairs reply i with the i-th enumerated module slot and stops at the shorter array.
        /// Example: with 4 replies, only the first 4 slots are offered, and extra slots stay empty.
        /// For each slot, the first collection whose Collect returns true takes the reply, so
        /// reordering EnumerateConcretes can change which collection claims a slot.
        /// </summary>
        private void Collect(Intrinsics.UntQR[] untQRs)
        {
            IChannelUnitCollectable[] concretes = EnumerateConcretes();
            var slots = Intrinsics.ModuleSlot.Enumerate();
            for (int i = 0; (i < untQRs.Length) && (i < slots.Length); ++i)
            {
                foreach (var c in concretes)
                {
                    if (c.Collect(slots[i], untQRs[i])) { break; }
                }
            }
        }
        #endregion

        #region Instance Methods: ResourceMap
        /// <summary>
        /// Caches the built map in the field until ClearMap resets it to null.
        /// </summary>
        private ResourceMap GetMap()
        {
            if (map != null) { return map; }

            return map = CreateMap();
        }

        private void ClearMap()
        {
            map = null;
        }

        /// <summary>
        /// The slot mask is copied into a Slot array so that ResourceMap leaves out masked slots.
        /// The n1265A HP/MP, n1265A PfSmu gate-control and n1272A collections are not passed.
        /// </summary>
        private ResourceMap CreateMap()
        {
            return new ResourceMap(
                        this.hpSmus, this.mpSmus, this.hrSmus, this.asHrSmus, this.hcSmus,
                        this.n1265AGateControlHcSmus,
                        this.dualHcSmus,
                        this.uhcus,
                        this.hvcus, this.uhvus,
                        this.pfSmus,
                        this.hvSmus,
                        this.mfCmus, this.scuuMfCmus, this.hvSpgus, this.rsWgfmus,
                        (Intrinsics.Slot[])this.slotMask.ToArray(typeof(Intrinsics.Slot)));
        }

        /// <summary>
        /// Cached separately from Map so that masking a slot never forces a rebuild of this map.
        /// </summary>
        private ResourceMap GetMasklessMap()
        {
            if (masklessMap != null) { return masklessMap; }

            return masklessMap = CreateMasklessMap();
        }

        private void ClearMasklessMap()
        {
            masklessMap = null;
        }

        /// <summary>
        /// Takes the same collections as CreateMap, but with an empty mask.
        /// </summary>
        private ResourceMap CreateMasklessMap()
        {
            return new ResourceMap(
                        this.hpSmus, this.mpSmus, this.hrSmus, this.asHrSmus, this.hcSmus,
                        this.n1265AGateControlHcSmus,
                        this.dualHcSmus,
                        this.uhcus,
                        this.hvcus, this.uhvus,
                        this.pfSmus,
                        this.hvSmus,
                        this.mfCmus, this.scuuMfCmus, this.hvSpgus, this.rsWgfmus,
                        new Intrinsics.Slot[0]);
        }
        #endregion

        #region Instance Methods: ChannelUnitPortMap
        /// <summary>
        /// Lazily builds the port table from the masked map, and caches it until ClearPorts runs.
        /// </summary>
        private ChannelUnitPortMap GetPorts()
        {
            if (ports != null) { return ports; }

            return ports = CreatePorts();
        }

        /// <summary>
        /// Picks a port type for each unit with is tests in order, and the first match wins. Moving
        /// a branch above another could change the port chosen for a unit that matches both.
        /// RsWgfmu units get no entry, and units matching no test get a generic ChannelUnitPort.
        /// </summary>
        private ChannelUnitPortMap CreatePorts()
        {
            var ports = new ChannelUnitPortMap();

            var channelUnits = GetMap().GetChannelUnits();
            foreach (var channelUnit in channelUnits)
            {
                if (channelUnit is ScuuMfCmu)
                {
                    ports.Add(new ScuuMfCmuPort(channelUnit as ScuuMfCmu));
                }
                else if (channelUnit is AsHrSmu)
                {
                    ports.Add(new SmuFixedAsuPort(channelUnit as AsHrSmu));
                }
                else if (channelUnit is HrSmu)
                {
                    ports.Add(new SmuPort(channelUnit as HrSmu));
                }
                else if (channelUnit is MpSmu)
                {
                    ports.Add(new SmuPort(channelUnit as MpSmu));
                }
                else if (channelUnit is HpSmu)
                {
                    ports.Add(new SmuPort(channelUnit as HpSmu));
                }
                else if (channelUnit is HcSmu)
                {
                    ports.Add(new SmuPort(channelUnit as HcSmu));
                }
                else if (channelUnit is N1265AGateControlHcSmu)
                {
                    ports.Add(new SmuPort((HcSmu)(channelUnit as N1265AGateControlHcSmu)));
                }
                else if (channelUnit is HvSmu)
                {
                    ports.Add(new SmuPort(channelUnit as HvSmu));
                }
                else if (channelUnit is HvSpgu)
                {
                    ports.Add(new SpguPort(channelUnit as HvSpgu));
                }
                else if (channelUnit is RsWgfmu)
                {
                    // No port for RsWgfmu.
                }
                else if (channelUnit is GnduSmu)
                {
                    ports.Add(new GnduPort(channelUnit as GnduSmu));
                }
                else if (channelUnit is NullSmu)
                {
                    ports.Add(new NullSmuPort(channelUnit as NullSmu));
                }
                else
                {
                    ports.Add(new ChannelUnitPort(channelUnit));
                }
            }

            return ports;
        }

        private void ClearPorts()
        {
            ports = null;
        }
        #endregion

        #region Static Method: Get Mainframe
        /// <summary>
        /// Sends a unit query in SSV format, then reads the SSV reply and parses it into one record
        /// per field. The write must come before the read on the same cuio.
        /// </summary>
        private static Intrinsics.UntQR[] GetUntQRs(IControlUnitIO cuio)
        {
            var untQ = new Intrinsics.UntQ
            {
                Format = Intrinsics.UntQ.Formats.Ssv
            };
            cuio.Write(untQ);
            return Intrinsics.UntQR.Parse(cuio.ReadSsvAsStringArray());
        }
        #endregion

        #region Static Methods: Set Traits ( IBuilders )

        /// <summary>
        /// Presume the presumptions.
        /// </summary>
        private static void PresetTraits(HvSmuCollection hvSmus)
        {
            //   Enables to break (not turn off) Hv outputs from other channels while measuring large 
            // capacitance on dummies.
            HvSmuTraits.Coexisting = hvSmus.Count > 1;
        }
        #endregion

        #region Misc functions.
        /// <summary>
        /// True if B1506A.
        /// </summary>
        private bool IsAgB1506A()
        {
            // Compares the model string exactly, so any other spelling or letter case returns
            // false.
            switch (mainFrame.Model)
            {
                case "B1506A":    // from *IDN?
                case "B1506A-HC":
                case "B1506A-UHC":
                case "B1506X":
                    return true;
                default:
                    return false;
            }
        }
        #endregion

        #region Instance fields

        #region Fixed members.
        /// <summary>
        /// The MainFrame instance is shared, not cloned, by Clone and Remodel.
        /// </summary>
        private MainFrame mainFrame;
        private HpSmuCollection hpSmus;
        private MpSmuCollection mpSmus;
        private HrSmuCollection hrSmus;

        private AsHrSmuCollection asHrSmus;
        #endregion

        #region Variable members. Modified after the instrument initialization.
        /// <summary>
        /// These collections change after initialization through the Configure overloads or the
        /// Core setters. All of them are copied by Clone.
        /// </summary>
        private HcSmuCollection hcSmus;
        private N1265AGateControlHcSmuCollection n1265AGateControlHcSmus;
        private PfSmuCollection n1265AGateControlPfSmus;
        private HpSmuCollection n1265AHpSmus;                         // Use NOT AVAILABLE.
        private MpSmuCollection n1265AMpSmus;                         // Use NOT AVAILABLE.
        private DualHcSmuCollection dualHcSmus;
        private UhcuCollection uhcus;
        private HvcuCollection hvcus;
        private UhvuCollection uhvus;
        private PfSmuCollection pfSmus;
        private HvSmuCollection hvSmus;
        private MfCmuCollection mfCmus;
        private ScuuMfCmuCollection scuuMfCmus;
        private HvSpguCollection hvSpgus;
        private RsWgfmuCollection rsWgfmus;
        private MpSmuCollection n1272AGateControlMpSmus;        // Use NOT AVAILABLE.
        #endregion

        #region Accessories.
        private Accessory accessory;
        #endregion

        #region Volatile members which is not reflected to the instance equality.
        /// <summary>
        /// Holds only Slot values added by Mask, with no duplicates. CreateMap converts it with
        /// ToArray(typeof(Slot)).
        /// </summary>
        private System.Collections.ArrayList slotMask;
        /// <summary>
        /// These caches are null until first read and are reset to null by the mutators. They are
        /// never copied to clones.
        /// </summary>
        private ResourceMap map;
        private ResourceMap masklessMap;
        private ChannelUnitPortMap ports;
        private string powerFixtureModel;
        #endregion

        #endregion
    }
}
