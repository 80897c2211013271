/*
 * Describes a parameter list in which ordinal 1 holds an integer that must fall in the user area
 * of variable numbers, and every other ordinal holds a floating value.
 */
using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
  public class VarParameterList : ParameterList {
    public VarParameterList() {
    }

    public VarParameterList(VarParameterList x) : base((ParameterList) x) {
    }

    public override object Clone() {
      return new VarParameterList(this);
    }

    protected override ParameterList.ParameterType GetType(int ordinal) {
      if (ordinal == 1) {
        return ParameterList.ParameterType.Integral;
      }
      return ParameterList.ParameterType.Floating;
    }

    /// <summary>
    /// Only ordinal 1 is checked; integer values at other ordinals pass without error.
    /// </summary>
    protected override void Verify(int value, int ordinal) {
      if (ordinal == 1 && !(Intrinsics.ProgramMemoryTraits.VariableNumber.UserArea.InRange(value))) {
        throw new ServiceInterface.VariableNumberOutOfRangeException(1, 40, value);
      }
    }
  }
}
