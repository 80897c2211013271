/*
 * A pulse source setup for an Spgu that differs from its base only in the source it reports:
 * GetPulseSource returns SecondaryPulse. It passes false as the third base constructor argument.
 * The default constructor uses a NullSetupContext with a virtual descriptor.
 */
using ServiceModels = Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using IntrinsicModels = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using IntrinsicServices = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;
using PrimitiveServices = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class SpguSecondaryPulseSourceSetup : SpguPulseSourceSetup, ServiceModels.ISpguPulseSourceSetup
	{
		public SpguSecondaryPulseSourceSetup()
			: this(new NullSetupContext(), PrimitiveServices.SpguDescriptor.CreateVirtual())
		{
		}

		public SpguSecondaryPulseSourceSetup(ISetupContext context, PrimitiveServices.SpguDescriptor spguDscr)
			: base(context, spguDscr, false)
		{
		}

		protected SpguSecondaryPulseSourceSetup(SpguSecondaryPulseSourceSetup x)
			: base(x)
		{
		}

		public override object Clone()
		{
			// Uses the copy constructor, so a clone keeps this class's type.
			return new SpguSecondaryPulseSourceSetup(this);
		}

		protected override IntrinsicModels.SpguSource GetPulseSource()
		{
			return IntrinsicModels.SpguSource.SecondaryPulse;
		}
	}
}
