namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    using Agilent.B1500.DataModels;
    using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives;

    /// <summary>
    /// Cs - D
    /// </summary>
    class CsDImpedanceModeMapper : ImpedanceModeMapper
    {
        /// <summary>Gets measurement channel name for the present primary parameter.</summary>
        public override string MeasLabelA
        {
            // The Cp-Rp, Cs-Rs and Cs-Q mappers return this same label, so the label does not
            // identify the mode.
            get { return Labels.CLabel; }
        }

        /// <summary>Gets measurement channel name for the present secondary parameter.</summary>
        public override string MeasLabelB
        {
            // The Lp-D mapper shares the D label.
            get { return Labels.DLabel; }
        }

        /// <summary>Gets the name of meas A data.</summary>
        /// <param name="setting"><see cref="CmuImpedanceModeSetting"/> to be processed.</param>
        /// <returns>Name of meas A data.</returns>
        public override string GetMeasNameA(CmuImpedanceModeSetting setting)
        {
            // CName is shared across the capacitance modes, so a name set here also appears in
            // Cp-Rp, Cs-Rs and Cs-Q.
            return setting.CName;
        }

        /// <summary>Set the name of meas A data.</summary>
        /// <param name="setting"><see cref="CmuImpedanceModeSetting"/> to be processed.</param>
        /// <param name="name">Name.</param>
        public override void SetMeasNameA(CmuImpedanceModeSetting setting, string name)
        {
            // This must write the property GetMeasNameA reads, so a name round-trips through the
            // setting.
            setting.CName = name;
        }

        /// <summary>Gets the name of meas B data.</summary>
        /// <param name="setting"><see cref="CmuImpedanceModeSetting"/> to be processed.</param>
        /// <returns>Name of meas B data.</returns>
        public override string GetMeasNameB(CmuImpedanceModeSetting setting)
        {
            // DName is shared with Lp-D, so renaming meas B here renames it there too.
            return setting.DName;
        }

        /// <summary>Set the name of meas B data.</summary>
        /// <param name="setting"><see cref="CmuImpedanceModeSetting"/> to be processed.</param>
        /// <param name="name">Name.</param>
        public override void SetMeasNameB(CmuImpedanceModeSetting setting, string name)
        {
            // Keep this setter on the same field as GetMeasNameB, or the stored name is not the
            // one read back.
            setting.DName = name;
        }

        /// <summary>Gets measurement physical unit for the present primary parameter.</summary>
        public override PhysicalUnit MeasUnitA
        {
            get { return PhysicalUnit.Capacitance; }
        }

        /// <summary>Gets measurement physical unit for the present secondary parameter.</summary>
        public override PhysicalUnit MeasUntiB
        {
            // D is a ratio of two like quantities and has no unit, so None is returned instead of
            // a physical unit.
            get { return PhysicalUnit.None; }
        }

        /// <summary>Gets the measurement range for meas A.</summary>
        public override QualifiedDoubleRange MeasRangeA
        {
            get
            {
                // A new range is built on every read. Both bounds carry the same second argument,
                // 6.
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
                // Meas B is bounded by DRange, the range the Lp-D mapper also uses, not a
                // resistance range.
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.DRange.Min, 6),
                    new QualifiedDouble(Ranges.DRange.Max, 6));
            }
        }

        /// <summary>Creates the meas data decoder for meas A.</summary>
        /// <param name="dscr">Meas A data descriptor.</param>
        /// <param name="getFrequency">Method to get frequency for BC.</param>
        /// <returns>Measurement data decoder for meas A.</returns>
        public override ChannelDataDecoder CreateMeasADataDecorder(DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency)
        {
            // CmuCsDDataConverter is what makes meas A decode as Cs-D; a converter from another
            // mode would produce the wrong quantity.
            return new CmuCmReDataDecoder(dscr, new CmuCsDDataConverter(getFrequency));
        }

        /// <summary>Creates the meas data decoder for meas A.</summary>
        /// <param name="dscr">Meas A data descriptor.</param>
        /// <param name="getFrequency">Method to get frequency for BC.</param>
        /// <param name="compensator">Impedance compensator.</param>
        /// <returns>Measurement data decoder for meas A.</returns>
        public override ChannelDataDecoder CreateMeasADataDecorder(DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency, IImpedanceCompensator compensator)
        {
            // This uses the same converter type as the uncompensated overload, so compensation
            // does not change the mode.
            return new CmuCmReDataDecoder(dscr, new CmuCsDDataConverter(getFrequency, compensator));
        }

        /// <summary>Creates the meas data decoder for meas B.</summary>
        /// <param name="dscr">Meas B data descriptor.</param>
        /// <param name="converter">Data converter.</param>
        /// <returns>Measurement data decoder for meas B.</returns>
        public override ChannelDataDecoder CreateMeasBDataDecorder(DatumDescriptor dscr, CmuCmDataConverter converter)
        {
            // No converter is created for meas B; the caller passes one in and decides how it
            // relates to meas A.
            return new CmuCmImDataDecoder(dscr, converter);
        }
    }
}
