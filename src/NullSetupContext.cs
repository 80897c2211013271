/*
 * A setup context that holds a unit configuration, a NullControlUnitIO, a matrix setup built from
 * a new MatrixConfiguration, a port retention collection and a DigitalIO selector mode. Its ADC
 * settings and BuildProc do nothing. Clone gives the copy its own configuration clone, a new
 * retention collection and a selector setting clone. The copy shares the IO object and the matrix
 * context with its source.
 */
using System.Xml.Serialization;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class NullSetupContext : ISetupContext
	{
		#region Initialization

		public NullSetupContext() : this(new UnitConfiguration())
		{
		}

		public NullSetupContext(UnitConfiguration config)
		{
			// Verify.NotNull runs before Clone, and the context keeps the clone rather than the
			// caller's object.
			this.configuration = (UnitConfiguration) Verify.NotNull(config).Clone();
			this.cuio = new NullControlUnitIO();
			this.matrix = new MatrixSetupContext(new MatrixConfiguration());
			this.retention = new ChannelUnitPortCollection();
			this.selectorSetting = new Ermod(DigitalPortMode.DigitalIO);
		}

		protected NullSetupContext(NullSetupContext x)
		{
			this.configuration = (UnitConfiguration) x.configuration.Clone();
			// These two are shared by reference, so the matrix context seen through a clone is the
			// same object as in the source.
			this.cuio = x.cuio;
			this.matrix = x.matrix;
			// The clone gets a new collection holding the same port objects as the source.
			this.retention = new ChannelUnitPortCollection(x.retention.ToArray());
			this.selectorSetting = (Ermod) x.selectorSetting.Clone();
		}

		#endregion

		#region Public Properties

		public UnitConfiguration Configuration
		{
			get
			{
				return this.configuration;
			}
		}

		public IControlUnitIO Cuio
		{
			get
			{
				return this.cuio;
			}
		}

		Spa.Primitives.IControlUnitIO Spa.Primitives.ISetupContext.Cuio
		{
			get
			{
				return this.cuio;
			}
		}

		public IMatrixSetupContext Matrix
		{
			get
			{
				return this.matrix;
			}
		}

		public ChannelUnitPortCollection Retention
		{
			get
			{
				return this.retention;
			}
		}

		/// <summary>
		/// Reads always return null and writes are discarded, so callers must cope with a null ADC
		/// setting.
		/// </summary>
		public AitHs HsAdcSetting
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public AitHr HrAdcSetting
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public Ermod SelectorSetting
		{
			get
			{
				return this.selectorSetting;
			}
			set
			{
				// Unlike the constructors, the setter stores the given object itself with no clone
				// or null check. A later Clone call then calls Clone on whatever was stored.
				this.selectorSetting = value;
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// The descriptors come only from the configuration's Map, not from the matrix or the
		/// retention state.
		/// </summary>
		public ResourceDescriptorSet GetResourceDescriptors()
		{
			return this.configuration.Map.GetResourceDescriptors();
		}

		public void BuildProc()
		{
		}

		public object Clone()
		{
			return new NullSetupContext(this);
		}

		#endregion

		#region Private Fields

		private UnitConfiguration configuration;
		private NullControlUnitIO cuio;
		private MatrixSetupContext matrix;
		private ChannelUnitPortCollection retention;
		private Ermod selectorSetting;

		#endregion
	}
}
