/*
 * PLC averaging mode for the high-speed ADC, built on an AitHsPlc command object that can be
 * swapped for its pulsed subtype through Pulsed. The base class handles the coefficient check, the
 * instrument write and the context record through AitHs. The equivalent aperture time depends on
 * the context's line frequency.
 */
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Std = System.Math;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    [XmlRoot( "HsAdcPlcAveragingSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives"
     )
    ]
    public class HsAdcPlcAveragingSetup : HsAdcAveragingSetup,
                                          Spa.Primitives.ServiceInterface.IHsAdcPlcAveragingSetup
    {
        public HsAdcPlcAveragingSetup()
            : this( new NullSetupContext() )
        {
        }

        public HsAdcPlcAveragingSetup(
            ISetupContext context
        )
            : base( context )
        {
            // Starts in the non-pulsed flavour; HsAdcSetup switches it during its own SetUp.
            aitHsPlc = new Intrinsics.AitHsPlc();
        }

        protected HsAdcPlcAveragingSetup(
            HsAdcPlcAveragingSetup x
        )
            : base( x )
        {
            aitHsPlc = (Intrinsics.AitHsPlc)x.aitHsPlc.Clone();
        }

        [XmlIgnore]
        public bool Pulsed
        {
            get
            {
                // The flavour is told only by the runtime type of the command object, with no
                // separate flag.
                return aitHsPlc is Intrinsics.AitPulsedHsPlc;
            }

            set
            {
                // Each assignment builds a new command object from the current one, even when the
                // flavour does not change. Any reference kept to the old object no longer matches
                // what SetUp will write.
                aitHsPlc = value
                               ? new AitPulsedHsPlc( aitHsPlc )
                               : new Intrinsics.AitHsPlc( aitHsPlc );
            }
        }
        [XmlIgnore]
        public override IDescriptor Mode
        {
            get
            {
                return AveragingMode.Plc;
            }
        }

        public override object Clone()
        {
            return new HsAdcPlcAveragingSetup( this );
        }

        protected override Intrinsics.AitHs AitHs
        {
            get
            {
                return aitHsPlc;
            }
        }

        protected override double GetEquivalentApertureTime()
        {
            // Converts the PLC count to seconds using Context.Cuio.LineFrequency, so the same
            // setup gives different times on a different line frequency.
            return aitHsPlc.ToSeconds( Context.Cuio.LineFrequency );
        }

        Intrinsics.AitHsPlc aitHsPlc;
    }
}
