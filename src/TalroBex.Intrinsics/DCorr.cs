namespace Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics
{
    /// <summary>
    /// DCORR chnum,corr,mode,primary,secondary: sets the reference of one correction (1 open,
    /// 2 short, 3 load) of the CMU; mode 100 is Cp-G, 400 Ls-Rs.
    /// </summary>
    public abstract class DCorr : AsciiCommand
    {
        protected DCorr(int correction) : base("DCORR")
        {
            this.correction = correction;
        }

        public Channel Channel { get; set; }

        public CorrTraits.Models Model { get; set; }

        public double Primary { get; set; }

        public double Secondary { get; set; }

        protected override object[] GetArguments()
        {
            if (Channel == null) return new object[0];
            return new object[] { ChannelArgs.Of(Channel), correction, (int)Model, Primary, Secondary };
        }

        private readonly int correction;
    }
}
