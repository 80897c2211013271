/*
 * Holds one averaging setup per mode (Auto, Manual, PLC, Time) and chooses which one is active
 * through the effective switch. The set field limits the allowed modes to FullSet or TimeBaseSet,
 * and every path that picks a mode goes through Filter, which falls back to the set's first
 * member. SetUp first makes the PLC and Time setups pulsed when the limited set is configured,
 * then presets and writes only the effective setup. Copies clone all four children but share the
 * static mode set by reference.
 */
using System;
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    [XmlRoot( "HsAdcSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives"
     )
    ]
    public class HsAdcSetup : Setup,
                              IHsAdcSetup
    {
        /// <summary>
        /// Static and shared by all instances. FixUpConfiguration compares set against TimeBaseSet
        /// by reference, so set must point at one of these two objects.
        /// </summary>
        public static ISet<SetupSwitch> FullSet;
        public static ISet<SetupSwitch> TimeBaseSet;

        static HsAdcSetup()
        {
            // Order matters because Filter falls back to element 0: FullSet falls back to Auto,
            // and TimeBaseSet, listed Time before Plc, falls back to Time.
            FullSet = new Set<SetupSwitch>()
            {
                SetupSwitch.Auto,
                SetupSwitch.Manual,
                SetupSwitch.Plc,
                SetupSwitch.Time,
            };

            TimeBaseSet = new Set<SetupSwitch>()
            {
                SetupSwitch.Time,
                SetupSwitch.Plc,
            };
        }

        public HsAdcSetup()
            : this( new NullSetupContext() )
        {
        }

        /// <summary>
        /// All four children share this context. Every new setup starts in Auto with the full set.
        /// </summary>
        public HsAdcSetup(
            ISetupContext context
        )
            : base( context )
        {
            auto = new HsAdcAutoAveragingSetup( context );
            manual = new HsAdcManualAveragingSetup( context );
            plc = new HsAdcPlcAveragingSetup( context );
            time = new HsAdcTimeAveragingSetup( context );

            effective = SetupSwitch.Auto;
            set = FullSet;
        }

        /// <summary>
        /// Verify.NotNull is used as an expression here, so it returns its argument once the
        /// argument is checked.
        /// </summary>
        protected HsAdcSetup(
            ISetupContext context,
            HsAdcAutoAveragingSetup auto,
            HsAdcManualAveragingSetup manual,
            HsAdcPlcAveragingSetup plc,
            HsAdcTimeAveragingSetup time
        )
            : base( context )
        {
            this.auto = Verify.NotNull( auto );
            this.manual = Verify.NotNull( manual );
            this.plc = Verify.NotNull( plc );
            this.time = Verify.NotNull( time );

            effective = SetupSwitch.Auto;
            set = FullSet;
        }

        protected HsAdcSetup(
            HsAdcSetup x
        )
            : base( x )
        {
            // Clones the children so the two setups never share one; set is copied by reference so
            // it stays one of the static sets.
            auto = (HsAdcAutoAveragingSetup)x.auto.Clone();
            manual = (HsAdcManualAveragingSetup)x.manual.Clone();
            plc = (HsAdcPlcAveragingSetup)x.plc.Clone();
            time = (HsAdcTimeAveragingSetup)x.time.Clone();

            effective = x.effective;
            set = x.set;
        }

        [XmlIgnore]
        public virtual IDescriptor Mode
        {
            get
            {
                // The mode is read through the filtered effective switch, so it always lies in the
                // configured set.
                return GetEffectiveAveraging().Mode;
            }

            set
            {
                // A descriptor that matches no child maps to Auto, then is filtered; under
                // TimeBaseSet that ends up as Time.
                SetEffectiveAveraging( value );
            }
        }
        [XmlIgnore]
        public IDescriptorSet Modes
        {
            get
            {
                return GetModes();
            }
        }
        [XmlIgnore]
        public Spa.Primitives.ServiceInterface.IHsAdcAveragingSetup Averaging
        {
            get
            {
                return GetEffectiveAveraging();
            }

            set
            {
                // Only this instance's own four children are accepted, compared by reference; a
                // clone or another setup's child throws ArgumentException.
                SetEffectiveAveraging( value );
            }
        }
        /// <summary>
        /// Unlike Mode and Averaging, this is not filtered on write and is XML-serialized. A value
        /// outside the set is stored as given and corrected only when read through
        /// GetEffectiveAveraging.
        /// </summary>
        public SetupSwitch Effective
        {
            get
            {
                return effective;
            }

            set
            {
                effective = value;
            }
        }
        [XmlIgnore]
        Spa.Primitives.ServiceInterface.IHsAdcAutoAveragingSetup IHsAdcSetup.Auto
        {
            get
            {
                return auto;
            }
        }
        [XmlIgnore]
        public HsAdcAutoAveragingSetup Auto
        {
            get
            {
                return auto;
            }
        }
        /// <summary>
        /// The XML-visible form of Auto; the setter stores a clone, so the object assigned is not
        /// the one kept.
        /// </summary>
        public virtual HsAdcAutoAveragingSetup AutoIO
        {
            get
            {
                return auto;
            }

            set
            {
                auto = (HsAdcAutoAveragingSetup)Verify.NotNull( value )
                                                      .Clone();
            }
        }
        [XmlIgnore]
        Spa.Primitives.ServiceInterface.IHsAdcManualAveragingSetup IHsAdcSetup.Manual
        {
            get
            {
                return manual;
            }
        }
        [XmlIgnore]
        public HsAdcManualAveragingSetup Manual
        {
            get
            {
                return manual;
            }
        }
        public virtual HsAdcManualAveragingSetup ManualIO
        {
            get
            {
                return manual;
            }

            set
            {
                manual = (HsAdcManualAveragingSetup)Verify.NotNull( value )
                                                          .Clone();
            }
        }
        [XmlIgnore]
        Spa.Primitives.ServiceInterface.IHsAdcPlcAveragingSetup IHsAdcSetup.Plc
        {
            get
            {
                return plc;
            }
        }
        [XmlIgnore]
        public HsAdcPlcAveragingSetup Plc
        {
            get
            {
                return plc;
            }
        }
        public virtual HsAdcPlcAveragingSetup PlcIO
        {
            get
            {
                return plc;
            }

            set
            {
                plc = (HsAdcPlcAveragingSetup)Verify.NotNull( value )
                                                    .Clone();
            }
        }
        [XmlIgnore]
        Spa.Primitives.ServiceInterface.IHsAdcTimeAveragingSetup IHsAdcSetup.Time
        {
            get
            {
                return time;
            }
        }
        [XmlIgnore]
        public HsAdcTimeAveragingSetup Time
        {
            get
            {
                return time;
            }
        }
        public virtual HsAdcTimeAveragingSetup TimeIO
        {
            get
            {
                return time;
            }

            set
            {
                time = (HsAdcTimeAveragingSetup)Verify.NotNull( value )
                                                      .Clone();
            }
        }
        [XmlIgnore]
        public double EquivalentApertureTime
        {
            get
            {
                // For Auto this is NaN, since the Auto setup returns no time.
                return GetEffectiveAveraging().EquivalentApertureTime;
            }
        }
        /// <summary>
        /// An unknown configuration throws before anything changes. Then the switch is filtered
        /// again: for example, Manual under TimeBaseSet becomes Time, and going back to FullSet
        /// does not bring Manual back.
        /// </summary>
        public void Configure(
            Configuration configuration
        )
        {
            switch ( configuration )
            {
                case Configuration.FullSet:
                    set = FullSet;
                    break;
                case Configuration.TimeBaseSet:
                    set = TimeBaseSet;
                    break;
                default:
                    throw new ArgumentException();
            }

            effective = Filter( effective );
        }

        /// <summary>
        /// After the base preset, all four children are preset with this setup's Context, not only
        /// the effective one.
        /// </summary>
        public override void Preset(
            ISetupContext context
        )
        {
            base.Preset( context );

            Preset();
        }

        /// <summary>
        /// FixUpConfiguration must run first because setting Pulsed replaces the PLC and Time
        /// command objects, and Preset and SetUp must act on the replacements. Only the effective
        /// setup is written to the instrument.
        /// </summary>
        public override void SetUp()
        {
            FixUpConfiguration();

            var averaging = GetEffectiveAveraging();

            averaging.Preset( Context );
            averaging.SetUp();
        }

        public override object Clone()
        {
            return new HsAdcSetup( this );
        }

        private void Preset()
        {
            auto.Preset( Context );
            manual.Preset( Context );
            plc.Preset( Context );
            time.Preset( Context );
        }

        private HsAdcAveragingSetup GetEffectiveAveraging()
        {
            // Filtering on every read keeps a stale switch, set through Effective or XML, from
            // choosing a mode outside the set.
            return GetAveraging( Filter( effective ) );
        }

        private void SetEffectiveAveraging(
            Spa.Primitives.ServiceInterface.IHsAdcAveragingSetup x
        )
        {
            effective = Filter( GetSwitch( x ) );
        }

        private void SetEffectiveAveraging(
            IDescriptor mode
        )
        {
            effective = Filter( GetSwitch( mode ) );
        }

        private IDescriptorSet GetModes()
        {
            var result = new DescriptorSet();
            foreach ( var item in set )
            {
                // The result follows the set's order, so TimeBaseSet gives Time then Plc.
                result.Add( GetAveraging( item ).Mode );
            }

            return result;
        }

        private HsAdcAveragingSetup GetAveraging(
            SetupSwitch effective
        )
        {
            switch ( effective )
            {
                case SetupSwitch.Auto:
                    return auto;
                case SetupSwitch.Manual:
                    return manual;
                case SetupSwitch.Plc:
                    return plc;
                case SetupSwitch.Time:
                    return time;
                default:
                    // Only a value outside the four enum members can reach this branch.
                    throw new InvalidOperationException();
            }
        }

        private SetupSwitch GetSwitch(
            Spa.Primitives.ServiceInterface.IHsAdcAveragingSetup x
        )
        {
            // The interface operands make == a reference comparison, so only the exact child
            // instances match.
            if ( x == auto )
                return SetupSwitch.Auto;

            if ( x == manual )
                return SetupSwitch.Manual;

            if ( x == plc )
                return SetupSwitch.Plc;

            if ( x == time )
                return SetupSwitch.Time;

            throw new ArgumentException();
        }

        private SetupSwitch GetSwitch(
            IDescriptor mode
        )
        {
            // Auto is not tested itself; any descriptor that matches none of the other three modes
            // becomes Auto.
            if ( manual.Mode.Equals( mode ) )
                return SetupSwitch.Manual;

            if ( plc.Mode.Equals( mode ) )
                return SetupSwitch.Plc;

            if ( time.Mode.Equals( mode ) )
                return SetupSwitch.Time;

            return SetupSwitch.Auto;
        }

        private SetupSwitch Filter(
            SetupSwitch x
        )
        {
            // For example, with TimeBaseSet, Auto or Manual returns set[0], which is Time, while
            // Plc is kept.
            if ( !set.Contains( x ) )
                return set[0];

            return x;
        }

        private void FixUpConfiguration()
        {
            // Pulsed is on only when set is the TimeBaseSet instance. Each call reassigns both
            // flags and so rebuilds both command objects.
            bool pulsed = ( set == TimeBaseSet );

            plc.Pulsed = pulsed;
            time.Pulsed = pulsed;
        }

        [XmlType( Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.HsAdcSetup"
         )
        ]
        public enum SetupSwitch
        {
            Auto,
            Manual,
            Plc,
            Time,
        }

        public enum Configuration
        {
            FullSet,
            TimeBaseSet,
        }

        private HsAdcAutoAveragingSetup auto;
        private HsAdcManualAveragingSetup manual;
        private HsAdcPlcAveragingSetup plc;
        private HsAdcTimeAveragingSetup time;

        /// <summary>
        /// This may hold a mode outside set until it is read through Filter.
        /// </summary>
        private SetupSwitch effective;
        private ISet<SetupSwitch> set;
    }
}
