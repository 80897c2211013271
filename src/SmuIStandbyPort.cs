using System;
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Bus;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	/// <summary>
	/// Describes a standby port of an SMU biased by current source.
	/// </summary>
	/// <remarks>
	/// <para>Parameterization by a value of <see cref="SmuIStepBiasIntrinsic.SourceValue"/></para>
	/// </remarks>
	[XmlRoot("SmuIStandbyPort", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class SmuIStandbyPort : ChannelUnitPort, ServiceInterface.ISmuPort {
		/// <summary>
		/// The bias setting of this port.
		/// </summary>
		private SmuIStepBiasIntrinsic intrinsic;

		/// <summary>
		/// Constructor reserved for XML deserialization engine.
		/// </summary>
		public SmuIStandbyPort() {
			// The deserialization path starts from the intrinsic's default, a VirtualSmu with NaN
			// source and compliance, until XML fills the values in.
			intrinsic = new SmuIStepBiasIntrinsic();
		}

		/// <summary>
		/// Initializing constructor.
		/// </summary>
		/// <param name="unit">
		/// An instance expressing a high resolution SMU that this port assumes the role of.
		/// </param>
		/// <param name="source">
		/// Requesting source level.
		/// </param>
		/// <param name="compliance">
		/// Requesting compliance level.
		/// </param>
		/// <remarks>
		/// <para><see cref="Smu.Channel"/> of the unit will be copied into <see cref="ChannelUnitPort.Channel"/>.</para>
		/// </remarks>
		public SmuIStandbyPort(HrSmu unit, IQualifiedDouble source, IQualifiedDouble compliance)
			: this(source, compliance, unit) {
		}

		/// <summary>
		/// Initializing constructor.
		/// </summary>
		/// <param name="unit">
		/// An instance expressing a medium power SMU that this port assumes the role of.
		/// </param>
		/// <param name="source">
		/// Requesting source level.
		/// </param>
		/// <param name="compliance">
		/// Requesting compliance level.
		/// </param>
		/// <remarks>
		/// <para><see cref="Smu.Channel"/> of the unit will be copied into <see cref="ChannelUnitPort.Channel"/>.</para>
		/// </remarks>
		public SmuIStandbyPort(MpSmu unit, IQualifiedDouble source, IQualifiedDouble compliance)
			: this(source, compliance, unit) {
		}

		/// <summary>
		/// Initializing constructor.
		/// </summary>
		/// <param name="unit">
		/// An instance expressing a high power SMU that this port assumes the role of.
		/// </param>
		/// <param name="source">
		/// Requesting source level.
		/// </param>
		/// <param name="compliance">
		/// Requesting compliance level.
		/// </param>
		/// <remarks>
		/// <para><see cref="Smu.Channel"/> of the unit will be copied into <see cref="ChannelUnitPort.Channel"/>.</para>
		/// </remarks>
		public SmuIStandbyPort(HpSmu unit, IQualifiedDouble source, IQualifiedDouble compliance)
			: this(source, compliance, unit) {
		}

		/// <summary>
		/// Initializing constructor.
		/// </summary>
		/// <param name="unit">
		/// An instance expressing a high current SMU that this port assumes the role of.
		/// </param>
		/// <param name="source">
		/// Requesting source level.
		/// </param>
		/// <param name="compliance">
		/// Requesting compliance level.
		/// </param>
		/// <remarks>
		/// <para><see cref="Smu.Channel"/> of the unit will be copied into <see cref="ChannelUnitPort.Channel"/>.</para>
		/// </remarks>
		public SmuIStandbyPort(HcSmu unit, IQualifiedDouble source, IQualifiedDouble compliance)
			: this(source, compliance, unit) {
		}

		/// <summary>
		/// Initializing constructor.
		/// </summary>
		/// <param name="unit">
		/// An instance expressing a dual high current SMU that this port assumes the role of.
		/// </param>
		/// <param name="source">
		/// Requesting source level.
		/// </param>
		/// <param name="compliance">
		/// Requesting compliance level.
		/// </param>
		/// <remarks>
		/// <para><see cref="Smu.Channel"/> of the unit will be copied into <see cref="ChannelUnitPort.Channel"/>.</para>
		/// </remarks>
		public SmuIStandbyPort(DualHcSmu unit, IQualifiedDouble source, IQualifiedDouble compliance)
			: this(source, compliance, unit) {
		}

		/// <summary>
		/// Initializing constructor.
		/// Source and compliance are set to zero.
		/// </summary>
		/// <param name="unit">
		/// An instance expressing an ultra high current unit that this port assumes the role of.
		/// </param>
		/// <param name="source">
		/// Ignored.
		/// </param>
		/// <param name="compliance">
		/// Ignored.
		/// </param>
		/// <remarks>
		/// <para><see cref="Smu.Channel"/> of the unit will be copied into <see cref="ChannelUnitPort.Channel"/>.</para>
		/// </remarks>
		public SmuIStandbyPort(Uhcu unit, IQualifiedDouble source, IQualifiedDouble compliance)
			: this(zero, zero, unit) {
		}

		/// <summary>
		/// Initializing constructor.
		/// Source and compliance are set to zero.
		/// </summary>
		/// <param name="unit">
		/// An instance expressing a high voltage current unit that this port assumes the role of.
		/// </param>
		/// <param name="source">
		/// Ignored.
		/// </param>
		/// <param name="compliance">
		/// Ignored.
		/// </param>
		/// <remarks>
		/// <para><see cref="Smu.Channel"/> of the unit will be copied into <see cref="ChannelUnitPort.Channel"/>.</para>
		/// </remarks>
		public SmuIStandbyPort(Hvcu unit, IQualifiedDouble source, IQualifiedDouble compliance)
			: this(zero, zero, unit) {
		}

		/// <summary>
		/// Initializing constructor.
		/// </summary>
		/// <param name="unit">
		/// An instance expressing an ultra high voltage unit that this port assumes the role of.
		/// </param>
		/// <param name="source">
		/// Requesting source level.
		/// </param>
		/// <param name="compliance">
		/// Requesting compliance level.
		/// </param>
		/// <remarks>
		/// <para><see cref="Smu.Channel"/> of the unit will be copied into <see cref="ChannelUnitPort.Channel"/>.</para>
		/// </remarks>
		public SmuIStandbyPort(Uhvu unit, IQualifiedDouble source, IQualifiedDouble compliance)
			: this(source, compliance, unit) {
		}

		/// <summary>
		/// Initializing constructor.
		/// </summary>
		/// <param name="unit">
		/// An instance expressing a pulsed SMU that this port assumes the role of.
		/// </param>
		/// <param name="source">
		/// Requesting source level.
		/// </param>
		/// <param name="compliance">
		/// Requesting compliance level.
		/// </param>
		/// <remarks>
		/// <para><see cref="Smu.Channel"/> of the unit will be copied into <see cref="ChannelUnitPort.Channel"/>.</para>
		/// </remarks>
		public SmuIStandbyPort(PfSmu unit, IQualifiedDouble source, IQualifiedDouble compliance)
			: this(source, compliance, unit) {
		}

		/// <summary>
		/// Initializing constructor.
		/// </summary>
		/// <param name="unit">
		/// An instance expressing a high voltage SMU that this port assumes the role of.
		/// </param>
		/// <param name="source">
		/// Requesting source level.
		/// </param>
		/// <param name="compliance">
		/// Requesting compliance level.
		/// </param>
		/// <remarks>
		/// <para><see cref="Smu.Channel"/> of the unit will be copied into <see cref="ChannelUnitPort.Channel"/>.</para>
		/// </remarks>
		public SmuIStandbyPort(HvSmu unit, IQualifiedDouble source, IQualifiedDouble compliance)
			: this(source, compliance, unit) {
		}

		/// <summary>
		/// All public overloads with source and compliance end here; the per-type overloads only
		/// restrict which unit kinds are accepted, and the Uhcu and Hvcu ones pass zero instead of
		/// the caller's values.
		/// </summary>
		private SmuIStandbyPort(IQualifiedDouble source, IQualifiedDouble compliance, Smu unit)
			: base(Verify.NotNull(unit).Channel) {
			// The intrinsic is tied to the unit so its channel and traits match the channel given
			// to the base class.
			intrinsic = new SmuIStepBiasIntrinsic(unit);
			intrinsic.Source = Verify.NotNull(source);
			intrinsic.Compliance = Verify.NotNull(compliance);
			// Inspect comes last because it checks the source and compliance pair together against
			// the power limit and writes back the qualified values.
			intrinsic.Inspect();
		}

		/// <summary>
		/// Initializing constructor.
		/// </summary>
		/// <param name="unit">
		/// An instance expressing a high resolution SMU that this port assumes the role of.
		/// </param>
		/// <param name="intrinsic">
		/// The base of values of source and compliance; a clone of it is kept.
		/// It must belong to <paramref name="unit"/>.
		/// </param>
		/// <remarks>
		/// <para><see cref="Smu.Channel"/> of the unit will be copied into <see cref="ChannelUnitPort.Channel"/>.</para>
		/// </remarks>
		public SmuIStandbyPort(HrSmu unit, SmuIStepBiasIntrinsic intrinsic)
			: this(intrinsic, unit) {
		}

		/// <summary>
		/// Initializing constructor.
		/// </summary>
		/// <param name="unit">
		/// An instance expressing a medium power SMU that this port assumes the role of.
		/// </param>
		/// <param name="intrinsic">
		/// The base of values of source and compliance; a clone of it is kept.
		/// It must belong to <paramref name="unit"/>.
		/// </param>
		/// <remarks>
		/// <para><see cref="Smu.Channel"/> of the unit will be copied into <see cref="ChannelUnitPort.Channel"/>.</para>
		/// </remarks>
		public SmuIStandbyPort(MpSmu unit, SmuIStepBiasIntrinsic intrinsic)
			: this(intrinsic, unit) {
		}

		/// <summary>
		/// Initializing constructor.
		/// </summary>
		/// <param name="unit">
		/// An instance expressing a high power SMU that this port assumes the role of.
		/// </param>
		/// <param name="intrinsic">
		/// The base of values of source and compliance; a clone of it is kept.
		/// It must belong to <paramref name="unit"/>.
		/// </param>
		/// <remarks>
		/// <para><see cref="Smu.Channel"/> of the unit will be copied into <see cref="ChannelUnitPort.Channel"/>.</para>
		/// </remarks>
		public SmuIStandbyPort(HpSmu unit, SmuIStepBiasIntrinsic intrinsic)
			: this(intrinsic, unit) {
		}

		/// <summary>
		/// Initializing constructor.
		/// </summary>
		/// <param name="unit">
		/// An instance expressing a high current SMU that this port assumes the role of.
		/// </param>
		/// <param name="intrinsic">
		/// The base of values of source and compliance; a clone of it is kept.
		/// It must belong to <paramref name="unit"/>.
		/// </param>
		/// <remarks>
		/// <para><see cref="Smu.Channel"/> of the unit will be copied into <see cref="ChannelUnitPort.Channel"/>.</para>
		/// </remarks>
		public SmuIStandbyPort(HcSmu unit, SmuIStepBiasIntrinsic intrinsic)
			: this(intrinsic, unit) {
		}

		/// <summary>
		/// Initializing constructor.
		/// </summary>
		/// <param name="unit">
		/// An instance expressing a dual high current SMU that this port assumes the role of.
		/// </param>
		/// <param name="intrinsic">
		/// The base of values of source and compliance; a clone of it is kept.
		/// It must belong to <paramref name="unit"/>.
		/// </param>
		/// <remarks>
		/// <para><see cref="Smu.Channel"/> of the unit will be copied into <see cref="ChannelUnitPort.Channel"/>.</para>
		/// </remarks>
		public SmuIStandbyPort(DualHcSmu unit, SmuIStepBiasIntrinsic intrinsic)
			: this(intrinsic, unit) {
		}

		/// <summary>
		/// Initializing constructor.
		/// Source and compliance of the kept copy are set to zero; <paramref name="intrinsic"/> itself
		/// is left unchanged.
		/// </summary>
		/// <param name="unit">
		/// An instance expressing an ultra high current unit that this port assumes the role of.
		/// </param>
		/// <param name="intrinsic">
		/// The base of the setting; a clone of it is kept.
		/// It must belong to <paramref name="unit"/>.
		/// </param>
		/// <remarks>
		/// <para><see cref="Smu.Channel"/> of the unit will be copied into <see cref="ChannelUnitPort.Channel"/>.</para>
		/// </remarks>
		public SmuIStandbyPort(Uhcu unit, SmuIStepBiasIntrinsic intrinsic)
			: this(Zero(intrinsic), unit) {
		}

		/// <summary>
		/// Initializing constructor.
		/// Source and compliance of the kept copy are set to zero; <paramref name="intrinsic"/> itself
		/// is left unchanged.
		/// </summary>
		/// <param name="unit">
		/// An instance expressing a high voltage current unit that this port assumes the role of.
		/// </param>
		/// <param name="intrinsic">
		/// The base of the setting; a clone of it is kept.
		/// It must belong to <paramref name="unit"/>.
		/// </param>
		/// <remarks>
		/// <para><see cref="Smu.Channel"/> of the unit will be copied into <see cref="ChannelUnitPort.Channel"/>.</para>
		/// </remarks>
		public SmuIStandbyPort(Hvcu unit, SmuIStepBiasIntrinsic intrinsic)
			: this(Zero(intrinsic), unit) {
		}

		/// <summary>
		/// Initializing constructor.
		/// </summary>
		/// <param name="unit">
		/// An instance expressing an ultra high voltage unit that this port assumes the role of.
		/// </param>
		/// <param name="intrinsic">
		/// The base of values of source and compliance; a clone of it is kept.
		/// It must belong to <paramref name="unit"/>.
		/// </param>
		/// <remarks>
		/// <para><see cref="Smu.Channel"/> of the unit will be copied into <see cref="ChannelUnitPort.Channel"/>.</para>
		/// </remarks>
		public SmuIStandbyPort(Uhvu unit, SmuIStepBiasIntrinsic intrinsic)
			: this(intrinsic, unit) {
		}

		/// <summary>
		/// Initializing constructor.
		/// </summary>
		/// <param name="unit">
		/// An instance expressing a pulsed SMU that this port assumes the role of.
		/// </param>
		/// <param name="intrinsic">
		/// The base of values of source and compliance; a clone of it is kept.
		/// It must belong to <paramref name="unit"/>.
		/// </param>
		/// <remarks>
		/// <para><see cref="Smu.Channel"/> of the unit will be copied into <see cref="ChannelUnitPort.Channel"/>.</para>
		/// </remarks>
		public SmuIStandbyPort(PfSmu unit, SmuIStepBiasIntrinsic intrinsic)
			: this(intrinsic, unit) {
		}

		/// <summary>
		/// Initializing constructor.
		/// </summary>
		/// <param name="unit">
		/// An instance expressing a high voltage SMU that this port assumes the role of.
		/// </param>
		/// <param name="intrinsic">
		/// The base of values of source and compliance; a clone of it is kept.
		/// It must belong to <paramref name="unit"/>.
		/// </param>
		/// <remarks>
		/// <para><see cref="Smu.Channel"/> of the unit will be copied into <see cref="ChannelUnitPort.Channel"/>.</para>
		/// </remarks>
		public SmuIStandbyPort(HvSmu unit, SmuIStepBiasIntrinsic intrinsic)
			: this(intrinsic, unit) {
		}

		/// <summary>
		/// A shared zero value used by the Uhcu and Hvcu overloads, which take no bias values from
		/// the caller.
		/// </summary>
		private static readonly IQualifiedDouble zero = new FullScaleQualifiedDouble(0);

		/// <summary>
		/// All public overloads that take an intrinsic end here; Uhcu and Hvcu pass it through Zero
		/// first.
		/// </summary>
		private SmuIStandbyPort(SmuIStepBiasIntrinsic intrinsic, Smu unit)
			: base(Verify.NotNull(unit).Channel) {
			// Null is checked before the unit comparison below reads intrinsic.Smu.
			Throw.ForNull(intrinsic);
			// A setting built for another unit is refused, so the stored DI command can never
			// carry a channel other than this port's.
			if (!unit.Equals(intrinsic.Smu)) {
				throw new ArgumentException();
			}
			// Keeping a clone isolates this port from later changes to the caller's object.
			this.intrinsic = (SmuIStepBiasIntrinsic)intrinsic.Clone();
			this.intrinsic.Inspect();
		}

		/// <summary>
		/// This works on a clone of the caller's intrinsic, so the caller's source and compliance
		/// stay as they were.
		/// </summary>
		private static SmuIStepBiasIntrinsic Zero(SmuIStepBiasIntrinsic intrinsic) {
			intrinsic = (SmuIStepBiasIntrinsic)intrinsic.Clone();
			// Both values go to zero, so Inspect's power check is given a zero pair.
			intrinsic.Source = zero;
			intrinsic.Compliance = zero;
			return intrinsic;
		}

		#region ChannelUnitPort

		/// <summary>
		/// See <see cref="ChannelUnitPort.InactivateChannel"/>.
		/// </summary>
		protected override void InactivateChannel(IControlUnitIO cuio) {
		}

		/// <summary>
		/// See <see cref="ChannelUnitPort.DampChannel"/>.
		/// </summary>
		protected override void DampChannel(IControlUnitIO cuio) {
			// Channel selection precedes the DI command, as in the other states.
			cuio.Enqueue(new Cnx(channel));
			cuio.Enqueue(intrinsic.ToCommand());
		}

		/// <summary>
		/// See <see cref="ChannelUnitPort.StabilizeChannel"/>.
		/// The commands are written without buffering.
		/// </summary>
		protected override void StabilizeChannel(IControlUnitIO cuio) {
			// Write instead of Enqueue sends both commands at once, so the bias is in place when
			// stabilization returns.
			cuio.Write(new Cnx(channel));
			cuio.Write(intrinsic.ToCommand());
		}

		/// <summary>
		/// See <see cref="ChannelUnitPort.IdleChannel"/>.
		/// </summary>
		protected override void IdleChannel(IControlUnitIO cuio) {
			cuio.Enqueue(new Cnx(channel));
			// In the idle state the series resistor is switched off, then the filter, and only
			// then is the bias applied, so the DI command comes last.
			cuio.Enqueue(new Ssrx(channel, Switch.Off));
			cuio.Enqueue(new Fl(Switch.Off, channel));
			cuio.Enqueue(intrinsic.ToCommand());
		}

		/// <summary>
		/// See <see cref="ChannelUnitPort.PredicateZeroBias"/>.
		/// </summary>
		protected override bool PredicateZeroBias() {
			// The port never reports zero bias, even when built for Uhcu or Hvcu with zero source.
			return false;
		}

		#endregion ChannelUnitPort
	}
}
