using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Represents the base class of CMU monitor data convert object.
    /// </summary>
    public abstract class CmuMonitorDataDecoder : ChannelDataDecoder
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the CmuMonitorDataDecoder class.
        /// </summary>
        protected CmuMonitorDataDecoder()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CmuMonitorDataDecoder class.
        /// </summary>
        /// <param name="datumDscr">The data descriptor.</param>
        protected CmuMonitorDataDecoder(DatumDescriptor datumDscr)
            : base(datumDscr)
        {
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Convert data.
        /// </summary>
        /// <param name="data">The <see cref="DataFmtXBin4B"/> value.</param>
        /// <returns>A <see cref="DataModels.QualifiedDouble" /> value.</returns>
        public override IQualifiedDouble Decode(DataFmtXBin4B data)
        {
            try
            {
                // The value is range * count / fullCount. For example, with range 1e-9, count 1000
                // and full count 10000, the value is 1e-10. The resolution is range / fullCount.
                var range = this.GetRangeFullScale(data);
                var count = GetCount(data);
                return new QualifiedDouble(
                    range * count / GetFmtXBin4BFullCount(),
                    int.MaxValue, range / GetFmtXBin4BFullCount(), new ValidValidityQualifier());
            }
            catch(ArgumentException)
            {
                return new QualifiedDouble(
                    double.NaN, int.MaxValue,
                    double.NaN, new InvalidValidityQualifier());
            }
        }

        /// <summary>
        /// Convert data.
        /// </summary>
        /// <param name="data">The <see cref="DataFmt1XBin8B"/> value.</param>
        /// <returns>A <see cref="DataModels.QualifiedDouble" /> value.</returns>
        public override IQualifiedDouble Decode(DataFmt1XBin8B data)
        {
            try
            {
                // Status is checked first. An invalid reading returns NaN without scaling the
                // count.
                var validity = CreateValidityQualifier(data.A, data.E);
                return validity.Valid
                    ? CreateValue(data, validity)
                    : new QualifiedDouble(double.NaN, int.MaxValue, double.NaN, validity);
            }
            catch(ArgumentException)
            {
                return new QualifiedDouble(
                    double.NaN, int.MaxValue,
                    double.NaN, new InvalidValidityQualifier());
            }
        }

        /// <summary>
        /// Creates a <see cref="QualifiedDouble" /> object.
        /// </summary>
        /// <param name="data">The CMU raw data.</param>
        /// <param name="validity">The validity qualifier.</param>
        /// <returns>A <see cref="IQualifiedDouble"/> object.</returns>
        protected virtual IQualifiedDouble CreateValue(DataFmt1XBin8B data, ValidityQualifier validity)
        {
            var range = this.GetRangeFullScale(data);
            var count = GetCount(data);
            return new QualifiedDouble(
                range * count / GetFmt1XBin8BFullCount(),
                int.MaxValue, range / GetFmt1XBin8BFullCount(), validity);
        }
        #endregion

        #region Private Compotents
        /// <summary>
        /// Gets the count portion of specified <see cref="DataFmtXBin4B"/> value.
        /// </summary>
        /// <param name="data">The CMU raw data.</param>
        /// <returns>The count portion of CMU raw data.</returns>
        protected static double GetCount(DataFmtXBin4B data)
        {
            // This sign-extends from bit 16. If that bit is set, the upper bits are filled with
            // ones, so the count becomes negative.
            return (Int32)data.D | ((data.D & 0x10000) > 0 ? -0x10000 : 0);
        }

        /// <summary>
        /// Gets the count portion of specified <see cref="DataFmt1XBin8B"/> value.
        /// </summary>
        /// <param name="data">The CMU raw data.</param>
        /// <returns>The count portion of CMU raw data.</returns>
        protected static double GetCount(DataFmt1XBin8B data)
        {
            // The long format gives the count directly as a 32-bit signed value.
            return (Int32)data.D;
        }

        #endregion

        #region Abstract Methods
        /// <summary>
        /// Gets full-scale of 12-bit format.
        /// </summary>
        /// <returns>The full-scale of 12-bit format.</returns>
        protected abstract double GetFmtXBin4BFullCount();

        /// <summary>
        /// Gets full-scale of 16-bit format.
        /// </summary>
        /// <returns>The full-scale of 16-bit format.</returns>
        protected abstract double GetFmt1XBin8BFullCount();

        /// <summary>
        /// Gets range of 12-bit format.
        /// </summary>
        /// <param name="data">The CMU raw data.</param>
        /// <returns>The range of CMU raw data.</returns>
        protected abstract double GetRangeFullScale(DataFmtXBin4B data);

        /// <summary>
        /// Gets range of 16-bit format.
        /// </summary>
        /// <param name="data">The CMU raw data.</param>
        /// <returns>The range of CMU raw data.</returns>
        protected abstract double GetRangeFullScale(DataFmt1XBin8B data);
        #endregion

        /// <summary>
        /// Represents status description of CMU monitor value.
        /// </summary>
        public class StatusDescription
        {
            /// <summary>
            /// Normal measurement status
            /// </summary>
            public const string Normal = "";
            /// <summary>
            /// A/D converter overflow
            /// </summary>
            public const string AdcOverflown = "V";
            /// <summary>
            /// Null loop unbalanced
            /// </summary>
            public const string NullLoopUnbalanced = "U";
            /// <summary>
            /// Current measurement (I/V) amplifier saturated
            /// </summary>
            public const string IvAmpSaturated = "D";
        }
        #region Utility Methods
        #region Query Methods
        private static bool Asserted(ulong e, DataFmt1XBin8B.CmuStatus status)
        {
            // Any overlap between e and the status mask counts as asserted. The cast to int limits
            // the mask to 32 bits.
            return ((long)e & (int)status) > 0;
        }

        #endregion
        private static ValidityQualifier CreateValidityQualifier(ulong a, ulong e)
        {
            var measurement = (DataFmt1XBin8B.MeasureStatus)a;
            // Normal measurement status skips the error-flag checks completely, so flags set in e
            // are ignored.
            if (measurement == DataFmt1XBin8B.MeasureStatus.Normal)
                return new ValidityQualifier(true);

            // Each asserted flag adds its letter and marks the reading invalid. For example, ADC
            // overflow together with an unbalanced null loop gives "VU". If no flag is asserted,
            // the reading stays valid with an empty status.
            var valid = true;
            var status = string.Empty;
            if (Asserted(e, DataFmt1XBin8B.CmuStatus.AdcOverflown))
            {
                status += StatusDescription.AdcOverflown;
                valid = false;
            }
            if (Asserted(e, DataFmt1XBin8B.CmuStatus.NullLoopUnbalanced))
            {
                status += StatusDescription.NullLoopUnbalanced;
                valid = false;
            }
            if (Asserted(e, DataFmt1XBin8B.CmuStatus.IvAmpSaturated))
            {
                status += StatusDescription.IvAmpSaturated;
                valid = false;
            }

            return new ValidityQualifier(valid, status);
        }
        #endregion
    }
}
