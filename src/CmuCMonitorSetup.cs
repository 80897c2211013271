/*
 * Sets up a CMU channel monitor and turns requested data into decoders. It holds a ranging command
 * (rc), a level-monitor switch (lmn), an impedance-mode setting and optional AC and DC monitor
 * names. SelectDatumSet asks the impedance mode's mapper for two measurement descriptors and
 * builds a first decoder, which is taken to be a CmuCmReDataDecoder. It builds a second decoder on
 * that decoder's converter, so both feed one CmuCmDataConverter, then adds AC/DC monitor decoders
 * if those are selected. Building the monitor decoders also switches lmn on or off, so
 * SelectDatumSet should run before SetUp, which writes rc and then lmn through Context.Cuio.
 */
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.AgB220xA.Primitives;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using System;
using System.Xml.Serialization;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    [XmlRoot("CmuCMonitorSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class CmuCMonitorSetup : CmuMonitorSetup, ICmuCMonitorSetup
    {
        #region Delegates
        /// <summary>
        /// Both delegates give the voltage range for a monitor datum from the CMU descriptor. Until
        /// SetGettingMonitorLevel replaces them, they point at Fallback, which gives -1 to 1.
        /// </summary>
        public delegate QualifiedDoubleRange GetVBiasRange(CmuDescriptor cmuDscr);
        public delegate QualifiedDoubleRange GetAcLevelRange(CmuDescriptor cmuDscr);
        #endregion

        #region Construction
        /// <summary>
        /// The parameterless form is what XmlSerializer uses. It binds to a NullSetupContext and a
        /// virtual descriptor, and every delegate starts at Fallback.
        /// </summary>
        public CmuCMonitorSetup()
            : this(new NullSetupContext(), CmuDescriptor.CreateVirtual())
        { }

        public CmuCMonitorSetup(ISetupContext context, CmuDescriptor cmuDscr)
            : this(context, cmuDscr, new CmuImpedanceModeSetting(), new CmuCmDataConverter.GetFrequency(Fallback))
        {
        }

        /// <summary>
        /// rc and lmn start as fresh objects and both monitor names start empty, which leaves both
        /// monitors disabled. The frequency delegate is the only delegate taken from the caller.
        /// </summary>
        public CmuCMonitorSetup(ISetupContext context, CmuDescriptor cmuDscr, CmuImpedanceModeSetting impedanceModeSetting, CmuCmDataConverter.GetFrequency getFrequency)
            : base(context, cmuDscr)
        {
            this.impedanceModeSetting = impedanceModeSetting;
            this.getFrequency = getFrequency;
            this.rc = new Rc();
            this.lmn = new Lmn();
            this.acMonitorName = string.Empty;
            this.dcMonitorName = string.Empty;
            getVBiasRange = new GetVBiasRange(Fallback);
            getAcLevelRange = new GetAcLevelRange(Fallback);
        }

        /// <summary>
        /// Rc, Lmn and the impedance setting are cloned so a copy can be changed without touching
        /// the source. The delegate clones still call the same methods on the same targets.
        /// </summary>
        protected CmuCMonitorSetup(CmuCMonitorSetup x)
            : base(x)
        {
            this.impedanceModeSetting = (CmuImpedanceModeSetting)x.impedanceModeSetting.Clone();
            this.getFrequency = (CmuCmDataConverter.GetFrequency)x.getFrequency.Clone();
            this.rc = (Rc)x.rc.Clone();
            this.lmn = (Lmn)x.lmn.Clone();

            this.acMonitorName = x.acMonitorName;
            this.dcMonitorName = x.dcMonitorName;
            this.getVBiasRange = (GetVBiasRange)x.getVBiasRange.Clone();
            this.getAcLevelRange = (GetAcLevelRange)x.getAcLevelRange.Clone();
        }
        #endregion

        #region Functional Primitives
        [XmlIgnore]
        public CmuImpedanceModeSetting ImpedanceModeSetting
        {
            get { return impedanceModeSetting; }
            // The mode in this setting picks the mapper in SelectDatumSet, so null is rejected
            // here rather than failing later.
            set
            {
                Throw.ForNull(value);
                this.impedanceModeSetting = value;
            }
        }
        #endregion

        #region ICmuCMonitorSetup Members

        [XmlIgnore]
        public virtual IDescriptor RangingMode
        {
            get
            {
                // Any Rc mode other than Fix is reported as Auto.
                Rc.Modes mode = this.rc.Mode;
                if (mode == Rc.Modes.Fix)
                {
                    return CmuRanging.Mode.Fixed;
                }
                return CmuRanging.Mode.Auto;
            }
            set
            {
                // Only the Auto and Fixed descriptors are accepted. Any other value throws and
                // lists the allowed set.
                if (CmuRanging.Mode.Auto.Equals(value))
                {
                    SetRangingMode(Rc.Modes.Auto);
                }
                else if (CmuRanging.Mode.Fixed.Equals(value))
                {
                    SetRangingMode(Rc.Modes.Fix);
                }
                else
                {
                    throw new CmuRangingModeOutOfOptionsException(CmuDscr.ToString(), value, CmuRanging.Mode.Set);
                }
            }
        }

        [XmlIgnore]
        public IDescriptorSet RangingModes
        {
            get { return CmuRanging.Mode.Set; }
        }

        [XmlIgnore]
        public virtual IQualifiedDouble RangeBoundary
        {
            // A null value resets the boundary to 50. Other values use Math.Round's
            // round-half-to-even rule and are capped at int.MaxValue, so 2.5 becomes 2 and 3.5
            // becomes 4.
            set { SetRangeBoundary(value == null ? 50 : RoundedMax(value.Value)); }
            get { return new IntegralQualifiedDouble(rc.Range, new ValidValidityQualifier()); }
        }

        /// <summary>
        /// This is the serializable twin of RangeBoundary. It writes rc.Range directly, with no
        /// rounding and no default.
        /// </summary>
        public int RangeBoundaryValue
        {
            get { return rc.Range; }
            set { SetRangeBoundary(value); }
        }

        [XmlIgnore]
        public IQualifiedDouble[] RangeBoundaries
        {
            get { return CmuRanging.ZBoundary.Set; }
        }

        public Rc RcIO
        {
            get { return rc; }
            set
            {
                Throw.ForNull(value);
                this.rc = value;
            }
        }

        public string AcMonitorName
        {
            get { return acMonitorName; }
            // Null or all-whitespace input becomes string.Empty, and any other input is trimmed.
            // An empty name turns that monitor off in CollectData and in
            // CreateLevelMonitorDecoders.
            set { this.acMonitorName = (value == null || (value = value.Trim()).Length == 0) ? string.Empty : value; }
        }

        public string DcMonitorName
        {
            get { return dcMonitorName; }
            set { this.dcMonitorName = (value == null || (value = value.Trim()).Length == 0) ? string.Empty : value; }
        }
        #endregion

        #region ResourceSetup Overridables
        public override void SetUp()
        {
            // The channel is copied from the resolved Cmu just before rc is written. This way the
            // command always targets the current unit, even after CmuDscr has changed.
            rc.Channel = this.Cmu.Channel;
            Context.Cuio.Write(rc);
            Context.Cuio.Write(lmn);
        }
        #endregion

        #region ICopyable Overridables
        public override object Clone()
        {
            return new CmuCMonitorSetup(this);
        }
        #endregion

        #region ChannelUnitMonitorSetup Overridables
        public override ChannelDataDecoder SelectDatum(DatumDescriptorSet data)
        {
            // This setup can only produce decoders in a group, through SelectDatumSet.
            throw new InvalidOperationException();
        }

        public override ChannelDataDecoder[] SelectDatumSet(DatumDescriptorSet data)
        {
            Throw.ForNull(data);
            // The mapper chosen by the impedance mode supplies the names, units and ranges of the
            // two measurement data and creates their decoders.
            var impedanceModeMapper = ImpedanceModeMapper.GetMapper(impedanceModeSetting.ImpedanceMode);

            var datumDscrA = new DatumDescriptor(impedanceModeMapper.GetMeasNameA(impedanceModeSetting), null, impedanceModeMapper.MeasUnitA, impedanceModeMapper.MeasRangeA);
            int indexOfA = data.IndexOf(datumDscrA);
            var datumDscrB = new DatumDescriptor(impedanceModeMapper.GetMeasNameB(impedanceModeSetting), null, impedanceModeMapper.MeasUntiB, impedanceModeMapper.MeasRangeB);
            int indexOfB = data.IndexOf(datumDscrB);

            // A null return means this channel contributes nothing. If only one of the two data is
            // selected, both decoders are still built, and the missing one uses the descriptor
            // made above.
            if (indexOfA < 0 && indexOfB < 0)
            {
                return null;
            }

            var decoders = new ChannelDataDecoder[2];

            // A descriptor found in the set is used in place of the one made here, so the decoder
            // gets the caller's own instance.
            datumDscrA = indexOfA < 0 ? datumDscrA : data[indexOfA];
            decoders[0] = impedanceModeMapper.CreateMeasADataDecorder(datumDscrA, getFrequency, GetImpedanceCompensator());

            // The second decoder must share the first decoder's converter. Convert can only pair
            // real and imaginary parts that were written into one object.
            IChannelDataConverter converter = (decoders[0] as CmuCmReDataDecoder).Converter;
            datumDscrB = indexOfB < 0 ? datumDscrB : data[indexOfB];
            decoders[1] = impedanceModeMapper.CreateMeasBDataDecorder(datumDscrB, converter as CmuCmDataConverter);

            // The result holds 2 entries, or 4 when monitors are selected, and the order is A, B,
            // AC, DC.
            ChannelDataDecoder[] levelMonitorDecoders = CreateLevelMonitorDecoders(data);
            if (levelMonitorDecoders == null)
            {
                return decoders;
            }
            else if (levelMonitorDecoders.Length == 2)
            {
                return new ChannelDataDecoder[] {
                                                    decoders[0],
                                                    decoders[1],
                                                    levelMonitorDecoders[0],
                                                    levelMonitorDecoders[1]
                                                };
            }
            else
            {
                throw new ArgumentException();
            }
        }
        #endregion

        #region ICmuCMonitorSetup Members
        /// <summary>
        /// The AC descriptor is added before the DC descriptor. The method throws
        /// DuplicateDataNameException when the collection already holds an equal descriptor, and an
        /// unnamed monitor adds nothing.
        /// </summary>
        public void CollectData(DatumDescriptorSet collection)
        {
            Throw.ForNull(collection);
            if (acMonitorName.Length > 0)
            {
                var dscr = CreateAcMonitorDatumDscr();
                if (collection.IndexOf(dscr) >= 0)
                {
                    throw new DuplicateDataNameException(dscr.Name);
                }
                collection.Add(dscr);
            }


            if (dcMonitorName.Length > 0)
            {
                var dscr = CreateDcMonitorDatumDscr();
                if (collection.IndexOf(dscr) >= 0)
                {
                    throw new DuplicateDataNameException(dscr.Name);
                }
                collection.Add(dscr);
            }
        }

        public void SetGettingFrequency(CmuCmDataConverter.GetFrequency getFrequency)
        {
            Throw.ForNull(getFrequency);
            this.getFrequency = getFrequency;
        }

        /// <summary>
        /// Both delegates must be non-null. They are called each time a monitor descriptor is
        /// built, so a new range shows up in later CollectData and SelectDatumSet calls.
        /// </summary>
        public void SetGettingMonitorLevel(GetVBiasRange getVBiasRange, GetAcLevelRange getAcLevelRange)
        {
            Throw.ForNull(getVBiasRange);
            Throw.ForNull(getAcLevelRange);
            this.getVBiasRange = getVBiasRange;
            this.getAcLevelRange = getAcLevelRange;
        }
        #endregion

        #region Private Members
        private void SetRangingMode(Rc.Modes mode)
        {
            rc.Mode = mode;
        }

        private void SetRangeBoundary(int range)
        {
            rc.Range = range;
        }

        private int RoundedMax(double range)
        {
            // The cap only guards the top end: 3e9 becomes int.MaxValue.
            return (int)Math.Min(int.MaxValue, Math.Round(range));
        }

        private IImpedanceCompensator GetImpedanceCompensator()
        {
            // The compensator is looked up from the matrix configuration for this setup's resource
            // descriptor. It is handed to the first decoder's converter.
            return Context.Matrix.Configuration.CmuCompensation.GetCompensator(GetResDscr());
        }

        private ChannelDataDecoder[] CreateLevelMonitorDecoders(DatumDescriptorSet selection)
        {
            // When a name is empty, its descriptor stays null and is looked up as null.
            var acDscr = acMonitorName.Length > 0 ? CreateAcMonitorDatumDscr() : null;
            var dcDscr = dcMonitorName.Length > 0 ? CreateDcMonitorDatumDscr() : null;
            if (selection.IndexOf(acDscr) < 0 && selection.IndexOf(dcDscr) < 0)
            {
                // No selected monitor means lmn is switched off, and SetUp will send it that way.
                lmn.Mode = Switch.Off;
                return null;
            }

            // Slot 0 is always AC and slot 1 always DC. A monitor that is not selected gets a
            // NullChannelDataDecoder so the positions stay fixed.
            var decoders = new ChannelDataDecoder[2];
            if (selection.IndexOf(acDscr) >= 0)
            {
                decoders[0] = new CmuAcMonitorDataDecoder(acDscr);
            }
            else
            {
                decoders[0] = new NullChannelDataDecoder();
            }

            if (selection.IndexOf(dcDscr) >= 0)
            {
                decoders[1] = new CmuDcMonitorDataDecoder(dcDscr);
            }
            else
            {
                decoders[1] = new NullChannelDataDecoder();
            }

            lmn.Mode = Switch.On;
            return decoders;
        }

        private DatumDescriptor CreateAcMonitorDatumDscr()
        {
            // The AC monitor's range comes from getAcLevelRange, and the DC monitor below uses
            // getVBiasRange. Both are given in volts.
            return new DatumDescriptor(acMonitorName, null, PhysicalUnit.Voltage, getAcLevelRange(CmuDscr));
        }

        private DatumDescriptor CreateDcMonitorDatumDscr()
        {
            return new DatumDescriptor(dcMonitorName, null, PhysicalUnit.Voltage, getVBiasRange(CmuDscr));
        }

        /// <summary>
        /// This is the default frequency source. It returns 0, so until SetGettingFrequency is
        /// called the converters work with an angular frequency of 0.
        /// </summary>
        private static double Fallback()
        {
            return 0;
        }

        private static QualifiedDoubleRange Fallback(CmuDescriptor cmuDscr)
        {
            return new QualifiedDoubleRange(new QualifiedDouble(-1), new QualifiedDouble(1));
        }

        private CmuImpedanceModeSetting impedanceModeSetting;
        private CmuCmDataConverter.GetFrequency getFrequency;
        private Rc rc;
        /// <summary>
        /// SelectDatumSet switches lmn on or off, and SetUp sends it.
        /// </summary>
        private Lmn lmn;
        private string acMonitorName;
        private string dcMonitorName;
        private GetVBiasRange getVBiasRange;
        private GetAcLevelRange getAcLevelRange;
        #endregion
    }
}
