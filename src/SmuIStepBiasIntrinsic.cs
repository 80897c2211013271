using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	/// <summary>
	/// A value that directs a SMU to bias by current source with a DI command.
	/// This class owns only <see cref="SmuISpotRangePredicate"/>.
	/// </summary>
	[XmlRoot("SmuIStepBiasIntrinsic", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class SmuIStepBiasIntrinsic : SmuIBiasIntrinsic {
		/// <summary>
		/// Initializing constructor.
		/// </summary>
		public SmuIStepBiasIntrinsic()
			: this(new VirtualSmu()) {
		}

		/// <summary>
		/// Default values.
		/// </summary>
		public struct Default {
			/// <summary>
			/// Default source value is not zero but, non-zero small number.
			/// </summary>
			public const double Source = 0.0001;

			/// <summary>
			/// Default compliance value is not zero but, non-zero small number.
			/// </summary>
			public const double Compliance = 0.1;

			/// <summary>
			/// Default source ranging is set to value expressing auto-ranging by existing source value.
			/// </summary>
			public static readonly SmuIsRanging Ranging = SmuIsRanging.IsAuto;
		}

		/// <summary>
		/// Initializing constructor.
		/// </summary>
		/// <param name="smu">
		/// Machine hardware including this intrinsic as its part.
		/// </param>
		public SmuIStepBiasIntrinsic(Smu smu)
			: base(smu) {
			// Source and compliance start as NaN to mean unset; the secure helpers fall back to
			// the defaults whenever they are read.
			di = new Di();
			di.Ranging = Default.Ranging;
			di.Source = double.NaN;
			di.Compliance = double.NaN;
		}

		/// <summary>
		/// Copy constructor of base class.
		/// </summary>
		/// <param name="x">
		/// The value to copy from.
		/// </param>
		public SmuIStepBiasIntrinsic(SmuIBiasIntrinsic x)
			: base(x) {
			di = new Di();
			try {
				// Each field copies on its own, so a ranging this unit rejects falls back to the
				// auto default without losing source or compliance.
				SetRanging(x.Ranging);
			} catch {
				di.Ranging = Default.Ranging;
			}
			try {
				// The raw value is stored first; only a non-NaN value is checked through
				// SetSource, and a rejected one is reset to NaN as unset.
				if (!double.IsNaN(di.Source = x.SourceValue)) {
					SetSource(x.Source);
				}
			} catch {
				di.Source = double.NaN;
			}
			try {
				// Compliance uses the same rule: stored raw, checked only when set, and reset to
				// NaN if rejected.
				if (!double.IsNaN(di.Compliance = x.ComplianceValue)) {
					SetCompliance(x.Compliance);
				}
			} catch {
				di.Compliance = double.NaN;
			}
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="x">The value to copy from.</param>
		protected SmuIStepBiasIntrinsic(SmuIStepBiasIntrinsic x)
			: base(x) {
			// The DI command is cloned deeply so the copy and the original never share one mutable
			// command.
			di = (Di)x.di.Clone();
		}

		/// <summary>
		/// Expresses a strict value for DI command.
		/// Get operation returns a clone with channel, source and compliance secured.
		/// Set operation stores a clone of the value.
		/// </summary>
		public Di DiIO {
			get {
				// A clone is returned so callers cannot change the stored command, but the stored
				// one is still updated with the channel and secured values first.
				return (Di)FixDi().Clone();
			}
			set {
				di = (Di)Verify.NotNull(value).Clone();
			}
		}

		/// <summary>
		/// Updates <see cref="di"/> with the channel and secured values, and returns it.
		/// </summary>
		private Di FixDi() {
			// The channel is taken from Smu at each call, so the command follows the current unit,
			// and NaN values are replaced by the defaults.
			di.Channel = Smu.Channel;
			di.Source = SecureSource();
			di.Compliance = SecureCompliance();
			return di;
		}

		/// <summary>
		/// See <see cref="SmuIBiasIntrinsic.SourceValue"/>.
		/// </summary>
		[XmlIgnore]
		public override double SourceValue {
			get { return di.Source; }
		}

		/// <summary>
		/// See <see cref="SmuIBiasIntrinsic.ComplianceValue"/>.
		/// </summary>
		[XmlIgnore]
		public override double ComplianceValue {
			get { return di.Compliance; }
		}

		/// <summary>
		/// See <see cref="Intrinsic.Clone"/>.
		/// </summary>
		public override object Clone() {
			return new SmuIStepBiasIntrinsic(this);
		}

		/// <summary>
		/// See <see cref="SmuIBiasIntrinsic.Inspect"/>.
		/// </summary>
		public override SmuIBiasIntrinsic Inspect() {
			// Each qualified value is written back before it is checked, so after Inspect the
			// stored values are the rounded ones the command will send.
			VerifySource((di.Source = GetSource().Value));
			VerifyCompliance((di.Compliance = GetCompliance().Value));
			// The power check runs after both values are settled, because it depends on the pair.
			AssertPowerInRange(di.Source, di.Compliance);
			return this;
		}

		/// <summary>
		/// See <see cref="SmuIBiasIntrinsic.CreateRangePredicate"/>.
		/// </summary>
		public override ISmuIsRangePredicate CreateRangePredicate() {
			return new SmuISpotRangePredicate(Traits, GetRanging());
		}

		/// <summary>
		/// See <see cref="SmuIBiasIntrinsic.CreateLeadBias"/>.
		/// </summary>
		public override SmuIBiasIntrinsic CreateLeadBias() {
			return new SmuIStepBiasIntrinsic(this);
		}

		/// <summary>
		/// See <see cref="SmuIBiasIntrinsic.ToCommand"/>.
		/// </summary>
		public override ICommand ToCommand() {
			// The live command is returned, not a clone; callers that keep it will see later
			// changes to this setting.
			return FixDi();
		}

		/// <summary>
		/// See <see cref="SmuIBiasIntrinsic.GetRanging"/>.
		/// </summary>
		protected override SmuIsRanging GetRanging() {
			return di.Ranging;
		}

		/// <summary>
		/// See <see cref="SmuIBiasIntrinsic.SetRanging"/>.
		/// </summary>
		protected override void SetRanging(SmuIsRanging value) {
			di.Ranging = value;
		}

		/// <summary>
		/// See <see cref="SmuIBiasIntrinsic.GetRangings"/>.
		/// </summary>
		protected override SmuIsRangingSet GetRangings() {
			return Traits.IsRangings;
		}

		/// <summary>
		/// See <see cref="SmuIBiasIntrinsic.GetSource"/>.
		/// </summary>
		protected override IQualifiedDouble GetSource() {
			// Auto ranging gets an auto-range value; a fixed range is rounded to that range's
			// resolution.
			return (di.Ranging is SmuIsAutoRanging) ? Traits.CreateAutoRangingIsValue(SecureSource()) : SetupIntrinsic.CreateQualifiedDouble(SecureSource(), GetSourceRange().Resolution);
		}

		/// <summary>
		/// See <see cref="SmuIBiasIntrinsic.SetSource"/>.
		/// </summary>
		protected override void SetSource(IQualifiedDouble value) {
			// A null value checks again and stores the secured current source, so an unset NaN
			// source becomes the default.
			di.Source = VerifySource(value == null ? SecureSource() : value.Value);
		}

		/// <summary>
		/// See <see cref="SmuIBiasIntrinsic.GetCompliance"/>.
		/// </summary>
		protected override IQualifiedDouble GetCompliance() {
			return (di.ComplianceRanging is SmuVsAutoRanging) ? Traits.CreateAutoRangingVsValue(SecureCompliance()) : SetupIntrinsic.CreateQualifiedDouble(SecureCompliance(), GetComplianceRange().Resolution);
		}

		/// <summary>
		/// See <see cref="SmuIBiasIntrinsic.SetCompliance"/>.
		/// </summary>
		protected override void SetCompliance(IQualifiedDouble value) {
			di.Compliance = VerifyCompliance(value == null ? SecureCompliance() : value.Value);
		}

		/// <summary>
		/// See <see cref="SmuIBiasIntrinsic.AdjustToPowerCompliance"/>.
		/// </summary>
		protected override SmuIBiasIntrinsic AdjustToPowerCompliance(IQualifiedDouble value) {
			if (value != null) {
				// Only compliance is changed to meet the power limit; the source stays as it is.
				SetCompliance(SetupIntrinsic.PredicateCompliance(GetSource(), GetCompliance(), value));
			}
			return this;
		}

		#region Shorthands

		/// <summary>
		/// Returns leveling resolution of source for <see cref="di"/>.
		/// </summary>
		private SmuIsRange GetSourceRange() {
			try {
				return Traits.GetIsRange(di.Ranging, SecureSource());
			} catch {
				// If no range fits the current source, the auto range for the largest source at
				// zero voltage is used so a resolution is always available.
				return Traits.GetIsRange(SmuIsRanging.IsAuto, Traits.GetMaxIsFor(0));
			}
		}

		/// <summary>
		/// Returns leveling resolution of compliance for <see cref="di"/>.
		/// </summary>
		private SmuVsRange GetComplianceRange() {
			try {
				return Traits.GetVsRange(di.ComplianceRanging, SecureCompliance());
			} catch {
				// Likewise the compliance falls back to the auto range for the largest voltage at
				// zero current.
				return Traits.GetVsRange(SmuVsRanging.VsAuto, Traits.GetMaxVsFor(0));
			}
		}

		/// <summary>
		/// Interfaces for assuring value for automatic ranging.
		/// </summary>
		private double SecureSource() {
			// A NaN source is replaced by 0.0001 so auto ranging always has a value to work from.
			return SecureSource(di.Source, Default.Source);
		}

		/// <summary>
		/// Interfaces for assuring value for automatic ranging.
		/// </summary>
		private double SecureCompliance() {
			// A NaN compliance is replaced by 0.1 for the same reason.
			return SecureCompliance(di.Compliance, Default.Compliance);
		}

		/// <summary>
		/// <see cref="ICommand"/>.
		/// </summary>
		private Di di;

		#endregion Shorthands
	}
}
