/*
 * Holds one SMU port's settings (series resistor, filter, output voltage comparison and a pulsed
 * flag) and writes them to the instrument when SetUp runs. Most setters check values against the
 * traits of the SMU that SecureSmu returns for the stored descriptor. Each int "SwitchCode" or
 * value property and its XmlIgnore descriptor twin read and write the same stored command object.
 * SetUp resolves the descriptor in the context and skips ground and null units. For the rest it
 * writes the series resistor, the filter, then the comparison value followed by a command that
 * disables comparison. Resistor maps resistor descriptors to on/off switches and back.
 */
using System;
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Only the members without XmlIgnore are serialized: SmuDscrIO, the int switch codes and
    /// OutputVoltageComparisonValue.
    /// </summary>
    [XmlRoot("SmuPortSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class SmuPortSetup : ChannelUnitPortSetup, ISmuPortSetup, IChannelUnitPortSetup
    {
        private SmuDescriptor smuDscr;
        private Ssrx ssrx;
        /// <summary>
        /// Null until a filter is set; while null, SecureFl builds a default from the SMU traits
        /// and the pulsed flag, so that default follows those values.
        /// </summary>
        private Fl fl;
        private Sovc sovc;
        private bool pulsed;
        
        /// <summary>
        /// Gives XmlSerializer the parameterless constructor it needs, using a null context and a
        /// virtual descriptor.
        /// </summary>
        public SmuPortSetup() :
            this(new NullSetupContext(), SmuDescriptor.CreateVirtual())
            { }

            public SmuPortSetup(ISetupContext context, SmuDescriptor smuDscr) :
                base(context)
            {
                Verify.NotNull(smuDscr);
                this.smuDscr = smuDscr;
                ssrx = new Ssrx();
                fl = null;
                sovc = new Sovc();
                pulsed = false;
            }
            
            /// <summary>
            /// Each command object is cloned from the source; fl stays null when the source's is
            /// null, so the copy keeps deriving its default filter.
            /// </summary>
            protected SmuPortSetup(SmuPortSetup x):
                base((ChannelUnitPortSetup) x)
                {
                    smuDscr = x.smuDscr.Clone();
                    ssrx = Typesafe.Clone(x.ssrx);
                    fl = null == x.fl ?
                        null : Typesafe.Clone(x.fl);
                    sovc = Typesafe.Clone(x.sovc);
                    pulsed = x.pulsed;
                }
            
            [XmlIgnore]
            ISmuDescriptor ISmuPortSetup.SmuDscr
            {
                get { return SmuDscr; }
            }
            
            [XmlIgnore]
            public virtual SmuDescriptor SmuDscr 
            {
                get { return smuDscr; }
                set { SetSmuDscr(Verify.NotNull(value)); }
            }
            
            /// <summary>
            /// A port whose descriptor has a ground-unit qualifier is never mutable, whatever the
            /// base says.
            /// </summary>
            [XmlIgnore]
            public override bool Mutable 
            {
                get 
                {
                    if (smuDscr.Qualifier is GnduQualifier)
                        return false;
                    
                    return (base.Mutable);
                }
            }
            
            [XmlIgnore]
            public bool Pulsed
            {
                get { return pulsed; }
                set { pulsed = value; }
            }
            
            /// <summary>
            /// Serialized view of the descriptor; its setter assigns the field directly instead of
            /// going through the virtual SmuDscr setter.
            /// </summary>
            public SmuDescriptor SmuDscrIO
            {
                get { return smuDscr; }
                set { smuDscr = Verify.NotNull(value); }
            }
            
            public int SeriesResistorSwitchCode
            {
                get { return ssrx.SeriesResistor.Code; }
                // The int is decoded to a Switch and checked against the SMU's offered resistors,
                // so a code the SMU does not offer throws.
                set { SetSeriesResistor(Switch.Decode(value)); }
            }
            
            [XmlIgnore]
            public IDescriptor SeriesResistor
            {
                get { return Resistor.Decode(ssrx.SeriesResistor); }
                // Any descriptor other than R1MOhm encodes to Off, so an unknown descriptor is
                // stored as no resistor.
                set { SetSeriesResistor(Resistor.Encode(value)); }
            }
            
            [XmlIgnore]
            public IDescriptorSet SeriesResistors
            {
                get { return GetSeriesResistors(); }
            }
            
            public int FilterSwitchCode
            {
                // With no filter set, this reports the default, which is the pulse default when
                // Pulsed is true.
                get { return SecureFl().Filter.Code; }
                set { SetFilter(Switch.Decode(value)); }
            }
            
            [XmlIgnore]
            public IDescriptor Filter
            {
                get { return SecureFl().Filter; }
                // Anything not equal to Switch.On is stored as Off.
                set { SetFilter(Switch.On.Equals(value) ? Switch.On : Switch.Off); }
            }
            
            [XmlIgnore]
            public IDescriptorSet Filters
            {
                get { return Switch.Set; }
            }
            
            /// <summary>
            /// Raw stored voltage; unlike OutputVoltageComparison, setting it skips the
            /// applicability check and the clipping.
            /// </summary>
            public double OutputVoltageComparisonValue
            {
                get { return sovc.Voltage; }
                set { sovc.Voltage = value; }
            }
            
            [XmlIgnore]
            public virtual IQualifiedDouble OutputVoltageComparison
            {
                get { return GetOutputVoltageComparison(); }
                set { SetOutputVoltageComparison(value); }
            }
            
            [XmlIgnore]
            public IQualifiedDouble[] OutputVoltageComparisons
            {
                get { return GetOutputVoltageComparisons(); }
            }
            
            /// <summary>
            /// Low state and high-cap are fixed at grounded and off; setters discard input, so
            /// serialized codes always read back 0.
            /// </summary>
            public int LowStateSwitchCode
            {
                get { return 0; /* Fixed. */ }
                set { /* Ignored. */ }
            }
            
            [XmlIgnore]
            public IDescriptor LowState
            {
                get { return LowStateSwitch.Grounded; /* Fixed. */ }
                set { /* Ignored. */ }
            }
            
            [XmlIgnore]
            public IDescriptorSet LowStates
            {
                get { return LowStateSwitch.GroundedSingleton; /* Fixed. */ }
            }
            
            public int HighCapSwitchCode
            {
                get { return 0; /* Fixed. */ }
                set { /* Ignored. */ }
            }
            
            [XmlIgnore]
            public IDescriptor HighCap
            {
                get { return Switch.Off; /* Fixed. */ }
                set { /* Ignored. */ }
            }
            
            [XmlIgnore]
            public IDescriptorSet HighCaps
            {
                get { return Switch.OffSingleton; /* Fixed. */ }
            }
            
            public override object Clone()
            {
                return new SmuPortSetup(this);
            }
            
            public override void SetUp()
            {
                // Resolves the descriptor against this setup's context; ground and null units get
                // no commands.
                Smu smu = MapInCtxt(smuDscr);
                
                if (smu is GnduSmu)
                    return;
                
                if (smu is NullSmu)
                    return;
                
                // Checks the stored resistor again against the SMU resolved now, which can offer
                // other options than when the value was set.
                VerifySeriesResistor(ssrx.SeriesResistor);
                // When no filter was set this is a fresh default object, so the channel assigned
                // below is not kept.
                Fl flx = SecureFl();
                
                ssrx.Channel = smu.Channel;
                flx.Channels = new ChannelCollection(smu.Channel);
                
                // No series-resistor command goes to an AsHrSmu; asking for the resistor on one
                // throws instead.
                if (smu is AsHrSmu)
                    { if (ssrx.SeriesResistor.Equals(Switch.On)) throw new AsuSeriesResistorException(); }
                else
                    Context.Cuio.Write(ssrx);
                
                Context.Cuio.Write(flx);
                
                // Only for SMUs whose traits allow comparison; the value is written first and then
                // comparison is switched off with Sopc(channel, 0).
                if (smu.Traits.OutputVoltageComparisonApplicable)
                {
                    sovc.Channel = smu.Channel;
                    
                    // Write the comparison value.
                    //
                    Context.Cuio.Write(sovc);
                    
                    // Disable the comparison until
                    // just before sweeping begins.
                    //
                    Context.Cuio.Write(new Sopc(smu.Channel, 0));
                }
            }
            
            protected override ResourceDescriptor GetResDscr()
            {
                return smuDscr;
            }
            
            private void SetSmuDscr(SmuDescriptor value)
            {
                smuDscr = value;
            }
            
            private void SetSeriesResistor(Switch value)
            {
                ssrx.SeriesResistor = VerifySeriesResistor(value);
            }
            
            /// <summary>
            /// Matches by switch name in the SMU's switch set; on a miss, throws with the SMU
            /// qualifier name, the requested resistor and the offered set.
            /// </summary>
            private Switch VerifySeriesResistor(Switch value)
            {
                SwitchSet set = GetSeriesResistorSwitches();
                
                if (null == DescriptorFinder.Find(value.Name, set))
                    throw new SmuSeriesResistorOutOfOptionsException(
                        SecureSmu(smuDscr).Traits.Qualifier.Name,
                        Resistor.Decode(value), GetSeriesResistors());
                
                return value;
            }
            
            /// <summary>
            /// Decodes each offered switch into a resistor descriptor, e.g. switches Off and On
            /// give NONE and 1MOHM.
            /// </summary>
            private IDescriptorSet GetSeriesResistors()
            {
                DescriptorSet set = new DescriptorSet();
                SwitchSet islands = GetSeriesResistorSwitches();
                
                for (int i = 0; i < islands.Count; ++i)
                    set.Add(Resistor.Decode(islands[i]));
                
                return set;
            }
            
            private SwitchSet GetSeriesResistorSwitches()
            {
                return SecureSmu(smuDscr).Traits.GetSeriesResistorSwitches();
            }
            
            /// <summary>
            /// The default is not stored, so a later change to Pulsed or the SMU changes what is
            /// returned.
            /// </summary>
            private Fl SecureFl()
            {
                if (null != fl)
                    return fl;
                
                return new Fl((pulsed) ?
                    SecureSmu(smuDscr).Traits.GetDefaultPulseFilterSwitch() :
                    SecureSmu(smuDscr).Traits.GetDefaultFilterSwitch());
            }
            
            private void SetFilter(Switch value)
            {
                ((null != fl) ? fl : fl = new Fl()).Filter = value;
            }
            
            /// <summary>
            /// Returns the "off" value when the SMU cannot compare or the auto-ranged value is 0;
            /// otherwise the auto-ranged value.
            /// </summary>
            private IQualifiedDouble GetOutputVoltageComparison()
            {
                SmuTraits traits = SecureSmu(smuDscr).Traits;
                IQualifiedDouble value =
                    traits.CreateAutoRangingVsValue(sovc.Voltage);
                
                if ((! traits.OutputVoltageComparisonApplicable) ||
                    0 == value.Value)
                    return SetupIntrinsic.CreateOutputVoltageComparisonOff();
                
                return value;
            }
            
            private void SetOutputVoltageComparison(IQualifiedDouble value)
            {
                SmuTraits traits = SecureSmu(smuDscr).Traits;
                // Null or a non-applicable SMU stores 0, which the getter reports as off; other
                // values are clipped to the SMU's maximum.
                sovc.Voltage = (null != value && traits.OutputVoltageComparisonApplicable) ?
                    AbsClip(value.Value, traits.GetMaxOutputVoltageComparison()) : 0;
            }
            
            private IQualifiedDouble[] GetOutputVoltageComparisons()
            {
                SmuTraits traits = SecureSmu(smuDscr).Traits;
                return traits.GetTypicalOutputVoltageComparisons();
            }
            
            /// <summary>
            /// Clips by magnitude and keeps the sign: value -30 with maximum 25 gives -25, value 10
            /// stays 10.
            /// </summary>
            private static double AbsClip(double value, double maximum)
            {
                return (Math.Abs(value) < (maximum = Math.Abs(maximum))) ?
                    value : Math.Sign(value) * maximum;
            }
            
        /// <summary>
        /// Set lists NONE and 1MOHM; SetR0Ohm holds only NONE.
        /// </summary>
        public class Resistor
        {
            public static readonly IDescriptor R0Ohm;
            public static readonly IDescriptor R1MOhm;
            
            public static readonly IDescriptorSet Set;
            public static readonly IDescriptorSet SetR0Ohm;
                
            static Resistor()
            {
                DescriptorSet set = new DescriptorSet();
                set.Add(R0Ohm = new Descriptor("NONE"));
                set.Add(R1MOhm = new Descriptor("1MOHM"));
                
                Set = set;
                
                set = new DescriptorSet();
                set.Add(R0Ohm);
                
                SetR0Ohm = set;
            }
            
            public static Switch Encode(IDescriptor value)
            {
                return R1MOhm.Equals(value) ?
                    Switch.On : Switch.Off;
            }
            
            public static IDescriptor Decode(Switch value)
            {
                return Switch.On.Equals(value) ?
                    R1MOhm : (IDescriptor) R0Ohm;
            }
            
            /// <summary>
            /// Compares by ToString against Set and returns null when nothing matches.
            /// </summary>
            public static IDescriptor FindInSet(string value)
            {
                for (int i = 0; i < Set.Count; ++i)
                    if (Set[i].ToString() == value)
                        return Set[i];
                
                return null;
            }
        }
    }
}
