/*
 * Pulse source setup bound to the primary pulse source. It passes enabled = true to the base, so
 * it starts enabled, and it reports SpguSource.PrimaryPulse, which the base SetUp stamps onto both
 * commands it writes. Clone goes through the protected copy constructor.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
    using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
    using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

    public class SpguPrimaryPulseSourceSetup : SpguPulseSourceSetup, ISpguPulseSourceSetup
    {
        /// <summary>
        /// The parameterless form binds to a NullSetupContext and a virtual descriptor.
        /// </summary>
        public SpguPrimaryPulseSourceSetup()
            : this(new NullSetupContext(), SpguDescriptor.CreateVirtual())
        {
        }

        public SpguPrimaryPulseSourceSetup(
            ISetupContext context,
            SpguDescriptor spguDscr)
            : base(context, spguDscr, true)
        {
        }

        protected SpguPrimaryPulseSourceSetup(SpguPrimaryPulseSourceSetup x) : base(x)
        {
        }

        public override object Clone()
        {
            return new SpguPrimaryPulseSourceSetup(this);
        }

        protected override SpguSource GetPulseSource()
        {
            return SpguSource.PrimaryPulse;
        }
    }
}
