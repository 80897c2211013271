/*
 * Groups an HsAdcSetup and an HrAdcSetup under one setup context, presets both from that context
 * and runs their SetUp in turn. The HrAdc part can be switched off with DisableHrAdc. While it is
 * off, the IAdcSetup view hands out a shared null setup instead of hrAdc, and SetUp skips hrAdc.
 */
using System.Xml.Serialization;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	[XmlRoot("AdcSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class AdcSetup : Setup, IAdcSetup
	{
		/// <summary>
		/// Shared null setup built once by the static constructor. GetNullHrAdc returns it unless a
		/// subclass overrides that method.
		/// </summary>
		private static readonly NullHrAdcSetup NullHrAdc;
		private HsAdcSetup hsAdc;
		private HrAdcSetup hrAdc;
		/// <summary>
		/// Works as the enable flag: null means HrAdc is enabled, and non-null means disabled.
		/// </summary>
		private NullHrAdcSetup nullHrAdc;

		public AdcSetup()
			: this(new NullSetupContext())
		{
		}

		public AdcSetup(ISetupContext context)
			: base(context)
		{
			hsAdc = new HsAdcSetup(context);
			hrAdc = new HrAdcSetup(context);
			nullHrAdc = null;
		}

		protected AdcSetup(ISetupContext context, HsAdcSetup hsAdc, HrAdcSetup hrAdc)
			: base(context)
		{
			this.hsAdc = Verify.NotNull(hsAdc);
			this.hrAdc = Verify.NotNull(hrAdc);
			nullHrAdc = null;
		}

		/// <summary>
		/// Copy constructor that clones both child setups and copies the enabled or disabled state
		/// of HrAdc.
		/// </summary>
		protected AdcSetup(AdcSetup x)
			: base(x)
		{
			hsAdc = (HsAdcSetup)x.hsAdc.Clone();
			hrAdc = (HrAdcSetup)x.hrAdc.Clone();
			nullHrAdc = x.nullHrAdc;
		}

		static AdcSetup()
		{
			NullHrAdc = new NullHrAdcSetup();
		}

		[XmlIgnore]
		IHsAdcSetup IAdcSetup.HsAdc
		{
			get { return hsAdc; }
		}

		[XmlIgnore]
		public virtual HsAdcSetup HsAdc
		{
			get { return hsAdc; }
		}

		/// <summary>
		/// The IO properties are the ones left out of XmlIgnore, so they carry the child setups
		/// through XML serialization. The setter rejects null and stores a clone of the value.
		/// </summary>
		public virtual HsAdcSetup HsAdcIO
		{
			get { return hsAdc; }
			set { hsAdc = (HsAdcSetup)Verify.NotNull(value).Clone(); }
		}

		[XmlIgnore]
		IHrAdcSetup IAdcSetup.HrAdc
		{
			get { return GetNullableHrAdc(); }
		}

		[XmlIgnore]
		public HrAdcSetup HrAdc
		{
			get { return hrAdc; }
		}

		public virtual HrAdcSetup HrAdcIO
		{
			get { return hrAdc; }
			set { hrAdc = (HrAdcSetup)Verify.NotNull(value).Clone(); }
		}

		public void EnableHrAdc()
		{
			nullHrAdc = null;
		}

		public void DisableHrAdc()
		{
			nullHrAdc = GetNullHrAdc();
		}

		public override void Preset(ISetupContext context)
		{
			base.Preset(context);
			Preset();
		}

		/// <summary>
		/// Presets both children from Context before running them, so even a disabled hrAdc is
		/// preset; its own SetUp runs only while enabled.
		/// </summary>
		public override void SetUp()
		{
			Preset();

			hsAdc.SetUp();

			if (nullHrAdc == null)
			{
				hrAdc.SetUp();
			}
		}

		public override object Clone()
		{
			return new AdcSetup(this);
		}

		/// <summary>
		/// Backs the interface's HrAdc view: it returns the null setup while HrAdc is disabled,
		/// otherwise hrAdc.
		/// </summary>
		protected IHrAdcSetup GetNullableHrAdc()
		{
			if (nullHrAdc != null)
			{
				IHrAdcSetup nullSetup = GetNullHrAdc();
				return nullSetup;
			}
			else
			{
				return hrAdc;
			}
		}

		protected virtual NullHrAdcSetup GetNullHrAdc()
		{
			return NullHrAdc;
		}

		private void Preset()
		{
			hsAdc.Preset(Context);
			hrAdc.Preset(Context);
		}
	}
}
