/*
 * Writes a CmaCalibrationLookupTable to a TextWriter as tab-separated text. Textize(table) writes
 * the reference section once, then one block per route: a route header and value row, a data
 * header, and the data rows wrapped in "[" and "]" lines. Every row goes through WriteLine, so all
 * fields share one separator, and numbers are formatted through Invariant wrappers.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Provides methods for exoprt <see cref="CmaCalibrationLookupTable" />.
    /// </summary>
    public class CmaCalibrationTableTextizer
    {
        private const char separator = '\t';
        private const string comment = "#"; // no loc
        private const string opening = "["; // no loc
        private const string closing = "]"; // no loc
        private readonly TextWriter writer;

        /// <summary>
        /// Initializes a new instance of the CmaCalibrationTableTextizer class.
        /// </summary>
        /// <param name="writer">The object raderered.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="writer" /> is null.</exception>
        public CmaCalibrationTableTextizer(TextWriter writer)
        {
            this.writer = Verify.NotNull(writer);
        }
        
        /// <summary>
        /// Exports specified <see cref="CmaCalibrationLookupTable"/> object.
        /// </summary>
        /// <param name="table">The <see cref="CmaCalibrationLookupTable"/> object to export.</param>
        public void Textize(CmaCalibrationLookupTable table)
        {
            // The reference section comes first, so a reader meets the Open, Short and Load
            // standards before any route block.
            Textize(table.Reference);

            // Routes are written in the order QueryRoutes returns the table's keys.
            var routes = table.QueryRoutes();
            for (var i = 0; i < routes.Count; i++)
            {
                var route = routes[i];
                // Each route comes from the table's own keys, so Query finds its data; a route
                // with no entries still gets its headers and an empty "[" "]" pair.
                Textize(route, table.Query(route));
            }
        }

        // for valid header exports
        private void Textize(CmaCalibrationReferenceEntry reference)
        {
            WriteLine(
                "#",
                "OpenRef.Re(S)", "OpenRef.Im(F)",
                "ShortRef.Re(Ohm)", "ShortRef.Im(H)",
                "LoadRef.Re(Ohm)", "LoadRef.Im(H)");

            // A leading empty field makes the line start with a tab, so values line up under the
            // header names that follow "#".
            WriteLine(
                string.Empty,
                new Invariant<double>(reference.Open.Real).ToString(),
                new Invariant<double>(reference.Open.Imaginary).ToString(),
                new Invariant<double>(reference.Short.Real).ToString(),
                new Invariant<double>(reference.Short.Imaginary).ToString(),
                new Invariant<double>(reference.Load.Real).ToString(),
                new Invariant<double>(reference.Load.Imaginary).ToString());
        }

        private void Textize(RouteEntry route, List<DataEntry> data)
        {
            WriteLine(
                "#",
                "CMhl", "ACgs", "Bias", "Guard");

            // The D3 and D1 formats give each route code a fixed minimum width, so a code of 21 is
            // written as 021.
            WriteLine(
                string.Empty,
                new Invariant<int>(route.CMhl).ToString("D3"),
                new Invariant<int>(route.ACgs).ToString("D3"),
                new Invariant<int>(route.Bias).ToString("D3"),
                new Invariant<int>(route.Guard).ToString("D1"));

            WriteLine(
                "#",
                "Frequency(Hz)",
                "Open.Re(S)", "Open.Im(S)",
                "Short.Re(Ohm)", "Short.Im(Ohm)",
                "Load.Re(Ohm)", "Load.Im(Ohm)"); 

            // The bracket lines mark where a route's data rows begin and end, whatever their
            // count.
            WriteLine(opening);
            for (var i = 0; i < data.Count; i++)
            {
                var entry = data[i];
                WriteLine(
                    string.Empty,
                    new Invariant<double>(entry.Frequency).ToString(),
                    new Invariant<double>(entry.Open.Real).ToString(),
                    new Invariant<double>(entry.Open.Imaginary).ToString(),
                    new Invariant<double>(entry.Short.Real).ToString(), 
                    new Invariant<double>(entry.Short.Imaginary).ToString(),
                    new Invariant<double>(entry.Load.Real).ToString(),
                    new Invariant<double>(entry.Load.Imaginary).ToString());
            }
            WriteLine(closing);
        }

        private void WriteLine(params string[] values)
        {
            // Joining on a tab means an empty first field still yields a leading tab, keeping
            // value rows aligned with "#" headers.
            this.writer.WriteLine(string.Join("\t", values));
        }
    }
}
