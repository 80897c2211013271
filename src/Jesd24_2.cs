/*
 * Base for gate charge results. It holds the device and the switching conditions, and each public
 * result property calls a protected getter that a subclass supplies. VgsOff, VgsOn and VgsTh are
 * read live from Switching and Dut, and so are VdsOff and IdOn unless overridden. Segments gathers
 * the model breakpoints, and the nested RegressionLineDeducer fits the lines a subclass builds
 * them from.
 */
using System.Collections.Generic;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Gate charge characteristics of a switching device derived from
    /// its charge-voltage curve.
    /// </summary>
    public abstract class Jesd24_2
    {
        public readonly IGateChargeDut Dut;
        public readonly IGateChargeSwitching Switching;

        /// <summary>
        /// Verifies x before reading it; only its device and switching are taken over.
        /// </summary>
        protected Jesd24_2(Jesd24_2 x)
            : this(Verify.NotNull(x).Dut, Verify.NotNull(x).Switching)
        {
        }

        protected Jesd24_2(IGateChargeDut dut, IGateChargeSwitching switching)
        {
            Dut = Verify.NotNull(dut);
            Switching = Verify.NotNull(switching);
        }

        public double VdsOff
        {
            get { return GetVdsOff(); }
        }

        public double IdOn
        {
            get { return GetIdOn(); }
        }

        public double VgsPl
        {
            get { return GetVgsPl(); }
        }

        public GateChargeSetup.Line<double> Line0
        {
            get { return GetLine0(); }
        }

        public GateChargeSetup.Line<double> Line1
        {
            get { return GetLine1(); }
        }

        public GateChargeSetup.Line<double> Line2
        {
            get { return GetLine2(); }
        }

        public GateChargeSetup.Line<double> Line3
        {
            get { return GetLine3(); }
        }

        public double S1
        {
            get { return GetS1(); }
        }

        public double S2
        {
            get { return GetS2(); }
        }

        public GateChargeSetup.Point<double> Origin
        {
            get { return GetOrigin(); }
        }

        public GateChargeSetup.Point<double> Cross01
        {
            get { return GetCross01(); }
        }

        public GateChargeSetup.Point<double> Cross13
        {
            get { return GetCross13(); }
        }

        public GateChargeSetup.Point<double> Cross32
        {
            get { return GetCross32(); }
        }

        public GateChargeSetup.Point<double> Terminal
        {
            get { return GetTerminal(); }
        }

        /// <summary>
        /// Each read builds a new array holding origin, cross01, cross13, cross32 and terminal in
        /// that order, leaving out NaN points.
        /// </summary>
        public GateChargeSetup.Point<double>[] Segments
        {
            get { return GetSegments().ToArray(); }
        }

        public double Qgs
        {
            get { return GetQgs(); }
        }

        public double Qgd
        {
            get { return GetQgd(); }
        }

        public double QgTh
        {
            get { return GetQgTh(); }
        }

        public double QgOn
        {
            get { return GetQgOn(); }
        }

        public double VgsOff
        {
            get { return Switching.VgsOff.Value; }
        }

        public double VgsOn
        {
            get { return Switching.VgsOn.Value; }
        }

        public double VgsTh
        {
            get { return Dut.VgsTh.Value; }
        }

        protected abstract double GetVgsPl();
        protected abstract GateChargeSetup.Line<double> GetLine0();
        protected abstract GateChargeSetup.Line<double> GetLine1();
        protected abstract GateChargeSetup.Line<double> GetLine2();
        protected abstract GateChargeSetup.Line<double> GetLine3();
        protected abstract double GetS1();
        protected abstract double GetS2();
        protected abstract GateChargeSetup.Point<double> GetOrigin();
        protected abstract GateChargeSetup.Point<double> GetCross01();
        protected abstract GateChargeSetup.Point<double> GetCross13();
        protected abstract GateChargeSetup.Point<double> GetCross32();
        protected abstract GateChargeSetup.Point<double> GetTerminal();
        protected abstract double GetQgs();
        protected abstract double GetQgd();
        protected abstract double GetQgTh();
        protected abstract double GetQgOn();

        /// <summary>
        /// The default reads the current switching setting; an override may return a value captured
        /// at extraction instead.
        /// </summary>
        protected virtual double GetVdsOff()
        {
            return Switching.VdsOff.Value;
        }

        protected virtual double GetIdOn()
        {
            return Switching.IdOn.Value;
        }

        private List<GateChargeSetup.Point<double>> GetSegments()
        {
            GateChargeSetup.Point<double>[] points = new GateChargeSetup.Point<double>[]
            {
                GetOrigin(), GetCross01(), GetCross13(), GetCross32(), GetTerminal()
            };
            List<GateChargeSetup.Point<double>> segments = new List<GateChargeSetup.Point<double>>(points.Length);
            foreach (GateChargeSetup.Point<double> point in points)
            {
                if (!GateChargeSetupPointExtensions.IsNaN(point))
                {
                    segments.Add(point);
                }
            }
            return segments;
        }

        /// <summary>
        /// Fits a least-squares line to the samples that lie inside a range.
        /// </summary>
        public sealed class RegressionLineDeducer
        {
            private static readonly GateChargeSetup.Point<double> nan = new GateChargeSetup.Point<double>(double.NaN, double.NaN);
            private static readonly GateChargeSetup.Point<double> zero = new GateChargeSetup.Point<double>(0d, 0d);

            /// <summary>
            /// Only points that this range contains take part in the fit.
            /// </summary>
            private readonly GateChargeSetup.Range<GateChargeSetup.Point<double>> range;

            public RegressionLineDeducer(GateChargeSetup.Range<GateChargeSetup.Point<double>> range)
            {
                this.range = range;
            }

            /// <summary>
            /// Returns the line through the mean point with direction (n·Σx² − (Σx)², n·Σxy −
            /// Σx·Σy), the least-squares slope. Points (0,0), (1,2), (2,4) give n = 3, Σx = 3, Σy =
            /// 6, Σx² = 5, Σxy = 10, hence direction (6, 12), slope 2, through (1, 2).
            /// </summary>
            public GateChargeSetup.Line<double> Deduce(IList<GateChargeSetup.Point<double>> samples)
            {
                GateChargeSetup.Point<double> pivot, delta;
                Deduce(Verify.NotNull(samples), out pivot, out delta);
                return GateChargeSetupLineExtensions.Create(new GateChargeSetup.Line<double>(0d), new GateChargeSetup.Point<double>(pivot.X, pivot.Y), delta.X, delta.Y);
            }

            private void Deduce(IList<GateChargeSetup.Point<double>> samples, out GateChargeSetup.Point<double> pivot, out GateChargeSetup.Point<double> delta)
            {
                pivot = nan;
                delta = nan;
                GateChargeSetup.Point<double> sum, product;
                // With fewer than two usable points there is no slope: pivot falls back to the
                // range's first point and delta stays NaN.
                int count = Compile(samples, out sum, out product);
                if (count < 2)
                {
                    pivot = range.A;
                    return;
                }
                // Numerator and denominator stay apart, so nothing is divided here; with all x
                // equal, both are 0.
                delta = new GateChargeSetup.Point<double>(count * product.X - sum.X * sum.X, count * product.Y - sum.X * sum.Y);
                pivot = new GateChargeSetup.Point<double>(sum.X / count, sum.Y / count);
            }

            /// <summary>
            /// Sums count, x, y, x² and x·y over the points that are not NaN and lie in range.
            /// </summary>
            private int Compile(IList<GateChargeSetup.Point<double>> samples, out GateChargeSetup.Point<double> sum, out GateChargeSetup.Point<double> product)
            {
                sum = zero;
                product = zero;
                int count = 0;
                for (int i = 0; i < samples.Count; i++)
                {
                    GateChargeSetup.Point<double> sample = samples[i];
                    if (!GateChargeSetupPointExtensions.IsNaN(sample) && GateChargeSetupRangeExtensions.Contains(range, sample))
                    {
                        count++;
                        sum = new GateChargeSetup.Point<double>(sum.X + sample.X, sum.Y + sample.Y);
                        product = new GateChargeSetup.Point<double>(product.X + sample.X * sample.X, product.Y + sample.X * sample.Y);
                    }
                }
                return count;
            }
        }
    }
}
