namespace Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics
{
    /// <summary>ERM iport: changes the digital I/O port assignment.</summary>
    public class Erm : AsciiCommand
    {
        public Erm() : base("ERM")
        {
        }
    }
}
