/*
 * Keeps a current-source sampling bias for one SMU, storing ranging, base level, peak level and
 * voltage compliance on a single mi object whose unset numbers are NaN. Getters resolve NaN
 * through SecureSource and SecureCompliance with the Default values, setters verify, and Inspect
 * commits the resolved values and then checks polarity and power limits. FixMi writes the channel
 * and resolved values into mi, and that same object is returned as the command, so ToCommand
 * changes the stored state. For XML, MiIO2 reads and writes a clone, while the MiIO getter returns
 * null and its setter copies only ranging, peak and compliance.
 */
using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using IO = System.Xml.Serialization;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
    /// <summary>
    /// Description of SmuISamplingBiasIntrinsic.
    /// </summary>
    [IO::XmlRoot("SmuISamplingBiasIntrinsic", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class SmuISamplingBiasIntrinsic: SmuIBiasIntrinsic {

        /// <summary>
        /// Fallbacks for unset numbers and the ranging new instances start with.
        /// </summary>
        public struct Default {
            public static readonly SmuIsRanging Ranging = SmuIsRanging.IsAuto;

            public const double Base       = 0.0;
            public const double Source     = 0.1e-3;
            public const double Compliance = 0.1;
        }

        private Mi mi;

        public SmuISamplingBiasIntrinsic(): this((Smu) new VirtualSmu()) {
        }

        public SmuISamplingBiasIntrinsic(Smu smu): base(smu) {
            mi             = new Mi();
            mi.Ranging   = Default.Ranging;
            // NaN marks each level and the compliance as unset until a setter, Inspect or FixMi
            // fills it.
            mi.StepBase  = double.NaN;
            mi.StepPeak  = double.NaN; 
            mi.Compliance  = double.NaN;
        }

        public SmuISamplingBiasIntrinsic(SmuIBiasIntrinsic x): base(x) {
            mi = new Mi();

            // Falls back to Default.Ranging if transferring the ranging throws; SetRanging here
            // stores the value without a membership check.
            try    { SetRanging(x.Ranging); } catch { mi.Ranging = Default.Ranging; }

            // The base is not carried over from the source bias.
            mi.StepBase  = double.NaN;
            
            // The raw value is copied first; when it is set, SetSource replaces it with the
            // source's qualified value verified against this unit's limits, and a throw leaves
            // NaN. The compliance line below works the same way.
            try    { if(!double.IsNaN(mi.StepPeak  = x.SourceValue))       SetSource    ( x.Source); } catch { mi.StepPeak  = double.NaN; }
            try    { if(!double.IsNaN(mi.Compliance  = x.ComplianceValue)) SetCompliance( x.Compliance); } catch { mi.Compliance  = double.NaN; }
        }

        //protected
        protected SmuISamplingBiasIntrinsic(SmuISamplingBiasIntrinsic x): base(x) {
            mi = (Mi)x.mi.Clone();
        }

        /* MBR<Mi> MiIO
         */
        public Mi MiIO { 
            get { return null; }
            // Copies ranging, peak and compliance from a non-null value and leaves the base and
            // channel as they are.
            set { 
                if(!Object.ReferenceEquals(value, null)) {
                    mi.Ranging   = value.Ranging;
                    mi.StepPeak = value.StepPeak;
                    mi.Compliance = value.Compliance;
                }
            }
        }

        /* MBR<Mi> MiIO2
         */
        public Mi MiIO2 { 
            // Reading runs FixMi, which writes the channel and resolved values into the live mi
            // before the clone is taken; writing stores a clone and throws through Verify.NotNull
            // on null.
            get { return (Mi) FixMi().Clone(); }
            set { mi = (Mi) Verify.NotNull(value).Clone(); }
        }

        /* MBR<double> Base
         */
        [IO::XmlIgnore]
        public IQualifiedDouble Base {
            set { SetBase(value); }
            get { return GetBase(); }
        }

        /* MBR<double> SourceValue
         */
        [IO::XmlIgnore]
        public override double SourceValue {
            // Raw peak level, NaN when unset.
            get { return mi.StepPeak; }
        }

        /* MBR<double> ComplianceValue
         */
        [IO::XmlIgnore]
        public override double ComplianceValue {
            get { return mi.Compliance; }
        }

       
        public override object Clone() {
            return new SmuISamplingBiasIntrinsic(this);
        }

        public override SmuIBiasIntrinsic Inspect() {
            // Base and peak are committed and verified before the polarity check, which reads them
            // from mi, and each power check pairs one level with the committed compliance.
            VerifySource    (mi.StepBase    = GetBase().Value);
            VerifySource    (mi.StepPeak  = GetSource().Value);
            VerifyPolarity   (mi);
            VerifyCompliance(mi.Compliance = GetCompliance().Value);
            AssertPowerInRange(mi.StepBase  , mi.Compliance);
            AssertPowerInRange(mi.StepPeak, mi.Compliance);
            return this;
        }

        public override ISmuIsRangePredicate CreateRangePredicate() {
            // The range predicate spans both base and peak under the non-pulsed traits.
            return new SmuISweepRangePredicate(Traits, GetRanging(), SecureStepBase(), SecureStepPeak());
        }

        public override SmuIBiasIntrinsic CreateLeadBias() {
            return new SmuIStepBiasIntrinsic(this);
        }

        public override ICommand ToCommand() {
            // Returns the live mi after FixMi rather than a copy, so later changes to this
            // intrinsic reach the returned command.
            return FixMi();
        }

        // IMPLEMENT: SmuIBiasIntrinsicProtected
        protected override SmuIsRanging GetRanging() {
            return mi.Ranging;
        }

        protected override SmuIsRangingSet GetRangings() {
            return Traits.IsRangings;
        }

        protected override void SetRanging(SmuIsRanging value) {
            mi.Ranging = value;
        }

        protected override IQualifiedDouble GetSource() {
            return SetupIntrinsic.CreateQualifiedDouble(SecureStepPeak(), GetSourceRange().Resolution);
        }

        protected override void SetSource(IQualifiedDouble value) {
            mi.StepPeak = VerifySource(value == null ? SecureStepPeak() : value.Value);
        }

        protected override IQualifiedDouble GetCompliance() {
            return Traits.CreateAutoRangingVsValue(SecureCompliance());
        }

        protected override void SetCompliance(IQualifiedDouble value) {
            mi.Compliance = VerifyCompliance(value == null ? SecureCompliance() : value.Value);
        }

        protected override SmuIBiasIntrinsic AdjustToPowerCompliance(IQualifiedDouble value) {
            if(value != null) {
                // Compliance is narrowed first for the base and then for the peak, the second call
                // starting from the compliance the first left; a null power compliance changes
                // nothing.
                SetCompliance(SetupIntrinsic.PredicateCompliance(GetBase()  , GetCompliance(), value));
                SetCompliance(SetupIntrinsic.PredicateCompliance(GetSource(), GetCompliance(), value));
            }
            return this;
        }

        // IMPLEMENT: SmuISamplingBiasIntrinsicPrivate
        private IQualifiedDouble GetBase() {
            return SetupIntrinsic.CreateQualifiedDouble(SecureStepBase(), GetSourceRange().Resolution);
        }

        private void SetBase(IQualifiedDouble value) {
            mi.StepBase    = VerifySource(value == null ? SecureStepBase() : value.Value);
        }

        private SmuIsRange GetSourceRange() {
            try    {
                // Range for the larger of the peak and base magnitudes; a failed lookup falls back
                // to the auto range for GetMaxIsFor(0.0).
                return Traits.GetIsRange(mi.Ranging, Math.Max(Math.Abs(SecureStepPeak()), Math.Abs(SecureStepBase())));
            }
            catch  { return Traits.GetIsRange(SmuIsRanging.IsAuto, Traits.GetMaxIsFor(0.0)); }
        }

        private double SecureStepBase() {
            return SecureSource(mi.StepBase, Default.Base);
        }

        private double SecureStepPeak() {
            return SecureSource(mi.StepPeak, Default.Source);
        }

        private double SecureCompliance() {
            return SecureCompliance(mi.Compliance, Default.Compliance);
        }

        private Mi FixMi() {
            // Writes the resolved values into mi, so calling it commits every fallback.
            mi.Channel   = Smu.Channel;
            mi.StepBase  = SecureStepBase();
            mi.StepPeak= SecureStepPeak();
            mi.Compliance  = SecureCompliance();
            return mi;
        }

        private static void VerifyPolarity(Mi mi) {
            // Opposite signs of base and peak throw, while zero in either is accepted.
            if(mi.StepBase * mi.StepPeak < 0.0) throw new SmuSamplingISrcPolarityException();
        }
    }
}
