using System;
using System.Globalization;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics
{
    /// <summary>Reads the comma separated fields of a query reply.</summary>
    internal static class ReplyFields
    {
        public static string[] Split(string reply)
        {
            string[] fields = reply.Trim().Split(',');
            for (int i = 0; i < fields.Length; i++) fields[i] = fields[i].Trim();
            return fields;
        }

        /// <summary>
        /// The first count fields as integers (a field such as "1.0E+00" is read as a number); missing
        /// trailing fields are read as 0.
        /// </summary>
        public static int[] Integers(string reply, int count)
        {
            string[] fields = Split(reply);
            var values = new int[count];
            for (int i = 0; i < count && i < fields.Length; i++) values[i] = (int)Math.Round(Number(fields[i]));
            return values;
        }

        public static double Number(string field)
        {
            return double.Parse(field, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
