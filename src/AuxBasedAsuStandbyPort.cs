using System.Xml.Serialization;

using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;


namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// Auxiliary based standby port for a Atto Sense and Switch Unit, that is atto sense and current measurement and
	/// switch channel.
	/// </summary>
	[XmlRoot("AuxBasedAsuStandbyPort", Namespace="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class AuxBasedAsuStandbyPort : ChannelUnitPort
	{
		/// <summary>
		/// <see cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.AuxBasedAsuStandbyPort"/>.<see
		/// cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.AuxBasedAsuStandbyPort.AuxBasedAsuStandbyPort()"/>
		/// constructor.
		/// </summary>
		public AuxBasedAsuStandbyPort()
		{
		}

		/// <summary>
		/// <see cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.AuxBasedAsuStandbyPort"/>.<see
		/// cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.AuxBasedAsuStandbyPort.AuxBasedAsuStandbyPort(Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.AsHrSmu)"/>
		/// constructor.
		/// </summary>
		/// <param name="unit">Atto sense and switch unit.</param>
		public AuxBasedAsuStandbyPort(AsHrSmu unit) : base(Verify.NotNull(unit).Channel) {}

		/// <seealso cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ChannelUnitPort.IdleChannel()"/>
		protected override void IdleChannel(IControlUnitIO cuio)
		{
			// Idle matches the non-standby port: the forward path is written at once.
			cuio.Write(new Sapx(channel, Sap.Paths.Forward));
		}

		/// <seealso cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ChannelUnitPort.ActivateChannel()"/>
		protected override void ActivateChannel(IControlUnitIO cuio)
		{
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
			cuio.Enqueue(new In(channel));
		}

		/// <seealso cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ChannelUnitPort.StabilizeChannel()"/>
		protected override void StabilizeChannel(IControlUnitIO cuio)
		{
			// Every command is written at once, so the backward path, then In, then forward are
			// applied in that order before the method returns, as in AuxBasedAsuPort.
			cuio.Write(new Sapx(channel, Sap.Paths.Backward));
			cuio.Write(new In(channel));
			// Leaves the channel on the forward path after stabilizing, the same condition Idle
			// sets.
			cuio.Write(new Sapx(channel, Sap.Paths.Forward));
		}

		/// <seealso cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ChannelUnitPort.ResumeChannel()"/>
		protected override void ResumeChannel(IControlUnitIO cuio) {}

		/// <seealso cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ChannelUnitPort.PredicateZeroBias()"/>
		protected override bool PredicateZeroBias()
		{
			// The standby port always reports that it cannot take zero bias, and its ResumeChannel
			// override does nothing.
			return false;
		}
	}
}
