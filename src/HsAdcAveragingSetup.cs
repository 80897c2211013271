/*
 * Common base for the four high-speed ADC averaging modes; each subclass supplies its own command
 * object through AitHs. The base checks integer coefficients against that object's MinCoeff and
 * MaxCoeff and exposes them as qualified doubles. SetUp writes the command to Context.Cuio and
 * then records a clone of it as Context.HsAdcSetting. AveragingMode holds the four mode
 * descriptors, and subclasses return one of them as Mode.
 */
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Std = System.Math;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    [XmlRoot( "HsAdcAveragingSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives"
     )
    ]
    public abstract class HsAdcAveragingSetup : Setup,
                                                Spa.Primitives.ServiceInterface.IHsAdcAveragingSetup
    {
        public class AveragingMode
        {
            public static readonly IDescriptor Auto;
            public static readonly IDescriptor Manual;
            public static readonly IDescriptor Plc;
            public static readonly IDescriptor Time;

            public static readonly IDescriptorSet FullSet;
            public static readonly IDescriptorSet TimeBaseSet;

            /// <summary>
            /// Creates each descriptor once and reuses the same instances in both sets, in the
            /// order Auto, Manual, Plc, Time for FullSet and Plc, Time for TimeBaseSet.
            /// </summary>
            static AveragingMode()
            {
                var fullSet = new DescriptorSet();

                var auto = new Descriptor( "AUTO" );
                Auto = auto;
                fullSet.Add( auto );
                var manual = new Descriptor( "MANUAL" );
                Manual = manual;
                fullSet.Add( manual );
                var plc = new Descriptor( "PLC" );
                Plc = plc;
                fullSet.Add( plc );
                var time = new Descriptor( "TIME" );
                Time = time;
                fullSet.Add( time );
                FullSet = fullSet;

                var timeBaseSet = new DescriptorSet();

                timeBaseSet.Add( Plc );
                timeBaseSet.Add( Time );
                TimeBaseSet = timeBaseSet;
            }

            /// <summary>
            /// Walks FullSet in order and compares each descriptor's ToString with value using
            /// string ==, which is ordinal and case-sensitive. It returns null when nothing
            /// matches, so callers must handle null.
            /// </summary>
            public static IDescriptor FindInSet(
                string value
            )
            {
                for ( int i = 0 ; i < FullSet.Count ; i++ )
                {
                    if ( FullSet[i].ToString() == value )
                        return FullSet[i];
                }

                return null;
            }
        }
        [XmlIgnore]
        public abstract IDescriptor Mode { get; }
        [XmlIgnore]
        public virtual IQualifiedDouble Coeff
        {
            get
            {
                // Wraps the current integer coefficient from the mode's command object.
                return new IntegralQualifiedDouble( CoeffValue );
            }

            set
            {
                Verify.NotNull( value );
                // Math.Round uses banker's rounding by default, so 2.5 becomes 2 and 3.5 becomes
                // 4; the result then goes through the CoeffValue range check.
                CoeffValue = (int)Std.Round( value.Value );
            }
        }
        [XmlIgnore]
        public virtual string Unit { get { return string.Empty; } }
        public virtual int CoeffValue
        {
            get
            {
                return AitHs.Coeff;
            }

            set
            {
                // Both bounds are inclusive. A value outside them throws with the mode and the
                // bounds and leaves the stored coefficient unchanged.
                if (
                    ( value >= AitHs.MinCoeff )
                     && ( value <= AitHs.MaxCoeff )
                )
                {
                    AitHs.Coeff = value;
                }
                else
                    throw new HsAdcAveragingCoeffOutOfRangeException( Mode, AitHs.MinCoeff, AitHs.MaxCoeff );
            }
        }
        [XmlIgnore]
        public double EquivalentApertureTime
        {
            get
            {
                return GetEquivalentApertureTime();
            }
        }
        public override void SetUp()
        {
            // Writes to the instrument before committing, so if Write throws, Context.HsAdcSetting
            // keeps its previous value.
            Context.Cuio.Write( AitHs );
            CommitSetting();
        }

        protected abstract Intrinsics.AitHs AitHs { get; }

        protected void CommitSetting()
        {
            // Stores a clone rather than the live command object, so later edits to this setup do
            // not change the setting already recorded in the context.
            Context.HsAdcSetting = (Intrinsics.AitHs)AitHs.Clone();
        }

        protected HsAdcAveragingSetup( ISetupContext context )
            : base( context )
        {
        }

        protected HsAdcAveragingSetup(
            HsAdcAveragingSetup x
        )
            : base( x )
        {
        }

        protected abstract double GetEquivalentApertureTime();
    }
}
