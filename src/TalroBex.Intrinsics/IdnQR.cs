namespace Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics
{
    /// <summary>
    /// The reply to *IDN?: "manufacturer,model,serial number,firmware revision", read as an array of
    /// its fields.
    /// </summary>
    public class IdnQR
    {
        private IdnQR(string[] fields)
        {
            this.fields = fields;
        }

        /// <summary>The reply of no mainframe: every field empty.</summary>
        public static IdnQR Empty
        {
            get { return empty; }
        }

        public string Model
        {
            get { return fields[(int)Fields.Model]; }
        }

        /// <summary>The firmware revision.</summary>
        public string Rom
        {
            get { return fields[(int)Fields.Rom]; }
        }

        public static IdnQR Parse(string[] reply)
        {
            var f = new string[FieldCount];
            for (int i = 0; i < f.Length; i++) f[i] = i < reply.Length ? reply[i].Trim() : string.Empty;
            return new IdnQR(f);
        }

        public override string ToString()
        {
            return string.Join(",", fields);
        }

        public enum Fields
        {
            Manufacturer = 0,
            Model = 1,
            SerialNumber = 2,
            Rom = 3,
        }

        private const int FieldCount = 4;
        private static readonly IdnQR empty = Parse(new string[0]);
        private readonly string[] fields;
    }
}
