using System;
using System.Xml.Serialization;

using Ag = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Represents a virtual Cmu primitive.
    /// </summary>
    [XmlRoot(
        "VirtualCmu",
        Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class VirtualCmu : Cmu
    {
        /// <summary>
        /// One instance is shared by every VirtualCmu, because the traits hold no per-unit state.
        /// </summary>
        private static readonly VirtualCmuTraits traits = new VirtualCmuTraits();

        /// <summary>
        /// Creates a new virtual CMU.
        /// </summary>
        public VirtualCmu()
        {
        }

        #region Cmu Overrides

        /// <summary>
        /// Gets the traits of this CMU.
        /// </summary>
        /// <value>
        /// The traits of this CMU.
        /// </value>
        public override CmuTraits Traits
        {
            get { return traits; }
        }

        /// <summary>
        /// Creates a cmu descriptor corresponding to this CMU.
        /// </summary>
        /// <param name="number">The number of the CMU.</param>
        /// <returns>A <see cref="Ag.ServiceInterface.CmuDescriptor">CmuDescriptor</see>
        /// object corresponding to this CMU.</returns>
        public override Ag.ServiceInterface.CmuDescriptor CreateDescriptor(int number)
        {
            // Virtual descriptors let the service interface treat this unit as present even when
            // no hardware answers.
            return Ag.ServiceInterface.CmuDescriptor.CreateVirtual(number);
        }

        /// <summary>
        /// Gets the model name for HKEY_LOCAL_MACHINE\..\Agilent.FlexVI.Instrumentation
        /// </summary>
        /// <returns>
        /// Empty string.
        /// </returns>
        protected override string GetModel()
        {
            // No model name applies to a virtual unit, so an empty string is returned.
            return string.Empty;
        }

        #endregion
    }

    /// <summary>
    /// Represents traits of a virtual Cmu.
    /// </summary>
    public class VirtualCmuTraits : CmuTraits
    {
        private static readonly B1500.DataModels.IQualifiedDouble[] typicalSources;

        /// <summary>
        /// The table is built once per process and handed out by reference from GetTypicalSources,
        /// so callers must not modify it.
        /// </summary>
        static VirtualCmuTraits()
        {
            // Values run in ascending order and are symmetric about zero, with the extremes
            // matching the 100 V maximum.
            typicalSources = new B1500.DataModels.IQualifiedDouble[] {
                new B1500.DataModels.FullScaleQualifiedDouble(-100.0),
                new B1500.DataModels.FullScaleQualifiedDouble(-50.0),
                new B1500.DataModels.FullScaleQualifiedDouble(-25.0),
                new B1500.DataModels.FullScaleQualifiedDouble(-10.0),
                new B1500.DataModels.FullScaleQualifiedDouble(-1.0),
                new B1500.DataModels.FullScaleQualifiedDouble(0.0),
                new B1500.DataModels.FullScaleQualifiedDouble(+1.0),
                new B1500.DataModels.FullScaleQualifiedDouble(+10.0),
                new B1500.DataModels.FullScaleQualifiedDouble(+25.0),
                new B1500.DataModels.FullScaleQualifiedDouble(+50.0),
                new B1500.DataModels.FullScaleQualifiedDouble(+100.0)};
        }

        #region CmuTraits Overrides

        /// <summary>
        /// Gets the cmu qualifier of this CMU.
        /// </summary>
        /// <value>
        /// The cmu qualifier of this CMU.
        /// </value>
        public override Ag.ServiceInterface.CmuQualifier Qualifier
        {
            get
            {
                // A new qualifier object is created on every read, so callers should not compare
                // results by reference.
                return new Ag.ServiceInterface.ScuuMfCmuQualifier();
            }
        }

        /// <summary>
        /// Returns the Vs range selection for the specified Vs value.
        /// </summary>
        /// <param name="source">The Vs value.</param>
        /// <returns>The Vs range.</returns>
        /// <exception cref='ArgumentOutOfRangeException'>
        /// The value is out of range.
        /// </exception>
        public override Intrinsics.CmuVsRange GetVsRange(double source)
        {
            // Ranges must stay ordered from smallest to largest, because the first range that
            // covers the value is the one chosen.
            Intrinsics.CmuVsRange[] ranges = new Intrinsics.CmuVsRange[] {
                Intrinsics.CmuVsRange.Vs25V,
                Intrinsics.CmuVsRange.Vs100V };

            for (int i = 0; i < ranges.Length; i++)
            {
                // The sign is dropped so that -30 V and +30 V both select Vs100V, while 25 V still
                // fits Vs25V because the test is inclusive.
                if (ranges[i].AbsMaxValue >= Math.Abs(source))
                {
                    return ranges[i];
                }
            }

            // Reached only when the magnitude exceeds the largest range, for example 150 V.
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Returns the maximum Vs value.
        /// </summary>
        /// <returns>The maximum Vs value.</returns>
        public override double GetMaxVs()
        {
            // This must stay the same as the last entry in the GetVsRange table, or values
            // accepted here would be rejected there.
            return Intrinsics.CmuVsRange.Vs100V.AbsMaxValue;
        }

        /// <summary>
        /// Returns the array of typical Vs/Vg values.
        /// </summary>
        /// <returns>
        /// The array of typical Vs/Vg values.
        /// </returns>
        public override B1500.DataModels.IQualifiedDouble[] GetTypicalSources()
        {
            return typicalSources;
        }

        #endregion
    }

}
