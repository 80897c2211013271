using System;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    using Agilent.B1500.Instrumentation.Models.TalroBex;
    using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives;
    
    
    public sealed class SyntheticJesd24_2 : Jesd24_2
    {
        /// <summary>
        /// Supplies the VgsTh value that sets one bound of the QgTh range.
        /// </summary>
        private readonly IGateChargeDut dut;

        /// <summary>
        /// Source of Line2, Line3, S2 and VgsPl. It is also the object passed to the base
        /// constructor.
        /// </summary>
        private readonly Jesd24_2 hc;

        /// <summary>
        /// Source of Origin, Line0, Line1, Line2 (used only for cross point 3-2), S1 and the
        /// terminal Y.
        /// </summary>
        private readonly Jesd24_2 hv;

        /// <summary>
        /// The base constructor receives hc before the Verify.NotNull checks in the body run.
        /// </summary>
        public SyntheticJesd24_2(IGateChargeDut dut, Jesd24_2 hc, Jesd24_2 hv)
            : base(hc)
        {
            this.dut = Verify.NotNull(dut);
            this.hc = Verify.NotNull(hc);
            this.hv = Verify.NotNull(hv);
        }
        
        /// <summary>
        /// True when either source's QgOn is NaN, so one missing result marks the combination as
        /// empty.
        /// </summary>
        public Boolean Nullified
        {
            get
            {
                return Double.IsNaN(this.hc.QgOn) || Double.IsNaN(this.hv.QgOn);
            }
        }
        
        protected override Double GetVgsPl()
        {
            return this.hc.VgsPl;
        }
        
        protected override Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.GateChargeSetup.Line<double> GetLine0()
        {
            var line03 = this.GetCross01();
            return this.hv.Line0.Parallel(line03);
        }
        
        protected override Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.GateChargeSetup.Line<double> GetLine1()
        {
            // hv's Line1 is laid through its crossing with hc's Line3, which joins the two results
            // at one point.
            var line13 = this.GetCross13();
            return this.hv.Line1.Parallel(line13);
        }
        
        protected override Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.GateChargeSetup.Line<double> GetLine2()
        {
            // hc's Line2 is laid through the point where hc's Line3 meets hv's Line2.
            var line23 = this.GetCross32();
            return this.hc.Line2.Parallel(line23);
        }
        
        protected override Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.GateChargeSetup.Line<double> GetLine3()
        {
            return this.hc.Line3;
        }
        
        protected override Double GetS1()
        {
            return this.hv.S1;
        }
        
        protected override Double GetS2()
        {
            return this.hc.S2;
        }
        
        protected override Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.GateChargeSetup.Point<double> GetOrigin()
        {
            return this.hv.Origin;
        }
        
        protected override Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.GateChargeSetup.Point<double> GetCross01()
        {
            return this.hv.Line0.CrossPoint(this.hv.Line1);
        }
        
        protected override Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.GateChargeSetup.Point<double> GetCross13()
        {
            return this.hv.Line1.CrossPoint(this.hc.Line3);
        }
        
        protected override Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.GateChargeSetup.Point<double> GetCross32()
        {
            return this.hc.Line3.CrossPoint(this.hv.Line2);
        }
        
        protected override Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.GateChargeSetup.Point<double> GetTerminal()
        {
            return new GateChargeSetup.Point<double>(this.GetLine2().X(this.hv.Terminal.Y), this.hv.Terminal.Y);
        }
        
        protected override Double GetQgs()
        {
            // Gives the X span from the origin to cross point 1-3; for example, origin X 0 and
            // cross X 12 give 12.
            return this.GetCross13().X - this.GetOrigin().X;
        }
        
        protected override Double GetQgd()
        {
            // Gives the X span from cross point 1-3 to cross point 3-2; for example, 12 to 30
            // gives 18.
            return this.GetCross32().X - this.GetCross13().X;
        }
        
        protected override Double GetQgTh()
        {
            // Orders origin Y and VgsTh so that A is the lower bound and B the upper; for example,
            // origin Y 0 and VgsTh 3 give the range 0 to 3.
            var range = this.GetOrigin().Y < this.dut.VgsTh.Value
                ? new GateChargeSetup.Range<double>(this.GetOrigin().Y, this.dut.VgsTh.Value)
                : new GateChargeSetup.Range<double>(this.dut.VgsTh.Value, this.GetOrigin().Y);
            var line = range.Contains(this.GetCross01().Y)
                ? this.GetLine0()
                : this.GetLine1();
            var line1 = this.GetLine1();
            return line1.X(range.B) - line.X(range.A);
        }
        
        protected override Double GetQgOn()
        {
            return this.GetLine2().X(this.GetTerminal().Y);
        }
    }
}
