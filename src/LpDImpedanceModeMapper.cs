namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    using Agilent.B1500.DataModels;
    using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives;

    /// <summary>
    /// Lp - D
    /// </summary>
    class LpDImpedanceModeMapper : ImpedanceModeMapper
    {
        /// <summary>Gets measurement channel name for the present primary parameter.</summary>
        public override string MeasLabelA
        {
            // The other inductance mappers return this same label, so the label does not show
            // which mode is active.
            get { return Labels.LLabel; }
        }

        /// <summary>Gets measurement channel name for the present secondary parameter.</summary>
        public override string MeasLabelB
        {
            // The Cs-D mapper shares the D label.
            get { return Labels.DLabel; }
        }

        /// <summary>Gets the name of meas A data.</summary>
        /// <param name="setting"><see cref="CmuImpedanceModeSetting"/> to be processed.</param>
        /// <returns>Name of meas A data.</returns>
        public override string GetMeasNameA(CmuImpedanceModeSetting setting)
        {
            // LName is shared by all inductance modes, so a name set here also appears in Lp-G,
            // Lp-Q, Lp-Rp and Ls-Rs.
            return setting.LName;
        }

        /// <summary>Set the name of meas A data.</summary>
        /// <param name="setting"><see cref="CmuImpedanceModeSetting"/> to be processed.</param>
        /// <param name="name">Name.</param>
        public override void SetMeasNameA(CmuImpedanceModeSetting setting, string name)
        {
            // This must write the property GetMeasNameA reads, or the stored name is lost.
            setting.LName = name;
        }

        /// <summary>Gets the name of meas B data.</summary>
        /// <param name="setting"><see cref="CmuImpedanceModeSetting"/> to be processed.</param>
        /// <returns>Name of meas B data.</returns>
        public override string GetMeasNameB(CmuImpedanceModeSetting setting)
        {
            // DName is shared with Cs-D, so renaming meas B here renames it there as well.
            return setting.DName;
        }

        /// <summary>Set the name of meas B data.</summary>
        /// <param name="setting"><see cref="CmuImpedanceModeSetting"/> to be processed.</param>
        /// <param name="name">Name.</param>
        public override void SetMeasNameB(CmuImpedanceModeSetting setting, string name)
        {
            // Keep this paired with GetMeasNameB on DName so the name round-trips.
            setting.DName = name;
        }

        /// <summary>Gets measurement physical unit for the present primary parameter.</summary>
        public override PhysicalUnit MeasUnitA
        {
            get { return PhysicalUnit.Inductance; }
        }

        /// <summary>Gets measurement physical unit for the present secondary parameter.</summary>
        public override PhysicalUnit MeasUntiB
        {
            // D is a unitless ratio, so None is returned and no physical unit is attached.
            get { return PhysicalUnit.None; }
        }

        /// <summary>Gets the measurement range for meas A.</summary>
        public override QualifiedDoubleRange MeasRangeA
        {
            get
            {
                // A fresh range is returned on every read. Both bounds take the same second
                // argument, 6.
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
                // Meas B is bounded by DRange, the same range the Cs-D mapper uses.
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
            // CmuLpDDataConverter is the only step that ties meas A to Lp-D; a converter from
            // another mode would decode the wrong quantity.
            return new CmuCmReDataDecoder(dscr, new CmuLpDDataConverter(getFrequency));
        }

        /// <summary>Creates the meas data decoder for meas A.</summary>
        /// <param name="dscr">Meas A data descriptor.</param>
        /// <param name="getFrequency">Method to get frequency for BC.</param>
        /// <param name="compensator">Impedance compensator.</param>
        /// <returns>Measurement data decoder for meas A.</returns>
        public override ChannelDataDecoder CreateMeasADataDecorder(DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency, IImpedanceCompensator compensator)
        {
            // This keeps the same converter type as the uncompensated overload, so compensated
            // data stay in the Lp-D mode.
            return new CmuCmReDataDecoder(dscr, new CmuLpDDataConverter(getFrequency, compensator));
        }

        /// <summary>Creates the meas data decoder for meas B.</summary>
        /// <param name="dscr">Meas B data descriptor.</param>
        /// <param name="converter">Data converter.</param>
        /// <returns>Measurement data decoder for meas B.</returns>
        public override ChannelDataDecoder CreateMeasBDataDecorder(DatumDescriptor dscr, CmuCmDataConverter converter)
        {
            // No converter is built for meas B; it uses the one the caller supplies.
            return new CmuCmImDataDecoder(dscr, converter);
        }
    }
}
