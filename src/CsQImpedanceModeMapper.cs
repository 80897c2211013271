namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    using Agilent.B1500.DataModels;
    using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives;

    /// <summary>
    /// Cs - Q
    /// </summary>
    class CsQImpedanceModeMapper : ImpedanceModeMapper
    {
        /// <summary>Gets measurement channel name for the present primary parameter.</summary>
        public override string MeasLabelA
        {
            // The Cp-Rp, Cs-Rs and Cs-D mappers return this same label, so it does not identify
            // the mode on its own.
            get { return Labels.CLabel; }
        }

        /// <summary>Gets measurement channel name for the present secondary parameter.</summary>
        public override string MeasLabelB
        {
            // The Lp-Q mapper shares the Q label.
            get { return Labels.QLabel; }
        }

        /// <summary>Gets the name of meas A data.</summary>
        /// <param name="setting"><see cref="CmuImpedanceModeSetting"/> to be processed.</param>
        /// <returns>Name of meas A data.</returns>
        public override string GetMeasNameA(CmuImpedanceModeSetting setting)
        {
            // CName is shared by all capacitance modes, so a name stored here also appears in
            // Cp-Rp, Cs-Rs and Cs-D.
            return setting.CName;
        }

        /// <summary>Set the name of meas A data.</summary>
        /// <param name="setting"><see cref="CmuImpedanceModeSetting"/> to be processed.</param>
        /// <param name="name">Name.</param>
        public override void SetMeasNameA(CmuImpedanceModeSetting setting, string name)
        {
            // This must write the property GetMeasNameA reads, so a name set here is the one read
            // back.
            setting.CName = name;
        }

        /// <summary>Gets the name of meas B data.</summary>
        /// <param name="setting"><see cref="CmuImpedanceModeSetting"/> to be processed.</param>
        /// <returns>Name of meas B data.</returns>
        public override string GetMeasNameB(CmuImpedanceModeSetting setting)
        {
            // QName is shared with Lp-Q, so renaming meas B here also renames it there.
            return setting.QName;
        }

        /// <summary>Set the name of meas B data.</summary>
        /// <param name="setting"><see cref="CmuImpedanceModeSetting"/> to be processed.</param>
        /// <param name="name">Name.</param>
        public override void SetMeasNameB(CmuImpedanceModeSetting setting, string name)
        {
            // Keep this paired with GetMeasNameB on QName, or the stored name is not read back.
            setting.QName = name;
        }

        /// <summary>Gets measurement physical unit for the present primary parameter.</summary>
        public override PhysicalUnit MeasUnitA
        {
            get { return PhysicalUnit.Capacitance; }
        }

        /// <summary>Gets measurement physical unit for the present secondary parameter.</summary>
        public override PhysicalUnit MeasUntiB
        {
            // Q is a ratio and has no unit, so None is returned. Q is the reciprocal of D, so D =
            // 0.01 gives Q = 100.
            get { return PhysicalUnit.None; }
        }

        /// <summary>Gets the measurement range for meas A.</summary>
        public override QualifiedDoubleRange MeasRangeA
        {
            get
            {
                // A new range is returned on each read. Both bounds take the same second argument,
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
                // Meas B is bounded by QRange, the same range the Lp-Q mapper uses.
                return new QualifiedDoubleRange(
                    new QualifiedDouble(Ranges.QRange.Min, 6),
                    new QualifiedDouble(Ranges.QRange.Max, 6));
            }
        }

        /// <summary>Creates the meas data decoder for meas A.</summary>
        /// <param name="dscr">Meas A data descriptor.</param>
        /// <param name="getFrequency">Method to get frequency for BC.</param>
        /// <returns>Measurement data decoder for meas A.</returns>
        public override ChannelDataDecoder CreateMeasADataDecorder(DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency)
        {
            // CmuCsQDataConverter is the only mode-specific step in decoding meas A; a mismatched
            // converter would decode another mode's quantities.
            return new CmuCmReDataDecoder(dscr, new CmuCsQDataConverter(getFrequency));
        }

        /// <summary>Creates the meas data decoder for meas A.</summary>
        /// <param name="dscr">Meas A data descriptor.</param>
        /// <param name="getFrequency">Method to get frequency for BC.</param>
        /// <param name="compensator">Impedance compensator.</param>
        /// <returns>Measurement data decoder for meas A.</returns>
        public override ChannelDataDecoder CreateMeasADataDecorder(DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency, IImpedanceCompensator compensator)
        {
            // This keeps the same converter type as the uncompensated overload, so compensated
            // results stay in Cs-Q.
            return new CmuCmReDataDecoder(dscr, new CmuCsQDataConverter(getFrequency, compensator));
        }

        /// <summary>Creates the meas data decoder for meas B.</summary>
        /// <param name="dscr">Meas B data descriptor.</param>
        /// <param name="converter">Data converter.</param>
        /// <returns>Measurement data decoder for meas B.</returns>
        public override ChannelDataDecoder CreateMeasBDataDecorder(DatumDescriptor dscr, CmuCmDataConverter converter)
        {
            // Meas B uses whatever converter the caller passes; none is built here.
            return new CmuCmImDataDecoder(dscr, converter);
        }
    }
}
