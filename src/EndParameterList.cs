/*
 * Parameter list for the END command, which must stay empty. It adds only a copy-based Clone and a
 * count check at sealing time to the generic void list.
 */
using InterOp = Agilent.B1500.InterOpModels.TalroBex;
using Generic = Agilent.B1500.Instrumentation.Models.Generic;
using TalroBex = Agilent.B1500.Instrumentation.Models.TalroBex;
using exProvider = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using exIntrinsic = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;
using Agilent.B1500.DataModels.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class EndParameterList : Generic.Intrinsics.VoidParameterList
    {
        #region public methods

        public EndParameterList() : base() { }

        public override object Clone() { return new EndParameterList(this); }

        #endregion

        #region protected methods

        protected EndParameterList(EndParameterList x) : base(x) { }

        protected override void OnSealing()
        {
            // Sealing with one or more parameters throws WrongNumberOfParametersException naming
            // END; a count of zero passes.
            if (Count != 0)
            {
                throw new exProvider.WrongNumberOfParametersException("END");
            }
        }

        #endregion
    }
}
