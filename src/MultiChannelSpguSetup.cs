using System;
using System.Xml.Serialization;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// Represents multiple SPGU setup.
	/// </summary>
	[XmlRoot("MultiChannelSpguSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class MultiChannelSpguSetup : Setup, IMultiChannelSpguSetup
	{
		/// <summary>
		/// Each part is created or cloned by this class, and Preset and SetUp always handle them in
		/// this order: run control, load, pulse, arbitrary waveform.
		/// </summary>
		private SpguRunControlSetup runControl;
		private MultiChannelSpguLoadSetup loads;
		private MultiChannelSpguPulseSetup pulses;
		private MultiChannelSpguAlwgSetup alwgs;

		/// <summary>
		/// Initializes a new instance of the <see cref="MultiChannelSpguSetup"/> class.
		/// </summary>
		public MultiChannelSpguSetup() : this((ISetupContext)new NullSetupContext())
		{
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="MultiChannelSpguSetup"/> class with single SPGU setup.
		/// </summary>
		/// <param name="context">Setup context.</param>
		public MultiChannelSpguSetup(ISetupContext context) : base(context)
		{
			runControl = new SpguRunControlSetup(context);
			loads = new MultiChannelSpguLoadSetup(context);
			pulses = new MultiChannelSpguPulseSetup(context);
			alwgs = new MultiChannelSpguAlwgSetup(context);
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="MultiChannelSpguSetup"/> class with the specified SPGU setup.
		/// </summary>
		/// <param name="context">Setup context.</param>
		/// <param name="runControl">Setup for SPGU run mode.</param>
		/// <param name="loads">Setup for load.</param>
		/// <param name="pulses">Setup for pulses.</param>
		/// <param name="alwgs">Setup for arbitrary output.</param>
		protected MultiChannelSpguSetup(ISetupContext context, SpguRunControlSetup runControl, MultiChannelSpguLoadSetup loads, MultiChannelSpguPulseSetup pulses, MultiChannelSpguAlwgSetup alwgs) : base(context) 
		{
			// alwgs is not part of this null check, yet its Preset is called just below.
			Throw.ForNullArgs(runControl, loads, pulses);
			(this.runControl = runControl).Preset(context);
			(this.loads = loads).Preset(context);
			(this.pulses = pulses).Preset(context);
			(this.alwgs = alwgs).Preset(context);
		}
		/// <summary>
		/// Initializes a new instace of the <see cref="MultiChannelSpguSetup"/> class
		/// with the specified SPGU setup.
		/// </summary>
		/// <param name="x">SPGU setup.</param>
		protected MultiChannelSpguSetup(MultiChannelSpguSetup x) : base(x)
		{
			runControl = (SpguRunControlSetup)x.runControl.Clone();
			loads = (MultiChannelSpguLoadSetup)x.loads.Clone();
			pulses = (MultiChannelSpguPulseSetup)x.pulses.Clone();
			alwgs = (MultiChannelSpguAlwgSetup)x.alwgs.Clone();
		}
		[XmlIgnore]
		ISpguRunControlSetup IMultiChannelSpguSetup.RunControl { get { return runControl; } }
		/// <summary>
		/// Gets a setup for SPGU run control mode.
		/// </summary>
		[XmlIgnore]
		public SpguRunControlSetup RunControl { get { return runControl; } }
		[XmlIgnore]
		IMultiChannelSpguLoadSetup IMultiChannelSpguSetup.Load { get { return loads; } }
		/// <summary>
		/// Gets a setup for SPGU load (constant DC) mode.
		/// </summary>
		[XmlIgnore]
		public MultiChannelSpguLoadSetup Load { get { return loads; } }
		[XmlIgnore]
		IMultiChannelSpguPulseSetup IMultiChannelSpguSetup.Pulse { get { return pulses; } }
		/// <summary>
		/// Gets a setup for SPGU pulse mode.
		/// </summary>
		[XmlIgnore]
		public MultiChannelSpguPulseSetup Pulse { get { return pulses; } }
		[XmlIgnore]
		IMultiChannelSpguAlwgSetup IMultiChannelSpguSetup.Alwg { get { return alwgs; } }
		/// <summary>
		/// Gets a setup for SPGU arbitrary waveform generator mode.
		/// </summary>
		[XmlIgnore]
		public MultiChannelSpguAlwgSetup Alwg { get { return alwgs; } }
		[XmlIgnore]
		IMultiChannelSpguOutputImpedanceSetup IMultiChannelSpguSetup.OutputImpedance { get { return null;} }
		/// <summary>
		/// Gets a value indicating whether this SPGU setup has a waveform description.
		/// </summary>
		[XmlIgnore]
		public bool Operative { get { return GetOperative(); } }
		/// <summary>
		/// Clones this setup.
		/// </summary>
		/// <returns>Cloned setup.</returns>
		public override object Clone()
		{
			return new MultiChannelSpguSetup(this);
		}
		/// <summary>
		/// Gets the duration of waveform given by this setup.
		/// </summary>
		/// <returns>Duration in seconds.</returns>
		public double GetDuration()
		{
			// In burst mode, pulse channels take priority. The length is count times period, for
			// example 100 pulses at 1 µs gives 100 µs. With only arbitrary waveforms, the length
			// is a fixed 1.0 s.
			if(runControl.Effective == runControl.Burst)
			{
				if(pulses.Sequence.Count > 0)
					return runControl.Burst.Count.Value * pulses.Period.Value;
				if(alwgs.Count > 0)
					return 1.0;
				// Throws if burst mode has neither pulse channels nor arbitrary waveforms, or if
				// the effective run mode is neither burst nor duration.
				throw new InvalidOperationException();
			}
			else if(runControl.Effective == runControl.Duration)
			{
				return runControl.Duration.Duration.Value;
			}
			throw new InvalidOperationException();
		}
		/// <summary>
		/// Applies abstract setup values of <see cref="Spa.IPrimitiveUnitSetup"/> to this setup.
		/// </summary>
		public override void Preset(ISetupContext context)
		{
			base.Preset(context);
			Preset();
		}
		/// <summary>
		/// Aligns this setup to match to the specified SMU-only setup.
		/// </summary>
		/// <param name="bias">SMU-only setup to be referred.</param>
		public void Align(MultiChannelBiasSetup bias)
		{
			Throw.ForNull(bias);
			// The load setup is aligned first. Operative depends on its count, so with no SPGU
			// bias entries the whole setup becomes inactive.
			loads.Align(bias);
			pulses.Align(bias);
			alwgs.Align(bias);
		}
		/// <summary>
		/// Updates measurement unit assignment in this setup to match to the specified SMU-only setup.
		/// </summary>
		/// <param name="bias">Setup for SMU-only contexts.</param>
		public void UpdateUnit(MultiChannelBiasSetup bias)
		{
			// The arbitrary waveform part is not updated here, only the load and pulse parts.
			loads.UpdateUnit(bias);
			pulses.UpdateUnit(bias);
		}
		/// <summary>
		/// Inspects this setup components.
		/// </summary>
		public void Inspect()
		{
			runControl.Inspect();
			loads.Inspect();
			pulses.Inspect();
			alwgs.Inspect();
		}
		/// <summary>
		/// Sets up this setup. No effects if <see cref="Operative"/> is false.
		/// </summary>
		public override void SetUp()
		{
			// Everything, including run control, is skipped when no load channel exists. Inspect
			// runs before any command is sent, so an invalid setup throws before the instrument is
			// touched.
			if(GetOperative())
			{
				Inspect();
				runControl.SetUp();
				loads.SetUp();
				pulses.SetUp();
				alwgs.SetUp();
			}
		}
		private bool GetOperative()
		{
			// A setup is operative only when it has load channels. Pulse or arbitrary waveform
			// entries alone do not make it operative.
			return loads.Sequence.Count > 0;
		}
		private void Preset()
		{
			runControl.Preset(Context);
			loads.Preset(Context);
			pulses.Preset(Context);
			alwgs.Preset(Context);
		}
	}
}
