/*
 * Keeps an ordered list of command setups on top of the generic setup sequence. It adds typed
 * indexing, adding and array conversion, and forwards the interface members to those. New entries
 * come from CreateSetup, which subclasses can override and which gets the sequence's context.
 */
using System.Collections.Generic;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class CommandSetupSequence : SetupSequence, ICommandSetupSequence
	{
		public CommandSetupSequence()
		{
		}

		public CommandSetupSequence(CommandSetup[] setups)
			: base(setups)
		{
		}

		protected CommandSetupSequence(CommandSetupSequence x)
			: base(x)
		{
		}

		/// <summary>
		/// This forwards to the typed indexer below.
		/// </summary>
		ICommandSetup ICommandSetupSequence.this[int index]
		{
			get
			{
				return this[index];
			}
		}

		public new CommandSetup this[int index]
		{
			get
			{
				// The cast assumes every stored entry is a CommandSetup; any other Setup type
				// throws InvalidCastException.
				return (CommandSetup)base[index];
			}
		}

		ICommandSetup ICommandSetupSequence.Add()
		{
			return Add();
		}

		public new CommandSetup Add()
		{
			// If an override returns null, nothing is added and null is returned to the caller.
			CommandSetup setup = CreateSetup();

			if (setup != null)
			{
				Add(setup);
			}

			return setup;
		}

		void ICommandSetupSequence.Remove(ICommandSetup setup)
		{
			// An ICommandSetup that is not a Setup becomes null here before it reaches the base
			// Remove.
			Remove(setup as Setup);
		}

		int ICommandSetupSequence.Move(ICommandSetup setup, int step)
		{
			return Move(setup as Setup, step);
		}

		public new CommandSetup[] ToArray()
		{
			return (CommandSetup[])ToArray(typeof(CommandSetup));
		}

		public override object Clone()
		{
			return new CommandSetupSequence(this);
		}

		protected virtual CommandSetup CreateSetup()
		{
			// Each new setup shares the sequence's context.
			return new CommandSetup(Context);
		}
	}
}
