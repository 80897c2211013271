/*
 * Keeps the drain-side power fixture selections (enable flag, HvSmu, HpSmu, output, HvSmu series
 * resistor) in one preset object and turns them into Erpfda, Erpfds and Erpfdp commands. Setters
 * resolve each chosen descriptor against the units the configuration currently offers. The
 * selector properties map the preset to channels that PowerFixtureDrainPortWrapper reads through
 * the provider installed here. SetUp checks availability, then either brings the instrument and
 * the configuration model in line online or updates only the model when offline; TearDown removes
 * the provider and applies an empty Erpfda. Sync works the other way, reading the instrument's
 * Erpfda into the model and preset.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
  
  public class PowerFixtureDrainConfigurator : PowerFixtureConfigurator,
    ServiceInterface.IPowerFixtureDrainConfigurator, IPowerFixtureDrainSelector {
    
    #region IPowerFixtureDrainConfigurator

    public PowerFixtureDrainConfigurator(ISetupContext context) : base(context) {
      // Starts from a fresh configuration; Restore replaces it later and Sync overwrites its HvSmu
      // and HpSmu.
      this.preset = new PowerFixtureDrainConfiguration();
    }

    bool ServiceInterface.IPowerFixtureDrainConfigurator.Enabled {
      get { return this.preset.Enabled; }
      set { this.preset.Enabled = value; }
    }

    /// <summary>
    /// Public read-only view of the flag; it can only be written through the explicit service
    /// interface property.
    /// </summary>
    public bool Enabled { get { return this.preset.Enabled; } }

    DataModels.IDescriptor ServiceInterface.IPowerFixtureDrainConfigurator.Uhcu { 
      get { return this.GetUhcu(); }
    }

    DataModels.IDescriptorSet ServiceInterface.IPowerFixtureDrainConfigurator.Uhcus { 
      get { return CreateOptions(this.GetUhcus(), 0); }
    }

    DataModels.IDescriptor ServiceInterface.IPowerFixtureDrainConfigurator.HvSmu { 
      get { return this.GetHvSmu(); } 
      set { this.SetHvSmu(value); }
    }

    DataModels.IDescriptorSet ServiceInterface.IPowerFixtureDrainConfigurator.HvSmus { 
      get { return CreateOptions(this.GetHvSmus()); }
    }

    DataModels.IDescriptor ServiceInterface.IPowerFixtureDrainConfigurator.HpSmu { 
      get { return this.GetHpSmu(); } 
      set { this.SetHpSmu(value); }
    }

    DataModels.IDescriptorSet ServiceInterface.IPowerFixtureDrainConfigurator.HpSmus { 
      // The HP list also offers MpSmu units, appended after the HpSmu ones by GetHpSmusOrMpSmus.
      get { return CreateOptions(this.GetHpSmusOrMpSmus()); }
    }

    DataModels.IDescriptor ServiceInterface.IPowerFixtureDrainConfigurator.Output { 
      get { return this.GetOutput(); } 
      set { this.SetOutput(value); }
    }

    DataModels.IDescriptorSet ServiceInterface.IPowerFixtureDrainConfigurator.Outputs { 
      // Output choices depend on the current HvSmu and HpSmu selections, so this list changes when
      // those are set.
      get { return CreateOptions(this.GetInputs()); }
    }

    bool ServiceInterface.IPowerFixtureDrainConfigurator.HvSmuSeriesResistorEnabled { 
      get { return this.GetHvSmuSeriesResistorEnabled(); }
      set { this.SetHvSmuSeriesResistorEnabled(value); }
    }

    #endregion

    #region IPowerFixtureDrainSelector

    /// <summary>
    /// Each selector channel is Channel.Null while the preset is disabled.
    /// </summary>
    Intrinsics.Channel IPowerFixtureDrainSelector.OutputChannel {
      get { 
        return this.preset.Enabled ? this.PredicateChannel(this.preset.Output, true) 
                                             : Intrinsics.Channel.Null;
      }
    }

    Intrinsics.Channel IPowerFixtureDrainSelector.HvSmuChannel {
      get { return this.preset.Enabled ? this.PredicateChannel(this.preset.HvSmu) 
                                             : Intrinsics.Channel.Null;
      }
    }

    Intrinsics.Channel IPowerFixtureDrainSelector.UhcuChannel {
      get {
        if (!this.preset.Enabled) return Intrinsics.Channel.Null;
        // When IsAgB1506A_HC holds, the HcSmu takes the Uhcu's place, matching GetInputs;
        // otherwise the first Uhcu found is used.
        return this.Context.Configuration.IsAgB1506A_HC() ?  
               this.PredicateChannel(this.FindHcSmu()) :
               this.PredicateChannel(this.FindUhcu(), true);
      }
    }

    Intrinsics.Channel IPowerFixtureDrainSelector.HpSmuChannel {
      get { return this.preset.Enabled ? this.PredicateChannel(this.preset.HpSmu)  
                                             : Intrinsics.Channel.Null;
      }
    }

    /// <summary>
    /// True only when enabled and the selected output equals the shared Gndu descriptor.
    /// </summary>
    bool IPowerFixtureDrainSelector.IsOutputGndu() {
      return this.preset.Enabled && this.preset.Output != null &&
             this.preset.Output.Equals(Gndu);
    }

    #endregion

    #region IPreserveRestoreSetUp

    /// <summary>
    /// Hands out a copy of the preset, so later setter calls do not change what the caller holds.
    /// </summary>
    public PowerFixtureDrainConfiguration Preserve() {
      return new PowerFixtureDrainConfiguration(this.preset);
    }
    /// <summary>
    /// A null preset resets to defaults; otherwise a copy is stored so the caller's object stays
    /// independent of later setter calls.
    /// </summary>
    public void Restore(PowerFixtureDrainConfiguration preset) {
      this.preset = preset == null ? new PowerFixtureDrainConfiguration() : new PowerFixtureDrainConfiguration(preset);
    }

    #endregion

    #region ISetUp

    void ServiceInterface.IPowerFixtureDrainConfigurator.Configure() {
      this.SetUp();
    }
    /// <summary>
    /// The Erpfda is computed before the try so the online and offline paths apply the same value.
    /// An OfflineOperationException from any step in the try, such as AssertOnline, switches to
    /// ConfigureOffline; other exceptions propagate.
    /// </summary>
    public override void SetUp() {
      Intrinsics.Erpfda erpfda = this.PredicateErpfda();
      try {
        this.AssertAvailability(erpfda);
        this.Context.Cuio.AssertOnline();
        this.ConfigureOnline(erpfda);
      }
      catch (Spa.Primitives.ServiceInterface.OfflineOperationException) {
        this.ConfigureOffline(erpfda);
      }
    }

    /// <summary>
    /// Removes this fixture's port wrapper provider and applies a default Erpfda to the
    /// configuration model; nothing is written to the instrument.
    /// </summary>
    public override void TearDown() {
      Context.Configuration.Accessory.SelectorPortMapProvider.PowerFixture = null;
      Context.Configuration.Configure(new Intrinsics.Erpfda());  
    }

    #endregion

    #region Implementation

    private void ConfigureOnline(Intrinsics.Erpfda erpfda) {
      Context.Cuio.ClearError();
      
      // The buffer is cleared before each query so the string read next is the reply to that
      // query.
      Context.Cuio.ClearBuffer();
      Context.Cuio.Write(new Intrinsics.ErpfdaQ());
      Intrinsics.ErpfdaQR erpfdaQR =
          Intrinsics.ErpfdaQR.Parse(Context.Cuio.ReadAsString());
      // The Erpfda is written only when the instrument's reported HvSmu and HpSmu codes differ
      // from the wanted ones.
      if (!this.TestConfiguration(erpfda, erpfdaQR)) {
        Context.Cuio.Write(erpfda);
      }

      Context.Cuio.ClearBuffer();
      Context.Cuio.Write(new Intrinsics.ErpfdsQ());
      Intrinsics.ErpfdsQR erpfdsQR =
          Intrinsics.ErpfdsQR.Parse(Context.Cuio.ReadAsString());

      Context.Cuio.ClearBuffer();
      Context.Cuio.Write(new Intrinsics.ErpfdpQ());
      Intrinsics.ErpfdpQR erpfdpQR =
          Intrinsics.ErpfdpQR.Parse(Context.Cuio.ReadAsString());

      // If either the resistor state or the route differs, the route is first set to Default, then
      // the resistor state and the wanted route are written, in that order.
      if (!this.TestConfiguration(this.PredicateErpfds(), erpfdsQR) ||
          !this.TestConfiguration(this.PredicateErpfdp(), erpfdpQR)) {
        Context.Cuio.Write(new Intrinsics.Erpfdp(Intrinsics.Erpfdp.Route.Default));
        Context.Cuio.Write(this.PredicateErpfds());
        Context.Cuio.Write(this.PredicateErpfdp());
      }


      // Checked before the model is updated, so an instrument error stops setup ahead of the
      // provider and Configure calls below.
      this.ThrowOnError();

      Context.Configuration.Accessory.SelectorPortMapProvider 
        .PowerFixture = new PowerFixtureDrainPortWrapperProvider(this);
      
      Context.Configuration.Configure(erpfda);

    }

    /// <summary>
    /// Offline, only the model side is updated with the same provider and Erpfda, without any
    /// instrument traffic.
    /// </summary>
    private void ConfigureOffline(Intrinsics.Erpfda erpfda) {
      Context.Configuration.Accessory.SelectorPortMapProvider.PowerFixture =
        new PowerFixtureDrainPortWrapperProvider(this);
      Context.Configuration.Configure(erpfda);
    }

    private DataModels.IDescriptor GetUhcu() {
      ServiceInterface.SmuDescriptor uhcu = this.FindUhcu();
      // Falls back to the shared empty descriptor, so callers never receive null.
      return uhcu ?? (DataModels.IDescriptor)empty;
    }

    private DataModels.IDescriptor GetHvSmu() {
      return this.preset.HvSmu ?? (DataModels.IDescriptor)empty;
    }
    /// <summary>
    /// Accepts only a unit from the current HvSmu list, matched by name; a null value or an unknown
    /// name clears the selection. Example: a name not in the list gives index -1, so HvSmu becomes
    /// null.
    /// </summary>
    private void SetHvSmu(DataModels.IDescriptor value) {
      ServiceInterface.SmuDescriptorSet hvSmus = this.GetHvSmus();
      int index = DataModels.DescriptorFinder.IndexOf(value == null ? string.Empty : value.Name, hvSmus);
      this.preset.HvSmu = index < 0 ? null : hvSmus[index];
    }

    private DataModels.IDescriptor GetHpSmu() {
      return this.preset.HpSmu ?? (DataModels.IDescriptor)empty;
    }
    /// <summary>
    /// Same name lookup as SetHvSmu, over HpSmu and MpSmu units together.
    /// </summary>
    private void SetHpSmu(DataModels.IDescriptor value) {
      ServiceInterface.SmuDescriptorSet hpSmus = this.GetHpSmusOrMpSmus();
      int index = DataModels.DescriptorFinder.IndexOf(value == null ? string.Empty : value.Name, hpSmus);
      this.preset.HpSmu = index < 0 ? null : hpSmus[index];
    }

    private ServiceInterface.SmuDescriptorSet GetHvSmus() {
      return this.GetSmus<ServiceInterface.HvSmuQualifier>();
    }

    private ServiceInterface.SmuDescriptorSet GetHpSmus() {
      return this.GetSmus<ServiceInterface.HpSmuQualifier>();
    }

    private ServiceInterface.SmuDescriptorSet GetHpSmusOrMpSmus() {
      ServiceInterface.SmuDescriptorSet smus = 
        GetSmus<ServiceInterface.HpSmuQualifier>();
      // Appends into the set returned by GetSmus, so HpSmu units come before MpSmu units in the
      // option list.
      smus.Add(GetSmus<ServiceInterface.MpSmuQualifier>());
      return smus;
    }

    private ServiceInterface.SmuDescriptorSet GetUhcus() {
      ServiceInterface.SmuDescriptorSet uhcus = 
        GetSmus<ServiceInterface.UhcuQualifier>(true);
      // Uhcu500A units follow plain Uhcu units, so FindUhcu picks a plain Uhcu when both kinds
      // exist.
      uhcus.Add(GetSmus<ServiceInterface.Uhcu500AQualifier>(true));
      return uhcus;
    }

    private ServiceInterface.SmuDescriptorSet GetHcSmus() {
      return GetSmus<ServiceInterface.HcSmuQualifier>();
    }

    private DataModels.IDescriptor GetOutput() {
      return this.preset.Output ?? (DataModels.IDescriptor)empty;
    }
    /// <summary>
    /// Output is checked against GetInputs, which holds only the current HvSmu and HpSmu
    /// selections; set those before Output, or a matching output name is rejected and the output
    /// cleared.
    /// </summary>
    private void SetOutput(DataModels.IDescriptor value) {
      ServiceInterface.SmuDescriptorSet inputs = this.GetInputs();
      int index =
        DataModels.DescriptorFinder.IndexOf(value == null ? string.Empty : value.Name, inputs);
      this.preset.Output = index < 0 ? null : inputs[index];
    }

    private bool GetHvSmuSeriesResistorEnabled() {
      return this.preset.HvSmuSeriesResistorEnabled;
    }
    private void SetHvSmuSeriesResistorEnabled(bool value) {
      this.preset.HvSmuSeriesResistorEnabled = value;
    }

    /// <summary>
    /// Candidate outputs in order: the HcSmu when IsAgB1506A_HC holds or else the first Uhcu, then
    /// the selected HvSmu, the selected HpSmu, and Gndu last. Missing units are skipped, so the
    /// list holds one to four entries.
    /// </summary>
    private ServiceInterface.SmuDescriptorSet GetInputs() {
      ServiceInterface.SmuDescriptorSet smus =
        new ServiceInterface.SmuDescriptorSet();
      ServiceInterface.SmuDescriptor uhcu = 
        this.Context.Configuration.IsAgB1506A_HC() ? this.FindHcSmu(): this.FindUhcu();
      if (uhcu != null) smus.Add(uhcu);
      if (this.preset.HvSmu != null) smus.Add(this.preset.HvSmu);
      if (this.preset.HpSmu != null) smus.Add(this.preset.HpSmu);
      smus.Add(Gndu);
      return smus;
    }

    /// <summary>
    /// A disabled preset yields a default Erpfda, the same value TearDown applies.
    /// </summary>
    private Intrinsics.Erpfda PredicateErpfda() {
      return this.preset.Enabled ? new Intrinsics.Erpfda(this.PredicateChannel(this.preset.HvSmu),
                                                         this.PredicateChannel(this.preset.HpSmu))
                                       : new Intrinsics.Erpfda();      
    }

    /// <summary>
    /// Maps the resistor flag to Switch.On or Switch.Off; a disabled preset gives a default Erpfds.
    /// </summary>
    private Intrinsics.Erpfds PredicateErpfds() {
      return this.preset.Enabled ? new Intrinsics.Erpfds(this.preset.HvSmuSeriesResistorEnabled ?
                                                         Intrinsics.Switch.On : Intrinsics.Switch.Off) 
                                       : new Intrinsics.Erpfds();      
    }

    /// <summary>
    /// Picks the route by comparing the output with the selections in the order HpSmu, HvSmu, Gndu;
    /// any other non-null output is the Uhcu or HcSmu entry from GetInputs and routes to Uhc.
    /// Disabled or no output gives Default.
    /// </summary>
    private Intrinsics.Erpfdp PredicateErpfdp() {
      if (!this.preset.Enabled) return new Intrinsics.Erpfdp(Intrinsics.Erpfdp.Route.Default);
      this.PredicateChannel(this.preset.Output, true);
      if (this.preset.Output == null) {
        return new Intrinsics.Erpfdp(Intrinsics.Erpfdp.Route.Default);  
      }
      else if (this.preset.Output.Equals(this.preset.HpSmu)) {
        return new Intrinsics.Erpfdp(Intrinsics.Erpfdp.Route.Hpsmu);
      }
      else if (this.preset.Output.Equals(this.preset.HvSmu)) {
        return new Intrinsics.Erpfdp(Intrinsics.Erpfdp.Route.Hvsmu);
      }
      else if (this.preset.Output.Equals(Gndu)) {
        return new Intrinsics.Erpfdp(Intrinsics.Erpfdp.Route.Gndu);
      }
      return new Intrinsics.Erpfdp(Intrinsics.Erpfdp.Route.Uhc);
    }

    private ServiceInterface.SmuDescriptor FindUhcu() {
      ServiceInterface.SmuDescriptorSet uhcu = this.GetUhcus();
      // First entry, or null when none is present.
      return uhcu.Count != 0 ? uhcu[0] : null;
    }

    private ServiceInterface.SmuDescriptor FindHcSmu() {
      ServiceInterface.SmuDescriptorSet hcSmu = this.GetHcSmus();
      return hcSmu.Count != 0 ? hcSmu[0] : null;
    }

    /// <summary>
    /// Each overload compares the wanted command with the parsed query reply; a false result makes
    /// ConfigureOnline write the command.
    /// </summary>
    private bool TestConfiguration(Intrinsics.Erpfda erpfda, Intrinsics.ErpfdaQR erpfdaQR) {
      return erpfda.HvSmuCode == erpfdaQR.Hvsmu && erpfda.HpSmuCode == erpfdaQR.Hpsmu;
    }
    private bool TestConfiguration(Intrinsics.Erpfds erpfds, Intrinsics.ErpfdsQR erpfdsQR) {
      return erpfds.StateCode == erpfdsQR.State;
    }
    private bool TestConfiguration(Intrinsics.Erpfdp erpfdp, Intrinsics.ErpfdpQR erpfdpQR) {
      return (int)erpfdp.State == erpfdpQR.State;
    }

    /// <summary>
    /// The check only applies to an enabled preset.
    /// </summary>
    private void AssertAvailability(Intrinsics.Erpfda erpfda) {
      if (this.preset.Enabled) {
        UnitComposition composition = new UnitComposition(this.Context.Configuration);
        composition.AssertAvailability(erpfda, this.preset.HpSmu);       
      }
    }

    #endregion

    #region Specials

    /// <summary>
    /// Builds an Erpfda from the instrument's reply, copying only codes above zero so a zero code
    /// keeps the default. The model is configured with it and the preset's HvSmu and HpSmu are
    /// replaced from the raw codes; Enabled, Output and the resistor flag are left unchanged.
    /// </summary>
    public void Sync() {
      Intrinsics.Erpfda erpfda = new Intrinsics.Erpfda();
      Context.Cuio.ClearError();
      Context.Cuio.ClearBuffer();
      Context.Cuio.Write(new Intrinsics.ErpfdaQ());   
      Intrinsics.ErpfdaQR erpfdaQR =
          Intrinsics.ErpfdaQR.Parse(Context.Cuio.ReadAsString());
      if (erpfdaQR.Hvsmu > 0) erpfda.HvSmuCode = erpfdaQR.Hvsmu;
      if (erpfdaQR.Hpsmu > 0) erpfda.HpSmuCode = erpfdaQR.Hpsmu;
      this.ThrowOnError();

      Context.Configuration.Accessory.SelectorPortMapProvider 
        .PowerFixture = new PowerFixtureDrainPortWrapperProvider(this);      
      Context.Configuration.Configure(erpfda);

      this.preset.HvSmu = FindRawSmuDescriptor(erpfdaQR.Hvsmu);
      this.preset.HpSmu = FindRawSmuDescriptor(erpfdaQR.Hpsmu);
    }

    #endregion

    #region Fields

    private PowerFixtureDrainConfiguration preset;
    /// <summary>
    /// One Gndu descriptor shared by all instances; IsOutputGndu and PredicateErpfdp compare
    /// against it with Equals.
    /// </summary>
    private static readonly ServiceInterface.SmuDescriptor Gndu =
      ServiceInterface.SmuDescriptor.CreateGndu();

    #endregion
  }
}
