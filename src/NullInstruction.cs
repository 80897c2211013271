/*
 * An instruction that does nothing: its mnemonic is empty, Issue sends nothing, and Clone returns
 * a fresh instance.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class NullInstruction : InstructionBase
	{
		public override string Mnemonic
		{
			get
			{
				return string.Empty;
			}
		}
		public override object Clone()
		{
			return new NullInstruction();
		}
		public override void Issue(IControlUnitIO cuio)
		{
		}
		public override string ToInstructionString()
		{
			return "NullInstruction";
		}
	}
}
