/*
 * Defines nine ImpedanceModeMapper subclasses, one per measurement-mode pair. Each tells callers
 * how to label, name, unit, bound and decode the two values, A and B, handled in that mode. The
 * name getters and setters read or write a mode-specific field on the CmuImpedanceModeSetting
 * passed in, so the mappers hold no state and several mappers share the same setting fields. Range
 * properties build a new QualifiedDoubleRange from the static Ranges bounds on every read. For
 * decoding, the A factories build a mode-specific converter from a frequency delegate, optionally
 * with a compensator, and wrap it in a CmuCmReDataDecoder. The B factory wraps a caller-supplied
 * converter in a CmuCmImDataDecoder.
 */
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.AgB220xA.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Maps the R/X mode. Both values carry PhysicalUnit.Impedance, their names live in RName and
    /// XName, and decoding goes through CmuRXDataConverter.
    /// </summary>
    internal class RXImpedanceModeMapper : ImpedanceModeMapper
    {
        /// <summary>
        /// Label text comes from the shared Labels class, so a letter gets the same label in every
        /// mode that uses it. For example, GLabel is used by both GB and CpG.
        /// </summary>
        public override string MeasLabelA
        {
            get { return Labels.RLabel; }
        }

        public override string MeasLabelB
        {
            get { return Labels.XLabel; }
        }

        /// <summary>
        /// Reads setting.RName directly. A null setting throws NullReferenceException here and in
        /// every other getter and setter in this file, since none of them checks its argument.
        /// </summary>
        public override string GetMeasNameA(CmuImpedanceModeSetting setting)
        {
            return setting.RName;
        }

        /// <summary>
        /// Writes only RName. Other fields of the setting are untouched, so setting A's name never
        /// clears or changes B's.
        /// </summary>
        public override void SetMeasNameA(CmuImpedanceModeSetting setting, string name)
        {
            setting.RName = name;
        }

        public override string GetMeasNameB(CmuImpedanceModeSetting setting)
        {
            return setting.XName;
        }

        public override void SetMeasNameB(CmuImpedanceModeSetting setting, string name)
        {
            setting.XName = name;
        }

        /// <summary>
        /// Unit of A. It is paired with MeasUntiB below; in this mode both report Impedance.
        /// </summary>
        public override PhysicalUnit MeasUnitA
        {
            get { return PhysicalUnit.Impedance; }
        }

        /// <summary>
        /// Same unit as A here. In the Th modes and the Cp modes the two units differ.
        /// </summary>
        public override PhysicalUnit MeasUntiB
        {
            get { return PhysicalUnit.Impedance; }
        }

        /// <summary>
        /// Built anew on each read from Ranges.RRange.Min and Max, each wrapped in a
        /// QualifiedDouble with 6, 0.0 and a fresh ValidValidityQualifier. Nothing is cached, so
        /// the result reflects Ranges.RRange as it stands when the property is read.
        /// </summary>
        public override QualifiedDoubleRange MeasRangeA
        {
            get
            {
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.RRange.Min, 6, 0.0, new ValidValidityQualifier()),
                    new QualifiedDouble(Ranges.RRange.Max, 6, 0.0, new ValidValidityQualifier())
                );
            }
        }

        /// <summary>
        /// Same construction as MeasRangeA, but bounded by Ranges.XRange.
        /// </summary>
        public override QualifiedDoubleRange MeasRangeB
        {
            get
            {
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.XRange.Min, 6, 0.0, new ValidValidityQualifier()),
                    new QualifiedDouble(Ranges.XRange.Max, 6, 0.0, new ValidValidityQualifier())
                );
            }
        }

        /// <summary>
        /// Each call creates its own CmuRXDataConverter around getFrequency, so no two decoders
        /// from this factory share a converter. The mode-specific conversion for A comes only from
        /// which converter class is chosen here.
        /// </summary>
        public override ChannelDataDecoder CreateMeasADataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency)
        {
            return new CmuCmReDataDecoder(dscr, new CmuRXDataConverter(getFrequency));
        }

        /// <summary>
        /// Differs from the overload above only in handing compensator to the converter's
        /// constructor. The decoder type is the same, so the choice of overload alone decides
        /// whether a compensator reaches the conversion.
        /// </summary>
        public override ChannelDataDecoder CreateMeasADataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency, IImpedanceCompensator compensator)
        {
            return new CmuCmReDataDecoder(dscr, new CmuRXDataConverter(getFrequency, compensator));
        }

        /// <summary>
        /// Builds no converter of its own. B is decoded with whatever CmuCmDataConverter the caller
        /// supplies, and this body is the same in all nine mappers, so any mode-specific behaviour
        /// for B depends on that argument.
        /// </summary>
        public override ChannelDataDecoder CreateMeasBDataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter converter)
        {
            return new CmuCmImDataDecoder(dscr, converter);
        }
    }


    /// <summary>
    /// Maps the G/B mode, with both values in PhysicalUnit.Admittance and names kept in GName and
    /// BName.
    /// </summary>
    internal class GBImpedanceModeMapper : ImpedanceModeMapper
    {
        public override string MeasLabelA
        {
            get { return Labels.GLabel; }
        }

        public override string MeasLabelB
        {
            get { return Labels.BLabel; }
        }

        public override string GetMeasNameA(CmuImpedanceModeSetting setting)
        {
            return setting.GName;
        }

        /// <summary>
        /// GName is also the field CpGImpedanceModeMapper writes for its value B. Renaming G here
        /// therefore renames it in CpG mode for the same setting object.
        /// </summary>
        public override void SetMeasNameA(CmuImpedanceModeSetting setting, string name)
        {
            setting.GName = name;
        }

        public override string GetMeasNameB(CmuImpedanceModeSetting setting)
        {
            return setting.BName;
        }

        public override void SetMeasNameB(CmuImpedanceModeSetting setting, string name)
        {
            setting.BName = name;
        }

        /// <summary>
        /// Admittance for both A and B. CpG reports its G value with the same unit.
        /// </summary>
        public override PhysicalUnit MeasUnitA
        {
            get { return PhysicalUnit.Admittance; }
        }

        public override PhysicalUnit MeasUntiB
        {
            get { return PhysicalUnit.Admittance; }
        }

        /// <summary>
        /// Bounded by Ranges.GRange, which CpG also uses for its value B, so G has the same limits
        /// in both modes.
        /// </summary>
        public override QualifiedDoubleRange MeasRangeA
        {
            get
            {
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.GRange.Min, 6, 0.0, new ValidValidityQualifier()),
                    new QualifiedDouble(Ranges.GRange.Max, 6, 0.0, new ValidValidityQualifier())
                );
            }
        }

        public override QualifiedDoubleRange MeasRangeB
        {
            get
            {
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.BRange.Min, 6, 0.0, new ValidValidityQualifier()),
                    new QualifiedDouble(Ranges.BRange.Max, 6, 0.0, new ValidValidityQualifier())
                );
            }
        }

        /// <summary>
        /// Same pattern as the R/X factory, but with CmuGBDataConverter as the mode-specific
        /// converter.
        /// </summary>
        public override ChannelDataDecoder CreateMeasADataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency)
        {
            return new CmuCmReDataDecoder(dscr, new CmuGBDataConverter(getFrequency));
        }

        public override ChannelDataDecoder CreateMeasADataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency, IImpedanceCompensator compensator)
        {
            return new CmuCmReDataDecoder(dscr, new CmuGBDataConverter(getFrequency, compensator));
        }

        public override ChannelDataDecoder CreateMeasBDataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter converter)
        {
            return new CmuCmImDataDecoder(dscr, converter);
        }
    }


    /// <summary>
    /// Maps Z with Th, where Th is reported as PhysicalUnit.Phase and bounded by Ranges.ThRange.
    /// ZThDegImpedanceModeMapper shares its labels and name fields but differs in B's unit, range
    /// and converter.
    /// </summary>
    internal class ZThImpedanceModeMapper : ImpedanceModeMapper
    {
        public override string MeasLabelA
        {
            get { return Labels.ZLabel; }
        }

        public override string MeasLabelB
        {
            get { return Labels.ThLabel; }
        }

        public override string GetMeasNameA(CmuImpedanceModeSetting setting)
        {
            return setting.ZName;
        }

        /// <summary>
        /// ZName is shared with ZThDeg. ThName, set by the next setter, is shared with ZThDeg, YTh
        /// and YThDeg. So a Th name set in any of those four modes is the one read here.
        /// </summary>
        public override void SetMeasNameA(CmuImpedanceModeSetting setting, string name)
        {
            setting.ZName = name;
        }

        public override string GetMeasNameB(CmuImpedanceModeSetting setting)
        {
            return setting.ThName;
        }

        public override void SetMeasNameB(CmuImpedanceModeSetting setting, string name)
        {
            setting.ThName = name;
        }

        public override PhysicalUnit MeasUnitA
        {
            get { return PhysicalUnit.Impedance; }
        }

        /// <summary>
        /// Phase here, against Angle in ZThDeg. Both use Labels.ThLabel, so the label alone does
        /// not tell the two modes apart.
        /// </summary>
        public override PhysicalUnit MeasUntiB
        {
            get { return PhysicalUnit.Phase; }
        }

        public override QualifiedDoubleRange MeasRangeA
        {
            get
            {
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.ZRange.Min, 6, 0.0, new ValidValidityQualifier()),
                    new QualifiedDouble(Ranges.ZRange.Max, 6, 0.0, new ValidValidityQualifier())
                );
            }
        }

        /// <summary>
        /// Ranges.ThRange with 6 as the second argument, the same as the Y-Th mode. The degree
        /// variants use ThDegRange with 3.
        /// </summary>
        public override QualifiedDoubleRange MeasRangeB
        {
            get
            {
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.ThRange.Min, 6, 0.0, new ValidValidityQualifier()),
                    new QualifiedDouble(Ranges.ThRange.Max, 6, 0.0, new ValidValidityQualifier())
                );
            }
        }

        /// <summary>
        /// Creates a CmuZThDataConverter, which is the only decoding difference from ZThDeg on the
        /// A side.
        /// </summary>
        public override ChannelDataDecoder CreateMeasADataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency)
        {
            return new CmuCmReDataDecoder(dscr, new CmuZThDataConverter(getFrequency));
        }

        public override ChannelDataDecoder CreateMeasADataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency, IImpedanceCompensator compensator)
        {
            return new CmuCmReDataDecoder(dscr, new CmuZThDataConverter(getFrequency, compensator));
        }

        public override ChannelDataDecoder CreateMeasBDataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter converter)
        {
            return new CmuCmImDataDecoder(dscr, converter);
        }
    }


    /// <summary>
    /// Degree variant of Z-Th. A keeps ZName, ZRange and Impedance, and B moves to
    /// PhysicalUnit.Angle, Ranges.ThDegRange and CmuZThDegDataConverter.
    /// </summary>
    internal class ZThDegImpedanceModeMapper : ImpedanceModeMapper
    {
        public override string MeasLabelA
        {
            get { return Labels.ZLabel; }
        }

        public override string MeasLabelB
        {
            get { return Labels.ThLabel; }
        }

        /// <summary>
        /// Same field as ZTh mode. If ZName is "Z1" and the mode changes from ZTh to ZThDeg, A is
        /// still named "Z1"; a change to YTh would instead read YName and keep only ThName.
        /// </summary>
        public override string GetMeasNameA(CmuImpedanceModeSetting setting)
        {
            return setting.ZName;
        }

        public override void SetMeasNameA(CmuImpedanceModeSetting setting, string name)
        {
            setting.ZName = name;
        }

        public override string GetMeasNameB(CmuImpedanceModeSetting setting)
        {
            return setting.ThName;
        }

        public override void SetMeasNameB(CmuImpedanceModeSetting setting, string name)
        {
            setting.ThName = name;
        }

        public override PhysicalUnit MeasUnitA
        {
            get { return PhysicalUnit.Impedance; }
        }

        /// <summary>
        /// Angle rather than Phase. This unit, MeasRangeB and the converter class are the only
        /// members that differ from ZTh.
        /// </summary>
        public override PhysicalUnit MeasUntiB
        {
            get { return PhysicalUnit.Angle; }
        }

        public override QualifiedDoubleRange MeasRangeA
        {
            get
            {
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.ZRange.Min, 6, 0.0, new ValidValidityQualifier()),
                    new QualifiedDouble(Ranges.ZRange.Max, 6, 0.0, new ValidValidityQualifier())
                );
            }
        }

        /// <summary>
        /// Uses Ranges.ThDegRange and passes 3 as the second QualifiedDouble argument, where the
        /// non-degree modes pass 6. YThDeg does the same.
        /// </summary>
        public override QualifiedDoubleRange MeasRangeB
        {
            get
            {
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.ThDegRange.Min, 3, 0.0, new ValidValidityQualifier()),
                    new QualifiedDouble(Ranges.ThDegRange.Max, 3, 0.0, new ValidValidityQualifier())
                );
            }
        }

        /// <summary>
        /// Uses CmuZThDegDataConverter, so a Z reading decoded for this mode goes through a
        /// different converter than in ZTh, even though A's unit and range are the same.
        /// </summary>
        public override ChannelDataDecoder CreateMeasADataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency)
        {
            return new CmuCmReDataDecoder(dscr, new CmuZThDegDataConverter(getFrequency));
        }

        public override ChannelDataDecoder CreateMeasADataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency, IImpedanceCompensator compensator)
        {
            return new CmuCmReDataDecoder(dscr, new CmuZThDegDataConverter(getFrequency, compensator));
        }

        public override ChannelDataDecoder CreateMeasBDataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter converter)
        {
            return new CmuCmImDataDecoder(dscr, converter);
        }
    }


    /// <summary>
    /// Maps Y with Th. A is in PhysicalUnit.Admittance and bounded by Ranges.YRange, and B follows
    /// ZTh's Phase unit and ThRange.
    /// </summary>
    internal class YThImpedanceModeMapper : ImpedanceModeMapper
    {
        public override string MeasLabelA
        {
            get { return Labels.YLabel; }
        }

        public override string MeasLabelB
        {
            get { return Labels.ThLabel; }
        }

        /// <summary>
        /// YName is shared with YThDeg, so both Y modes show the same A name for one setting
        /// object.
        /// </summary>
        public override string GetMeasNameA(CmuImpedanceModeSetting setting)
        {
            return setting.YName;
        }

        public override void SetMeasNameA(CmuImpedanceModeSetting setting, string name)
        {
            setting.YName = name;
        }

        public override string GetMeasNameB(CmuImpedanceModeSetting setting)
        {
            return setting.ThName;
        }

        public override void SetMeasNameB(CmuImpedanceModeSetting setting, string name)
        {
            setting.ThName = name;
        }

        public override PhysicalUnit MeasUnitA
        {
            get { return PhysicalUnit.Admittance; }
        }

        /// <summary>
        /// Phase, matching ZTh. The degree variant below uses Angle.
        /// </summary>
        public override PhysicalUnit MeasUntiB
        {
            get { return PhysicalUnit.Phase; }
        }

        public override QualifiedDoubleRange MeasRangeA
        {
            get
            {
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.YRange.Min, 6, 0.0, new ValidValidityQualifier()),
                    new QualifiedDouble(Ranges.YRange.Max, 6, 0.0, new ValidValidityQualifier())
                );
            }
        }

        public override QualifiedDoubleRange MeasRangeB
        {
            get
            {
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.ThRange.Min, 6, 0.0, new ValidValidityQualifier()),
                    new QualifiedDouble(Ranges.ThRange.Max, 6, 0.0, new ValidValidityQualifier())
                );
            }
        }

        /// <summary>
        /// Decoding for A goes through CmuYThDataConverter, built fresh per call.
        /// </summary>
        public override ChannelDataDecoder CreateMeasADataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency)
        {
            return new CmuCmReDataDecoder(dscr, new CmuYThDataConverter(getFrequency));
        }

        public override ChannelDataDecoder CreateMeasADataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency, IImpedanceCompensator compensator)
        {
            return new CmuCmReDataDecoder(dscr, new CmuYThDataConverter(getFrequency, compensator));
        }

        public override ChannelDataDecoder CreateMeasBDataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter converter)
        {
            return new CmuCmImDataDecoder(dscr, converter);
        }
    }


    /// <summary>
    /// Degree variant of Y-Th. It shares YName and ThName with YTh but reports B as Angle, bounded
    /// by ThDegRange.
    /// </summary>
    internal class YThDegImpedanceModeMapper : ImpedanceModeMapper
    {
        public override string MeasLabelA
        {
            get { return Labels.YLabel; }
        }

        public override string MeasLabelB
        {
            get { return Labels.ThLabel; }
        }

        public override string GetMeasNameA(CmuImpedanceModeSetting setting)
        {
            return setting.YName;
        }

        public override void SetMeasNameA(CmuImpedanceModeSetting setting, string name)
        {
            setting.YName = name;
        }

        public override string GetMeasNameB(CmuImpedanceModeSetting setting)
        {
            return setting.ThName;
        }

        public override void SetMeasNameB(CmuImpedanceModeSetting setting, string name)
        {
            setting.ThName = name;
        }

        public override PhysicalUnit MeasUnitA
        {
            get { return PhysicalUnit.Admittance; }
        }

        public override PhysicalUnit MeasUntiB
        {
            // Angle, as in ZThDeg. Both degree modes pair Angle with the ThDegRange bounds.
            get { return PhysicalUnit.Angle; }
        }

        public override QualifiedDoubleRange MeasRangeA
        {
            get
            {
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.YRange.Min, 6, 0.0, new ValidValidityQualifier()),
                    new QualifiedDouble(Ranges.YRange.Max, 6, 0.0, new ValidValidityQualifier())
                );
            }
        }

        /// <summary>
        /// Second argument 3, as in ZThDeg's MeasRangeB.
        /// </summary>
        public override QualifiedDoubleRange MeasRangeB
        {
            get
            {
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.ThDegRange.Min, 3, 0.0, new ValidValidityQualifier()),
                    new QualifiedDouble(Ranges.ThDegRange.Max, 3, 0.0, new ValidValidityQualifier())
                );
            }
        }

        /// <summary>
        /// CmuYThDegDataConverter is built here; the compensated overload below passes the
        /// compensator to the same converter type.
        /// </summary>
        public override ChannelDataDecoder CreateMeasADataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency)
        {
            return new CmuCmReDataDecoder(dscr, new CmuYThDegDataConverter(getFrequency));
        }

        public override ChannelDataDecoder CreateMeasADataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency, IImpedanceCompensator compensator)
        {
            return new CmuCmReDataDecoder(dscr, new CmuYThDegDataConverter(getFrequency, compensator));
        }

        public override ChannelDataDecoder CreateMeasBDataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter converter)
        {
            return new CmuCmImDataDecoder(dscr, converter);
        }
    }


    /// <summary>
    /// Maps Cp with G. A is PhysicalUnit.Capacitance bounded by Ranges.CRange, and B is G in
    /// Admittance bounded by Ranges.GRange.
    /// </summary>
    internal class CpGImpedanceModeMapper : ImpedanceModeMapper
    {
        public override string MeasLabelA
        {
            get { return Labels.CLabel; }
        }

        public override string MeasLabelB
        {
            get { return Labels.GLabel; }
        }

        public override string GetMeasNameA(CmuImpedanceModeSetting setting)
        {
            return setting.CName;
        }

        public override void SetMeasNameA(CmuImpedanceModeSetting setting, string name)
        {
            setting.CName = name;
        }

        public override string GetMeasNameB(CmuImpedanceModeSetting setting)
        {
            return setting.GName;
        }

        /// <summary>
        /// Writes GName, which GB mode uses for its value A. A G name set here shows up as GB's A
        /// name on the same setting.
        /// </summary>
        public override void SetMeasNameB(CmuImpedanceModeSetting setting, string name)
        {
            setting.GName = name;
        }

        public override PhysicalUnit MeasUnitA
        {
            get { return PhysicalUnit.Capacitance; }
        }

        /// <summary>
        /// Admittance for G, the same unit GB gives it.
        /// </summary>
        public override PhysicalUnit MeasUntiB
        {
            get { return PhysicalUnit.Admittance; }
        }

        public override QualifiedDoubleRange MeasRangeA
        {
            get
            {
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.CRange.Min, 6, 0.0, new ValidValidityQualifier()),
                    new QualifiedDouble(Ranges.CRange.Max, 6, 0.0, new ValidValidityQualifier())
                );
            }
        }

        /// <summary>
        /// GRange bounds, identical to GB's MeasRangeA, so G is checked against one set of limits
        /// whichever mode reports it.
        /// </summary>
        public override QualifiedDoubleRange MeasRangeB
        {
            get
            {
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.GRange.Min, 6, 0.0, new ValidValidityQualifier()),
                    new QualifiedDouble(Ranges.GRange.Max, 6, 0.0, new ValidValidityQualifier())
                );
            }
        }

        /// <summary>
        /// CmuCpGDataConverter builds the A decoder. The B decoder still depends only on the
        /// converter passed to CreateMeasBDataDecorder.
        /// </summary>
        public override ChannelDataDecoder CreateMeasADataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency)
        {
            return new CmuCmReDataDecoder(dscr, new CmuCpGDataConverter(getFrequency));
        }

        public override ChannelDataDecoder CreateMeasADataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency, IImpedanceCompensator compensator)
        {
            return new CmuCmReDataDecoder(dscr, new CmuCpGDataConverter(getFrequency, compensator));
        }

        public override ChannelDataDecoder CreateMeasBDataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter converter)
        {
            return new CmuCmImDataDecoder(dscr, converter);
        }
    }


    /// <summary>
    /// Maps Cp with D. It shares CName and CRange with CpG and CpQ and reports D with
    /// PhysicalUnit.None.
    /// </summary>
    internal class CpDImpedanceModeMapper : ImpedanceModeMapper
    {
        public override string MeasLabelA
        {
            get { return Labels.CLabel; }
        }

        public override string MeasLabelB
        {
            get { return Labels.DLabel; }
        }

        public override string GetMeasNameA(CmuImpedanceModeSetting setting)
        {
            return setting.CName;
        }

        public override void SetMeasNameA(CmuImpedanceModeSetting setting, string name)
        {
            setting.CName = name;
        }

        public override string GetMeasNameB(CmuImpedanceModeSetting setting)
        {
            // DName is written only by this mapper in this file, so no other mode here reads it.
            return setting.DName;
        }

        public override void SetMeasNameB(CmuImpedanceModeSetting setting, string name)
        {
            setting.DName = name;
        }

        public override PhysicalUnit MeasUnitA
        {
            get { return PhysicalUnit.Capacitance; }
        }

        /// <summary>
        /// PhysicalUnit.None for B, as in CpQ.
        /// </summary>
        public override PhysicalUnit MeasUntiB
        {
            get { return PhysicalUnit.None; }
        }

        public override QualifiedDoubleRange MeasRangeA
        {
            get
            {
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.CRange.Min, 6, 0.0, new ValidValidityQualifier()),
                    new QualifiedDouble(Ranges.CRange.Max, 6, 0.0, new ValidValidityQualifier())
                );
            }
        }

        /// <summary>
        /// Bounded by Ranges.DRange with the usual 6 and 0.0 arguments.
        /// </summary>
        public override QualifiedDoubleRange MeasRangeB
        {
            get
            {
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.DRange.Min, 6, 0.0, new ValidValidityQualifier()),
                    new QualifiedDouble(Ranges.DRange.Max, 6, 0.0, new ValidValidityQualifier())
                );
            }
        }

        /// <summary>
        /// Uses CmuCpDDataConverter.
        /// </summary>
        public override ChannelDataDecoder CreateMeasADataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency)
        {
            return new CmuCmReDataDecoder(dscr, new CmuCpDDataConverter(getFrequency));
        }

        public override ChannelDataDecoder CreateMeasADataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency, IImpedanceCompensator compensator)
        {
            return new CmuCmReDataDecoder(dscr, new CmuCpDDataConverter(getFrequency, compensator));
        }

        public override ChannelDataDecoder CreateMeasBDataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter converter)
        {
            return new CmuCmImDataDecoder(dscr, converter);
        }
    }


    /// <summary>
    /// Maps Cp with Q. A shares CName and CRange with the other Cp modes, and B is Q with
    /// PhysicalUnit.None and Ranges.QRange.
    /// </summary>
    internal class CpQImpedanceModeMapper : ImpedanceModeMapper
    {
        public override string MeasLabelA
        {
            get { return Labels.CLabel; }
        }

        public override string MeasLabelB
        {
            get { return Labels.QLabel; }
        }

        public override string GetMeasNameA(CmuImpedanceModeSetting setting)
        {
            return setting.CName;
        }

        public override void SetMeasNameA(CmuImpedanceModeSetting setting, string name)
        {
            setting.CName = name;
        }

        public override string GetMeasNameB(CmuImpedanceModeSetting setting)
        {
            // QName is used only by this mapper in this file.
            return setting.QName;
        }

        public override void SetMeasNameB(CmuImpedanceModeSetting setting, string name)
        {
            setting.QName = name;
        }

        public override PhysicalUnit MeasUnitA
        {
            get { return PhysicalUnit.Capacitance; }
        }

        /// <summary>
        /// None, the same as CpD's B unit.
        /// </summary>
        public override PhysicalUnit MeasUntiB
        {
            get { return PhysicalUnit.None; }
        }

        public override QualifiedDoubleRange MeasRangeA
        {
            get
            {
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.CRange.Min, 6, 0.0, new ValidValidityQualifier()),
                    new QualifiedDouble(Ranges.CRange.Max, 6, 0.0, new ValidValidityQualifier())
                );
            }
        }

        /// <summary>
        /// Ranges.QRange bounds, built fresh on every read like every other range here.
        /// </summary>
        public override QualifiedDoubleRange MeasRangeB
        {
            get
            {
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.QRange.Min, 6, 0.0, new ValidValidityQualifier()),
                    new QualifiedDouble(Ranges.QRange.Max, 6, 0.0, new ValidValidityQualifier())
                );
            }
        }

        /// <summary>
        /// Uses CmuCpQDataConverter; the overload below adds the compensator to the same converter
        /// type.
        /// </summary>
        public override ChannelDataDecoder CreateMeasADataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency)
        {
            return new CmuCmReDataDecoder(dscr, new CmuCpQDataConverter(getFrequency));
        }

        public override ChannelDataDecoder CreateMeasADataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency, IImpedanceCompensator compensator)
        {
            return new CmuCmReDataDecoder(dscr, new CmuCpQDataConverter(getFrequency, compensator));
        }

        /// <summary>
        /// Same caller-supplied-converter pattern as every other mapper's B factory.
        /// </summary>
        public override ChannelDataDecoder CreateMeasBDataDecorder(Agilent.B1500.DataModels.DatumDescriptor dscr, CmuCmDataConverter converter)
        {
            return new CmuCmImDataDecoder(dscr, converter);
        }
    }
}
