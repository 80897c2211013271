/*
 * Holds the settings of a pulsed current sweep on one SMU (ranging, pulse base, start and stop
 * peaks, voltage compliance, power compliance and scale) and turns them into a range predicate, a
 * lead bias and an Mcpwnx command. Unset numbers are kept as NaN, and the Secure* helpers
 * substitute a fallback on each read without writing it into the field. The typed setters run the
 * Verify* checks, which throw when a magnitude exceeds a pulsed limit from Traits, while the *IO
 * setters store raw values for XmlSerializer. Inspect commits the resolved values into the fields
 * and then runs the cross-field assertions, which read the fields directly.
 */
using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Nls;
using IO = System.Xml.Serialization;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
    /// <summary>
    /// Description of SmuIPulseSweepRangeIntrinsic.
    /// </summary>
    [IO::XmlRoot("SmuIPulseSweepRangeIntrinsic", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class SmuIPulseSweepRangeIntrinsic : SmuSweepRangeIntrinsic, ISmuISweepRangeIntrinsic, ISmuIPulseIntrinsic {

        /// <summary>
        /// Fallbacks used when a field is NaN, plus the ranging and scale new instances start with;
        /// the Secure* helpers combine each numeric fallback with a Traits limit through
        /// SetupIntrinsic.AbsMin.
        /// </summary>
        public class Default {

            public const double PulseBase = 0.0;
            public const double Start     = 0.0;
            public const double Stop      = 0.1e-3;
            public const double Compliance= 1.0;
            public const double PowerCompliance = 0.0;

            public static readonly SmuIsRanging Ranging = SmuIsRanging.IsAuto;
            public static readonly Series       Scale   = SweepScale.Linear;
        }

        private SmuIsRanging ranging;
        /// <summary>
        /// NaN in any of these doubles means the value was never set, and reads resolve it through
        /// the matching Secure* method.
        /// </summary>
        private double       pulseBase;
        private double       start;
        private double       stop;
        private double       compliance;
        private double       powerCompliance;
        private Series       scale;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; this one binds the intrinsic to
        /// a new VirtualSmu.
        /// </summary>
        public SmuIPulseSweepRangeIntrinsic(): this((Smu) new VirtualSmu()) {
        }

        public SmuIPulseSweepRangeIntrinsic(Smu smu): base(smu) {
            ranging           = Default.Ranging;
            // All numbers start as NaN so that the Secure* fallbacks apply until something is set.
            pulseBase         = double.NaN;
            start             = double.NaN;
            stop              = double.NaN;
            compliance        = double.NaN;
            powerCompliance   = double.NaN;
            scale             = Default.Scale;
        }

        /// <summary>
        /// Converts another current sweep intrinsic by checking each raw value against this unit's
        /// pulsed limits; a value that fails becomes NaN instead of failing the conversion, and a
        /// NaN source value passes Verify* unchanged because any comparison with NaN is false.
        /// </summary>
        public SmuIPulseSweepRangeIntrinsic(ISmuISweepRangeIntrinsic x): base(x.Smu) {

            // SetRanging throws when the ranging is not in the pulsed ranging set, and the catch
            // then uses the default auto ranging.
            try    { SetRanging(x.RangingValue); } catch { ranging = Default.Ranging; }

            //- SmuPulsedRangeIntrinsic does not require VerifyPulseBase.
            pulseBase         = double.NaN;
            
            try    { start    = VerifyPulsePeak      (x.StartValue)       ; } catch { start    = double.NaN; }
            try    { stop     = VerifyPulsePeak      (x.StopValue)        ; } catch { stop     = double.NaN; }
            try    { compliance = VerifyPulseCompliance(x.ComplianceValue) ; } catch { compliance = double.NaN; }
            try    { powerCompliance = VerifyPowerCompliance(x.PowerComplianceValue); } catch { powerCompliance = double.NaN; }

            // The source scale is not copied, so a converted intrinsic starts with a linear scale.
            scale      = Default.Scale;
        }

        //protected accessor
        protected SmuIPulseSweepRangeIntrinsic(SmuIPulseSweepRangeIntrinsic x): base(x) {
            // Used by Clone; the raw fields are copied, so a clone keeps NaN for anything still
            // unset.
            ranging        = x.ranging;
            pulseBase      = x.pulseBase;
            start          = x.start;
            stop           = x.stop;
            compliance     = x.compliance;
            powerCompliance= x.powerCompliance;
            scale          = x.scale;
        }

        /* MBR<double> StartIO
         */
        public double StartIO { 
            // The getter emits the resolved value, so XML holds the fallback for an unset field;
            // the setter stores the raw value unchecked, and limits are enforced only when a typed
            // setter or Inspect runs. StopIO, ComplianceIO, PowerComplianceIO and PulseBaseIO
            // follow the same pattern.
            get { return SecurePulsePeakStart(); }
            set { start = value; }
        }

        /* MBR<double> StopIO
         */
        public double StopIO { 
            get { return SecurePulsePeakStop(); }
            set { stop = value; }
        }

        /* MBR<double> ComplianceIO
         */
        public double ComplianceIO { 
            get { return SecureCompliance(); }
            set { compliance = value; }
        }

        /* MBR<double> PowerComplianceIO
         */
        public double PowerComplianceIO { 
            get { return SecurePowerCompliance(); }
            // Stored as given, without the absolute value that SetPowerCompliance applies.
            set { powerCompliance = value; }
        }

        /* MBR<SmuTraits> Traits
         */
        [IO::XmlIgnore]
        public override SmuTraits Traits { 
            // A new PulsedSmuTraits wrapper is built on each read, so every Traits lookup in this
            // class uses the pulsed view; the unwrapped traits are reached through base.Traits, as
            // in CreateLeadBias.
            get { return new PulsedSmuTraits(base.Traits);}
        }

        /* MBR<double> PulseBase
         */
        [IO::XmlIgnore]
        public IQualifiedDouble PulseBase {
            set { SetPulseBase(value); }
            // Reading gives the resolved pulse base, qualified with the resolution of the range
            // that covers base, start and stop together.
            get { return GetPulseBase(); }
        }

        public double PulseBaseIO { 
            get { return SecurePulseBase(); }
            set { pulseBase = value; }
        }

        /* MBR<SmuIsRanging> Ranging
         */
        [IO::XmlIgnore]
        public SmuIsRanging Ranging {
            set { SetRanging(value); }
            get { return GetRanging(); }
        }

        /* MBR<int> RangingCode
         */
        public int RangingCode {
            // The code is decoded and routed through SetRanging, so a code outside the pulsed
            // ranging set throws; this is the form in which ranging travels through XML, since
            // Ranging itself is ignored.
            set { SetRangingCode(value); }
            get { return GetRangingCode(); }
        }

        /* MBR<SmuIsRangingSet> Rangings.
         */
        [IO::XmlIgnore]
        public SmuIsRangingSet Rangings { 
            get { return Traits.PulsedIsRangings; }
        }

        /* MBR<Series> Scale
         */
        [IO::XmlIgnore]
        public Series Scale {
            // Stored without a check; an ExponentialSeries here switches the range predicate and
            // the start and stop resolutions to the per-endpoint form.
            set { scale = value; }
            get { return scale; }
        }

        /* MBR<SmuIsRanging> RangingValue.
         */
        [IO::XmlIgnore]
        public SmuIsRanging RangingValue {
            // The *Value getters return the raw fields, NaN included, unlike the getters that go
            // through Secure*; the converting constructor reads these.
            get { return ranging; }
        }

        /* MBR<double> StartValue.
         */
        [IO::XmlIgnore]
        public double StartValue {
            get { return start; }
        }

        /* MBR<double> StopValue.
         */
        [IO::XmlIgnore]
        public double StopValue {
            get { return stop; }
        }

        /* MBR<double> ComplianceValue.
         */
        [IO::XmlIgnore]
        public double ComplianceValue {
            get { return compliance; }
        }

        /* MBR<double> PowerComplianceValue.
         */
        [IO::XmlIgnore]
        public double PowerComplianceValue {
            get { return powerCompliance; }
        }

        /* MBR<Series> ScaleValue;
         */
        [IO::XmlIgnore]
        public Series ScaleValue {
            get { return scale; }
        }

        public override object Clone() {
            return new SmuIPulseSweepRangeIntrinsic(this);
        }

        /// <summary>
        /// An exponential scale or power compliance reported on gives a spot predicate built from
        /// the pulse base alone; otherwise the fixed predicate covers base, start and stop.
        /// Example: with a linear scale, power compliance off, base 0, start 0 and stop 1e-4, the
        /// sweep predicate is sized for magnitude 1e-4.
        /// </summary>
        public ISmuIsRangePredicate CreateRangePredicate() {
            if((scale is ExponentialSeries) || !SetupIntrinsic.IsPwrCmpOff(SecurePowerCompliance()))
                return new SmuIPulseSpotRangePredicate(Traits, GetRanging(), SecurePulseBase());
            else
                return new SmuIPulseSweepRangePredicate(Traits, GetRanging(), SecurePulseBase(), SecurePulsePeakStart(), SecurePulsePeakStop());
        }

        /// <summary>
        /// The lead bias is a step bias at the pulse base level, with its voltage compliance
        /// derived from the unwrapped traits, that base level and this intrinsic's compliance and
        /// power compliance.
        /// </summary>
        public SmuIBiasIntrinsic CreateLeadBias() {
            var x  = new SmuIStepBiasIntrinsic(Smu);
            x.Source = GetPulseBase(); 
            x.Compliance = SetupIntrinsic.PredicatePulseBaseVCompliance(base.Traits, x.Source, GetCompliance(), GetPowerCompliance());
            return x;
        }

        /// <summary>
        /// Each line first writes the resolved value into its field and then verifies it, so
        /// fallbacks become committed and later getters see the earlier values; if a check throws,
        /// the fields already written keep their new values. The assertions read the fields
        /// directly and so must stay after the commits.
        /// </summary>
        public override SmuSweepRangeIntrinsic Inspect(SweepMode mode) {
            Throw.ForNull(mode);

            // The pulse base is committed first because the start and stop resolutions come from
            // ranges that include it.
            VerifyPulseBase       (pulseBase        = GetPulseBase().Value);
            VerifyPulsePeak       (start            = GetStart     ().Value);
            VerifyPulsePeak       (stop             = GetStop      ().Value);
            VerifyPulseCompliance (compliance       = GetCompliance().Value);
            VerifyPowerCompliance (powerCompliance  = GetPowerCompliance().Value);

            AssertIPulsePolarityConsistency();
            AssertLogSweepPolarityConsistency(mode);
            AssertBetweenIPulsePeakAndIPulseBaseConsistency();
            AssertPowerInRangeForPulseBase();
            AssertPowerInRangeForPulsePeak();

            return this;
        }
        
        /// <summary>
        /// Per-step sweep commands are not produced; only the output-order overload builds a
        /// command.
        /// </summary>
        public override ICommand ToCommand(SweepMode mode, int step) {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Every number goes out through Secure*, so unset fields are sent as their fallbacks,
        /// while the ranging code is taken from the field as it stands.
        /// </summary>
        public override ICommand ToCommand(int outputOrder) {
            return new Mcpwnx {
                OutputOrder   = outputOrder,
                Channel    = Smu.Channel,
                OutputMode = Mcpwnx.OutputModes.OnlyPulsedSourcePerformed,
                RangingCode= ranging.Code,
                PulseBase  = SecurePulseBase(),
                Start      = SecurePulsePeakStart(),
                Stop       = SecurePulsePeakStop(),
                Compliance = SecureCompliance(),
                PowerCompliance = SecurePowerCompliance(),
            };
        }
         
        // IMPLEMENT: SmuSweepRangeIntrinsicProtected
        protected override IQualifiedDouble GetStart() {
            // The resolution follows the predicate choice in CreateRangePredicate: the range for
            // base and start alone when the scale is exponential or power compliance is on,
            // otherwise the range for base, start and stop together.
            return SetupIntrinsic.CreateQualifiedDouble(SecurePulsePeakStart(), (scale is ExponentialSeries) || !SetupIntrinsic.IsPwrCmpOff(SecurePowerCompliance()) ? GetStartRange().Resolution : GetRange().Resolution);
        }

        protected override void SetStart(IQualifiedDouble value) {
            // A null value re-verifies the current resolved start and stores it, which commits the
            // fallback into the field; the other setters treat null the same way.
            start = VerifyPulsePeak( value == null ? SecurePulsePeakStart() : value.Value);
        }

        protected override IQualifiedDouble GetStop() {
            return SetupIntrinsic.CreateQualifiedDouble(SecurePulsePeakStop(), (scale is ExponentialSeries) || !SetupIntrinsic.IsPwrCmpOff(SecurePowerCompliance()) ? GetStopRange().Resolution  : GetRange().Resolution);
        }

        protected override void SetStop(IQualifiedDouble value) {
            stop = VerifyPulsePeak(value == null ? SecurePulsePeakStop() : value.Value);
        }

        /// <summary>
        /// With power compliance on, the compliance is returned through CreateQualifiedDouble with
        /// resolution 0.0; otherwise Traits builds an auto-ranged voltage value.
        /// </summary>
        protected override IQualifiedDouble GetCompliance() {
            if(!SetupIntrinsic.IsPwrCmpOff(SecurePowerCompliance())) 
                return SetupIntrinsic.CreateQualifiedDouble(SecureCompliance(), 0.0, false);
            else
                return Traits.CreateAutoRangingVsValue(SecureCompliance());
        }

        protected override void SetCompliance(IQualifiedDouble value) {
            compliance = VerifyPulseCompliance(value == null ? SecureCompliance() : value.Value);
        }

        protected override IQualifiedDouble GetPowerCompliance() {
            return SetupIntrinsic.CreatePwrCmp(Smu, SecurePowerCompliance());
        }

        protected override void SetPowerCompliance(IQualifiedDouble value) {
            // The magnitude of a given value is stored, so -2 and 2 end up alike, and a null keeps
            // the resolved current value.
            powerCompliance = VerifyPowerCompliance(value == null ? SecurePowerCompliance() : Math.Abs(value.Value));
        }
        // IMPLEMENT: SmuIPulsePeakIntrinsic
        private IQualifiedDouble GetPulseBase() {
            return SetupIntrinsic.CreateQualifiedDouble(SecurePulseBase(), GetRange().Resolution);
        }

        private void SetPulseBase(IQualifiedDouble value) {
            pulseBase = VerifyPulseBase(value == null ? SecurePulseBase() : value.Value);
        }

        private SmuIsRanging GetRanging() {
            return ranging;
        }

        private void SetRanging(SmuIsRanging value) {
            if (!Rangings.Contains(value))
                throw new ArgumentException("The unit offers no such pulsed ranging.", "value");
            ranging = value;
        }

        private int GetRangingCode() {
            return ranging.Code;
        }

        private void SetRangingCode(int value) {
            SetRanging(SmuIsRanging.Decode(value));
        }

        /// <summary>
        /// The lookup uses the largest magnitude among start, stop and base; for start -2e-3, stop
        /// 1e-3 and base 5e-4 it asks for 2e-3. If the lookup throws, the auto range for
        /// GetMaxIsFor(0.0) is used instead.
        /// </summary>
        private SmuIsRange GetRange() {
            try    {
                var peak = Math.Max(Math.Abs(SecurePulsePeakStart()), Math.Abs(SecurePulsePeakStop()));
                return Traits.GetPulsedIsRange(ranging, Math.Max(peak, Math.Abs(SecurePulseBase())));
            }
            catch  { return Traits.GetPulsedIsRange(SmuIsRanging.IsAuto, Traits.GetMaxIsFor(0.0)); }
        }

        /// <summary>
        /// The same lookup limited to base and start, used for the start resolution in the
        /// per-endpoint form; GetStopRange does the same with stop.
        /// </summary>
        private SmuIsRange GetStartRange() {
            try    { 
                return Traits.GetPulsedIsRange(ranging, Math.Max(Math.Abs(SecurePulseBase()), Math.Abs(SecurePulsePeakStart())));
            }
            catch  { return Traits.GetPulsedIsRange(SmuIsRanging.IsAuto, Traits.GetMaxIsFor(0.0));}
        }
        
        private SmuIsRange GetStopRange() {
            try    { 
                return Traits.GetPulsedIsRange(ranging, Math.Max(Math.Abs(SecurePulseBase()), Math.Abs(SecurePulsePeakStop())));
            }
            catch  { return Traits.GetPulsedIsRange(SmuIsRanging.IsAuto, Traits.GetMaxIsFor(0.0));}
        }
        
        private double SecurePulseBase() {
            return SecurePulseBase(pulseBase, Default.PulseBase);
        }

        private double SecurePulsePeakStart() {
            return SecurePulsePeak(start, Default.Start);
        }

        private double SecurePulsePeakStop() {
            return SecurePulsePeak(stop, Default.Stop);
        }

        private double SecureCompliance() {
            return SecureCompliance(compliance, Default.Compliance);
        }

        private double SecurePowerCompliance() {
            return SecurePowerCompliance(powerCompliance, Default.PowerCompliance);
        }
    
        // IMPLEMENT: SmuIsMemberPrivate
        private double SecurePulseBase(double value, double fallback) {
            // A set value is returned as it is, and NaN is replaced by SetupIntrinsic.AbsMin of
            // the trait limit at argument 0.0 and the field's default; the three helpers below
            // follow the same form with their own limits.
            return !double.IsNaN(value) ? value : SetupIntrinsic.AbsMin(Traits.GetMaxIPulseBaseForVCompliance(0.0), fallback);
        }

        private double SecurePulsePeak(double value, double fallback) {
            return !double.IsNaN(value) ? value : SetupIntrinsic.AbsMin(Traits.GetMaxIPulsePeakForVCompliance(0.0), fallback);
        }

        private double SecureCompliance(double value, double fallback) {
            return !double.IsNaN(value) ? value : SetupIntrinsic.AbsMin(Traits.GetMaxVComplianceForIPulsePeak(0.0), fallback);
        }

        private double SecurePowerCompliance(double value, double fallback) {
            // The power fallback pairs Traits.MaxPulsedPower with Default.PowerCompliance, which
            // is 0.0.
            return !double.IsNaN(value) ? value : SetupIntrinsic.AbsMin(Traits.MaxPulsedPower, fallback);
        }

        private double VerifyPulseBase(double value) {
            var limit = Traits.GetMaxIPulseBaseForVCompliance(0.0);
            // Magnitudes up to the limit pass, so the accepted band runs from -limit to +limit,
            // and NaN passes because the comparison is false; the two Verify methods below work
            // the same with their own limits and exceptions.
            if(Math.Abs(value) > limit) throw new SmuIPulseBaseOutOfRangeException(Traits.Qualifier.Name, -limit, limit); else return value;
        }

        private double VerifyPulsePeak(double value) {
            var limit = Traits.GetMaxIPulsePeakForVCompliance(0.0);
            if(Math.Abs(value) > limit) throw new SmuIPulsePeakOutOfRangeException(Traits.Qualifier.Name, -limit, limit); else return value;
        }

        private double VerifyPulseCompliance(double value) {
            var limit = Traits.GetMaxVComplianceForIPulsePeak(0.0);
            if(Math.Abs(value) > limit) throw new SmuIPulsePeakVCmpOutOfRangeException(Traits.Qualifier.Name, -limit, limit); else return value;
        }

        private double VerifyPowerCompliance(double value) {
            // Power compliance is checked by SetupIntrinsic against a fresh pulsed view of the
            // traits.
            return SetupIntrinsic.VerifyPowerCompliance(new PulsedSmuTraits(base.Traits), value);
        }

        private void AssertIPulsePolarityConsistency() {
            // Any pair among base, start and stop with opposite signs throws, while a zero gives a
            // zero product and is accepted. Example: base 0, start -1e-3, stop 1e-3 fails only on
            // start * stop.
            if(pulseBase   * start < 0.0 || pulseBase   * stop < 0.0 || start * stop <0.0) throw new SmuPulsedISrcPolarityException();
        }

        private void AssertLogSweepPolarityConsistency(SweepMode mode) {
            if(!(mode is LogSweepMode)) return;
            // A log sweep needs start and stop nonzero and of the same sign; start 0 gives a
            // product of 0 and throws.
            if(start   * stop <= 0.0) throw new SmuLogSweepPolarityException();
        }

        private void AssertBetweenIPulsePeakAndIPulseBaseConsistency() {
            // The base must fit the tighter of the base limits for the start and stop peaks; the
            // error reports the pulse timing for Math.Max of the signed start and stop.
            var limit = Math.Min(Traits.GetMaxIPulseBaseForIPulsePeak(start), Traits.GetMaxIPulseBaseForIPulsePeak(stop));
            if(Math.Abs(pulseBase) > limit) {
                var timing = Traits.GetPulseTimingForIPulsePeak(Math.Max(start, stop));
                throw new SmuIPulsePeakIPulseBaseOutOfRangeException(Traits.Qualifier.Name, timing.Key, -limit, limit);
            }
        }

        private void AssertPowerInRangeForPulseBase() {
            // Only a positive power compliance skips these limits; zero or a negative value
            // applies them.
            if(powerCompliance > 0.0) {
                return;
            }
            // The base must fit the limit for the committed voltage compliance; the error reports
            // the largest compliance allowed for this base.
            var limit = Traits.GetMaxIPulseBaseForVCompliance(compliance);
            if(Math.Abs(pulseBase) > limit) {
                var x = Traits.GetMaxVComplianceForIPulseBase(pulseBase);
                throw new SmuVCmpOutOfPowerRangeException(Traits.Qualifier.Name, x);
            }
        }

        private void AssertPowerInRangeForPulsePeak() {
            if(powerCompliance > 0.0) {
                return;
            }
            // The compliance magnitude must fit the smaller of the compliance limits for the start
            // and stop peaks.
            var limit = Math.Min(Traits.GetMaxVComplianceForIPulsePeak(start), Traits.GetMaxVComplianceForIPulsePeak(stop));
            if(Math.Abs(compliance) > limit) throw new SmuIPulsePeakVCmpOutOfPowerRangeException(Traits.Qualifier.Name, -limit, limit);
        }
    }
}
