using System;
using System.Globalization;

namespace Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface
{
    /// <summary>Two data of one measurement would have the same name.</summary>
    public class DuplicateDataNameException : SetupException
    {
        public DuplicateDataNameException(string dataName)
            : base(string.Format(CultureInfo.InvariantCulture, "Data name {0} is used twice.", dataName))
        {
        }
    }
}
