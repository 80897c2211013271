/*
 * Parameter list for the FMT command that takes one integer parameter with a fixed value. GetType
 * types ordinal 0 as Integer and every other ordinal as None, and Verify checks the value supplied
 * at ordinal 0.
 */
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using intrinsicEx = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;
using System.Xml.Serialization;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// A set of parameters for the Fmt instrument command.
    /// </summary>
    public class FmtParameterList : ParameterList
    {

        #region public methods

        public FmtParameterList() : base() { }

        public override object Clone() { return new FmtParameterList(this); }

        #endregion

        #region protectedmethods

        protected FmtParameterList(FmtParameterList x) : base(x) { }

        protected override ParameterType GetType(int ordinal)
        {
            if (ordinal == ordinalFormatType) return ParameterType.Integer;
            else return ParameterType.None;
        }

        protected override void Verify(int value, int ordinal)
        {
            if (ordinal == ordinalFormatType)
            {
                // Any integer at ordinal 0 other than 13 throws InvalidFmtFormatException; values
                // at other ordinals are not checked here.
                if (value != FormatType)
                {
                    throw new InvalidFmtFormatException();
                }
            }
        }

        #endregion

        #region private members

        private const int ordinalFormatType = 0;

        private const int FormatType = 13;

        #endregion
    }
}
