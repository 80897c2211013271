using M=Agilent.B1500.DataModels;
using Gi2P = Agilent.B1500.Instrumentation.Models.Generic.Intrinsics.ServiceInterface.PrimitiveConstructorParameters;
using Gi1P = Agilent.B1500.Instrumentation.Models.Generic.Intrinsics.ProductConstructorParameters;
using Agilent.B1500.Instrumentation.Models.Spa.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Nls = Agilent.B1500.Nls.Logic;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Intrinsics.ServiceInterface;
using Agilent.B1500.Nls;
using Agilent.B1500.Instrumentation.Bus;
using Agilent.B1500.DataModels;
using Ag = Agilent.B1500;
using G = Agilent.B1500.Instrumentation.Models.Generic;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
}
