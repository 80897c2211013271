using System;
using System.Collections.Generic;
using System.Linq;
using Complex = Agilent.B1500.DataModels.Complex;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Represents a collection of <see cref="CmaCalibrationReference"/> value.
    /// </summary>
    public class CmaCalibrationReferenceEntry
    {
        private readonly IDictionary<CmaCalibrationReferenceType, Complex> items;

        /// <summary>
        /// Initializes a new instance of the CmaCalibrationReferenceEntry class.
        /// </summary>
        public CmaCalibrationReferenceEntry() : this(
                new Complex(0, 0),
                new Complex(0, 0),
                new Complex(100, 0))
        {
        }

        /// <summary>
        /// Initializes a new instance of the CmaCalibrationReferenceEntry class.
        /// </summary>
        /// <param name="openStandard">The OPEN standard value.</param>
        /// <param name="shortStandard">The SHORT standard value.</param>
        /// <param name="loadStandard">The LOAD standard value.</param>
        public CmaCalibrationReferenceEntry(Complex openStandard, Complex shortStandard, Complex loadStandard)
        {
            // All three types are always present, so the indexer and the properties never miss a
            // key.
            this.items = new Dictionary<CmaCalibrationReferenceType, Complex>();
            this.items[CmaCalibrationReferenceType.Open] = openStandard;
            this.items[CmaCalibrationReferenceType.Short] = shortStandard;
            this.items[CmaCalibrationReferenceType.Load] = loadStandard;
        }

        /// <summary>
        /// Gets the OPEN standard value.
        /// </summary>
        public Complex Open
        {
            get { return this.items[CmaCalibrationReferenceType.Open]; }
        }

        /// <summary>
        /// Gets the SHORT standard value.
        /// </summary>
        public Complex Short
        {
            get { return this.items[CmaCalibrationReferenceType.Short]; }
        }

        /// <summary>
        /// Gets the LOAD standard value.
        /// </summary>
        public Complex Load
        {
            get { return this.items[CmaCalibrationReferenceType.Load]; }
        }

        /// <summary>
        /// Gets the value corresponding to specified key.
        /// </summary>
        /// <param name="type">The <see cref="CmaCalibrationReferenceType"/> value.</param>
        public Complex this[CmaCalibrationReferenceType type]
        {
            get { return this.items[type]; }
        }

        /// <summary>
        /// Gets all items of this instance.
        /// </summary>
        public IEnumerable<CmaCalibrationReference> Items
        {
            get
            {
                // This is lazily evaluated, and each enumeration creates new reference objects.
                return this.items.Select(kvp => new CmaCalibrationReference(kvp.Key, kvp.Value));
            }
        }

        /// <summary>
        /// Gets default value of <see cref="ReferenceStates"/> structure
        /// </summary>
        public static Dictionary<CmaCalibrationReferenceType, bool> DefaultStates
        {
            // Every enum value starts enabled. A new dictionary is built on each call, so callers
            // may change it freely.
            get
            {
                var dic = new Dictionary<CmaCalibrationReferenceType, bool>();
                foreach (CmaCalibrationReferenceType type in Enum.GetValues(typeof(CmaCalibrationReferenceType)))
                    dic[type] = true;

                return dic;
            }
        }
    }
}
