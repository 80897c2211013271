/*
 * An instruction that keeps only its mnemonic text. Construction rejects a null or blank mnemonic
 * and stores the trimmed text. Issue sends nothing to the control unit, and ToInstructionString
 * returns the stored mnemonic.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class ObsoleteInstruction : InstructionBase
	{
		#region Initialization

		public ObsoleteInstruction(string mnemonic)
		{
			// For example, "  XY " is stored as "XY", while "   " trims to empty and throws
			// ArgumentException.
			if (mnemonic == null || mnemonic.Trim() == string.Empty)
			{
				throw new System.ArgumentException();
			}
			this.mnemonic = mnemonic.Trim();
		}

		protected ObsoleteInstruction(ObsoleteInstruction x)
		{
			this.mnemonic = x.mnemonic;
		}

		#endregion

		#region Public Properties

		public override string Mnemonic
		{
			get
			{
				return this.mnemonic;
			}
		}

		#endregion

		#region Public Methods

		public override void Issue(IControlUnitIO cuio)
		{
		}
		public override object Clone()
		{
			return new ObsoleteInstruction(this);
		}
		public override string ToInstructionString()
		{
			return this.mnemonic;
		}

		#endregion

		#region Private Fields

		private string mnemonic;

		#endregion
	}
}
