/*
 * Traits for a null SMU: everything is inherited from VirtualSmuTraits except Qualifier, which
 * returns one NullSmuQualifier shared by all instances through a static field.
 */
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
    public class NullSmuTraits : VirtualSmuTraits {
        public override SmuQualifier Qualifier { get { return qualifier; } }
        private static readonly NullSmuQualifier qualifier = new NullSmuQualifier();
    }
}
