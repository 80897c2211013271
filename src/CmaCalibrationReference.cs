using System;
using Complex = Agilent.B1500.DataModels.Complex;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Represents target impedance for Capacitance Meter Assistant.
    /// </summary>
    public class CmaCalibrationReference
    {
        public const int OPEN = 1;
        public const int SHORT = 2;
        public const int LOAD = 3;
        /// <summary>
        /// Mode codes returned by ConvertToMode. Open maps to the parallel C-G model; Short and
        /// Load map to the series L-R model.
        /// </summary>
        public const int CpG = 100;
        public const int LsRs = 400;

        private readonly CmaCalibrationReferenceType type;
        private readonly Complex data;

        /// <summary>
        /// Convert to <see cref="ModeArgument" /> value.
        /// </summary>
        /// <param name="type">The <see cref="CmaCalibrationReferenceType"/> value.</param>
        /// <returns>A corresponding <see cref="ModeArgument"/> value.</returns>
        public static int ConvertToMode(CmaCalibrationReferenceType type)
        {
            // Every type other than Open, including Short and Load, maps to LsRs.
            return type == CmaCalibrationReferenceType.Open ? CpG : LsRs;
        }

        /// <summary>
        /// Convert to <see cref="Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.CorrTraits.Models"/> value.
        /// </summary>
        /// <param name="type">The <see cref="CmaCalibrationReferenceType"/> value.</param>
        /// <returns>A corresponding <see cref="Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.CorrTraits.Models"/> value.</returns>
        public static Intrinsics.CorrTraits.Models ConvertToModel(CmaCalibrationReferenceType type)
        {
            // Uses the same Open-versus-rest split as ConvertToMode, so the model and the mode
            // always agree.
            return type == CmaCalibrationReferenceType.Open
                ? Intrinsics.CorrTraits.Models.CpG : Intrinsics.CorrTraits.Models.LsRs;
        }

        /// <summary>
        /// Convert to central (aka real) name.
        /// </summary>
        /// <param name="type">The <see cref="CmaCalibrationReferenceType"/> value.</param>
        /// <returns>A corresponding <see cref="string"/> value.</returns>
        public static string ConvertToRealPartName(CmaCalibrationReferenceType type)
        {
            // This goes through the mode rather than the type, so the part names stay consistent
            // with ConvertToMode. The default branch cannot be reached while ConvertToMode returns
            // only CpG or LsRs.
            var mode = ConvertToMode(type);
            switch (mode)
            {
                case CpG: return "G";
                case LsRs: return "Rs";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Convert to outlying (aka imaginary) name.
        /// </summary>
        /// <param name="type">The <see cref="CmaCalibrationReferenceType"/> value.</param>
        /// <returns>A corresponding <see cref="string"/> value.</returns>
        public static string ConvertToImaginaryPartName(CmaCalibrationReferenceType type)
        {
            var mode = ConvertToMode(type);
            switch (mode)
            {
                case CpG: return "Cp";
                case LsRs: return "Ls";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Convert to immittance unit.
        /// </summary>
        /// <param name="type">The <see cref="CmaCalibrationReferenceType"/> value.</param>
        /// <returns>A corresponding <see cref="string"/> value.</returns>
        public static string ConvertToImmittanceUnit(CmaCalibrationReferenceType type)
        {
            // Siemens is used for the admittance (Open) and ohm for the impedance (Short and
            // Load).
            return type == CmaCalibrationReferenceType.Open ? "S" : "Ohm"; // no loc
        }

        /// <summary>
        /// Convert to central (aka real) unit.
        /// </summary>
        /// <param name="type">The <see cref="CmaCalibrationReferenceType"/> value.</param>
        /// <returns>A corresponding <see cref="string"/> value.</returns>
        public static string ConvertToRealPartUnit(CmaCalibrationReferenceType type)
        {
            // The real part shares the immittance unit: conductance in S, or resistance in Ohm.
            return ConvertToImmittanceUnit(type);
        }

        /// <summary>
        /// Convert to outlying (aka imaginary) unit.
        /// </summary>
        /// <param name="type">The <see cref="CmaCalibrationReferenceType"/> value.</param>
        /// <returns>A corresponding <see cref="string"/> value.</returns>
        public static string ConvertToImaginaryPartUnit(CmaCalibrationReferenceType type)
        {
            // The imaginary part is reported as capacitance (F) for Open and inductance (H) for
            // Short and Load.
            return type == CmaCalibrationReferenceType.Open ? "F" : "H"; // no loc
        }

        /// <summary>
        /// Initializes a new instance of the CmaCalibrationReference class.
        /// </summary>
        /// <param name="type">The <see cref="CmaCalibrationReferenceType"/> value.</param>
        public CmaCalibrationReference(CmaCalibrationReferenceType type)
            : this(type, Complex.Zero)
        {
        }

        /// <summary>
        /// Initializes a new instance of the CmaCalibrationReference class.
        /// </summary>
        /// <param name="type">The <see cref="CmaCalibrationReferenceType"/> value.</param>
        /// <param name="data">The <see cref="Complex"/> value.</param>
        public CmaCalibrationReference(CmaCalibrationReferenceType type, Complex data)
        {
            this.type = type;
            this.data = data;
        }

        /// <summary>
        /// Gets calibration <see cref="CmaCalibrationReferenceType"/> value.
        /// </summary>
        public CmaCalibrationReferenceType Type
        {
            get { return this.type; }
        }

        /// <summary>
        /// Gets calibration <see cref="Agilent.B1500.DataModels.Complex"/> value.
        /// </summary>
        public Complex Data
        {
            get { return this.data; }
        }
    }
}
