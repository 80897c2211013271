using System;
using System.Xml.Serialization;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Bus.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Represents the intrinsic that sets up a hardware system.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class is the root of a type hierarchy of SetupIntrinsic.
    /// </para>
    /// </remarks>
    [XmlRoot("SetupIntrinsic", Namespace =
        "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public abstract class SetupIntrinsic : AutoMarshalByRefObject, ICloneable
    {
        /// <summary>
        /// Symbol to turn off the power compliance for the output voltage source.
        /// </summary>
        public const string PwrCmpOff = "OFF";

        /// <summary>
        /// Symbol to turn off the output voltage comparison.
        /// </summary>
        public const string OutputVoltageComparisonOff = "OFF";

        /// <summary>
        /// The clone creation factory method.
        /// </summary>
        /// <returns>The clone of this object.</returns>
        public abstract object Clone();

        /// <summary>
        /// Creates an instance of the <see cref="QualifiedDouble"/> class with the given 
        /// parameters.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="resolution">The resolution.</param>
        /// <returns>The created instance of <see cref="QualifiedDouble"/> class.</returns> 
        public static IQualifiedDouble CreateQualifiedDouble(double value, double resolution)
        {
            // Defaults to a valid qualifier when the caller gives no validity.
            return CreateQualifiedDouble(value, resolution, true);
        }

        /// <summary>
        /// Creates an instance of the <see cref="QualifiedDouble"/> class with the given 
        /// parameters.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="resolution">The resolution.</param>
        /// <param name="valid">
        /// The value indicating whether the <see cref="QualifiedDouble"/> is valid.
        /// </param>
        /// <returns>The created instance of <see cref="QualifiedDouble"/> class.</returns> 
        public static IQualifiedDouble CreateQualifiedDouble(double value, double resolution,
            bool valid)
        {
            // Both branches share value, digits and resolution; only the validity qualifier
            // differs.
            if(valid)
                return new QualifiedDouble(
                    value,
                    Int32.MaxValue,
                    resolution,
                    new ValidValidityQualifier());
            else
                return new QualifiedDouble(
                    value, Int32.MaxValue, resolution, new InvalidValidityQualifier());
        }

        /// <summary>
        /// Parses the given feature symbol of a power compliance.
        /// </summary>
        /// <param name="symbol">The power compliance feature symbol.</param>
        /// <returns>The <see cref="IQualifiedDouble"/> value corresponding to the feature 
        /// symbol.</returns>
        /// <exception cref="ArgumentException">
        /// The feature symbol does not match any defined feature.
        /// </exception>
        public static IQualifiedDouble ParseAsPwrCmp(string symbol)
        {
            // Only the trimmed symbol "OFF" is accepted; any other text, including null, throws.
            if(IsPowerComplianceOff(symbol))
                return new FullScaleQualifiedDouble(0);
            else
                throw new ArgumentException();
        }

        /// <summary>
        /// Creates a <see cref="IQualifiedDouble"/> equivalent to the power compliance feature
        /// 'OFF'.
        /// </summary>
        /// <param name="resolution">The resolution of a power compliance.</param>
        /// <param name="valid">
        /// The value indicating whether the validity of the value returned.
        /// </param>
        /// <returns>The <see cref="IQualifiedDouble"/> value corresponding the power compliance
        /// feature 'OFF'.</returns>
        public static IQualifiedDouble CreatePwrCmpOff(double resolution, bool valid)
        {
            // The value 0 is carried with the alias "OFF", so zero watts and the OFF symbol are
            // treated as the same setting.
            if(valid)
                return new QualifiedDoubleWithAlias(
                    0, 
                    Int32.MaxValue, 
                    resolution, 
                    new ValidValidityQualifier(),
                    PwrCmpOff);
            else
                return new QualifiedDoubleWithAlias(
                    0, 
                    Int32.MaxValue, 
                    resolution, 
                    new InvalidValidityQualifier(),
                    PwrCmpOff);
        }

        /// <summary>
        /// Creates a <see cref="IQualifiedDouble"/> equivalent to the given power compliance
        /// value for the specified <see cref="Smu"/> object.
        /// </summary>
        /// <param name="smu">The SMU to apply the specified power compliance.</param>
        /// <param name="value">The power compliance in watt.</param>
        /// <returns>
        /// The <see cref="IQualifiedDouble"/> value corresponding to the specified power 
        /// compliance.
        /// </returns>
        public static IQualifiedDouble CreatePwrCmp(Smu smu, double value)
        {
            return CreatePwrCmp(smu, value, true);
        }

        /// <summary>
        /// Creates a <see cref="IQualifiedDouble"/> equivalent to the given power compliance
        /// value for the specified <see cref="Smu"/> object.
        /// </summary>
        /// <param name="smu">The SMU to apply the specified power compliance.</param>
        /// <param name="value">The power compliance in watt.</param>
        /// <param name="valid">
        /// The value indicating whether the validity of the value returned.
        /// </param>
        /// <returns>
        /// The <see cref="IQualifiedDouble"/> value corresponding to the specified power 
        /// compliance.
        /// </returns>
        public static IQualifiedDouble CreatePwrCmp(Smu smu, double value, bool valid)
        {
            // The SMU traits supply the resolution, so a null SMU must be rejected before any
            // value is built.
            Throw.ForNull(smu);

            // Zero or NaN both mean OFF and are stored as 0 with the "OFF" alias, so a NaN never
            // reaches the qualified value.
            if(IsPowerComplianceOff(value))
            {
                if(valid)
                    return new QualifiedDoubleWithAlias(
                        0, Int32.MaxValue, smu.Traits.PowerResolution, 
                        new ValidValidityQualifier(), PwrCmpOff);
                else
                    return new QualifiedDoubleWithAlias(
                        0, Int32.MaxValue, smu.Traits.PowerResolution, 
                        new InvalidValidityQualifier(), PwrCmpOff);
            }
            else
                if(valid)
                    return new QualifiedDouble(
                        value, Int32.MaxValue, smu.Traits.PowerResolution, 
                        new ValidValidityQualifier());
                else
                    return new QualifiedDouble(
                        value, Int32.MaxValue, smu.Traits.PowerResolution, 
                        new InvalidValidityQualifier());
        }

        /// <summary>
        /// Indicates whether the value represents the power compliance OFF.
        /// </summary>
        /// <param name="value">The value of a power compliance.</param>
        /// <returns>
        /// <c>true</c> if the value represents the power compliance OFF; otherwise, 
        /// <c>false</c>.
        /// </returns>
        public static bool IsPwrCmpOff(double value)
        {
            return IsPowerComplianceOff(value);
        }

        /// <summary>
        /// Indicates whether the value represents the power compliance OFF.
        /// </summary>
        /// <param name="symbol">A power compliance value.</param>
        /// <returns>
        /// <c>true</c> if the value represents the power compliance OFF; otherwise, 
        /// <c>false</c>.
        /// </returns>
        public static bool IsPwrCmpOff(string symbol)
        {
            return IsPowerComplianceOff(symbol);
        }

        /// <summary>
        /// Verifies the given power compliance value for the specified SMU.
        /// </summary>
        /// <param name="traits">A set of traits of the corresponding SMU.</param>
        /// <param name="value">The power compliance value.</param>
        /// <returns>The power compliance that are applied to the device.</returns>
        public static double VerifyPwrCmp(SmuTraits traits, double value)
        {
            Throw.ForNull(traits);

            // Returns the absolute value, with NaN mapped to 0, or throws when the SMU cannot
            // apply it or it exceeds the maximum power.
            return VerifyPowerCompliance(traits, value);
        }

        /// <summary>
        /// Creates a <see cref="IQualifiedDouble"/> equivalent to the feature 'OFF' of the
        /// output voltage comparison.
        /// </summary>
        /// <returns>
        /// The <see cref="IQualifiedDouble"/> value corresponding to the output voltage
        /// comparison feature 'OFF'.
        /// </returns>
        public static IQualifiedDouble CreateOutputVoltageComparisonOff()
        {
            // Builds a value that carries only the "OFF" alias for the output voltage comparison.
            return new QualifiedDoubleWithAlias(OutputVoltageComparisonOff);
        }

        protected SetupIntrinsic()
        {
        }

        protected SetupIntrinsic(SetupIntrinsic x)
        {
            // The copy constructor keeps no state of its own here; it only rejects a null source.
            Throw.ForNull(x);
        }

        /// <summary>
        /// Gets either of given floating point number of lesser absolute value.
        /// </summary>
        /// <param name="a">A floating point number.</param>
        /// <param name="b">Another floating point number.</param>
        /// <returns>
        /// Either of <paramref name="a"/> and <paramref name="b"/>, whichever has lesser
        /// absolute value.
        /// </returns>
        protected static double AbsMin(double a, double b)
        {
            // Ties in magnitude return b, so AbsMin(-2, 2) gives 2.
            return AbsLessThan(a, b) ? a : b;
        }

        /// <summary>
        /// Determines whether the first argument represents a floating point number 
        /// smaller in absolute value than that represented by the second argument.
        /// </summary>
        /// <param name="a">A floating point number.</param>
        /// <param name="b">Another floating point number.</param>
        /// <returns>
        /// <c>true</c> if the absolute value of <paramref name="a"/> is lesser
        /// than that of <paramref name="b"/>, <c>false</c> otherwise.
        /// </returns>
        protected static bool AbsLessThan(double a, double b)
        {
            // A strict comparison of magnitudes; equal magnitudes give false.
            return System.Math.Abs(a) < System.Math.Abs(b);
        }

        /// <summary>
        /// Clips the value of a given <see cref="IQualifiedDouble"/> with a given maximum
        /// value in regard to the absolute value.
        /// </summary>
        /// <param name="value">
        /// An <see cref="IQualifiedDouble"/> containing a scalar value to be clipped.
        /// </param>
        /// <param name="maximum">
        /// The maximum value of the given value in regard to te absolute value.
        /// </param>
        /// <returns>An <see cref="IQualifiedDouble"/> containing the value</returns>
        protected static IQualifiedDouble AbsClip(IQualifiedDouble value, double maximum)
        {
            // Only the magnitude is compared, but the sign is not kept: with maximum 0.1 and value
            // -0.5 the result is +0.1. The given object is changed in place and returned, so the
            // caller's instance is altered.
            if (AbsLessThan(maximum, value.Value))
                value.Value = maximum;

            return value;
        }

        /// <summary>
        /// Predicates the SMU that has a current compliance that must not causes excessive
        /// power dissipation in the device.
        /// </summary>
        /// <param name="source">The signal value of the source side.</param>
        /// <param name="compliance">The current compliance.</param>
        /// <param name="powerCompliance">The power compliance.</param>
        /// <returns>
        /// The current compliance and the predicated power corresponding to the power
        /// compliance.
        /// </returns>
        protected static IQualifiedDouble PredicateCompliance(IQualifiedDouble source,
            IQualifiedDouble compliance, IQualifiedDouble powerCompliance)
        {
            // When power compliance is OFF, or the compliance is already below power / source, the
            // compliance is kept. For example, with 2 W at 10 V the limit is 0.2, so a compliance
            // of 0.1 is kept.
            if(IsPowerComplianceOff(powerCompliance.Value) ||
                AbsLessThan(compliance.Value, powerCompliance.Value / source.Value))
                return compliance;

            // The result is cloned so the caller's compliance object is left unchanged.
            IQualifiedDouble predicational = (IQualifiedDouble)compliance.Clone();
            // The compliance becomes the magnitude of power divided by source. For example, 2 W /
            // -10 V gives 0.2.
            predicational.Value = System.Math.Abs(powerCompliance.Value / source.Value);
            return predicational;
        }

        /// <summary>
        /// Predicates the current compliance of a SMU for the output pulse base value.
        /// </summary>
        /// <param name="traits">The traits of the SMU.</param>
        /// <param name="pulseBase">The output pulse base value in ampere.</param>
        /// <param name="pulsePeakCompliance">
        /// The current compliance of the output pulse peak in ampere.
        /// </param>
        /// <remarks>
        /// The current compliance conveys the maximum current that the SMU will allow to output.
        /// Setting the current compliance too low may cause the test system to interpret the
        /// normal current flow caused by normal load variations as a measurement error.
        /// </remarks>
        /// <returns>
        /// The current compliance predicated from the pulse base current value and
        /// the pulse peak compliance to prevent causing excessive power dissipation in an
        /// overheat condition.
        /// </returns>
        protected static IQualifiedDouble PredicatePulseBaseICompliance(SmuTraits traits,
            IQualifiedDouble pulseBase, IQualifiedDouble pulsePeakCompliance)
        {
            // The peak compliance is clipped to the smaller of two trait limits: one based on the
            // base value and one based on the peak compliance. AbsClip changes pulsePeakCompliance
            // in place.
            return AbsClip(pulsePeakCompliance,
                AbsMin(traits.GetMaxIPulseBaseForVCompliance(pulseBase.Value),
                traits.GetMaxIPulseBaseForIPulsePeak(pulsePeakCompliance.Value)));
        }

        /// <summary>
        /// Predicates the current compliance of a SMU for the output pulse base value.
        /// </summary>
        /// <param name="traits">The traits of the SMU.</param>
        /// <param name="pulseBase">The output pulse base value in ampere.</param>
        /// <param name="pulsePeakCompliance">
        /// The current compliance of the output pulse peak in ampere.
        /// </param>
        /// <param name="powerCompliance">
        /// The power compliance of the output pulse peak in watt, negative if the power
        /// compliance is off.
        /// </param>
        /// <returns>
        /// The current compliance predicated from the pulse base current value and
        /// the pulse peak compliance to prevent causing excessive power dissipation in an
        /// overheat condition.
        /// </returns>
        /// <seealso cref="PredicatePulseBaseICompliance(SmuTraits, IQualifiedDouble, IQualifiedDouble)"/>
        protected static IQualifiedDouble PredicatePulseBaseICompliance(SmuTraits traits,
            IQualifiedDouble pulseBase, IQualifiedDouble pulsePeakCompliance,
            IQualifiedDouble powerCompliance)
        {
            // The trait limit is applied first and the power limit second, so the power limit sees
            // the already clipped compliance.
            return PredicateCompliance(
                pulseBase,
                PredicatePulseBaseICompliance(traits, pulseBase, pulsePeakCompliance),
                powerCompliance);
        }

        /// <summary>
        /// Predicates the current compliance of a SMU for the output pulse base value.
        /// </summary>
        /// <param name="traits">The traits of the SMU.</param>
        /// <param name="pulseBase">The output pulse base value in volt.</param>
        /// <param name="pulsePeakCompliance">
        /// The voltage compliance of the output pulse peak in volt.
        /// </param>
        /// <remarks>
        /// The voltage compliance always limits the output range of the pulsed voltage when the
        /// specified voltage compliance is less than the predicated voltage compliance. The 
        /// voltage compliance predicated to be large enough to output the specified pulse peaks
        /// prevents the instruments from causing excessive power dissipation at an overheat
        /// condition. 
        /// </remarks>
        /// <returns>
        /// The voltage compliance predicated from the pulse base current value and the pulse peak
        /// compliance to prevent causing excessive power dissipation in an overheat condition.
        /// </returns>
        protected static IQualifiedDouble PredicatePulseBaseVCompliance(SmuTraits traits,
            IQualifiedDouble pulseBase, IQualifiedDouble pulsePeakCompliance)
        {
            // This mirrors the current case: the voltage peak compliance is clipped in place to
            // the smaller trait limit.
            return AbsClip(pulsePeakCompliance,
                AbsMin(traits.GetMaxVPulseBaseForICompliance(pulseBase.Value),
                    traits.GetMaxVPulseBaseForVPulsePeak(pulsePeakCompliance.Value)));
        }

        /// <summary>
        /// Predicates the current compliance of a SMU for the output pulse base value.
        /// </summary>
        /// <param name="traits">The traits of the SMU.</param>
        /// <param name="pulseBase">The output pulse base value in volt.</param>
        /// <param name="pulsePeakCompliance">
        /// The voltage compliance of the output pulse peak in volt.
        /// </param>
        /// <param name="powerCompliance">
        /// The power compliance of the output pulse peak in watt, negative if the power
        /// compliance is off.
        /// </param>
        /// <returns>
        /// The voltage compliance predicated from the pulse base current value and the pulse peak
        /// compliance and the effective power compliance to prevent causing excessive power
        /// dissipation in an overheat condition.
        /// </returns>
        /// <seealso cref="PredicatePulseBaseVCompliance(SmuTraits, IQualifiedDouble, IQualifiedDouble)"/>
        protected static IQualifiedDouble PredicatePulseBaseVCompliance(SmuTraits traits,
            IQualifiedDouble pulseBase, IQualifiedDouble pulsePeakCompliance,
            IQualifiedDouble powerCompliance)
        {
            // The trait clip comes before the power compliance check, as in the current version.
            return PredicateCompliance(
                pulseBase,
                PredicatePulseBaseVCompliance(traits, pulseBase, pulsePeakCompliance),
                powerCompliance);
        }

        /// <summary>
        /// Verifies the given power compliance.
        /// </summary>
        /// <param name="traits">The SMU traits of the corresponding SMU.</param>
        /// <param name="value">The power compliance in watt.</param>
        /// <returns>The power compliance applied.</returns>
        protected static double VerifyPowerCompliance(SmuTraits traits, double value)
        {
            // A nonzero, non-NaN value is rejected on SMUs without power compliance, while OFF is
            // always accepted.
            if(!traits.PowerComplianceApplicable && !IsPowerComplianceOff(value))
                throw new Spa.Primitives.ServiceInterface.SmuPwrCmpNotSupportedException(
                    traits.Qualifier.Name);

            // The sign is dropped and NaN becomes 0, so -1.5 W is checked and returned as 1.5.
            value = double.IsNaN(value) ? 0 : System.Math.Abs(value);
            double maxComplaince = traits.MaxPower;

            // The range check runs after the sign is removed, so large negative values are
            // rejected too.
            if(value > maxComplaince)
                throw new Spa.Primitives.ServiceInterface.SmuPwrCmpOutOfRangeException(
                    traits.Qualifier.Name, maxComplaince);

            return value;
        }

        /// <summary>
        /// Determines whether the given power compliance means the power compliance 'OFF'.
        /// </summary>
        /// <param name="value">The power compliance value in watt.</param>
        /// <returns>
        /// <c>true</c> if the power compliance means 'OFF'; otherwise, <c>false</c>.
        /// </returns>
        protected static bool IsPowerComplianceOff(double value)
        { return value == 0 || double.IsNaN(value); }

        /// <summary>
        /// Determines whether the given symbol means the power compliance 'OFF'.
        /// </summary>
        /// <param name="symbol">The symbol.</param>
        /// <returns>
        /// <c>true</c> if the symbol means the power compliance 'OFF'; otherwise, 
        /// <c>false</c>.
        /// </returns>
        protected static bool IsPowerComplianceOff(string symbol)
        {
            // Only surrounding whitespace is ignored; the comparison is case-sensitive, so "off"
            // is not OFF.
            return symbol != null && symbol.Trim() == PwrCmpOff; 
        }
    }
}
