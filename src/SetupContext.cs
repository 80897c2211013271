/*
 * Holds the shared context that TalroBex setups read while they prepare a measurement: the unit
 * configuration, the control-unit I/O channel, the matrix context, the ports retained for later
 * idling, and the ADC and relay-mode settings. Setups read the configuration and I/O objects, and
 * a setup may change the three settings. Clone makes an independent copy of the configuration, the
 * retention list and the selector setting, shares the same I/O and matrix objects, and leaves both
 * ADC settings unset.
 */
using System;
using Agilent.B1500.Intrinsics;
using Agilent.B1500.ObjectModels;
using Agilent.B1500.Primitives.SocketIO;
using Agilent.B1500.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using IData = Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class SetupContext : ISetupContext, Models.Spa.Primitives.ISetupContext, ICloneable
	{
		private UnitConfiguration configuration;
		private IControlUnitIO cuio;
		private IMatrixSetupContext matrix;
		private ChannelUnitPortCollection retention;
		private AitHs hsAdcSetting;
		private AitHr hrAdcSetting;
		private Ermod selectorSetting;

		/// <exception cref="System.ArgumentNullException"/>
		public SetupContext(UnitConfiguration config, IControlUnitIO cuio, IMatrixSetupContext matrix)
		{
			// Config is checked on its own line before it is stored; a null for any of the three
			// arguments throws ArgumentNullException, so every field is set once the constructor
			// returns.
			Verify.NotNull(config);
			this.configuration = config;
			this.cuio = Verify.NotNull(cuio);
			this.matrix = Models.DalroVik.Primitives.Verify.NotNull(matrix);
			// Retention starts empty and is filled by whatever the setups register during use.
			this.retention = new ChannelUnitPortCollection();
			this.hsAdcSetting = null;
			this.hrAdcSetting = null;
			// Both ADC settings stay null until a setup assigns them, and the relay mode starts as
			// DigitalIO.
			this.selectorSetting = new Ermod(DigitalPortMode.DigitalIO);
		}

		protected SetupContext(SetupContext x)
		{
			// The clone gets its own configuration copy, so changes to the clone's unit map do not
			// reach the source context.
			this.configuration = (UnitConfiguration) x.configuration.Clone();
			this.cuio = x.cuio;
			this.matrix = x.matrix;
			// A new collection is built from the source's array, so adding or removing ports on
			// one context leaves the other's list unchanged.
			this.retention = new ChannelUnitPortCollection(x.retention.ToArray());
			// ADC settings are not carried over; a cloned context starts with both set to null.
			this.hsAdcSetting = null;
			this.hrAdcSetting = null;
			this.selectorSetting = (Ermod) x.selectorSetting.Clone();
		}

		/// <summary>
		/// Returns the default units configuration.
		/// </summary>
		public UnitConfiguration Configuration
		{
			get { return this.configuration; }
		}

		public IControlUnitIO Cuio
		{
			get { return this.cuio; }
		}

		/// <summary>
		/// The Spa interface gets the same I/O object through this explicit implementation.
		/// </summary>
		Models.Spa.Primitives.IControlUnitIO Models.Spa.Primitives.ISetupContext.Cuio
		{
			get { return this.cuio; }
		}

		public IMatrixSetupContext Matrix
		{
			get { return this.matrix; }
		}

		/// <summary>
		/// Gets acquired a resource set that is using by disposable features.
		/// </summary>
		public ChannelUnitPortCollection Retention
		{
			get { return this.retention; }
		}

		/// <summary>
		/// Gets or sets the A/D converter setting for high speed sampling.
		/// </summary>
		public AitHs HsAdcSetting
		{
			get { return this.hsAdcSetting; }
			set { this.hsAdcSetting = value; }
		}

		/// <summary>
		/// Gets or sets the A/D converter setting for high resolution measurement.
		/// </summary>
		public AitHr HrAdcSetting
		{
			get { return this.hrAdcSetting; }
			set { this.hrAdcSetting = value; }
		}

		/// <summary>
		/// Gets or sets the measurement relay setting.
		/// </summary>
		public Ermod SelectorSetting
		{
			get { return this.selectorSetting; }
			set { this.selectorSetting = value; }
		}

		public ResourceDescriptorSet GetResourceDescriptors()
		{
			// Resource descriptors come from the full configuration map.
			return this.configuration.Map.GetResourceDescriptors();
		}

		public void BuildProc()
		{
			// Uses MasklessMap, not Map, which GetResourceDescriptors reads.
			configuration.MasklessMap.BuildProc();
		}

		public object Clone()
		{
			return new SetupContext(this);
		}
	}
}
