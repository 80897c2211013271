/*
 * Holds one command setup: the instruction chosen by mnemonic, and an enabled flag. The mnemonic
 * can be set two ways. The Mnemonic descriptor is checked against the command set. MnemonicIO, the
 * only mnemonic property serialized to XML, builds the instruction from the raw text. A new setup
 * starts with a null instruction, which Verify rejects until a mnemonic is assigned.
 */
using System;
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// Represents a command setup.
	/// </summary>
	[XmlRoot("CommandSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class CommandSetup : Setup, ICommandSetup
	{
		/// <summary>
		/// Starts as NullInstruction; each mnemonic assignment replaces it with a fresh instruction
		/// from the command set.
		/// </summary>
		private IInstruction instruction;
		private bool enabled;

		public CommandSetup()
			: this(new NullSetupContext())
		{
		}

		public CommandSetup(ISetupContext context)
			: base(context)
		{
			instruction = new NullInstruction();
			enabled = true;
		}

		protected CommandSetup(CommandSetup x)
			: base(x)
		{
			// The instruction is cloned so that the copy and the original do not share instruction
			// state.
			instruction = (IInstruction)x.instruction.Clone();
			enabled = x.enabled;
		}

		[XmlIgnore]
		public IDescriptor Mnemonic
		{
			get
			{
				return new Descriptor(instruction.Mnemonic);
			}

			set
			{
				Throw.ForNull(value);

				// Names missing from the command set are rejected here, unlike in MnemonicIO,
				// which does no lookup.
				if (VersatileCommandSet.FindInSet(value.Name) == null)
				{
					throw new ArgumentException();
				}

				instruction = VersatileCommandSet.CreateInstruction(value.Name);
			}
		}

		public string MnemonicIO
		{
			get
			{
				return instruction.Mnemonic;
			}

			set
			{
				// A null value is treated as an empty mnemonic before the instruction is created.
				string text = value == null ? string.Empty : value;

				instruction = VersatileCommandSet.CreateInstruction(text);
			}
		}

		[XmlIgnore]
		public IDescriptorSet Mnemonics
		{
			get
			{
				return VersatileCommandSet.Mnemonics;
			}
		}

		public bool Enabled
		{
			get
			{
				return enabled;
			}

			set
			{
				enabled = value;
			}
		}

		[XmlIgnore]
		public IInstruction Instruction
		{
			get
			{
				return instruction;
			}
		}

		/// <summary>
		/// Verifies the properties of this object.
		/// </summary>
		public void Verify()
		{
			// This fails while no mnemonic has been set, because the constructor leaves a
			// NullInstruction.
			if (instruction is NullInstruction)
			{
				throw new EmptyMnemonicException();
			}
		}

		/// <summary>
		/// There is no set-up work for a command setup.
		/// </summary>
		public override void SetUp()
		{
		}

		public override object Clone()
		{
			return new CommandSetup(this);
		}
	}
}
