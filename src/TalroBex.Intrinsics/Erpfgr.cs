namespace Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics
{
    /// <summary>ERPFGR value: sets the power fixture gate resistor route (the value is the resistance in ohms; negative values are the special routes). Made without a value, it sends the mnemonic alone.</summary>
    public class Erpfgr : AsciiCommand
    {
        public Erpfgr() : base("ERPFGR")
        {
        }

        public Erpfgr(Route value) : base("ERPFGR")
        {
            this.value = value;
        }

        protected override object[] GetArguments()
        {
            return new object[] { value };
        }

        public enum Route
        {
            HighPower = -3, CutGate = -2, Gate1M = -1, G0R0 = 0, Tflg10000 = 0, Tflg1000 = 10, Tflg100 = 100, Tflg10 = 1000, G0R1k = 1000,
        }

        private Route? value;
    }
}
