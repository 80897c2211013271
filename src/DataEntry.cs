/*
 * Pairs one frequency with complex open, short and load values and compares instances by value, so
 * equal samples match in Equals and in hash-based collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public sealed class DataEntry : IEquatable<DataEntry>
    {
        private readonly Double freq;
        /// <summary>
        /// Holds exactly the three keys set in the constructor, so the indexer throws
        /// KeyNotFoundException for any other reference type.
        /// </summary>
        private readonly IDictionary<CmaCalibrationReferenceType, Complex> items;

        public DataEntry(Double frequency, Complex openData, Complex shortData, Complex loadData)
        {
            this.freq = frequency;
            this.items = new Dictionary<CmaCalibrationReferenceType, Complex>();
            this.items[CmaCalibrationReferenceType.Open] = openData;
            this.items[CmaCalibrationReferenceType.Short] = shortData;
            this.items[CmaCalibrationReferenceType.Load] = loadData;
        }

        public Double Frequency { get { return freq; } }

        public Complex Open { get { return this.items[CmaCalibrationReferenceType.Open]; } }

        public Complex Short { get { return this.items[CmaCalibrationReferenceType.Short]; } }

        public Complex Load { get { return this.items[CmaCalibrationReferenceType.Load]; } }

        public Complex this[CmaCalibrationReferenceType type]
        {
            get { return this.items[type]; }
        }

        public IEnumerable<CmaCalibrationReference> Items
        {
            get
            {
                // Items come in the Dictionary's enumeration order, and new
                // CmaCalibrationReference objects are built on each enumeration.
                return this.items.Select(kvp => new CmaCalibrationReference(kvp.Key, kvp.Value));
            }
        }

        #region IEquatable<DataEntry> Members

        public Boolean Equals(DataEntry other)
        {
            // Frequencies use exact double equality, so 1.0e6 and 1.0000001e6 count as different
            // entries.
            if (this.Frequency != other.Frequency)
            {
                return false;
            }

            if (this.Open != other.Open)
            {
                return false;
            }

            if (this.Short != other.Short)
            {
                return false;
            }

            if (this.Load != other.Load)
            {
                return false;
            }

            return true;
        }

        #endregion

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (!(obj is DataEntry))
            {
                return false;
            }

            return this.Equals((DataEntry)obj);
        }

        public override int GetHashCode()
        {
            // Equal entries have equal parts and therefore equal XOR results, as Equals requires.
            return this.Frequency.GetHashCode()
                ^ this.Open.GetHashCode()
                ^ this.Short.GetHashCode()
                ^ this.Load.GetHashCode();
        }

        public override string ToString()
        {
            // The E6 format is applied to the Complex values themselves, so their text depends on
            // how Complex handles that format.
            return String.Format("({0},{1:E6},{2:E6},{3:E6})", Frequency, Open, Short, Load);
        }
    }
}
