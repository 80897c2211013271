using System;
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// CmuPrimarySweepSetup Class (Data).
    /// </summary>
    public partial class CmuPrimarySweepSetup
    {
        /// <summary>
        /// Create a new data-descriptor for source bias.
        /// </summary>
        /// <returns>created data-descriptor.</returns>
        private DatumDescriptor CreateVSrcDatum()
        {
            // The valid range spans Start and Stop, with Min the lower and Max the higher of
            // the two.
            QualifiedDoubleRange validyRange = new QualifiedDoubleRange();
            validyRange.MinValue.Value = Math.Min(this.intrinsic.Start.Value, this.intrinsic.Stop.Value);
            validyRange.MaxValue.Value = Math.Max(this.intrinsic.Start.Value, this.intrinsic.Stop.Value);

            return new DatumDescriptor(this.SrcDatumName, null, PhysicalUnit.Voltage, validyRange);
        }

        /// <summary>
        /// Create a new source-data generator.
        /// </summary>
        /// <param name="datum">a data descriptor.</param>
        /// <returns>created generator.</returns>
        private CmuSourceDataGenerator CreateDataGenerator(DatumDescriptor datum)
        {
            bool isLogarithmic = this.intrinsic.SweepMode is Intrinsics.LogSweepMode;
            // Linear double and log double modes both count as double sweeps.
            bool isDouble = this.intrinsic.SweepMode is Intrinsics.LinearDoubleSweepMode || this.intrinsic.SweepMode is Intrinsics.LogDoubleSweepMode;

            return new CmuVSweepDataGenerator(datum, this.intrinsic.Cmu.Traits, isLogarithmic, isDouble, this.intrinsic.Start.Value, this.intrinsic.Stop.Value, this.intrinsic.Step);
        }
    }
}
