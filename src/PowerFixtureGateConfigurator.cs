using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

using Erpfga = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Erpfga;
using Erpfgr = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Erpfgr;
using Erpfgp = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Erpfgp;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// A structure that holds power fixture gate configuration parameters.
	/// </summary>
	public sealed class PowerFixtureGateConfiguration : System.ICloneable
	{
		/// <summary>
		/// Initializes a new instance of the PowerFixtureGateConfiguration class.
		/// </summary>
		public PowerFixtureGateConfiguration()
		{
			enabled = false;
			driver = null;
			resistor = Erpfgr.Route.G0R0;
		}

		/// <summary>
		/// Initializes a new instance of the PowerFixtureGateConfiguration class.
		/// </summary>
		/// <param name="x">A PowerFixtureGateConfiguration to copy from.</param>
		public PowerFixtureGateConfiguration(PowerFixtureGateConfiguration x)
		{
			Throw.ForNull(x);
			enabled = x.enabled;
			driver = x.driver;
			resistor = x.resistor;
		}

		/// <summary>
		/// Gets or sets a value indicating whether the setting is enabled.
		/// </summary>
		public bool Enabled
		{
			get
			{
				return enabled;
			}
			set
			{
				enabled = value;
			}
		}

		/// <summary>
		/// Gets or sets a driver descriptor.
		/// </summary>
		public SmuDescriptor Driver
		{
			get
			{
				return driver;
			}
			set
			{
				driver = value;
			}
		}

		/// <summary>
		/// Gets or sets a resistor used.
		/// </summary>
		public Erpfgr.Route Resistor
		{
			get
			{
				return resistor;
			}
			set
			{
				resistor = value;
			}
		}

		public object Clone()
		{
			return new PowerFixtureGateConfiguration(this);
		}

		/// <summary>
		/// A value indicating whether the setting is enabled.
		/// </summary>
		private bool enabled;

		/// <summary>
		/// A driver descriptor.
		/// </summary>
		private SmuDescriptor driver;

		/// <summary>
		/// A resistor used.
		/// </summary>
		private Erpfgr.Route resistor;
	}

	/// <summary>
	/// A configurator for PowerFixtureGate.
	/// </summary>
	public class PowerFixtureGateConfigurator : PowerFixtureConfigurator, IPowerFixtureGateConfigurator
	{           
        /// <summary>
        /// Initializes an instance of the PowerFixtureGateConfigurator class.
        /// </summary>
        /// <param name="context">A setup context to use.</param>
        public PowerFixtureGateConfigurator(ISetupContext context)
            : base(context)
        {
            preset = new PowerFixtureGateConfiguration();
        }
        
        #region IPowerFixtureGateConfigurator implementations.

        /// <summary>
        /// Gets or sets a value whether the unit is enabled or not.
        /// </summary>
        bool IPowerFixtureGateConfigurator.Enabled
        {
            get
            {
                return preset.Enabled;
            }

            set
            {
                preset.Enabled = value;
            }
        }
        
        /// <summary>
        /// Gets a value whether the unit is enabled or not.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return preset.Enabled;
            }
        }

        /// <summary>
        /// Gets or sets a driver descriptor to use.
        /// </summary>
        IDescriptor IPowerFixtureGateConfigurator.Driver
        {
            get
            {
                return GetDriver();
            }

            set
            {
                SetDriver(value);
            }
        }
        
        /// <summary>
        /// Gets a collection of driver descriptors to select from.
        /// </summary>
        IDescriptorSet IPowerFixtureGateConfigurator.Drivers
        {
        	get
        	{
        		return PowerFixtureConfigurator.CreateOptions(GetPfSmusOrHcSmus());
        	}
        }

        /// <summary>
        /// Gets a selected resistor descriptor.
        /// </summary>
        IDescriptor IPowerFixtureGateConfigurator.Resistor
        {
            get
            {
                return GetResistor();
            }

            set
            {
                SetResistor(value);
            }
        }

        /// <summary>
        /// Gets a descriptor set for resistors.
        /// </summary>
        IDescriptorSet IPowerFixtureGateConfigurator.Resistors
        {
            get
            {
                return GetResistors();
            }
        }

        /// <summary>
        /// Gets intermediate data for future retory.
        /// </summary>
        /// <returns>A configuration snapshot.</returns>
        public PowerFixtureGateConfiguration Preserve()
        {
            // Returns a copy of the preset, so later edits through this configurator
            // do not change the returned object.
            return new PowerFixtureGateConfiguration(preset);
        }

        /// <summary>
        /// Sets a retained informaion into this instance.
        /// </summary>
        /// <param name="preset">A preserved information.</param>
        public void Restore(PowerFixtureGateConfiguration preset)
        {
            // A null preset is replaced with the defaults: disabled, no driver, resistor G0R0.
            this.preset = preset == null ? new PowerFixtureGateConfiguration() : new PowerFixtureGateConfiguration(preset);
        }

        /// <summary>
        /// Configures itself.
        /// </summary>
        void IPowerFixtureGateConfigurator.Configure()
        {
            SetUp();
        }

        #endregion IPowerFixtureGateConfigurator implementations.

        /// <summary>
        /// Configures this instrument based on its retained inforation.
        /// </summary>
        public override void SetUp()
        {
        	Erpfgr phrase = PredicateErpfgr();
        	Erpfga predicate = PredicateErpfga();

            try
            {
            	// Channel availability is asserted only for an enabled gate; a disabled gate needs
            	// no free driver.
            	if (preset.Enabled)
            	{
		            UnitComposition composition = new UnitComposition(Context.Configuration);
		            composition.AssertAvailability(predicate, preset.Driver);
	        	}
	            // When the instrument is offline this throws, the catch below swallows it and
	            // nothing is written; the preset still holds the settings for a later setup.
	            Context.Cuio.AssertOnline();
	            ConfigureOnline(phrase, predicate);
            }
            catch (Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface.OfflineOperationException)
            {
            }
        }

        /// <summary>
        /// Configures this instrument to closing a channel in use.
        /// </summary>
        public override void TearDown()
        {
			// Records an empty gate channel command in the configuration, releasing the driver
			// channel on teardown.
			Context.Configuration.Configure(new Erpfga());
        }

        /// <summary>
        /// Configures this instrument on online manner.
        /// </summary>
        /// <param name="erpfgr">An Erpfgr command to use</param>
        /// <param name="erpfga">An Erpfga command to use.</param>
        private void ConfigureOnline(Erpfgr erpfgr, Erpfga erpfga)
        {
            Context.Cuio.ClearError();
            // The gate output is disconnected before the resistor command so the resistor is never
            // switched while the gate is connected.
            Context.Cuio.Write(new Erpfgp(Erpfgp.Route.Disconnected)); // Auto-floating to reset the resistor before changing it.
            Context.Cuio.Write(erpfgr);
            
            // The buffer is cleared first so the query reply read next is not mixed with an
            // earlier response.
            Context.Cuio.ClearBuffer();
			Context.Cuio.Write(new ErpfgaQ());
			ErpfgaQR qr = ErpfgaQR.Parse(Context.Cuio.ReadAsString());
			// The gate channel command is written only when the instrument reports a different
			// channel than the one wanted, which avoids a redundant write.
			if (!TestConfiguration(erpfga, qr))
			{
            	Context.Cuio.Write(erpfga);
			}

            // Errors are checked before the configuration is recorded, so a failed write never
            // updates the stored state.
            ThrowOnError();
            Context.Configuration.Configure(erpfga);
        }

        /// <summary>
        /// Configures this instrument on offline manner.
        /// </summary>
        /// <param name="erpfgr">An Erpfgr command to use</param>
        /// <param name="erpfga">An Erpfga command to use.</param>
        private void ConfigureOffline(Erpfgr erpfgr, Erpfga erpfga)
        {
        	// no-op
        }

        /// <summary>
        /// Gets a currently selected driver descriptor.
        /// </summary>
        /// <returns>A driver descriptor.</returns>
        private IDescriptor GetDriver()
        {
        	if (preset.Driver != null)
        	{
        		return preset.Driver;
        	}
        	return empty;
        }

        /// <summary>
        /// Sets a driver descriptor.
        /// </summary>
        /// <param name="value">A driver descriptor to set.</param>
        private void SetDriver(IDescriptor value)
        {
        	SmuDescriptorSet pfSmus = GetPfSmusOrHcSmus();
        	// A null descriptor is searched by empty name; a name not found in the offered set
        	// clears the driver to null.
        	int index = DescriptorFinder.IndexOf(value == null ? string.Empty : value.Name, pfSmus);
            preset.Driver = (index < 0)? null : pfSmus[index];
        }

        /// <summary>
        /// Gets a currently selected resistor descriptor.
        /// </summary>
        /// <returns>A resistor descriptor.</returns>
        private IDescriptor GetResistor()
        {
        	// The resistor is shown by its numeric enum value, matching the option names built by
        	// CreateResistorOptions.
        	return new Descriptor(Format(preset.Resistor));
        }

        /// <summary>
        /// Sets a resistor descriptor.
        /// </summary>
        /// <param name="value">A resistor descriptor to set.</param>
        private void SetResistor(IDescriptor value)
        {
        	// A null descriptor selects G0R1k, which differs from the G0R0 default of a new
        	// configuration.
        	preset.Resistor = (value == null) ? Erpfgr.Route.G0R1k : Parse(value.Name);
        }

        /// <summary>
        /// Gets a SMU descriptor set for power fixture device..
        /// </summary>
        /// <returns>A preserved SMU descriptor set.</returns>
        private SmuDescriptorSet GetPfSmus()
        {
        	return GetSmus<PfSmuQualifier>();
        }
        
        /// <summary>
        /// Gets a SMU descriptor set for power fixture device and hight cappacitance module.
        /// </summary>
        /// <returns>A preserved SMU descriptor set.</returns>
        private SmuDescriptorSet GetPfSmusOrHcSmus()
        {        	
        	SmuDescriptorSet
        		pfSmus = GetSmus<PfSmuQualifier>();
			// Power fixture SMUs come first, then high-capacitance SMUs appended to the same set.
			pfSmus.Add(GetSmus<HcSmuQualifier>());
			return pfSmus;
        }

        /// <summary>
        /// Construct a predicator Erpfgr for this instance.
        /// </summary>
        /// <returns>A predicator Erpfgr for this instance.</returns>
        private Erpfgr PredicateErpfgr()
        {
        	// A disabled gate yields a default resistor command instead of the stored resistor.
        	if (! preset.Enabled)
        	{
        		return new Erpfgr();
        	}
			return new Erpfgr(preset.Resistor);
        }

		/// <summary>
		/// Construct a predicator Erpfga for this instance.
		/// </summary>
		/// <returns>A predicator Erpfga for this instance.</returns>
        private Erpfga PredicateErpfga()
        {
        	// A disabled gate yields a default channel command, so no driver channel is requested.
        	if (! preset.Enabled)
        	{
        		return new Erpfga();
        	}
        	return new Erpfga(PredicateChannel(preset.Driver));
        }

        /// <summary>
        /// Gets resistors.
        /// </summary>
        /// <returns>A collection of resistor descriptors.</returns>
        private static IDescriptorSet GetResistors()
        {            
            return resistors;
        }

        /// <summary>
        /// Creates a collection of resistor descriptors.
        /// </summary>
        /// <returns>A collection of resistor descriptors.</returns>
        private static IDescriptorSet CreateResistorOptions()
        {
            DescriptorSet gateResistorDescriptors = new DescriptorSet();
            // Every defined route becomes an option, so adding an enum member adds a choice
            // automatically.
            Erpfgr.Route[]  gateResistors = (Erpfgr.Route[])System.Enum.GetValues(typeof(Erpfgr.Route));
            for (int i = 0; i < gateResistors.Length; i++)
            {
                gateResistorDescriptors.Add(new Descriptor(Format(gateResistors[i])));
            }
            return gateResistorDescriptors;
        }

        /// <summary>
        /// Sorts a Erpfgr.Route value to a displayable value.
        /// </summary>
        /// <param name="route">A Erpfgr.Route to format.</param>
        /// <returns>A foramtted resistor descriptor.</returns>
        private static string Format(Erpfgr.Route route)
        {
            // Example: a route whose enum value is 3 is shown as "3".
            return ((int)route).ToString();
        }

        /// <summary>
        /// Parses a string value into Erpfgr.Route.
        /// </summary>
        /// <param name="value">A value to parse.</param>
        /// <returns></returns>
        private static Erpfgr.Route Parse(string value)
        {
        	// The name is a number produced by Format; Enum.Parse accepts numeric strings, and
        	// throws on text that is neither a member name nor a number.
        	return (Erpfgr.Route)System.Enum.Parse(typeof(Erpfgr.Route), value);
        }

		private bool TestConfiguration(Erpfga erpfga, ErpfgaQR qr)
		{
			// Only the gate SMU code is compared; other fields of the query reply are ignored.
			return (erpfga.GSmuCode == qr.Gsmu);
		}
		
		public void Sync()
		{
        	Erpfga erpfga = new Erpfga();
			Context.Cuio.ClearBuffer();
			Context.Cuio.Write(new ErpfgaQ());
			ErpfgaQR qr = ErpfgaQR.Parse(Context.Cuio.ReadAsString());
			// A reply code of zero or below leaves the default channel command, so the
			// configuration records no gate channel.
			if (0 < qr.Gsmu)
			{
            	erpfga.GSmuCode = qr.Gsmu;
			}
            ThrowOnError();
            Context.Configuration.Configure(erpfga);
            // The driver is looked up from the raw reply code even when it is zero or below.
            preset.Driver = FindRawSmuDescriptor(qr.Gsmu);
		}
		
        /// <summary>
        /// A retaind data for gate configuration.
        /// </summary>
    	private PowerFixtureGateConfiguration preset;

        /// <summary>
        /// A set of resistor descriptors.
        /// </summary>
        private static readonly IDescriptorSet resistors;

        /// <summary>
        /// Initializes a statistc instance of the PowerFixtureGateConfigurator class.
        /// </summary>
        static PowerFixtureGateConfigurator()
        {
            // Built once per type, since the option list depends only on the enum.
            resistors = CreateResistorOptions();
        }
    }
}
