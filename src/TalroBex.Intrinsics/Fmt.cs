using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics
{
    /// <summary>FMT format[,mode]: the data output format.</summary>
    public class Fmt : AsciiCommand
    {
        public Fmt() : base("FMT")
        {
            Format = Formats.AsciiWithHeader;
            Mode = Modes.Normal;
        }

        public Fmt(ParameterList parameters) : base("FMT", parameters)
        {
        }

        public Formats Format { get; set; }

        public Modes Mode { get; set; }

        protected override object[] GetArguments()
        {
            return new object[] { Format, Mode };
        }

        /// <summary>Output formats: 1/11/21 ascii, 2/12/22 ascii without header, 3/4 binary 4 bytes, 5 ascii (compact), 13/14 binary 8 bytes.</summary>
        public enum Formats
        {
            AsciiWithHeader = 1,
            ASCII = 2,
            DataFmtXBin4B = 3,
            DataFmt1XBin8B = 13, Binary8Byte = 13, Ascii = 13, VmIm = 13, AsciiFloat = 13, F8StringData = 13, DataWithSourceRepeater = 13,
            Format14 = 14,
        }

        /// <summary>Output modes: 0 measured data only, 1 to 5 with the primary/synchronous source data and so on.</summary>
        public enum Modes
        {
            Normal = 0, DataOutputOnly = 0, NoReturn = 0, Compact = 0,
            XValue = 1, SingleSourceMode = 1, Asc = 1,
            Ascii = 2, SingleByte = 3, WithByteSizePrefix = 4,
        }
    }
}
