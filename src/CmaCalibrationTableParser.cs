/*
 * Reads a tab-separated calibration table from a text reader into a CmaCalibrationLookupTable. The
 * first meaningful line holds the open, short and load reference values. Each following block is a
 * route line, a line starting with "[", data lines of a frequency and three complex values, and a
 * line starting with "]" that registers the block with the builder. Blank lines and lines starting
 * with "#" are skipped everywhere, and the read counter supplies line numbers for error messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class CmaCalibrationTableParser
    {
        private const Char separator = '\t';
        private static readonly Char[] separators = { separator };
        private const String comment = "#";
        private const String opening = "[";
        private const String closing = "]";

        private readonly TextReader reader;
        /// <summary>
        /// Counts every physical line taken from the reader, skipped ones included, so error
        /// messages show the file's line number.
        /// </summary>
        private Int32 read;

        public CmaCalibrationTableParser(TextReader reader)
        {
            this.reader = Verify.NotNull(reader);
            this.read = 0;
        }

        public CmaCalibrationLookupTable Parse()
        {
            // Resetting lets a second call number from one again, but the reader itself is not
            // rewound.
            this.read = 0;

            String line;

            line = this.ReadLine();
            // Empty or comment-only input passes null here; the Split then throws and
            // ParseReference reports it with "(null)".
            CmaCalibrationReferenceEntry reference = this.ParseReference(line);

            LookupTableBuilder builder = new LookupTableBuilder(reference);

            line = this.ReadLine();
            while (line != null)
            {
                RouteEntry route = this.ParseRoute(line);

                line = this.ReadLine();
                // The line must start with "["; anything after the bracket on that line is
                // ignored.
                if (line == null || line.IndexOf(opening) != 0)
                {
                    throw new ApplicationException(String.Format("Invalid line for opening of correction data list: {0}:{1}", this.read, line == null ? "(null)" : line));
                }

                List<DataEntry> data = new List<DataEntry>();
                line = this.ReadLine();
                while (line != null)
                {
                    if (line.IndexOf(closing) == 0)
                    {
                        // A closing line registers the block even when it has no data lines,
                        // passing an empty array.
                        builder.Register(route, data.ToArray());
                        break;
                    }

                    try
                    {
                        String[] ss = line.Split(separators);
                        // Each data line needs at least seven tab-separated fields. Extra fields
                        // are ignored, and a shorter line throws an index error that is rethrown
                        // with the line number.
                        data.Add(new DataEntry(InvariantParser.Parse(new Invariant<Double>(0), ss[0]),
                                               new Complex(InvariantParser.Parse(new Invariant<Double>(0), ss[1]), InvariantParser.Parse(new Invariant<Double>(0), ss[2])),
                                               new Complex(InvariantParser.Parse(new Invariant<Double>(0), ss[3]), InvariantParser.Parse(new Invariant<Double>(0), ss[4])),
                                               new Complex(InvariantParser.Parse(new Invariant<Double>(100), ss[5]), InvariantParser.Parse(new Invariant<Double>(0), ss[6]))));
                    }
                    catch (Exception e)
                    {
                        throw new ApplicationException(String.Format("Invalid line for correction data: {0}:{1}", this.read, line == null ? "(null)" : line), e);
                    }

                    line = this.ReadLine();
                }

                // Input ended inside a block that never reached a "]" line.
                if (line == null)
                {
                    throw new ApplicationException(String.Format("Invalid line for closing of correction data list: {0}:{1}", this.read, line == null ? "(null)" : line));
                }

                line = this.ReadLine();
            }

            return builder.Build();
        }

        private CmaCalibrationReferenceEntry ParseReference(String line)
        {
            try
            {
                String[] ss = line.Split(separators);

                return new CmaCalibrationReferenceEntry(
                    new Complex(InvariantParser.Parse(new Invariant<Double>(0), ss[0]), InvariantParser.Parse(new Invariant<Double>(0), ss[1])),
                    new Complex(InvariantParser.Parse(new Invariant<Double>(0), ss[2]), InvariantParser.Parse(new Invariant<Double>(0), ss[3])),
                    new Complex(InvariantParser.Parse(new Invariant<Double>(100), ss[4]), InvariantParser.Parse(new Invariant<Double>(0), ss[5])));
            }
            catch (Exception e)
            {
                throw new ApplicationException(String.Format("Invalid line for reference values: {0}:{1}", this.read, line == null ? "(null)" : line), e);
            }
        }

        private RouteEntry ParseRoute(String line)
        {
            try
            {
                String[] ss = line.Split(separators);
                return new RouteEntry(InvariantParser.Parse(new Invariant<Int32>(0), ss[0]),
                                      InvariantParser.Parse(new Invariant<Int32>(0), ss[1]),
                                      InvariantParser.Parse(new Invariant<Int32>(0), ss[2]),
                                      InvariantParser.Parse(new Invariant<Int32>(0), ss[3]));
            }
            catch (Exception e)
            {
                throw new ApplicationException(String.Format("Invalid line for routing: {0}:{1}", this.read, line == null ? "(null)" : line), e);
            }
        }

        private String ReadLine()
        {
            String line = this.reader.ReadLine();
            while (line != null)
            {
                this.read++;

                if (Skip(line))
                {
                    line = this.reader.ReadLine();
                    continue;
                }

                // Trim also strips leading and trailing tabs, so an empty first or last field
                // vanishes and the remaining fields shift.
                return line.Trim();
            }

            return null;
        }

        private static Boolean Skip(String line)
        {
            // Blank means empty after trimming, but a comment must have "#" as its very first
            // character, so an indented "#" line is not skipped.
            return line.Trim().Length == 0 || line.IndexOf(comment) == 0;
        }
    }
}
