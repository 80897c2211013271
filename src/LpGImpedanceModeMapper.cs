namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    using Agilent.B1500.DataModels;
    using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives;

    /// <summary>
    /// Lp - G
    /// </summary>
    class LpGImpedanceModeMapper : ImpedanceModeMapper
    {
        /// <summary>Gets measurement channel name for the present primary parameter.</summary>
        public override string MeasLabelA
        {
            // The Lp-D, Lp-Q, Lp-Rp and Ls-Rs mappers return this same label, so parallel and
            // series inductance look alike here.
            get { return Labels.LLabel; }
        }

        /// <summary>Gets measurement channel name for the present secondary parameter.</summary>
        public override string MeasLabelB
        {
            // Only this mapper returns the G label.
            get { return Labels.GLabel; }
        }

        /// <summary>Gets the name of meas A data.</summary>
        /// <param name="setting"><see cref="CmuImpedanceModeSetting"/> to be processed.</param>
        /// <returns>Name of meas A data.</returns>
        public override string GetMeasNameA(CmuImpedanceModeSetting setting)
        {
            // LName is shared by every inductance mode, so a name set here also appears in Lp-D,
            // Lp-Q, Lp-Rp and Ls-Rs.
            return setting.LName;
        }

        /// <summary>Set the name of meas A data.</summary>
        /// <param name="setting"><see cref="CmuImpedanceModeSetting"/> to be processed.</param>
        /// <param name="name">Name.</param>
        public override void SetMeasNameA(CmuImpedanceModeSetting setting, string name)
        {
            // This must write the property GetMeasNameA reads, so a set name round-trips.
            setting.LName = name;
        }

        /// <summary>Gets the name of meas B data.</summary>
        /// <param name="setting"><see cref="CmuImpedanceModeSetting"/> to be processed.</param>
        /// <returns>Name of meas B data.</returns>
        public override string GetMeasNameB(CmuImpedanceModeSetting setting)
        {
            // Only this mode reads GName, so renaming meas B here affects no other mode.
            return setting.GName;
        }

        /// <summary>Set the name of meas B data.</summary>
        /// <param name="setting"><see cref="CmuImpedanceModeSetting"/> to be processed.</param>
        /// <param name="name">Name.</param>
        public override void SetMeasNameB(CmuImpedanceModeSetting setting, string name)
        {
            // Keep this on the same field as GetMeasNameB, or the stored name is not read back.
            setting.GName = name;
        }

        /// <summary>Gets measurement physical unit for the present primary parameter.</summary>
        public override PhysicalUnit MeasUnitA
        {
            get { return PhysicalUnit.Inductance; }
        }

        /// <summary>Gets measurement physical unit for the present secondary parameter.</summary>
        public override PhysicalUnit MeasUntiB
        {
            // G is a conductance, so the admittance unit is used here; the resistance modes use
            // the impedance unit instead.
            get { return PhysicalUnit.Admittance; }
        }

        /// <summary>Gets the measurement range for meas A.</summary>
        public override QualifiedDoubleRange MeasRangeA
        {
            get
            {
                // A new range is built on every read. Both bounds carry the same second argument,
                // 6.
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.LRange.Min, 6),
                    new QualifiedDouble(Ranges.LRange.Max, 6));
            }
        }

        /// <summary>Gets the measurement range for meas B.</summary>
        public override QualifiedDoubleRange MeasRangeB
        {
            get
            {
                // Meas B is bounded by GRange; the resistance modes use RRange instead.
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.GRange.Min, 6),
                    new QualifiedDouble(Ranges.GRange.Max, 6));
            }
        }

        /// <summary>Creates the meas data decoder for meas A.</summary>
        /// <param name="dscr">Meas A data descriptor.</param>
        /// <param name="getFrequency">Method to get frequency for BC.</param>
        /// <returns>Measurement data decoder for meas A.</returns>
        public override ChannelDataDecoder CreateMeasADataDecorder(DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency)
        {
            // CmuLpGDataConverter makes meas A decode as Lp-G; using another mode's converter
            // would give the wrong quantities.
            return new CmuCmReDataDecoder(dscr, new CmuLpGDataConverter(getFrequency));
        }

        /// <summary>Creates the meas data decoder for meas A.</summary>
        /// <param name="dscr">Meas A data descriptor.</param>
        /// <param name="getFrequency">Method to get frequency for BC.</param>
        /// <param name="compensator">Impedance compensator.</param>
        /// <returns>Measurement data decoder for meas A.</returns>
        public override ChannelDataDecoder CreateMeasADataDecorder(DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency, IImpedanceCompensator compensator)
        {
            // This uses the same converter type as the uncompensated overload, so compensation
            // never changes the mode.
            return new CmuCmReDataDecoder(dscr, new CmuLpGDataConverter(getFrequency, compensator));
        }

        /// <summary>Creates the meas data decoder for meas B.</summary>
        /// <param name="dscr">Meas B data descriptor.</param>
        /// <param name="converter">Data converter.</param>
        /// <returns>Measurement data decoder for meas B.</returns>
        public override ChannelDataDecoder CreateMeasBDataDecorder(DatumDescriptor dscr, CmuCmDataConverter converter)
        {
            // Meas B decodes with the converter the caller passes; this mapper does not create
            // one.
            return new CmuCmImDataDecoder(dscr, converter);
        }
    }
}
