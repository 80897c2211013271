/*
 * Fits a piecewise-linear model to a gate charge curve and reports charges at the model's
 * breakpoints. Extract must run first. It scans sample voltages in the drive polarity to find the
 * off, threshold, plateau and on samples. It then fits line1 between the knee and the threshold,
 * line3 through the flattest point, line2 above the plateau and, optionally, line0 parallel to
 * line2, and caches their crossings. The overridden getters only return those cached fields.
 * GetFitting and InterpolateCharges reuse the cached breakpoints, either to evaluate the model at
 * each sample charge or to insert breakpoint samples into a caller's list.
 */
using System;
using System.Collections.Generic;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Extracts the gate charge characteristics from measured charge-voltage samples.
    /// </summary>
    public sealed class AnalyticJesd24_2 : Jesd24_2
    {
        /// <summary>
        /// When VgsTh equals this value exactly, Extract derives the threshold from the curve
        /// instead of using the device's VgsTh.
        /// </summary>
        private const double autoVgsTh = -30d;

        private double vdsOff;
        private double idOn;
        private GateChargeChargeDomainSample plateau;
        private GateChargeSetup.Line<double> line0;
        private GateChargeSetup.Line<double> line1;
        private GateChargeSetup.Line<double> line2;
        private GateChargeSetup.Line<double> line3;
        private GateChargeSetup.Point<double> origin;
        private GateChargeSetup.Point<double> cross01;
        private GateChargeSetup.Point<double> cross13;
        private GateChargeSetup.Point<double> cross32;
        private GateChargeSetup.Point<double> terminal;
        private double qgTh;
        private double qgOn;

        /// <summary>
        /// Only Dut and Switching are taken from x; its extracted results are not copied, so this
        /// instance starts with NaN results.
        /// </summary>
        public AnalyticJesd24_2(Jesd24_2 x)
            : this(x.Dut, x.Switching)
        {
        }

        public AnalyticJesd24_2(IGateChargeDut dut, IGateChargeSwitching switching)
            : base(dut, switching)
        {
            Nullify(this);
        }

        protected override double GetVdsOff()
        {
            return vdsOff;
        }

        protected override double GetIdOn()
        {
            return idOn;
        }

        protected override double GetVgsPl()
        {
            return plateau.Voltage.Value;
        }

        protected override GateChargeSetup.Line<double> GetLine0()
        {
            return line0;
        }

        protected override GateChargeSetup.Line<double> GetLine1()
        {
            return line1;
        }

        protected override GateChargeSetup.Line<double> GetLine2()
        {
            return line2;
        }

        protected override GateChargeSetup.Line<double> GetLine3()
        {
            return line3;
        }

        protected override double GetS1()
        {
            return -line1.A / line1.B;
        }

        protected override double GetS2()
        {
            return -line2.A / line2.B;
        }

        protected override GateChargeSetup.Point<double> GetOrigin()
        {
            return origin;
        }

        protected override GateChargeSetup.Point<double> GetCross01()
        {
            return cross01;
        }

        protected override GateChargeSetup.Point<double> GetCross13()
        {
            return cross13;
        }

        protected override GateChargeSetup.Point<double> GetCross32()
        {
            return cross32;
        }

        protected override GateChargeSetup.Point<double> GetTerminal()
        {
            return terminal;
        }

        /// <summary>
        /// Gate-source charge is the span from origin to the line1/line3 crossing; GetQgd takes the
        /// span from there to the line3/line2 crossing.
        /// </summary>
        protected override double GetQgs()
        {
            return cross13.X - origin.X;
        }

        protected override double GetQgd()
        {
            return cross32.X - cross13.X;
        }

        protected override double GetQgTh()
        {
            return qgTh;
        }

        protected override double GetQgOn()
        {
            return qgOn;
        }

        /// <summary>
        /// Returns false when a required sample is not found. Values set before that point (vdsOff,
        /// idOn and, once found, plateau) remain, and the rest stay NaN. Each search walks forward
        /// by index from the previous landmark.
        /// </summary>
        public bool Extract(IList<GateChargeChargeDomainSample> samples)
        {
            Verify.NotNull(samples);
            Nullify(this);
            vdsOff = Switching.VdsOff.Value;
            idOn = Switching.IdOn.Value;

            // Polarity is +1 when VgsOn is above VgsOff and -1 when below. Each search multiplies
            // voltages by it, so one comparison covers both drive directions.
            int polarity = Math.Sign(VgsOn - VgsOff);
            int offIndex = FindFirstVoltageAfter(samples, 0, VgsOff, polarity);
            if (offIndex == samples.Count)
            {
                return false;
            }

            double vgsTh = VgsTh;
            // In automatic mode thIndex is only offIndex raised to at least 2, a placeholder until
            // the knee is known. Otherwise it is the first sample past VgsTh.
            int thIndex = vgsTh == autoVgsTh
                ? Math.Min(Math.Max(offIndex, 2), samples.Count)
                : FindFirstVoltageAfter(samples, offIndex, vgsTh, polarity);
            if (thIndex < 2 || thIndex == samples.Count)
            {
                return false;
            }

            int onIndex = FindFirstVoltageAfter(samples, thIndex, VgsOn, polarity);
            if (onIndex == samples.Count)
            {
                return false;
            }

            // The flattest three-sample window between the threshold and on samples marks the
            // plateau. Key is -1 when fewer than three samples separate them, and the check
            // rejects that.
            KeyValuePair<int, double> plateauSlope = FindPlateau(samples, thIndex, onIndex);
            if (plateauSlope.Key < 0 || plateauSlope.Key >= onIndex)
            {
                return false;
            }
            plateau = samples[plateauSlope.Key];

            // This is one third of the way from the plateau to VgsOn: a 4 V plateau and 10 V VgsOn
            // give (8 + 10) / 3 = 6 V.
            int upperIndex = FindFirstVoltageAfter(samples, plateauSlope.Key, (2d * plateau.Voltage.Value + 1d * VgsOn) / 3d, polarity);
            if (upperIndex == samples.Count)
            {
                return false;
            }
            if (vgsTh == autoVgsTh)
            {
                thIndex = plateauSlope.Key;
            }

            // Point takes an exclusive end, so onIndex + 1 includes the on sample; the deducer
            // counts only points inside the range of the two bounding samples.
            line2 = DeduceRegressionLine(new GateChargeSetup.Range<GateChargeChargeDomainSample>(samples[upperIndex], samples[onIndex]), Point(samples, upperIndex, onIndex + 1));

            // The steepest window below the plateau voltage gives a tangent with direction (1,
            // slope). kneeIndex is the last sample before the plateau whose charge lies before
            // where that tangent meets line2, or offIndex if none does.
            KeyValuePair<int, double> maxSlope = FindMaxSlope(samples, offIndex, FindFirstVoltageAfter(samples, offIndex, plateau.Voltage.Value, polarity), polarity);
            GateChargeSetup.Line<double> tangent = GateChargeSetupLineExtensions.Create(line2, Point(samples[maxSlope.Key]), 1d, maxSlope.Value);
            int kneeIndex = FindLastChargeBefore(samples, offIndex, plateauSlope.Key, GateChargeSetupLineExtensions.CrossPoint(line2, tangent).X, polarity);
            if (vgsTh == autoVgsTh)
            {
                // This lies three quarters of the way from the knee voltage to the plateau: knee 2
                // V and plateau 4 V give (2 + 12) / 4 = 3.5 V.
                vgsTh = (1d * samples[kneeIndex].Voltage.Value + 3d * plateau.Voltage.Value) / 4d;
                thIndex = FindFirstVoltageAfter(samples, offIndex, vgsTh, polarity);
            }

            // The midpoint between the knee voltage and the threshold (2 V and 3.5 V give 2.75 V),
            // or offIndex when the knee fell back to it.
            int lowerIndex = kneeIndex == offIndex
                ? offIndex
                : FindFirstVoltageAfter(samples, kneeIndex, (samples[kneeIndex].Voltage.Value + vgsTh) / 2d, polarity);
            // line1 is fitted between lowerIndex and the threshold sample in whichever order they
            // fall. When the two are equal or adjacent there is no span to fit, so the tangent
            // stands in.
            line1 = lowerIndex < thIndex - 1
                ? DeduceRegressionLine(new GateChargeSetup.Range<GateChargeChargeDomainSample>(samples[lowerIndex], samples[thIndex - 1]), Point(samples, lowerIndex, thIndex))
                : lowerIndex > thIndex
                    ? DeduceRegressionLine(new GateChargeSetup.Range<GateChargeChargeDomainSample>(samples[thIndex], samples[lowerIndex]), Point(samples, thIndex, lowerIndex + 1))
                    : tangent;
            line3 = GateChargeSetupLineExtensions.Create(line3, Point(plateau), 1d, plateauSlope.Value);

            // line0 exists only when the off-to-knee stretch points closer to line2 than to line1.
            // It is then parallel to line2 through charge 0 at VgsOff; otherwise it is a NaN line.
            GateChargeSetup.Line<double> initialLine = DeduceRegressionLine(new GateChargeSetup.Range<GateChargeChargeDomainSample>(samples[offIndex], samples[kneeIndex]), Point(samples, offIndex, kneeIndex + 1));
            line0 = Math.Abs(GateChargeSetupLineExtensions.Angle(line2, initialLine)) < Math.Abs(GateChargeSetupLineExtensions.Angle(line1, initialLine))
                ? GateChargeSetupLineExtensions.Parallel(line2, new GateChargeSetup.Point<double>(0d, VgsOff))
                : new GateChargeSetup.Line<double>(double.NaN);

            // origin uses line1 in place of a NaN line0.
            origin = GateChargeSetupLineExtensions.IsNaN(line0)
                ? new GateChargeSetup.Point<double>(GateChargeSetupLineExtensions.X(line1, VgsOff), VgsOff)
                : new GateChargeSetup.Point<double>(GateChargeSetupLineExtensions.X(line0, VgsOff), VgsOff);
            cross01 = GateChargeSetupLineExtensions.CrossPoint(line0, line1);
            cross13 = GateChargeSetupLineExtensions.CrossPoint(line1, line3);
            cross32 = GateChargeSetupLineExtensions.CrossPoint(line3, line2);
            terminal = new GateChargeSetup.Point<double>(GateChargeSetupLineExtensions.X(line2, VgsOn), VgsOn);

            // Charges are interpolated at the threshold and at VgsOn between each crossing sample
            // and the one before it.
            qgTh = InterpolateQg(new GateChargeSetup.Range<GateChargeChargeDomainSample>(samples[thIndex - 1], samples[thIndex]), vgsTh);
            qgOn = InterpolateQg(new GateChargeSetup.Range<GateChargeChargeDomainSample>(samples[onIndex - 1], samples[onIndex]), VgsOn);
            return true;
        }

        /// <summary>
        /// Evaluates the model at each sample charge plus the breakpoint charges, without changing
        /// samples. Call after a successful Extract.
        /// </summary>
        public List<GateChargeChargeDomainSample> GetFitting(List<GateChargeChargeDomainSample> samples)
        {
            int polarity = Math.Sign(VgsOn - VgsOff);
            List<double> charges = GetCharges(samples);
            int index = 0;

            // Puts x before the first charge beyond it in the polarity direction, or appends it.
            // The search resumes at the previous insertion, so charges and breakpoints are both
            // taken in polarity order. NaN breakpoints are skipped.
            Action<double> insertCharge = x =>
            {
                if (double.IsNaN(x) || index < 0 || index >= charges.Count)
                {
                    return;
                }
                index = charges.FindIndex(index, value => polarity * value > polarity * x);
                charges.Insert(index < 0 ? charges.Count : index, x);
            };
            insertCharge(origin.X);
            insertCharge(cross01.X);
            insertCharge(cross13.X);
            insertCharge(cross32.X);
            insertCharge(terminal.X);

            List<GateChargeChargeDomainSample> fitting = new List<GateChargeChargeDomainSample>();
            index = 0;

            // Evaluates line at the remaining charges up to the endpoint's charge and advances the
            // shared index, so each charge goes to at most one line. A NaN endpoint skips the
            // segment and leaves its charges to the next line; for example, without line0 the
            // charges before cross13 fall to line1.
            Action<GateChargeSetup.Line<double>, GateChargeSetup.Point<double>> addFitting = (line, endpoint) =>
            {
                if (GateChargeSetupPointExtensions.IsNaN(endpoint))
                {
                    return;
                }
                while (index < charges.Count)
                {
                    double charge = charges[index];
                    if (polarity * charge > polarity * endpoint.X)
                    {
                        return;
                    }
                    fitting.Add(new GateChargeChargeDomainSample(charge, GateChargeSetupLineExtensions.Y(line, charge)));
                    index++;
                }
            };
            addFitting(line0, cross01);
            addFitting(line1, cross13);
            addFitting(line3, cross32);
            // Only X of this endpoint is compared, and it is the last charge, so line2 takes every
            // charge that is left.
            addFitting(line2, new GateChargeSetup.Point<double>(charges.Count > 0 ? charges[charges.Count - 1] : double.NaN, 0d));
            return fitting;
        }

        /// <summary>
        /// Returns false and leaves samples unchanged when the list holds fewer than two samples.
        /// </summary>
        public bool InterpolateCharges(List<GateChargeChargeDomainSample> samples)
        {
            int polarity = Math.Sign(VgsOn - VgsOff);
            double[] charges = new double[] { origin.X, cross01.X, cross13.X, cross32.X, terminal.X };
            return InsertChargeInterpolation(samples, charges, polarity);
        }

        private static List<double> GetCharges(IList<GateChargeChargeDomainSample> samples)
        {
            List<double> charges = new List<double>(samples.Count);
            for (int i = 0; i < samples.Count; i++)
            {
                charges.Add(samples[i].Charge.Value);
            }
            return charges;
        }

        private static bool InsertChargeInterpolation(IList<GateChargeChargeDomainSample> samples, double[] charges, int gain)
        {
            if (samples.Count < 2)
            {
                return false;
            }
            int index = 0;
            foreach (double charge in charges)
            {
                index = InsertChargeInterpolation(samples, index, charge, gain);
            }
            return true;
        }

        /// <summary>
        /// Moves past samples whose charge is at or before charge, so the new sample goes after
        /// equal charges. The neighbours are the bracketing pair, or the first two or last two
        /// samples at either end. Charges 1, 2, 3 and a breakpoint of 2.5 give index 2 with
        /// neighbours 1 and 2. The returned index lets the next breakpoint resume from there.
        /// </summary>
        private static int InsertChargeInterpolation(IList<GateChargeChargeDomainSample> samples, int index, double charge, int gain)
        {
            if (samples.Count < 2 || double.IsNaN(charge))
            {
                return index;
            }
            while (index < samples.Count && samples[index].Charge.Value * gain <= charge * gain)
            {
                index++;
            }
            GateChargeSetup.Range<int> neighbours = index == 0
                ? new GateChargeSetup.Range<int>(index, index + 1)
                : index == samples.Count
                    ? new GateChargeSetup.Range<int>(index - 2, index - 1)
                    : new GateChargeSetup.Range<int>(index - 1, index);
            samples.Insert(index, new GateChargeChargeDomainSample(charge, GateChargeSetupRangeExtensions.InterpolateY(
                new GateChargeSetup.Range<GateChargeSetup.Point<double>>(PointAt(samples[neighbours.A]), PointAt(samples[neighbours.B])), charge)));
            return index;
        }

        private static GateChargeSetup.Point<double> PointAt(GateChargeChargeDomainSample sample)
        {
            return new GateChargeSetup.Point<double>(sample.Charge.Value, sample.Voltage.Value);
        }

        /// <summary>
        /// Runs on construction and at the start of each Extract, so results never carry over from
        /// an earlier run.
        /// </summary>
        private static void Nullify(AnalyticJesd24_2 x)
        {
            x.vdsOff = double.NaN;
            x.idOn = double.NaN;
            x.plateau = GateChargeChargeDomainSample.NaN;
            x.line0 = new GateChargeSetup.Line<double>(double.NaN);
            x.line1 = new GateChargeSetup.Line<double>(double.NaN);
            x.line2 = new GateChargeSetup.Line<double>(double.NaN);
            x.line3 = new GateChargeSetup.Line<double>(double.NaN);
            x.origin = new GateChargeSetup.Point<double>(double.NaN, double.NaN);
            x.cross01 = new GateChargeSetup.Point<double>(double.NaN, double.NaN);
            x.cross13 = new GateChargeSetup.Point<double>(double.NaN, double.NaN);
            x.cross32 = new GateChargeSetup.Point<double>(double.NaN, double.NaN);
            x.terminal = new GateChargeSetup.Point<double>(double.NaN, double.NaN);
            x.qgTh = double.NaN;
            x.qgOn = double.NaN;
        }

        /// <summary>
        /// Returns samples.Count when no voltage is strictly past y. With gain -1 and y at -5 V, a
        /// sample at -6 V qualifies because 6 &gt; 5.
        /// </summary>
        private static int FindFirstVoltageAfter(IList<GateChargeChargeDomainSample> samples, int first, double y, int gain)
        {
            for (int i = first; i < samples.Count; i++)
            {
                if (gain * samples[i].Voltage.Value > gain * y)
                {
                    return i;
                }
            }
            return samples.Count;
        }

        /// <summary>
        /// Walks down from last; index first itself is never tested and is returned when nothing
        /// above it qualifies.
        /// </summary>
        private static int FindLastChargeBefore(IList<GateChargeChargeDomainSample> samples, int first, int last, double x, int gain)
        {
            for (; last > first; last--)
            {
                if (gain * samples[last].Charge.Value < gain * x)
                {
                    return last;
                }
            }
            return last;
        }

        /// <summary>
        /// Slides a three-sample window over first to last - 1 and keeps the centre index and slope
        /// of the flattest window. The index is -1 when fewer than three samples are in range. A
        /// window with equal charges gives an infinite or NaN slope, which never wins.
        /// </summary>
        private static KeyValuePair<int, double> FindPlateau(IList<GateChargeChargeDomainSample> samples, int first, int last)
        {
            int index = -1;
            double slope = double.MaxValue;
            for (int i = first; i < last - 2; i++)
            {
                GateChargeChargeDomainSample left = samples[i];
                GateChargeChargeDomainSample right = samples[i + 2];
                double current = (right.Voltage.Value - left.Voltage.Value) / (right.Charge.Value - left.Charge.Value);
                if (Math.Abs(current) < Math.Abs(slope))
                {
                    index = i + 1;
                    slope = current;
                }
            }
            return new KeyValuePair<int, double>(index, slope);
        }

        /// <summary>
        /// The start value is the extreme finite slope against the gain direction. The index is -1
        /// when fewer than three samples are in range.
        /// </summary>
        private static KeyValuePair<int, double> FindMaxSlope(IList<GateChargeChargeDomainSample> samples, int first, int last, int gain)
        {
            int index = -1;
            double slope = gain > 0 ? double.MinValue : double.MaxValue;
            for (int i = first; i < last - 2; i++)
            {
                GateChargeChargeDomainSample left = samples[i];
                GateChargeChargeDomainSample right = samples[i + 2];
                double current = (right.Voltage.Value - left.Voltage.Value) / (right.Charge.Value - left.Charge.Value);
                if (gain * current > gain * slope)
                {
                    index = i + 1;
                    slope = current;
                }
            }
            return new KeyValuePair<int, double>(index, slope);
        }

        private static double InterpolateQg(GateChargeSetup.Range<GateChargeChargeDomainSample> range, double vgs)
        {
            return GateChargeSetupRangeExtensions.InterpolateX(new GateChargeSetup.Range<GateChargeSetup.Point<double>>(Point(range.A), Point(range.B)), vgs);
        }

        private static GateChargeSetup.Line<double> DeduceRegressionLine(GateChargeSetup.Range<GateChargeChargeDomainSample> range, GateChargeSetup.Point<double>[] points)
        {
            GateChargeSetup.Range<GateChargeSetup.Point<double>> pointRange = new GateChargeSetup.Range<GateChargeSetup.Point<double>>(Point(range.A), Point(range.B));
            Jesd24_2.RegressionLineDeducer deducer = new Jesd24_2.RegressionLineDeducer(pointRange);
            return deducer.Deduce(new List<GateChargeSetup.Point<double>>(points));
        }

        /// <summary>
        /// last is exclusive.
        /// </summary>
        private static GateChargeSetup.Point<double>[] Point(IList<GateChargeChargeDomainSample> samples, int first, int last)
        {
            GateChargeSetup.Point<double>[] points = new GateChargeSetup.Point<double>[last - first];
            for (int i = first, j = 0; i < last; i++, j++)
            {
                points[j] = Point(samples[i]);
            }
            return points;
        }

        private static GateChargeSetup.Point<double> Point(GateChargeChargeDomainSample sample)
        {
            return new GateChargeSetup.Point<double>(sample.Charge.Value, sample.Voltage.Value);
        }
    }
}
