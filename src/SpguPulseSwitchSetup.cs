/*
 * Holds the settings of a pulse switch tied to one Spgu: its mode, normal state, delay and width.
 * SetUp writes them to the instrument as a single Odsw command. The setters validate their values:
 * mode and normal must match a known descriptor by string form, and delay and width must lie in
 * fixed inclusive ranges. Any failure raises an exception that names the descriptor's VName. Delay
 * and width are stored directly in the Odsw object, while mode and normal are kept as descriptors
 * and are copied into it only in SetUp. The Spgu resource is resolved lazily from the descriptor
 * and is resolved again on Preset or whenever SpguDscr is assigned.
 */
using System;
using Agilent.B1500.DataModels;
using ServiceModels = Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using InstrumentServices = Agilent.B1500.Instrumentation.Models.Spa.Intrinsics.ServiceInterface;
using PrimitiveServices = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using IntrinsicServices = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;
using IntrinsicModels = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class SpguPulseSwitchSetup : Setup, ServiceModels.ISpguPulseSwitchSetup
	{
		/// <summary>
		/// Builds a setup with a NullSetupContext and a descriptor from
		/// SpguDescriptor.CreateVirtual.
		/// </summary>
		public SpguPulseSwitchSetup()
			: this(new NullSetupContext(), PrimitiveServices.SpguDescriptor.CreateVirtual())
		{
		}

		public SpguPulseSwitchSetup(ISetupContext context, PrimitiveServices.SpguDescriptor spguDscr)
			: base(context)
		{
			this.spguDscr = Verify.NotNull(spguDscr);
			// The Spgu is left unresolved here; GetSpgu or Preset resolves it later. The defaults
			// are mode Disable and normal Close, and delay and width start with whatever a fresh
			// Odsw holds.
			spgu = null;
			odsw = new IntrinsicModels.Odsw();
			mode = PulseSwitchMode.Disable;
			normal = PulseSwitchNormalState.Close;
		}

		public SpguPulseSwitchSetup(SpguPulseSwitchSetup x)
			: base(x)
		{
			// The descriptor and the Odsw are cloned, while the already resolved Spgu reference is
			// shared with the source.
			spguDscr = x.spguDscr.Clone();
			spgu = x.spgu;
			odsw = (IntrinsicModels.Odsw)x.odsw.Clone();
			mode = x.mode;
			normal = x.normal;
		}

		public PrimitiveServices.SpguDescriptor SpguDscr {
			get { return spguDscr; }
			// Assigning a descriptor resolves the Spgu again through SecureSpgu right away, so the
			// cached resource follows the new descriptor.
			set { spgu = SecureSpgu(spguDscr = Verify.NotNull(value)); }
		}

		public Spgu Spgu {
			get { return GetSpgu(); }
		}

		public virtual bool Enabled {
			get { return GetMode().Equals(PulseSwitchMode.Enable); }
		}

		public virtual IDescriptor Mode {
			get { return GetMode(); }
			// A null value resets the mode to Disable. Any other value must match a mode by string
			// form, or SetMode throws.
			set { SetMode(value == null ? PulseSwitchMode.Disable : value); }
		}

		public IDescriptorSet Modes {
			get { return PulseSwitchMode.Set; }
		}

		public virtual IQualifiedDouble Delay {
			get { return odsw.Delay; }
			// These public setters go through the range checks in SetDelay and
			// SetWidth.
			set { SetDelay(value); }
		}

		public IQualifiedDouble[] Delays {
			// These are suggested values only. The range that is actually accepted is enforced
			// separately in InspectDelay and InspectWidth.
			get { return typicalDelays; }
		}

		public virtual IQualifiedDouble Width {
			get { return odsw.Width; }
			set { SetWidth(value); }
		}

		public IQualifiedDouble[] Widths {
			get { return typicalWidths; }
		}

		public virtual IDescriptor Normal {
			get { return GetNormal(); }
			// A null value resets the normal state to Close.
			set { SetNormal(value == null ? PulseSwitchNormalState.Close : value); }
		}

		public IDescriptorSet Normals {
			get { return PulseSwitchNormalState.Set; }
		}

		public override object Clone()
		{
			return new SpguPulseSwitchSetup(this);
		}

		public override void Preset(ISetupContext context)
		{
			base.Preset(context);
			Preset();
		}

		/// <summary>
		/// Returns the setup unchanged and performs no checks.
		/// </summary>
		public SpguPulseSwitchSetup Inspect()
		{
			return this;
		}

		public override void SetUp()
		{
			Inspect();
			// Mode Disable turns the switch Off, and any other mode turns it On. A normal state of
			// Close sets Normal On, and Open sets it Off.
			odsw.Enabled = GetMode().Equals(PulseSwitchMode.Disable) ? IntrinsicModels.Switch.Off : IntrinsicModels.Switch.On;
			odsw.Normal = GetNormal().Equals(PulseSwitchNormalState.Close) ? IntrinsicModels.Switch.On : IntrinsicModels.Switch.Off;
			// GetSpgu resolves the Spgu if it is still null, so SetUp works even when Preset was
			// never called.
			odsw.Channel = GetSpgu().Channel;
			Context.Cuio.Write(odsw);
		}

		public class PulseSwitchMode
		{
			public static readonly IDescriptor Disable;
			public static readonly IDescriptor Enable;
			public static readonly IDescriptorSet Set;

			static PulseSwitchMode()
			{
				var set = new DescriptorSet();
				set.Add(Disable = new Descriptor("DISABLE"));
				set.Add(Enable = new Descriptor("ENABLE"));
				Set = set;
			}

			public static IDescriptor FindInSet(string value)
			{
				for (int k = 0; k < Set.Count; k++) {
					if (Set[k].ToString() == value)
						return Set[k];
				}
				return null;
			}

			/// <summary>
			/// Matches by string form rather than by reference, so an equivalent descriptor maps to
			/// the shared static instance. A null argument throws at value.ToString(), and no match
			/// returns null.
			/// </summary>
			public static IDescriptor FindInSet(IDescriptor value)
			{
				for (int k = 0; k < Set.Count; k++) {
					if (Set[k].ToString() == value.ToString())
						return Set[k];
				}
				return null;
			}
		}

		public class PulseSwitchNormalState
		{
			public static readonly IDescriptor Close;
			public static readonly IDescriptor Open;
			public static readonly IDescriptorSet Set;

			static PulseSwitchNormalState()
			{
				var set = new DescriptorSet();
				set.Add(Close = new Descriptor("CLOSE"));
				set.Add(Open = new Descriptor("OPEN"));
				Set = set;
			}

			public static IDescriptor FindInSet(string value)
			{
				for (int k = 0; k < Set.Count; k++) {
					if (Set[k].ToString() == value)
						return Set[k];
				}
				return null;
			}

			public static IDescriptor FindInSet(IDescriptor value)
			{
				for (int k = 0; k < Set.Count; k++) {
					if (Set[k].ToString() == value.ToString())
						return Set[k];
				}
				return null;
			}
		}

		protected void SetDelay(IQualifiedDouble value)
		{
			// A null value falls back to a delay of 0. If the range check throws, Odsw.Delay keeps
			// its previous value.
			odsw.Delay = InspectDelay(IntrinsicModels.Odsw.DelayTraits.CreateValue(value == null ? 0.0 : value.Value));
		}

		protected void SetWidth(IQualifiedDouble value)
		{
			// A null value falls back to 100e-9, which is the minimum accepted width.
			odsw.Width = InspectWidth(IntrinsicModels.Odsw.WidthTraits.CreateValue(value == null ? 100.0E-9 : value.Value));
		}

		private Spgu GetSpgu()
		{
			if (spgu is not null)
				return spgu;
			// The resolved Spgu is cached, so later calls reuse it until Preset or the SpguDscr
			// setter replaces it.
			return spgu = SecureSpgu(spguDscr);
		}

		private void Preset()
		{
			spgu = SecureSpgu(spguDscr);
		}

		private IDescriptor GetMode()
		{
			return mode;
		}

		private void SetMode(IDescriptor value)
		{
			var descriptor = PulseSwitchMode.FindInSet(value);
			if (descriptor is null) {
				throw new PrimitiveServices.SpguPulseSwitchModeOutOfOptionsException(value, PulseSwitchMode.Set, SpguDscr.VName);
			}
			mode = descriptor;
		}

		private IDescriptor GetNormal()
		{
			return normal;
		}

		private void SetNormal(IDescriptor value)
		{
			var descriptor = PulseSwitchNormalState.FindInSet(value);
			if (descriptor is null) {
				throw new PrimitiveServices.SpguPulseSwitchNormalOutOfOptionsException(value, PulseSwitchNormalState.Set, SpguDscr.VName);
			}
			normal = descriptor;
		}

		private IQualifiedDouble InspectDelay(IQualifiedDouble value)
		{
			const double min = 0.0;
			const double max = 9.9999999;
			// Both bounds are inclusive: 0 and 9.9999999 pass, while 10.0 throws.
			if (!InRange(value, IntrinsicModels.Odsw.DelayTraits.CreateValue(min), IntrinsicModels.Odsw.DelayTraits.CreateValue(max))) {
				throw new PrimitiveServices.SpguPulseSwitchDelayOutOfRangeException(min, max, SpguDscr.VName);
			}
			return value;
		}

		private IQualifiedDouble InspectWidth(IQualifiedDouble value)
		{
			const double min = 100.0E-9;
			const double max = 10.0;
			// Both bounds are inclusive: 100e-9 and 10.0 pass, while 50e-9 throws.
			if (!InRange(value, IntrinsicModels.Odsw.WidthTraits.CreateValue(min), IntrinsicModels.Odsw.WidthTraits.CreateValue(max))) {
				throw new PrimitiveServices.SpguPulseSwitchWidthOutOfRangeException(min, max, SpguDscr.VName);
			}
			return value;
		}

		private static bool InRange(IQualifiedDouble value, IQualifiedDouble min, IQualifiedDouble max)
		{
			// Only the raw Value of each qualified double is compared.
			return value.Value >= min.Value && value.Value <= max.Value;
		}

		private static readonly IQualifiedDouble[] typicalDelays;
		private static readonly IQualifiedDouble[] typicalWidths;
		private PrimitiveServices.SpguDescriptor spguDscr;
		private Spgu spgu;
		private IntrinsicModels.Odsw odsw;
		private IDescriptor mode;
		private IDescriptor normal;

		static SpguPulseSwitchSetup()
		{
			// There are ten delays: 0, then 10e-9 up to 1.0 in steps of a factor of ten. The
			// widths are eight values from 100e-9 up to 1.0 in the same steps.
			typicalDelays = new IQualifiedDouble[] {new FullScaleQualifiedDouble(0.0), new FullScaleQualifiedDouble(10.0E-9), new FullScaleQualifiedDouble(100.0E-9), new FullScaleQualifiedDouble(1.0E-6), new FullScaleQualifiedDouble(10.0E-6), new FullScaleQualifiedDouble(100.0E-6), new FullScaleQualifiedDouble(1.0E-3), new FullScaleQualifiedDouble(10.0E-3), new FullScaleQualifiedDouble(100.0E-3), new FullScaleQualifiedDouble(1.0) };
			typicalWidths = new IQualifiedDouble[] {new FullScaleQualifiedDouble(100.0E-9), new FullScaleQualifiedDouble(1.0E-6), new FullScaleQualifiedDouble(10.0E-6), new FullScaleQualifiedDouble(100.0E-6), new FullScaleQualifiedDouble(1.0E-3), new FullScaleQualifiedDouble(10.0E-3), new FullScaleQualifiedDouble(100.0E-3), new FullScaleQualifiedDouble(1.0) };
		}
	}
}
