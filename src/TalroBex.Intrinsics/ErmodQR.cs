namespace Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics
{
    /// <summary>The reply to ERMOD?: the digital I/O mode, a sum of <see cref="Modes"/> bits.</summary>
    public class ErmodQR
    {
        private ErmodQR(int mode)
        {
            Mode = mode;
        }

        public int Mode { get; private set; }

        public static ErmodQR Parse(string reply)
        {
            return new ErmodQR(ReplyFields.Integers(reply, 1)[0]);
        }

        [System.Flags]
        public enum Modes
        {
            ResourceInUse = 2,
            AllowForceNonFilteredPath = 4,
        }
    }
}
