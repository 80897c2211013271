using System;
using System.Collections.Generic;
using System.Globalization;

namespace Agilent.B1500.Instrumentation.Models.Generic.Intrinsics
{
    /// <summary>
    /// The parameters of an ascii command, in order. A derived list says which type each ordinal
    /// takes (<see cref="GetType(int)"/>) and checks each value as it is added; once sealed, the
    /// list takes no more values.
    /// </summary>
    public abstract class ParameterList : ICloneable
    {
        /// <summary>The kind of value an ordinal takes.</summary>
        public enum ParameterType
        {
            None,
            Integer,
            Int32,
            Integral,
            Double,
            Floating,
            Numeric,
            Enumeration,
        }

        protected ParameterList()
        {
            values = new List<object>();
        }

        protected ParameterList(ParameterList x)
        {
            values = new List<object>(x.values);
            isSealed = x.isSealed;
        }

        public abstract object Clone();

        /// <summary>How many values the list holds.</summary>
        public int Count
        {
            get { return values.Count; }
        }

        /// <summary>The value at an ordinal (an int or a double).</summary>
        public object this[int ordinal]
        {
            get { return values[ordinal]; }
        }

        /// <summary>Adds an integral value at the next ordinal.</summary>
        public void Add(int value)
        {
            int ordinal = PrepareAdd();
            if (GetType(ordinal) == ParameterType.None)
                throw new ArgumentOutOfRangeException("ordinal", ordinal, "No parameter is taken at this ordinal.");
            Verify(value, ordinal);
            values.Add(value);
        }

        /// <summary>Adds a real value at the next ordinal; integral ordinals take it only when it is whole.</summary>
        public void Add(double value)
        {
            int ordinal = PrepareAdd();
            switch (GetType(ordinal))
            {
                case ParameterType.None:
                    throw new ArgumentOutOfRangeException("ordinal", ordinal, "No parameter is taken at this ordinal.");
                case ParameterType.Double:
                case ParameterType.Floating:
                case ParameterType.Numeric:
                    Verify(value, ordinal);
                    values.Add(value);
                    break;
                default:
                    if (value != Math.Floor(value) || value > int.MaxValue || value < int.MinValue)
                        throw new ArgumentException("The parameter at this ordinal must be integral.", "value");
                    Add((int)value);
                    break;
            }
        }

        /// <summary>Closes the list: the derived list checks the whole (<see cref="OnSealing"/>).</summary>
        public void Seal()
        {
            if (isSealed) return;
            OnSealing();
            isSealed = true;
        }

        /// <summary>The values, comma separated, as the instrument reads them.</summary>
        public override string ToString()
        {
            var parts = new string[values.Count];
            for (int i = 0; i < parts.Length; i++)
                parts[i] = Format(values[i]);
            return string.Join(",", parts);
        }

        /// <summary>Renders one parameter value in the instrument's syntax.</summary>
        public static string Format(object value)
        {
            if (value == null) return string.Empty;
            if (value is double) return ((double)value).ToString("G", CultureInfo.InvariantCulture);
            if (value is float) return ((float)value).ToString("G", CultureInfo.InvariantCulture);
            if (value is bool) return (bool)value ? "1" : "0";
            MbrIntegralAsciiCommandParameter member = value as MbrIntegralAsciiCommandParameter;
            if (member != null) return member.Tag;
            if (value is Enum) return Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            IFormattable f = value as IFormattable;
            return f != null ? f.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
        }

        protected abstract ParameterType GetType(int ordinal);

        protected virtual void Verify(int value, int ordinal)
        {
        }

        protected virtual void Verify(double value, int ordinal)
        {
        }

        protected virtual void OnSealing()
        {
        }

        private int PrepareAdd()
        {
            if (isSealed)
                throw new InvalidOperationException("The parameter list is sealed.");
            return values.Count;
        }

        private readonly List<object> values;
        private bool isSealed;
    }
}
