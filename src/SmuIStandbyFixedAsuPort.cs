using System;
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Bus;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	/// <summary>
	/// Describes a standby port of a high resolution SMU with ASU biased by current source.
	/// </summary>
	/// <remarks>
	/// <para>Parameterization by a value of <see cref="SmuIStepBiasIntrinsic.SourceValue"/></para>
	/// </remarks>
	[XmlRoot("SmuIStandbyFixedAsuPort", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class SmuIStandbyFixedAsuPort : ChannelUnitPort {
		/// <summary>
		/// The bias setting of this port.
		/// </summary>
		private SmuIStepBiasIntrinsic intrinsic;

		/// <summary>
		/// Constructor reserved for XML deserialization engine.
		/// </summary>
		public SmuIStandbyFixedAsuPort() {
			// The parameterless form binds the setting to a fresh intrinsic whose own
			// parameterless constructor uses a VirtualSmu, so an instance built here has no real
			// unit until the serializer fills it in.
			intrinsic = new SmuIStepBiasIntrinsic();
		}

		/// <summary>
		/// Initializing constructor.
		/// </summary>
		/// <param name="unit">
		/// An instance expressing a high resolution SMU with ASU that this port assumes the role of.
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
		public SmuIStandbyFixedAsuPort(AsHrSmu unit, IQualifiedDouble source, IQualifiedDouble compliance)
			: base(Verify.NotNull(unit).Channel) {
			// The intrinsic is built on the unit itself, so its Smu and the base Channel stay the
			// same unit.
			intrinsic = new SmuIStepBiasIntrinsic(unit);
			intrinsic.Source = Verify.NotNull(source);
			intrinsic.Compliance = Verify.NotNull(compliance);
			// Inspect runs after both values are stored because it checks source and compliance
			// together against the power limit; checking either alone could pass a pair that
			// exceeds it.
			intrinsic.Inspect();
		}

		/// <summary>
		/// Initializing constructor.
		/// </summary>
		/// <param name="unit">
		/// An instance expressing a high resolution SMU with ASU that this port assumes the role of.
		/// </param>
		/// <param name="intrinsic">
		/// The base of values of source and compliance; a clone of it is kept.
		/// It must belong to <paramref name="unit"/>.
		/// </param>
		/// <remarks>
		/// <para><see cref="Smu.Channel"/> of the unit will be copied into <see cref="ChannelUnitPort.Channel"/>.</para>
		/// </remarks>
		public SmuIStandbyFixedAsuPort(AsHrSmu unit, SmuIStepBiasIntrinsic intrinsic)
			: base(Verify.NotNull(unit).Channel) {
			Throw.ForNull(intrinsic);
			// The supplied setting must belong to the same unit; otherwise the channel taken from
			// unit and the channel the DI command later writes could differ.
			if (!unit.Equals(intrinsic.Smu)) {
				throw new ArgumentException();
			}
			// A clone is kept so later edits to the caller's intrinsic cannot change this port's
			// bias.
			this.intrinsic = (SmuIStepBiasIntrinsic)intrinsic.Clone();
			this.intrinsic.Inspect();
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
			// The channel is named with Cnx before the bias command in every state, so the DI
			// command follows its channel selection.
			cuio.Enqueue(new Cnx(channel));
			cuio.Enqueue(intrinsic.ToCommand());
		}

		/// <summary>
		/// See <see cref="ChannelUnitPort.StabilizeChannel"/>.
		/// The commands are written without buffering.
		/// </summary>
		protected override void StabilizeChannel(IControlUnitIO cuio) {
			// Write sends each command at once, unlike Enqueue in the other states, so the bias is
			// applied before this method returns.
			cuio.Write(new Cnx(channel));
			cuio.Write(intrinsic.ToCommand());
		}

		/// <summary>
		/// See <see cref="ChannelUnitPort.IdleChannel"/>.
		/// </summary>
		protected override void IdleChannel(IControlUnitIO cuio) {
			cuio.Enqueue(new Cnx(channel));
			// The filter is switched off before the bias is applied in the idle state.
			cuio.Enqueue(new Fl(Switch.Off, channel));
			cuio.Enqueue(intrinsic.ToCommand());
		}

		/// <summary>
		/// See <see cref="ChannelUnitPort.PredicateZeroBias"/>.
		/// </summary>
		protected override bool PredicateZeroBias() {
			// The port always reports a nonzero bias, even if the stored source is zero.
			return false;
		}

		#endregion ChannelUnitPort
	}
}
