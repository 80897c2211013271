using System;
using System.Xml.Serialization;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    using Iq = Agilent.B1500.DataModels.IQualifiedDouble;
    using Intrinsics = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
    using VsRange = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.SmuVsRange;
    using VsRangingSet = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.SmuVsRangingSet;

    /// <summary streams="none">
    /// Provides properties that represents setup of the Double SMU's <see cref="Smu.Vs"/> pulse sweep range function.
    /// </summary>
    /// <remarks>
    /// This class is only for [B1505A, B1510A, B1511B, B1517A, B1520A, E5270B, E5280B, E5281B, B1500, B1500A] use.
    /// </remarks>
    [XmlRoot("SmuVPulseSweepRangeIntrinsic", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class SmuVPulseSweepRangeIntrinsic : SmuSweepRangeIntrinsic, ISmuVSweepRangeIntrinsic, ISmuVPulseIntrinsic
    {
        // variables
        private Intrinsics.SmuVsRanging ranging;
        /// <summary>
        /// NaN in any of these double fields means "not set", and the Secure* methods replace it
        /// with a default whenever a value is read.
        /// </summary>
        private double pulseBase;
        private double start;
        private double stop;
        private double compliance;
        private double powerCompliance;

        /// <summary>
        /// Initializes a new instance of the SmuVPulseSweepRangeIntrinsic class with the default parameters.
        /// </summary>
        public SmuVPulseSweepRangeIntrinsic()
            : this(new VirtualSmu())
        {
        }

        /// <summary>
        /// Initializes a new instance of the SmuVPulseSweepRangeIntrinsic class bonded to the Double SMU with the default parameters.
        /// </summary>
        /// <param name="smu">
        /// The Double SMU's instance.
        /// </param>
        public SmuVPulseSweepRangeIntrinsic(Smu smu)
            : base(smu)
        {
            // Every numeric setting starts unset, so a fresh instance reports the limited defaults
            // from the Secure* methods until a value is assigned.
            this.ranging = Default.Ranging;
            this.pulseBase = double.NaN;
            this.start = double.NaN;
            this.stop = double.NaN;
            this.compliance = double.NaN;
            this.powerCompliance = double.NaN;
        }

        /// <summary>
        /// Initializes a new instance of the SmuVPulseSweepRangeIntrinsic class bonded to a Double SMU with the given Pulse Voltage sweep range intrinsic.
        /// </summary>
        /// <param name="x">
        /// The voltage sweep range setup to take the values from.
        /// </param>
        public SmuVPulseSweepRangeIntrinsic(ISmuVSweepRangeIntrinsic x)
            : base(x.Smu)
        {
            // Each value is copied in its own try block, so one out-of-range value is reset to
            // unset or the default without discarding the others.
            try
            {
                this.SetRanging(x.RangingValue);
            }
            catch
            {
                this.ranging = Default.Ranging;
            }
            // The source interface exposes no pulse base, so that setting always starts unset
            // here.
            this.pulseBase = double.NaN;
            try
            {
                this.start = VerifyPulsePeak(x.StartValue);
            }
            catch
            {
                this.start = double.NaN;
            }
            try
            {
                this.stop = VerifyPulsePeak(x.StopValue);
            }
            catch
            {
                this.stop = double.NaN;
            }
            try
            {
                this.compliance = this.VerifyPulseCompliance(x.ComplianceValue);
            }
            catch
            {
                this.compliance = double.NaN;
            }
            try
            {
                this.powerCompliance = this.VerifyPowerCompliance(x.PowerComplianceValue);
            }
            catch
            {
                this.powerCompliance = double.NaN;
            }
        }

        /// <summary>
        /// Initializes a new instance of the SmuVPulseSweepRangeIntrinsic class bonded to a Double SMU with the given Pulse Voltage sweep range intrinsic.
        /// </summary>
        /// <param name="x">
        /// The instance to copy.
        /// </param>
        protected SmuVPulseSweepRangeIntrinsic(SmuVPulseSweepRangeIntrinsic x)
            : base(x)
        {
            // The copy takes the raw fields, keeping unset NaN values unset instead of fixing
            // their current defaults.
            this.ranging = x.ranging;
            this.pulseBase = x.pulseBase;
            this.start = x.start;
            this.stop = x.stop;
            this.compliance = x.compliance;
            this.powerCompliance = x.powerCompliance;
        }

        /// <summary required="true">
		/// 	Gets and sets the Pulse Start field in the Pulse Voltage sweep range setup.
		/// 	This setting corresponds to 
		///         <see cref="Intrinsics.Mcpwnx.Start"/>. 
		/// </summary>
		/// <value>
        /// 	An <see cref="Iq"/> that has double value as follows:
        ///         [Dynamic]  in the range &gt;= 0, &lt;= the least Vd that you can access by [SMU Traits].[Rangings] and [SMU Traits]['MAX Resolution'] | [SMU Traits].['MAX V Pulse Peak for I Compliance'], &gt;= -([SMU Traits]['MAX Resolution'] | [SMU Traits].['MAX V Pulse Peak for I Compliance']). The default is NaN in the general setup, and [SMU Traits].['MAX Resolution'] | [SMU Traits].DefaultCompliance in the Pulse Voltage setup.
        /// </value>
        public double StartIO
        {
            // Unset fields hold NaN, so this getter returns a substituted default rather than NaN,
            // while the setter below stores the raw value without verification; limits are checked
            // only by SetStart and Inspect.
            get { return this.SecurePulsePeakStart(); }
            set { this.start = value; }
        }

        /// <summary required="true">
		/// 	Gets and sets the Pulse Stop field in the Pulse Voltage sweep range setup.
		/// 	This setting corresponds to 
		///         <see cref="Intrinsics.Mcpwnx.Stop"/>. 
		/// </summary>
		/// <value>
        /// 	An <see cref="Iq"/> that has double value as follows:
        ///         [Dynamic]  in the range &gt;= 0, &lt;= the least Vd that you can access by [SMU Traits].[Rangings] and [SMU Traits]['MAX Resolution'] | [SMU Traits].['MAX V Pulse Peak for I Compliance'], &gt;= -([SMU Traits]['MAX Resolution'] | [SMU Traits].['MAX V Pulse Peak for I Compliance']). The default is NaN in the general setup, and [SMU Traits].['MAX Resolution'] | [SMU Traits].DefaultResolution in the Pulse Voltage setup.
        /// </value>
        public double StopIO
        {
            get { return this.SecurePulsePeakStop(); }
            set { this.stop = value; }
        }

        /// <summary required="true">
		/// 	Gets and sets the Compliance field in the Pulse Voltage sweep range setup.
		/// 	This setting corresponds to 
		///         <see cref="Intrinsics.Mcpwnx.Compliance"/>. 
		/// </summary>
		/// <value>
        /// 	An <see cref="Iq"/> that has double value as follows:
        ///         [Dynamic]  in the range &gt;= 0, &lt;= |[SMU Traits].['MAX I Compliance for V Pulse Peak']|.. The default is NaN in the general setup, and [SMU Traits]['MAX I Compliance for V Pulse Peak'] | [SMU Traits].DefaultCompliance in the Pulse Voltage setup.
        /// </value>
        public double ComplianceIO
        {
            get { return this.SecureCompliance(); }
            set { this.compliance = value; }
        }

        /// <summary required="true">
		/// 	Gets and sets the PowerCompliance field in the Pulse Voltage sweep range setup.
		/// 	This setting corresponds to
		///         <see cref="Intrinsics.Mcpwnx.PowerCompliance"/>. 
		/// </summary>
		/// <value>
        /// 	An <see cref="Iq"/> that has double value as follows:
        ///         [Dynamic]  in the range &gt;= 0, &lt;= the least Power that you can access by [SMU Traits]['MAX Pulsed Power'] | [SMU Traits].DefaultPower. swept Vd * Compliance = Power limit.CAUTION: During this SMU is in Pulsed Sweep Source state, if a VDP is forced on the other port with lower Value, the SMU which is defined in this class by this.Smu,  is compulsorily changed to Force Source state from Pulsed Sweep Source state, no matter the force voltage that is set in this class instance is lower than the Value or not.
        /// </value>
        public double PowerComplianceIO
        {
            get { return this.SecurePowerCompliance(); }
            set { this.powerCompliance = value; }
        }

        /// <summary required="true">
        /// Gets <see cref="SmuTraits"/> of the bonded SMU.
        /// </summary>
        [XmlIgnore]
        public override SmuTraits Traits
        {
            get
            {
                // A new pulsed wrapper is built on every read, so the limits it reports are pulse
                // limits, not the plain SMU limits in base.Traits.
                return new PulsedSmuTraits(base.Traits);
            }
        }


        /// <summary required="true">
        /// 	Gets or sets a wrapper object of Pulse Base field in the Pulse Voltage sweep range setup. Setting its members corresponds to setting 
        /// 		<see cref="Intrinsics.Mcpwnx.PulseBase"/>.
        /// </summary>
        /// <value>
        /// 	An <see cref="Iq"/> that has double value as follows:
        /// 		[Dynamic]  in the range &gt;= 0, &lt;= the least Vd that you can access by [SMU Traits].[Rangings] and [SMU Traits]['MAX Resolution'] | [SMU Traits].['MAX V Pulse Base for I Compliance'], &gt;= -([SMU Traits]['MAX Resolution'] | [SMU Traits].['MAX V Pulse Base for I Compliance']). The default is NaN in the general setup, and [SMU Traits]['MAX Resolution'] | [SMU.DefaultResolution] in the Pulse Voltage setup.
        /// </value>
        [XmlIgnore]
        public Iq PulseBase
        {
            get { return this.GetPulseBase(); }
            set { this.SetPulseBase(value); }
        }

        /// <summary>
        /// Gets and sets the value of the PulseBase setting.
        /// </summary>
        public double PulseBaseIO
        {
            get { return this.SecurePulseBase(); }
            set { this.pulseBase = value; }
        }

        /// <summary required="true">
        /// 	Gets or sets a wrapper object of Range field in the Pulse Voltage sweep range setup. Setting its members corresponds to setting 
        /// 		<see cref="Intrinsics.Mcpwnx.RangingCode"/>.
        /// </summary>
        /// <value>
        /// 	A <see cref="Intrinsics.SmuVsRanging"/> to hold instance of the Rangings field in the Pulse Voltage sweep range setup. The default is Smu.DefaultRanging(= SmuVsRanging.Auto).
        /// </value>
        [XmlIgnore]
        public Intrinsics.SmuVsRanging Ranging
        {
            get { return this.GetRanging(); }
            set { this.SetRanging(value); }
        }

        /// <summary>
        /// Gets and sets the value of the Ranging setting as the library code in the Pulse Voltage sweep range setup.
        /// </summary>
        public int RangingCode
        {
            get { return this.GetRangingCode(); }
            set { this.SetRangingCode(value); }
        }

        /// <summary required="true">
        /// 	Gets a wrapper object that represents the composition available on the bonded SMU.
        /// </summary>
		[XmlIgnore]
		public Intrinsics.SmuVsRangingSet Rangings
        {
            get { return this.Traits.VsRangings; }
        }

		/// <summary required="true">
        /// 	Gets a wrapper object of [SMU Traits].Ranging that is forced on the bonded SMU.
        /// </summary>
		[XmlIgnore]
		public Intrinsics.SmuVsRanging RangingValue
        {
            get { return this.ranging; }
        }

        /// <summary required="true">
        /// 	Gets any value of Pulse Start field in the Pulse Voltage sweep range setup.
        /// 	This value corresponds to 
        ///         <see cref="Intrinsics.Mcpwnx.Start"/>. 
        /// </summary>
        /// <value>
        /// 	-([SMU Traits]['MAX Resolution'] | [SMU Traits].['MAX V Pulse Peak for I Compliance']) &lt;= A &lt;= |[SMU Traits].['MAX Resolution'] | [SMU Traits].['MAX V Pulse Peak for I Compliance']|, elsewhere NaN = null = no setting or don't care. The default is NaN in the general setup, and [SMU Traits].['MAX Resolution'] | [SMU Traits].DefaultResolution in the Pulse Voltage setup.
        /// </value>
        [XmlIgnore]
        public double StartValue
        {
            get { return this.start; }
        }

        /// <summary required="true">
        /// 	Gets any value of Pulse Stop field in the Pulse Voltage sweep range setup. 
        /// 	This value corresponds to 
        ///         <see cref="Intrinsics.Mcpwnx.Stop"/>. 
        /// </summary>
        /// <value>
        /// 	-([SMU Traits]['MAX Resolution'] | [SMU Traits].['MAX V Pulse Peak for I Compliance']) &lt;= A &lt;= |[SMU Traits].['MAX Resolution'] | [SMU Traits].['MAX V Pulse Peak for I Compliance']|, elsewhere NaN = null = no setting or don't care. The default is NaN in the general setup, and [SMU Traits].['MAX Resolution'] | [SMU Traits].DefaultResolution in the Pulse Voltage setup.
        /// </value>
        [XmlIgnore]
        public double StopValue
        {
            get { return this.stop; }
        }

        /// <summary required="true">
        /// 	Gets any value of Compliance field in the Pulse Voltage sweep range setup.
        /// 	This value corresponds to 
        ///         <see cref="Intrinsics.Mcpwnx.Compliance"/> . 
        /// </summary>
        /// <value>
        /// 	0 &lt;= A &lt;= |[SMU Traits]['MAX I Compliance for V Pulse Peak'] | [SMU Traits].DefaultResolution|, elsewhere NaN = null = no setting or don't care. The default is NaN in the general setup, and [SMU Traits]['DefaultCompliance'] in the Pulse Voltage setup.
        /// </value>
        [XmlIgnore]
        public double ComplianceValue
        {
            get { return this.compliance; }
        }

        /// <summary required="true">
        /// 	Gets any value of PowerCompliance field in the Pulse Voltage sweep range setup.
        /// 	This value corresponds to
        ///         <see cref="Intrinsics.Mcpwnx.PowerCompliance"/>. 
        /// </summary>
        /// <value>
        /// 	0 &lt;= A &lt;= |[SMU Traits].MaxPower|, elsewhere NaN = No setting or don't care. The default is [SMU Traits].MaxPower in the general setup, and NaN in the Pulse Voltage setup.
        /// </value>
        [XmlIgnore]
        public double PowerComplianceValue
        {
            get { return this.powerCompliance; }
        }


        /// <summary>
        /// Uses the protected copy constructor, so the clone keeps unset fields as NaN.
        /// </summary>
        public override Object Clone()
        {
            return new SmuVPulseSweepRangeIntrinsic(this);
        }


        /// <summary>
        /// With power compliance off, the predicate covers the whole swept span from start to stop;
        /// otherwise it is built for the pulse base only.
        /// </summary>
        public ISmuVsRangePredicate CreateRangePredicate()
        {
            if (SetupIntrinsic.IsPwrCmpOff(this.SecurePowerCompliance()))
            { return new SmuVPulseSweepRangePredicate(this.Traits, this.GetRanging(), this.SecurePulseBase(), this.SecurePulsePeakStart(), this.SecurePulsePeakStop()); }
            else
            { return new SmuVPulseSpotRangePredicate(this.Traits, this.GetRanging(), this.SecurePulseBase()); }
        }


        /// <summary>
        /// Builds a step bias at the pulse base level, with a current compliance derived from the
        /// pulse compliance and power compliance using the plain SMU traits.
        /// </summary>
        public SmuVBiasIntrinsic CreateLeadBias()
        {
            SmuVStepBiasIntrinsic r = new SmuVStepBiasIntrinsic(this.Smu);
            r.Source = this.GetPulseBase();
            r.Compliance = SetupIntrinsic.PredicatePulseBaseICompliance(base.Traits, r.Source, this.GetCompliance(), this.GetPowerCompliance());
            return r;
        }


        /// <summary>
        /// Order matters: each field is first overwritten with its resolved value, so NaN becomes
        /// the default, and then verified. The cross-checks below read the fields directly and rely
        /// on them no longer being NaN.
        /// </summary>
        public override SmuSweepRangeIntrinsic Inspect(Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.SweepMode mode)
        {
            Throw.ForNull(mode);
            this.VerifyPulseBase((this.pulseBase = this.GetPulseBase().Value));
            this.VerifyPulsePeak((this.start = this.GetStart().Value));
            this.VerifyPulsePeak((this.stop = this.GetStop().Value));
            this.VerifyPulseCompliance((this.compliance = this.GetCompliance().Value));
            this.VerifyPowerCompliance((this.powerCompliance = this.GetPowerCompliance().Value));
            // Cross-field rules run only after every single value has passed its own range check.
            this.AssertVPulsePolarityConsistency();
            this.AssertLogSweepPolarityConsistency(mode);
            this.AssertPowerInRangeForPulseBase();
            this.AssertPowerInRangeForPulsePeak();
            return this;
        }


        public override Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ICommand ToCommand(Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.SweepMode mode, int step)
        {
            // This sweep is turned into a command only through the output-order overload below.
            throw new NotSupportedException();
        }


        public override Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ICommand ToCommand(int outputOrder)
        {
            // Every numeric argument is taken through its Secure* getter, so the command never
            // carries NaN; unset values are sent as defaults.
            return new Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Mcpwnx(){
                OutputOrder = outputOrder,
                Channel = this.Smu.Channel,
                OutputMode = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Mcpwnx.OutputModes.Vd,
                RangingCode = this.ranging.Code,
                PulseBase = this.SecurePulseBase(),
                Start = this.SecurePulsePeakStart(),
                Stop = this.SecurePulsePeakStop(),
                Compliance = this.SecureCompliance(),
                PowerCompliance = this.SecurePowerCompliance()
            };
        }


        // abstract overrides


        protected override Iq GetStart()
        {
            // With power compliance off, the resolution comes from the range that covers base,
            // start and stop. Otherwise it comes from the range that covers only base and start.
            return SetupIntrinsic.CreateQualifiedDouble(
                this.SecurePulsePeakStart(), SetupIntrinsic.IsPwrCmpOff(this.SecurePowerCompliance()) ? this.GetRange().Resolution : this.GetStartRange().Resolution);
        }


        protected override void SetStart(Iq value)
        {
            // A null value re-verifies the current effective start, so an unset start is fixed to
            // its default.
            this.start = this.VerifyPulsePeak((value == null) ? this.SecurePulsePeakStart() : value.Value);
        }


        protected override Iq GetStop()
        {
            return SetupIntrinsic.CreateQualifiedDouble(
                this.SecurePulsePeakStop(), SetupIntrinsic.IsPwrCmpOff(this.SecurePowerCompliance()) ? this.GetRange().Resolution : this.GetStopRange().Resolution);
        }


        protected override void SetStop(Iq value)
        {
            this.stop = this.VerifyPulsePeak((value == null) ? this.SecurePulsePeakStop() : value.Value);
        }


        protected override Iq GetCompliance()
        {
            // When power compliance is off, the current compliance takes auto-ranging
            // qualification from the traits. Otherwise it is returned as a plain qualified value.
            if (SetupIntrinsic.IsPwrCmpOff(this.SecurePowerCompliance()))
            { return this.Traits.CreateAutoRangingIsValue(this.SecureCompliance()); }
            else
            { return SetupIntrinsic.CreateQualifiedDouble(this.SecureCompliance(), 0, false); }
        }


        protected override void SetCompliance(Iq value)
        {
            this.compliance = this.VerifyPulseCompliance((value == null) ? this.SecureCompliance() : value.Value);
        }


        protected override Iq GetPowerCompliance()
        {  
            return SetupIntrinsic.CreatePwrCmp(this.Smu, this.SecurePowerCompliance());
        }


        protected override void SetPowerCompliance(Iq value)
        {
            // Only power compliance stores its magnitude, so a negative input is accepted as
            // positive; the other setters keep the sign.
            this.powerCompliance = this.VerifyPowerCompliance((value == null) ? this.SecurePowerCompliance() : Math.Abs(value.Value));
        }



        private Iq GetPulseBase()
        {
            return SetupIntrinsic.CreateQualifiedDouble(
                this.SecurePulseBase(), this.GetRange().Resolution);
        }


        private void SetPulseBase(Iq value)
        {
            this.pulseBase = this.VerifyPulseBase((value == null) ? this.SecurePulseBase() : value.Value);
        }


        private Intrinsics.SmuVsRanging GetRanging()
        {
            return this.ranging;
        }


        private void SetRanging(Intrinsics.SmuVsRanging value)
        {
            this.ranging = value;
        }


        private int GetRangingCode()
        {
            return this.ranging.Code;
        }


        private void SetRangingCode(int value)
        {
            this.ranging = Intrinsics.SmuVsRanging.Decode(value);
        }

        
        private Intrinsics.SmuVsRange GetRange()
        {
            // The range must hold the largest magnitude of the three levels. For example, base 0,
            // start -3 and stop 2 select a range for 3 V. If lookup fails, auto ranging at the
            // maximum voltage for zero current is used.
            try { return this.Traits.GetVsRange(this.ranging, Math.Max(Math.Max(Math.Abs(this.SecurePulsePeakStart()), Math.Abs(this.SecurePulsePeakStop())), Math.Abs(this.SecurePulseBase()))); }
            catch { return this.Traits.GetVsRange(Intrinsics.SmuVsRanging.VsAuto, this.Traits.GetMaxVsFor(0)); }
        }


        private Intrinsics.SmuVsRange GetStartRange()
        {
            // Same as GetRange, but stop is left out of the magnitude.
            try { return this.Traits.GetVsRange(this.ranging, Math.Max(Math.Abs(this.SecurePulseBase()), Math.Abs(this.SecurePulsePeakStart()))); }
            catch { return this.Traits.GetVsRange(Intrinsics.SmuVsRanging.VsAuto, this.Traits.GetMaxVsFor(0)); }
        }


        private Intrinsics.SmuVsRange GetStopRange()
        {
            try { return this.Traits.GetVsRange(this.ranging, Math.Max(Math.Abs(this.SecurePulseBase()), Math.Abs(this.SecurePulsePeakStop()))); }
            catch { return this.Traits.GetVsRange(Intrinsics.SmuVsRanging.VsAuto, this.Traits.GetMaxVsFor(0)); }
        }


        private double SecurePulseBase()
        {
            return this.SecurePulseBase(this.pulseBase, Default.PulseBase);
        }


        private double SecurePulsePeakStart()
        {
            return this.SecurePulsePeak(this.start, Default.Start);
        }


        private double SecurePulsePeakStop()
        {
            return this.SecurePulsePeak(this.stop, Default.Stop);
        }


        private double SecureCompliance()
        {
            return this.SecureCompliance(this.compliance, Default.Compliance);
        }


        private double SecurePowerCompliance()
        {
            return this.SecurePowerCompliance(this.powerCompliance, Default.PowerCompliance);
        }


        private double SecurePulseBase(double value, double fallback)
        {
            if (!double.IsNaN(value)) return value;
            // A NaN value is replaced by AbsMin of the channel's pulse base limit at zero
            // compliance and the fallback, so the default is held to the channel's limit.
            return SetupIntrinsic.AbsMin(this.Traits.GetMaxVPulseBaseForICompliance(0), fallback);
        }


        private double SecurePulsePeak(double value, double fallback)
        {
            if (!double.IsNaN(value)) return value;
            return SetupIntrinsic.AbsMin(this.Traits.GetMaxVPulsePeakForICompliance(0), fallback);
        }


        private double SecureCompliance(double value, double fallback)
        {
            if (!double.IsNaN(value)) return value;
            return SetupIntrinsic.AbsMin(this.Traits.GetMaxIComplianceForVPulsePeak(0), fallback);
        }


        private double SecurePowerCompliance(double value, double fallback)
        {
            if (!double.IsNaN(value)) return value;
            return SetupIntrinsic.AbsMin(this.Traits.MaxPulsedPower, fallback);
        }


        private double VerifyPulseBase(double value)
        {
            double m = this.Traits.GetMaxVPulseBaseForICompliance(0);
            // The limit is taken at zero compliance, which makes this the widest bound; Inspect
            // later checks the tighter limit that depends on power.
            if (Math.Abs(value) > m) throw new Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface.SmuVPulseOutOfRangeException(this.Traits.Qualifier.Name, -m, m);
            return value;
        }


        private double VerifyPulsePeak(double value)
        {
            double m = this.Traits.GetMaxVPulsePeakForICompliance(0);
            if (Math.Abs(value) > m) throw new Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface.SmuVPulseOutOfRangeException(this.Traits.Qualifier.Name, -m, m);
            return value;
        }


        private double VerifyPulseCompliance(double value)
        {
            double m = this.Traits.GetMaxIComplianceForVPulsePeak(0);
            if (Math.Abs(value) > m) throw new Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface.SmuVPulsePeakICmpOutOfRangeException(this.Traits.Qualifier.Name, -m, m);
            return value;
        }


        private double VerifyPowerCompliance(double value)
        {
            // Checked against pulsed limits, which are built from base.Traits because Traits
            // already returns a pulsed wrapper.
            return SetupIntrinsic.VerifyPowerCompliance(new PulsedSmuTraits(base.Traits), value);
        }


        private void AssertLogSweepPolarityConsistency(Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.SweepMode mode)
        {
            if (!(mode is Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.LogSweepMode)) return;
            // A log sweep needs start and stop of the same sign and neither zero. For example,
            // start -1 and stop 2 give a product of -2, which throws, and a start of 0 also
            // throws.
            if (this.start * this.stop <= 0) throw new Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface.SmuLogSweepPolarityException();
        }


        private void AssertVPulsePolarityConsistency()
        {
            // A pulse is bipolar when the base and a peak have opposite signs. Only then are all
            // three levels held to MaxBipolarPulsedVs. For example, base -5 with stop 10 gives a
            // product of -50, so the 10 V is checked.
            if (this.pulseBase * this.start < 0 || this.pulseBase * this.stop < 0)
            {
                double m = this.Traits.MaxBipolarPulsedVs;
                if (Math.Max(Math.Abs(this.pulseBase), Math.Max(Math.Abs(this.start), Math.Abs(this.stop))) > m) throw new Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface.SmuPulsedVSrcPolarityException(this.Traits.Qualifier.Name, m);
            }
        }


        private void AssertPowerInRangeForPulseBase()
        {
            // This check runs only when power compliance is zero or negative, which includes the
            // default of 0.
            if (this.powerCompliance > 0) return;
            // The allowed base voltage shrinks as current compliance rises, and the exception
            // reports the highest compliance that this base voltage allows.
            double p = this.Traits.GetMaxVPulseBaseForICompliance(this.compliance);
            if (Math.Abs(this.pulseBase) > p)
            {
                double m = this.Traits.GetMaxIComplianceForVPulseBase(this.pulseBase);
                throw new Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface.SmuICmpOutOfPowerRangeException(this.Traits.Qualifier.Name, m);
            }
        }


        private void AssertPowerInRangeForPulsePeak()
        {
            if (this.powerCompliance > 0) return;
            // The compliance must fit the tighter of the two endpoint limits, because the peak
            // reaches both start and stop during the sweep.
            double m = Math.Min(this.Traits.GetMaxIComplianceForVPulsePeak(this.start), this.Traits.GetMaxIComplianceForVPulsePeak(this.stop));
            if (Math.Abs(this.compliance) > m) throw new Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface.SmuVPulsePeakICmpOutOfPowerRangeException(this.Traits.Qualifier.Name, -m, m);
        }


        /// <summary>
        /// Declares constant default values.
        /// </summary>
        public class Default
        {
            public const double PulseBase = 0;
            public const double Start = 0;
            /// <summary>
            /// Start 0 and stop 1 give a default sweep that spans a nonzero interval.
            /// </summary>
            public const double Stop = 1;
            public const double Compliance = 0.1;
            /// <summary>
            /// A power compliance of 0 is the default, and the power-range checks in Inspect run
            /// only when this value is zero or negative.
            /// </summary>
            public const double PowerCompliance = 0;

            public static readonly Intrinsics.SmuVsRanging Ranging = Intrinsics.SmuVsRanging.VsAuto;
        }
    }
}
