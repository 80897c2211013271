/*
 * Maps the Ls-D impedance mode. Measurement A is inductance and uses the L label, the L range and
 * the LName field of the setting. Measurement B is D, with no physical unit, the D label and
 * range, and the DName field. A decoders are CmuCmReDataDecoder instances wrapping a new
 * CmuLsDDataConverter built from the frequency callback and, in one overload, a compensator. B
 * decoders are CmuCmImDataDecoder instances that use the converter they are given.
 */
using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.AgB220xA.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	internal class LsDImpedanceModeMapper : ImpedanceModeMapper
	{
        public override string MeasLabelA { get { return Labels.LLabel; } }
        public override string MeasLabelB { get { return Labels.DLabel; } }

        public override string GetMeasNameA(CmuImpedanceModeSetting setting)
        {
            return setting.LName;
        }
        public override void SetMeasNameA(CmuImpedanceModeSetting setting, string name)
        {
            setting.LName = name;
        }
        public override string GetMeasNameB(CmuImpedanceModeSetting setting)
        {
            return setting.DName;
        }
        public override void SetMeasNameB(CmuImpedanceModeSetting setting, string name)
        {
            setting.DName = name;
        }

        public override PhysicalUnit MeasUnitA { get { return PhysicalUnit.Inductance; } }
        public override PhysicalUnit MeasUntiB { get { return PhysicalUnit.None; } }

        public override QualifiedDoubleRange MeasRangeA
        {
            get
            {
                // A new range object is built on each read, from the limits in Ranges.LRange.
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.LRange.Min, 6, 0d, new ValidValidityQualifier()),
                    new QualifiedDouble(Ranges.LRange.Max, 6, 0d, new ValidValidityQualifier()));
            }
        }
        public override QualifiedDoubleRange MeasRangeB
        {
            get
            {
                // Follows the same pattern for B, using the limits in Ranges.DRange.
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.DRange.Min, 6, 0d, new ValidValidityQualifier()),
                    new QualifiedDouble(Ranges.DRange.Max, 6, 0d, new ValidValidityQualifier()));
            }
        }

        public override ChannelDataDecoder CreateMeasADataDecorder(DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency)
        {
            return new CmuCmReDataDecoder(dscr, new CmuLsDDataConverter(getFrequency));
        }
        /// <summary>
        /// Same as the overload above, except that the compensator is also handed to the converter.
        /// </summary>
        public override ChannelDataDecoder CreateMeasADataDecorder(DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency, IImpedanceCompensator compensator)
        {
            return new CmuCmReDataDecoder(dscr, new CmuLsDDataConverter(getFrequency, compensator));
        }
        /// <summary>
        /// Unlike the A decoders, no converter is built here. The caller's converter is used as
        /// given.
        /// </summary>
        public override ChannelDataDecoder CreateMeasBDataDecorder(DatumDescriptor dscr, CmuCmDataConverter converter)
        {
            return new CmuCmImDataDecoder(dscr, converter);
        }
    }
}
