namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    using Agilent.B1500.DataModels;
    using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives;

    /// <summary>
    /// Cs - Rs
    /// </summary>
    class CsRsImpedanceModeMapper : ImpedanceModeMapper
    {
        /// <summary>Gets measurement channel name for the present primary parameter.</summary>
        public override string MeasLabelA
        {
            // The Cp-Rp, Cs-D and Cs-Q mappers return this same label, so the series model is not
            // visible here; only the converter chosen below sets it.
            get { return Labels.CLabel; }
        }

        /// <summary>Gets measurement channel name for the present secondary parameter.</summary>
        public override string MeasLabelB
        {
            // The Cp-Rp, Lp-Rp and Ls-Rs mappers return the same resistance label.
            get { return Labels.RLabel; }
        }

        /// <summary>Gets the name of meas A data.</summary>
        /// <param name="setting"><see cref="CmuImpedanceModeSetting"/> to be processed.</param>
        /// <returns>Name of meas A data.</returns>
        public override string GetMeasNameA(CmuImpedanceModeSetting setting)
        {
            // CName is shared by all four capacitance modes, so this name also appears after
            // switching to Cp-Rp, Cs-D or Cs-Q.
            return setting.CName;
        }

        /// <summary>Set the name of meas A data.</summary>
        /// <param name="setting"><see cref="CmuImpedanceModeSetting"/> to be processed.</param>
        /// <param name="name">Name.</param>
        public override void SetMeasNameA(CmuImpedanceModeSetting setting, string name)
        {
            // This must stay paired with GetMeasNameA on the same property, or a stored name is
            // lost on read.
            setting.CName = name;
        }

        /// <summary>Gets the name of meas B data.</summary>
        /// <param name="setting"><see cref="CmuImpedanceModeSetting"/> to be processed.</param>
        /// <returns>Name of meas B data.</returns>
        public override string GetMeasNameB(CmuImpedanceModeSetting setting)
        {
            // RName is shared with the Cp-Rp, Lp-Rp and Ls-Rs modes, so a change here renames
            // their meas B too.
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
            // Series resistance uses the impedance unit, the same unit the other resistance modes
            // use.
            get { return PhysicalUnit.Impedance; }
        }

        /// <summary>Gets the measurement range for meas A.</summary>
        public override QualifiedDoubleRange MeasRangeA
        {
            get
            {
                // A fresh range is returned on each read. Both bounds carry the same second
                // argument, 6, as every other mapper does.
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
            // CmuCsRsDataConverter makes this the series mode; replacing it with the Cp-Rp
            // converter would silently decode meas A as a parallel circuit.
            return new CmuCmReDataDecoder(dscr, new CmuCsRsDataConverter(getFrequency));
        }

        /// <summary>Creates the meas data decoder for meas A.</summary>
        /// <param name="dscr">Meas A data descriptor.</param>
        /// <param name="getFrequency">Method to get frequency for BC.</param>
        /// <param name="compensator">Impedance compensator.</param>
        /// <returns>Measurement data decoder for meas A.</returns>
        public override ChannelDataDecoder CreateMeasADataDecorder(DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency, IImpedanceCompensator compensator)
        {
            // This keeps the same converter type as the overload without a compensator, so adding
            // compensation never changes the mode.
            return new CmuCmReDataDecoder(dscr, new CmuCsRsDataConverter(getFrequency, compensator));
        }

        /// <summary>Creates the meas data decoder for meas B.</summary>
        /// <param name="dscr">Meas B data descriptor.</param>
        /// <param name="converter">Data converter.</param>
        /// <returns>Measurement data decoder for meas B.</returns>
        public override ChannelDataDecoder CreateMeasBDataDecorder(DatumDescriptor dscr, CmuCmDataConverter converter)
        {
            // Meas B gets the converter supplied by the caller instead of a new one, so this
            // mapper does not choose which converter meas B uses.
            return new CmuCmImDataDecoder(dscr, converter);
        }
    }
}
