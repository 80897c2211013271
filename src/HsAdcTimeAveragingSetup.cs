/*
 * Time averaging mode for the high-speed ADC, built on an AitHsTime command object holding an
 * aperture time in seconds. It replaces the base integer coefficient: Coeff reads and writes the
 * aperture time, while CoeffValue reads 0 and ignores writes, so the base range check never runs.
 * SetApertureTime applies an inclusive range of 2e-06 to 0.02. Pulsed swaps the command object
 * between its plain and pulsed types, as in the PLC mode.
 */
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Std = System.Math;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    [XmlRoot( "HsAdcTimeAveragingSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives"
     )
    ]
    public class HsAdcTimeAveragingSetup : HsAdcAveragingSetup,
                                           Spa.Primitives.ServiceInterface.IHsAdcTimeAveragingSetup
    {
        public HsAdcTimeAveragingSetup()
            : this( new NullSetupContext() )
        {
        }

        public HsAdcTimeAveragingSetup(
            ISetupContext context
        )
            : base( context )
        {
            aitHsTime = new Intrinsics.AitHsTime();
        }

        protected HsAdcTimeAveragingSetup(
            HsAdcTimeAveragingSetup x
        )
            : base( x )
        {
            aitHsTime = (Intrinsics.AitHsTime)x.aitHsTime.Clone();
        }

        [XmlIgnore]
        public bool Pulsed
        {
            get
            {
                return aitHsTime is Intrinsics.AitPulsedHsTime;
            }

            set
            {
                // A new command object is built from the current one on every assignment, so old
                // references stop matching what SetUp writes.
                aitHsTime = value
                               ? new AitPulsedHsTime( aitHsTime )
                               : new Intrinsics.AitHsTime( aitHsTime );
            }
        }
        [XmlIgnore]
        public override IQualifiedDouble Coeff
        {
            get
            {
                return new QualifiedDouble( aitHsTime.ApertureTime, int.MaxValue, 2e-06, new ValidValidityQualifier() );
            }

            set
            {
                Verify.NotNull( value );
                // The value is not rounded, unlike the base coefficient, and goes through the
                // aperture-time range check.
                SetApertureTime( value.Value );
            }
        }
        [XmlIgnore]
        public override int CoeffValue
        {
            get
            {
                // Reads 0 and ignores writes, so XML or callers that use CoeffValue do not affect
                // the aperture time.
                return 0;
            }

            set
            {
            }
        }
        public double ApertureTime
        {
            get
            {
                return aitHsTime.ApertureTime;
            }

            set
            {
                SetApertureTime( value );
            }
        }
        [XmlIgnore]
        public override IDescriptor Mode
        {
            get
            {
                return AveragingMode.Time;
            }
        }
        [XmlIgnore]
        public override string Unit
        {
            get
            {
                // The base class reports an empty unit; this mode reports a time unit.
                return PhysicalUnit.Time.ToString();
            }
        }
        public override object Clone()
        {
            return new HsAdcTimeAveragingSetup( this );
        }

        protected override Intrinsics.AitHs AitHs
        {
            get
            {
                return aitHsTime;
            }
        }

        protected override double GetEquivalentApertureTime()
        {
            // The stored aperture time is the equivalent time, with no conversion.
            return aitHsTime.ApertureTime;
        }

        private void SetApertureTime(
            double value
        )
        {
            // Both bounds are inclusive: 0.02 is accepted, 1e-06 throws, and a rejected value
            // leaves the stored time unchanged.
            if (
                ( value >= 2e-06 )
                 && ( value <= 0.02 )
            )
            {
                aitHsTime.ApertureTime = value;
            }
            else
                throw new HsAdcTimeAveragingOutOfRangeException( 2e-06, 0.02 );
        }

        Intrinsics.AitHsTime aitHsTime;
    }
}
