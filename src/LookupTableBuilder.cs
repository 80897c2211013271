using System.Collections.Generic;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Provides methods for build <see cref="CmaCalibrationLookupTable"/>.
    /// </summary>
    public sealed class LookupTableBuilder
    {
        /// <summary>
        /// A null reference is accepted here, but Build then throws, because the table constructor
        /// verifies it is not null.
        /// </summary>
        private readonly CmaCalibrationReferenceEntry reference;
        private readonly IDictionary<RouteEntry, IList<DataEntry>> table;

        /// <summary>
        /// Initialize new instance of the LookupTableBuilder class.
        /// </summary>
        public LookupTableBuilder(/*may be null*/ CmaCalibrationReferenceEntry reference)
        {
            this.reference = reference;
            this.table = new Dictionary<RouteEntry, IList<DataEntry>>();
        }

        /// <summary>
        /// Register impedence data with specified route
        /// </summary>
        /// <param name="route">The <see cref="RouteEntry"/> value.</param>
        /// <param name="data">The collection of impedences.</param>
        public void Register(RouteEntry route, IList<DataEntry> data)
        {
            // Registering the same route again replaces the earlier data instead of throwing.
            if (this.table.ContainsKey(route))
                this.table[route] = data;
            else
                this.table.Add(route, data);
        }

        /// <summary>
        /// Finally builds a <see cref="CmaCalibrationLookupTable"/> value.
        /// </summary>
        /// <returns>A <see cref="CmaCalibrationLookupTable"/> value.</returns>
        public CmaCalibrationLookupTable Build()
        {
            // The table copies this dictionary, so registering after Build does not change the
            // built table. The data lists themselves are shared.
            return new CmaCalibrationLookupTable(this.reference, this.table);
        }
    }
}
