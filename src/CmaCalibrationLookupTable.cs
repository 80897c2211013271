using System.Collections.Generic;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Represents a lookup table for Capacitance Meter Assistant calibration.
    /// </summary>
    public sealed class CmaCalibrationLookupTable
    {
        public const char SEPARATOR = '\t';
        public const string COMMENT = "#"; // no loc
        public const string OPENING = "["; // no loc
        public const string CLOSING = "]"; // no loc

        private readonly CmaCalibrationReferenceEntry reference;
        private readonly IDictionary<RouteEntry, IList<DataEntry>> table;

        /// <summary>
        /// Initializes a new instance of the CmaCalibrationLookupTable class.
        /// </summary>
        public CmaCalibrationLookupTable()
            : this(new CmaCalibrationReferenceEntry(), new Dictionary<RouteEntry, IList<DataEntry>>())
        {
        }

        /// <summary>
        /// Initializes a new instance of the CmaCalibrationLookupTable class.
        /// </summary>
        /// <param name="reference">Injected <see cref="CmaCalibrationReferenceEntry"/> object.</param>
        /// <param name="table">Injected data table object. The key is route info. The value is impedence data.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="reference"/> is null. Or <paramref name="table"/> is null.</exception>
        public CmaCalibrationLookupTable(CmaCalibrationReferenceEntry reference, IDictionary<RouteEntry, IList<DataEntry>> table)
        {
            this.reference = Verify.NotNull(reference);
            // The dictionary is copied, so later changes to the caller's table or builder do not
            // reach this instance; the lists inside it are shared, not copied.
            this.table = new Dictionary<RouteEntry, IList<DataEntry>>(Verify.NotNull(table));
        }

        /// <summary>
        /// Gets reference information (Open, Short, and Load).
        /// </summary>
        public CmaCalibrationReferenceEntry Reference
        {
            get { return this.reference; }
        }

        /// <summary>
        /// Query routing information.
        /// </summary>
        /// <returns>Routing information.</returns>
        public List<RouteEntry> QueryRoutes()
        {
            // Returns a new list, so callers may change it without touching the table; the order
            // follows the dictionary's key order.
            return new List<RouteEntry>(this.table.Keys);
        }

        /// <summary>
        /// Query impedence data of specified route.
        /// </summary>
        /// <param name="route">The <see cref="RouteEntry"/> value.</param>
        /// <returns>A <see cref="DataEntry"/> array.</returns>
        public List<DataEntry> Query(RouteEntry route)
        {
            // An unknown route gives an empty list, never null and never an exception.
            if (!this.table.ContainsKey(route))
                return new List<DataEntry>();

            // Copies the list so callers cannot add or remove entries in the stored table.
            return new List<DataEntry>(this.table[route]);
        }

        /// <summary>
        /// Query impedence data adjacents to specified frequency.
        /// </summary>
        /// <param name="route">The <see cref="RouteEntry"/> value.</param>
        /// <param name="frequency">The frequency to query.</param>
        /// <returns>A <see cref="DataEntry"/> array.</returns>
        public List<DataEntry> QueryAdjacents(RouteEntry route, double frequency)
        {
            var buffer = this.table.ContainsKey(route) ? this.table[route] : null;
            return buffer == null ? new List<DataEntry>() : FindAdjacents(buffer, frequency);
        }

        /// <summary>
        /// Returns up to two entries below and two at or above the first entry whose frequency
        /// reaches the query. This assumes the data is sorted by rising frequency.
        /// </summary>
        private List<DataEntry> FindAdjacents(IList<DataEntry> data, double frequency)
        {
            var buffer = new List<DataEntry>();
            // -1 means every frequency is below the query, and the result is then empty.
            var index = FindFirst(data, frequency);
            if (index < 0)
                return buffer;

            // Near the start fewer than two entries lie below. For example, index 1 gives data[0],
            // data[1], data[2].
            if (index < 2)
            {
                for ( var i = 0; i < index; i++)
                    buffer.Add(data[i]);

                for (var i = index; i < index + 2 && i < data.Count; i++)
                    buffer.Add(data[i]);
            }
            else if (index > data.Count - 1 - 2)
            {
                for (var i = index - 2; i < index; i++)
                    buffer.Add(data[i]);
                for (var i = index; i < data.Count; i++)
                    buffer.Add(data[i]);
            }
            else
            {
                // In the middle exactly four entries are returned, from index-2 to index+1.
                for (var i = index - 2; i < index + 2; i++)
                    buffer.Add(data[i]);
            }
            return buffer;
        }

        /// <summary>
        /// This is a linear scan that returns the first index whose frequency is at least the
        /// query. An exact match counts as "above".
        /// </summary>
        private static int FindFirst(IList<DataEntry> data, double frequency)
        {
            for (var i = 0; i < data.Count; i++)
                if (data[i].Frequency >= frequency)
                    return i;

            return -1;
        }

        /// <summary>
        /// Gets all items of this instance.
        /// </summary>
        public IEnumerable<KeyValuePair<RouteEntry, IList<DataEntry>>> Items
        {
            // This exposes the live internal dictionary rather than a copy.
            get { return this.table; }
        }
    }
}
