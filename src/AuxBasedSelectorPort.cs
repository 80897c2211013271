using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Spa.Intrinsics;



namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// A selector port is an interface allowing the platform to make a selector channel ready for use and to revert to
	/// previous condition.
	/// </summary>
	public abstract class SelectorPort
	{
		/// <summary>
		/// Set once by the constructor and never replaced, so every command from this port targets
		/// the same selector channel.
		/// </summary>
		private SelectorChannel	channel;


		/// <summary>
		/// Puts it to idle (that is the not-to-be-used) channel.
		/// </summary>
		public abstract void Idle(IControlUnitIO cuio);

		/// <summary>
		/// Makes it ready for use.
		/// </summary>
		public abstract void Activate(IControlUnitIO cuio);

		/// <summary>
		/// Makes it not-to-be-used.
		/// </summary>
		public abstract void Inactivate(IControlUnitIO cuio);

		/// <summary>
		/// Damps unwanted change of the channel condition.
		/// </summary>
		public abstract void Damp(IControlUnitIO cuio);

		/// <summary>
		/// Restores the channel condition from unwanted change.
		/// </summary>
		public abstract void Stabilize(IControlUnitIO cuio);


		/// <summary>
		/// Prepares for selector related operations with <paramref name="channel"/>.
		/// </summary>
		/// <param name="channel">Channel to be used.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="channel"/> is <c>null</c>.</exception>
		public SelectorPort(SelectorChannel channel)
		{
			// Rejects null here, so derived ports can use Channel without checking it.
			Throw.ForNull(channel);

			this.channel = channel;
		}


		/// <summary>
		/// Gets the selector channel this port operates on.
		/// </summary>
		protected SelectorChannel Channel
		{
			get	{return channel;}
		}


		/// <summary>
		/// Restores the port to the default condition.
		/// </summary>
		public virtual void Resume(IControlUnitIO cuio) {}


		/// <summary>
		/// Creates command to break the connection between main output channel and the SMU connectable to the selector.
		/// </summary>
		/// <returns>Command to do this.</returns>
		public static ICommand Disconnect(SelectorChannel channel)
		{
			// Each helper only builds an Erssp command and sends nothing; the caller decides
			// whether to write it or enqueue it.
			return new Erssp(channel, SelectorStatus.Disconnected);
		}


		/// <summary>
		/// Creates commands to break the connection of the auxiliary output between them to ensure the main output
		/// becomes the only route of the main output channel.
		/// </summary>
		/// <returns>Commands to do this.</returns>
		public static ICommand DisconnectAux(SelectorChannel channel)
		{
			return new Erssp(channel, SelectorStatus.AuxDisconnected);
		}


		/// <summary>
		/// Creates command to have a connection from main output channel to main output.
		/// </summary>
		/// <returns>Command to do this.</returns>
		public static ICommand ConnectSmu(SelectorChannel channel)
		{
			return new Erssp(channel, SelectorStatus.SmuConnected);
		}

	
		/// <summary>
		/// Creates command to have a connection from auxiliary output channel to auxiliary output.
		/// </summary>
		/// <returns>Command to do this.</returns>
		public static ICommand ConnectAux(SelectorChannel channel)
		{
			return new Erssp(channel, SelectorStatus.AuxConnected);
		}
	}


	/// <summary>
	/// Auxiliary based port for selector channel.
	/// </summary>
	public class AuxBasedSelectorPort : SelectorPort
	{
		/// <summary>
		/// <see cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.AuxBasedSelectorPort"/>.<see
		/// cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.AuxBasedSelectorPort.AuxBasedSelectorPort(Agilent.B1500.Instrumentation.Models.Spa.Intrinsics.SelectorChannel)"/>
		/// constructor.
		/// </summary>
		/// <param name="channel">Channel to be used.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="channel"/> is <c>null</c>.</exception>
		public AuxBasedSelectorPort(SelectorChannel channel) : base(channel) {}


		/// <seealso cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.SelectorPort.Idle"/>
		public override void Idle(IControlUnitIO cuio)
		{
			// The idle, unused state of this port is the auxiliary connection, and the SMU is
			// connected only while active.
			cuio.Write(ConnectAux(Channel));
		}

		/// <seealso cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.SelectorPort.Activate"/>
		public override void Activate(IControlUnitIO cuio)
		{
			// Activation is queued rather than written, so the switch to the SMU happens when the
			// queue is sent.
			cuio.Enqueue(ConnectSmu(Channel));
		}

		/// <seealso cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.SelectorPort.Inactivate"/>
		public override void Inactivate(IControlUnitIO cuio)
		{
			cuio.Enqueue(ConnectAux(Channel));
		}

		/// <seealso cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.SelectorPort.Damp"/>
		public override void Damp(IControlUnitIO cuio) {}

		/// <seealso cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.SelectorPort.Stabilize"/>
		public override void Stabilize(IControlUnitIO cuio)
		{
			// Stabilizing writes the auxiliary connection at once, the same state as Idle and
			// Inactivate.
			cuio.Write(ConnectAux(Channel));
		}
	}
}
