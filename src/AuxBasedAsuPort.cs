using System.Xml.Serialization;

using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;


namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// Auxiliary based port for a Atto Sense and Switch Unit, that is atto sense and current measurement and switch
	/// channel.
	/// </summary>
	[XmlRoot("AuxBasedAsuPort", Namespace="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class AuxBasedAsuPort : ChannelUnitPort
	{
		/// <summary>
		/// <see cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.AuxBasedAsuPort"/>.<see
		/// cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.AuxBasedAsuPort.AuxBasedAsuPort()"/>
		/// constructor.
		/// </summary>
		public AuxBasedAsuPort()
		{
		}

		/// <summary>
		/// <see cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.AuxBasedAsuPort"/>.<see
		/// cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.AuxBasedAsuPort.AuxBasedAsuPort(Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.AsHrSmu)"/>
		/// constructor.
		/// </summary>
		/// <param name="unit">Atto sense and switch unit.</param>
		public AuxBasedAsuPort(AsHrSmu unit) : base(Verify.NotNull(unit).Channel) {}

		/// <seealso cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ChannelUnitPort.IdleChannel()"/>
		protected override void IdleChannel(IControlUnitIO cuio)
		{
			// Idle writes at once, while the activate, inactivate and damp steps only enqueue
			// their commands for a later send.
			cuio.Write(new Sapx(channel, Sap.Paths.Forward));
		}

		/// <seealso cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ChannelUnitPort.ActivateChannel()"/>
		protected override void ActivateChannel(IControlUnitIO cuio)
		{
			// The backward path makes the channel ready for use, and the forward path stands for
			// its unused condition.
			cuio.Enqueue(new Sapx(channel, Sap.Paths.Backward));
		}

		/// <seealso cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ChannelUnitPort.InactivateChannel()"/>
		protected override void InactivateChannel(IControlUnitIO cuio)
		{
			cuio.Enqueue(new Sapx(channel, Sap.Paths.Forward));
		}

		/// <seealso cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ChannelUnitPort.DampChannel()"/>
		protected override void DampChannel(IControlUnitIO cuio)
		{
			cuio.Enqueue(new Sapx(channel, Sap.Paths.Backward));
			// The In command is queued after the path switch, so the channel is set to the
			// backward path before In takes effect.
			cuio.Enqueue(new In(channel));
		}

		/// <seealso cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ChannelUnitPort.StabilizeChannel()"/>
		protected override void StabilizeChannel(IControlUnitIO cuio)
		{
			// Unlike damping, every command here is written at once, so the backward path, then
			// In, then forward are applied in that order before the method returns.
			cuio.Write(new Sapx(channel, Sap.Paths.Backward));
			cuio.Write(new In(channel));
			cuio.Write(new Sapx(channel, Sap.Paths.Forward));
		}

		/// <seealso cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ChannelUnitPort.PredicateZeroBias()"/>
		protected override bool PredicateZeroBias()
		{
			// This port always reports that it can take zero bias, which the standby variant does
			// not.
			return true;
		}
	}
}
