using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
  /// <summary>
  /// A structure that holds power fixture thermometer configuration parameters.
  /// </summary>
  public sealed class PowerFixtureThermometerConfiguration : System.ICloneable
  {
    /// <summary>
    /// Intervals shorter than two seconds are raised to this minimum by the Interval setter.
    /// </summary>
    private static readonly TimeSpan
      minimumInterval = TimeSpan.FromSeconds(2.0);
    private static readonly string
      defaultFormat = " T1={0},T2={1},T1-T2={2} ";
    
    /// <summary>
    /// Initializes a new instance of the PowerFixtureThermometerConfiguration class.
    /// </summary>
    public PowerFixtureThermometerConfiguration()
    {
      t1Enabled = false;
      t2Enabled = false;
      interval = minimumInterval;
      // Three placeholders take T1, T2 and their difference, followed by the Celsius unit text.
      format = defaultFormat + PhysicalUnit.TemperatureInCelsius;
    }

    /// <summary>
    /// Initializes a new instance of the PowerFixtureThermometerConfiguration class.
    /// </summary>
    /// <param name="x">A PowerFixtureThermometerConfiguration to copy from.</param>
    public PowerFixtureThermometerConfiguration(PowerFixtureThermometerConfiguration x)
    {
      Throw.ForNull(x);
      t1Enabled = x.t1Enabled;
      t2Enabled = x.t2Enabled;
      interval = x.interval;
      format = x.format;
    }

    /// <summary>
    /// Gets or sets a value indicating whether the setting is enabled.
    /// </summary>
    public bool T1Enabled
    {
      get { return t1Enabled; }
      set { t1Enabled = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the setting is enabled.
    /// </summary>
    public bool T2Enabled
    {
      get { return t2Enabled; }
      set { t2Enabled = value; }
    }

    /// <summary>
    /// Gets or sets a measurement interval.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public TimeSpan Interval
    {
      get { return interval; }
      // Example: a requested 0.5 s is stored as 2 s; 5 s is kept.
      set { interval = (value < minimumInterval)? minimumInterval : value; }
    }

    /// <summary>
    /// Gets or sets a measurement interval in seconds.
    /// </summary>
    public double IntervalInSecond
    {
      get { return interval.TotalSeconds; }
      set
      {
        try
        {
          // This setter skips the two-second minimum, so a deserialized value below it is kept as
          // read.
          interval = TimeSpan.FromSeconds(value);
        }
        catch 
        {
          // TimeSpan.FromSeconds throws for NaN or values out of range; those fall back to the
          // minimum interval.
          interval = minimumInterval;
        }
      }
    }

    /// <summary>
    /// Gets or sets a display format.
    /// </summary>
    public string Format
    {
      get { return format; }
      set { format = value; }
    }

    public object Clone()
    {
      return new PowerFixtureThermometerConfiguration(this);
    }

    /// <summary>
    /// A value indicating whether the setting is enabled.
    /// </summary>
    private bool t1Enabled;

    /// <summary>
    /// A value indicating whether the setting is enabled.
    /// </summary>
    private bool t2Enabled;

    /// <summary>
    /// A measurement interval.
    /// </summary>
    private TimeSpan interval;

    /// <summary>
    /// A display format.
    /// </summary>
    private string format;
  }

  /// <summary>
  /// A configurator for PowerFixtureThermometer.
  /// </summary>
  public class PowerFixtureThermometerConfigurator : PowerFixtureConfigurator, IPowerFixtureThermometerConfigurator
  {
    /// <summary>
    /// Initializes a static instance of the PowerFixtureThermometerConfigurator class.
    /// </summary>
    static PowerFixtureThermometerConfigurator()
    {
    }

    /// <summary>
    /// Initializes an instance of the PowerFixtureThermometerConfigurator class.
    /// </summary>
    /// <param name="context">A setup context to use.</param>
    public PowerFixtureThermometerConfigurator(ISetupContext context)
      : base(context)
    {
      preset = new PowerFixtureThermometerConfiguration();
    }

    #region IPowerFixtureThermometerConfigurator implementations

    /// <summary>
    /// Gets a value whether the unit is enabled or not.
    /// </summary>
    public bool Enabled
    {
      // The thermometer counts as enabled when either channel is on.
      get { return preset.T1Enabled || preset.T2Enabled; }
    }

    /// <summary>
    /// Gets or sets a value whether the unit is enabled or not.
    /// </summary>
    bool IPowerFixtureThermometerConfigurator.T1Enabled
    {
      get { return preset.T1Enabled; }
      set { preset.T1Enabled = value; }
    }

    /// <summary>
    /// Gets or sets a value whether the unit is enabled or not.
    /// </summary>
    public bool T1Enabled
    {
      get { return preset.T1Enabled; }
      set { preset.T1Enabled = value; }
    }

    /// <summary>
    /// Gets or sets a value whether the unit is enabled or not.
    /// </summary>
    bool IPowerFixtureThermometerConfigurator.T2Enabled
    {
      get { return preset.T2Enabled; }
      set { preset.T2Enabled = value; }
    }
    
    /// <summary>
    /// Gets or sets a value whether the unit is enabled or not.
    /// </summary>
    public bool T2Enabled
    {
      get { return preset.T2Enabled; }
      set { preset.T2Enabled = value; }
    }

    /// <summary>
    /// Gets or sets a measurement interval.
    /// </summary>
    IQualifiedDouble IPowerFixtureThermometerConfigurator.Interval
    {
      get
      {
        QualifiedDouble qd = new QualifiedDouble(preset.Interval.TotalSeconds);
        // A resolution of 1.0 presents the interval in whole seconds.
        qd.Resolution = 1.0;
        return qd;
      }

      set
      {
        // Going through preset.Interval applies the two-second minimum to values entered here.
        TimeSpan interval = TimeSpan.FromSeconds(value.Value);
        preset.Interval = interval;
      }
    }

    /// <summary>
    /// Gets a measurement interval.
    /// </summary>
    public TimeSpan Interval
    {
      get { return preset.Interval; }
    }

    /// <summary>
    /// Gets or sets a display format.
    /// </summary>
    string IPowerFixtureThermometerConfigurator.Format
    {
      get { return preset.Format; }
      set { preset.Format = value; }
    }

    /// <summary>
    /// Gets a display format.
    /// </summary>
    public string Format
    {
      get { return preset.Format; }
    }

    /// <summary>
    /// Gets intermediate data for future retory.
    /// </summary>
    /// <returns></returns>
    public PowerFixtureThermometerConfiguration Preserve()
    {
      return new PowerFixtureThermometerConfiguration(preset);
    }

    /// <summary>
    /// Sets a retained informaion into this instance.
    /// </summary>
    /// <param name="preset">A preserved information.</param>
    public void Restore(PowerFixtureThermometerConfiguration preset)
    {
      // A null preset resets to defaults: both channels off, two-second interval, default format.
      this.preset = (preset == null) ? 
        new PowerFixtureThermometerConfiguration() : new PowerFixtureThermometerConfiguration(preset);
    }

    /// <summary>
    /// Configures itself.
    /// </summary>
    void IPowerFixtureThermometerConfigurator.Configure()
    {
      SetUp();
    }

    #endregion IPowerFixtureThermometerConfigurator implementations

    /// <summary>
    /// Configures this instrument based on its retained inforation.
    /// </summary>
    public override void SetUp()
    {
      // no-op
    }

    /// <summary>
    /// Configures this instrument to closing a channel in use.
    /// </summary>
    public override void TearDown()
    {
      // no-op
    }

    /// <summary>
    /// Configures this instrument on online manner.
    /// </summary>
    private void ConfigureOnline()
    {
      // no-op
    }

    /// <summary>
    /// Configures this instrument on offline manner.
    /// </summary>
    private void ConfigureOffline()
    {
      // no-op
    }

    /// <summary>
    /// A retained data for thermometer configuration.
    /// </summary>
    private PowerFixtureThermometerConfiguration preset;
  }
}
