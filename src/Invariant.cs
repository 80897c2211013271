/*
 * Wraps a formattable value so that it formats with the invariant culture, and adds helpers that
 * parse text with the invariant culture. Implicit conversions in both directions let an
 * Invariant<T> stand wherever a T is used, and let the parsers return a plain int, double and so
 * on. The parsers are extensions on Invariant<T> only so that the overload is picked by type; the
 * receiver's value is never read.
 */
using System;
using System.Globalization;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Invariant
    /// </summary>
    public struct Invariant<T> where T : IFormattable
    {
        public T Value;

        public Invariant(T value)
        {
            this.Value = value;
        }

        public override string ToString()
        {
            // A null format gives the type's general format, so 1234.5 prints as 1234.5 whatever
            // the current culture is.
            return ToString(null);
        }

        public string ToString(string format)
        {
            return Value.ToString(format, CultureInfo.InvariantCulture);
        }

        public static implicit operator T(Invariant<T> x)
        {
            return x.Value;
        }

        public static implicit operator Invariant<T>(T value)
        {
            return new Invariant<T>(value);
        }
    }

    public static class InvariantParser
    {
        public static Invariant<int> Parse(this Invariant<int> x, string s)
        {
            // Parse throws on null, malformed or out-of-range text instead of returning a flag.
            return int.Parse(s, CultureInfo.InvariantCulture);
        }

        public static Invariant<long> Parse(this Invariant<long> x, string s)
        {
            return long.Parse(s, CultureInfo.InvariantCulture);
        }

        public static Invariant<float> Parse(this Invariant<float> x, string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        public static Invariant<double> Parse(this Invariant<double> x, string s)
        {
            return double.Parse(s, CultureInfo.InvariantCulture);
        }

        public static Invariant<decimal> Parse(this Invariant<decimal> x, string s)
        {
            return decimal.Parse(s, CultureInfo.InvariantCulture);
        }

        public static Invariant<byte> Parse(this Invariant<byte> x, string s)
        {
            return byte.Parse(s, CultureInfo.InvariantCulture);
        }

        public static Invariant<DateTime> Parse(this Invariant<DateTime> x, string s)
        {
            return DateTime.Parse(s, CultureInfo.InvariantCulture);
        }

        public static bool TryParse(this Invariant<int> x, string s, out Invariant<int> value)
        {
            // Integer allows only surrounding white space and a leading sign, so "1,000" fails. On
            // any failure value.Value is set to zero and false is returned.
            return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value.Value);
        }

        public static bool TryParse(this Invariant<long> x, string s, out Invariant<long> value)
        {
            return long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value.Value);
        }

        public static bool TryParse(this Invariant<float> x, string s, out Invariant<float> value)
        {
            // These flags allow thousands separators and exponents, so "1,234.5e3" yields 1234500;
            // currency symbols, parentheses and hex are rejected.
            return float.TryParse(s, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out value.Value);
        }

        public static bool TryParse(this Invariant<double> x, string s, out Invariant<double> value)
        {
            return double.TryParse(s, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out value.Value);
        }

        public static bool TryParse(this Invariant<decimal> x, string s, out Invariant<decimal> value)
        {
            // Number adds a decimal point, thousands separators and a trailing sign to the integer
            // rules but does not allow an exponent, so "1e3" fails for decimal.
            return decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out value.Value);
        }

        public static bool TryParse(this Invariant<byte> x, string s, out Invariant<byte> value)
        {
            return byte.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value.Value);
        }

        public static bool TryParse(this Invariant<DateTime> x, string s, out Invariant<DateTime> value)
        {
            // On failure value.Value becomes DateTime.MinValue.
            return DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out value.Value);
        }
    }
}
