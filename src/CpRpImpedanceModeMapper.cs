namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    using Agilent.B1500.DataModels;
    using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives;

    /// <summary>
    /// Cp - Rp
    /// </summary>
    class CpRpImpedanceModeMapper : ImpedanceModeMapper
    {
        /// <summary>Gets measurement channel name for the present primary parameter.</summary>
        public override string MeasLabelA
        {
            // The Cs-Rs, Cs-D and Cs-Q mappers return this same label, so the label alone does not
            // tell parallel from series; only the converter chosen below does.
            get { return Labels.CLabel; }
        }

        /// <summary>Gets measurement channel name for the present secondary parameter.</summary>
        public override string MeasLabelB
        {
            // The Cs-Rs, Lp-Rp and Ls-Rs mappers share this resistance label.
            get { return Labels.RLabel; }
        }

        /// <summary>Gets the name of meas A data.</summary>
        /// <param name="setting"><see cref="CmuImpedanceModeSetting"/> to be processed.</param>
        /// <returns>Name of meas A data.</returns>
        public override string GetMeasNameA(CmuImpedanceModeSetting setting)
        {
            // CName is the one name field for every capacitance mode, so a name stored here also
            // appears in the Cs-Rs, Cs-D and Cs-Q modes.
            return setting.CName;
        }

        /// <summary>Set the name of meas A data.</summary>
        /// <param name="setting"><see cref="CmuImpedanceModeSetting"/> to be processed.</param>
        /// <param name="name">Name.</param>
        public override void SetMeasNameA(CmuImpedanceModeSetting setting, string name)
        {
            // This must write the property that GetMeasNameA reads, or a name that was set would
            // never be read back.
            setting.CName = name;
        }

        /// <summary>Gets the name of meas B data.</summary>
        /// <param name="setting"><see cref="CmuImpedanceModeSetting"/> to be processed.</param>
        /// <returns>Name of meas B data.</returns>
        public override string GetMeasNameB(CmuImpedanceModeSetting setting)
        {
            // RName is shared with the other resistance modes, so renaming meas B here also
            // renames it there.
            return setting.RName;
        }

        /// <summary>Set the name of meas B data.</summary>
        /// <param name="setting"><see cref="CmuImpedanceModeSetting"/> to be processed.</param>
        /// <param name="name">Name.</param>
        public override void SetMeasNameB(CmuImpedanceModeSetting setting, string name)
        {
            setting.RName = name;
        }

        /// <summary>Gets measurement physical unit for the present primary parameter.</summary>
        public override PhysicalUnit MeasUnitA
        {
            get { return PhysicalUnit.Capacitance; }
        }

        /// <summary>Gets measurement physical unit for the present secondary parameter.</summary>
        public override PhysicalUnit MeasUntiB
        {
            // Resistance is reported in the impedance unit, as in the Cs-Rs, Lp-Rp and Ls-Rs
            // mappers.
            get { return PhysicalUnit.Impedance; }
        }

        /// <summary>Gets the measurement range for meas A.</summary>
        public override QualifiedDoubleRange MeasRangeA
        {
            get
            {
                // A new range is built on every read, so no two callers share one instance. Both
                // bounds take the same second argument, 6.
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.CRange.Min, 6),
                    new QualifiedDouble(Ranges.CRange.Max, 6));
            }
        }

        /// <summary>Gets the measurement range for meas B.</summary>
        public override QualifiedDoubleRange MeasRangeB
        {
            get
            {
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.RRange.Min, 6),
                    new QualifiedDouble(Ranges.RRange.Max, 6));
            }
        }

        /// <summary>Creates the meas data decoder for meas A.</summary>
        /// <param name="dscr">Meas A data descriptor.</param>
        /// <param name="getFrequency">Method to get frequency for BC.</param>
        /// <returns>Measurement data decoder for meas A.</returns>
        public override ChannelDataDecoder CreateMeasADataDecorder(DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency)
        {
            // CmuCpRpDataConverter is the only mode-specific step here; a converter from another
            // mode would decode meas A in the wrong equivalent circuit.
            return new CmuCmReDataDecoder(dscr, new CmuCpRpDataConverter(getFrequency));
        }

        /// <summary>Creates the meas data decoder for meas A.</summary>
        /// <param name="dscr">Meas A data descriptor.</param>
        /// <param name="getFrequency">Method to get frequency for BC.</param>
        /// <param name="compensator">Impedance compensator.</param>
        /// <returns>Measurement data decoder for meas A.</returns>
        public override ChannelDataDecoder CreateMeasADataDecorder(DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency, IImpedanceCompensator compensator)
        {
            // This uses the same converter type as the overload without a compensator, so
            // compensated and uncompensated data stay in the Cp-Rp mode.
            return new CmuCmReDataDecoder(dscr, new CmuCpRpDataConverter(getFrequency, compensator));
        }

        /// <summary>Creates the meas data decoder for meas B.</summary>
        /// <param name="dscr">Meas B data descriptor.</param>
        /// <param name="converter">Data converter.</param>
        /// <returns>Measurement data decoder for meas B.</returns>
        public override ChannelDataDecoder CreateMeasBDataDecorder(DatumDescriptor dscr, CmuCmDataConverter converter)
        {
            // No converter is built for meas B; it decodes with whatever converter the caller
            // passes, so the caller decides how it pairs with meas A.
            return new CmuCmImDataDecoder(dscr, converter);
        }
    }
}
