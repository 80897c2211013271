/*
 * Holds the parameter list for the command that its exception names "ST": every position is typed
 * as an integer, only the first value is range-checked as a user-area program number, and sealing
 * rejects any list that does not hold exactly one entry.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class StParameterList : Agilent.B1500.Instrumentation.Models.Generic.Intrinsics.ParameterList
    {
        public StParameterList() { }

        /// <summary>
        /// Copy constructor used by Clone, so a clone keeps the same runtime type.
        /// </summary>
        protected StParameterList (StParameterList x)
            : base (x)
        { }

        public override object Clone()
        {
            return new StParameterList(this);
        }

        /// <summary>
        /// Every ordinal, the program number at 0 included, is typed as Integer.
        /// </summary>
        protected override Agilent.B1500.Instrumentation.Models.Generic.Intrinsics.ParameterList.ParameterType GetType (int ordinal)
        {
            return Agilent.B1500.Instrumentation.Models.Generic.Intrinsics.ParameterList.ParameterType.Integer;
        }

        /// <summary>
        /// Only ordinal 0 is checked; values at any other ordinal pass unchecked. The exception
        /// carries 1 and 1000 as bounds with the rejected value.
        /// </summary>
        protected override void Verify (int value, int ordinal)
        {
            if (ordinal == 0 && !Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ProgramMemoryTraits.ProgramNumber.UserArea.InRange (value)) {
                throw new Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface.ProgramNumberOutOfRangeException (1, 1000, value);
            }
        }

        /// <summary>
        /// Exactly one parameter is required, so an empty list or a list of two or more throws when
        /// sealed.
        /// </summary>
        protected override void OnSealing()
        {
            if (Count != 1) {
                throw new Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface.WrongNumberOfParametersException("ST");
            }
        }
    }
}
