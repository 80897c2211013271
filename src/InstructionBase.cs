/*
 * Abstract base for instructions. Subclasses supply the mnemonic, the issue step, cloning and the
 * instruction string. The defaults give an empty VoidParameterList, report WaitForIssue as done at
 * once, and pass a program memory queue back unchanged.
 */
using System;
using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public abstract class InstructionBase : IInstruction
	{
	    public abstract string Mnemonic { get; }

		public abstract void Issue(IControlUnitIO cuio);

        public virtual ParameterList Parameters
        {
            get { return new VoidParameterList(); }
        }

        public virtual bool WaitForIssue(IControlUnitIO cuio, TimeSpan timeout)
        {
            return true;
        }

        public virtual ProgramMemoryQueue Enqueue(ProgramMemoryQueue queue)
        {
            return queue;
        }

        public abstract object Clone();

        public abstract string ToInstructionString();

        protected InstructionBase()
        {
        }

        protected InstructionBase(InstructionBase x)
        {
        }
    }
}
