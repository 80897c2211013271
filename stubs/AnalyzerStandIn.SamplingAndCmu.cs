// Stand-in for the analyzer's I/V-t sampling (MM 10) and CV sweep (MM 18), with the CMU's device: a resistance in parallel with a capacitance.
using System;
using System.Collections.Generic;

namespace Agilent.B1500.Instrumentation.Bus
{
    public partial class AnalyzerStandIn
    {
        /// <summary>The device under test on the CMU, set when the stand-in is made: a resistance (ohms) in parallel with a capacitance (farads).</summary>
        public double CmuResistance { get; set; } = 1.0e6;

        public double CmuCapacitance { get; set; } = 10.0e-12;

        /// <summary>MV/MI ch,range,base,bias[,comp]: the sampling source of channel ch, kept as DV/DI keep theirs.</summary>
        private void KeepSampler(int ch, int mode, string[] args)
        {
            samplers[ch] = new double[] { mode, Num(args, 3), Num(args, 4) };
        }

        /// <summary>
        /// MM 10: each sampling channel forces its bias; MT hold,interval,count gives sample n (from 0) at
        /// hold + n·interval after TSR; per sample, per channel in MM order, a time word when TSC is 1, then
        /// the channel's words for its CMM mode.
        /// </summary>
        private Datum[] Sampling()
        {
            double hold = Kept("MT", 0), interval = Kept("MT", 1);
            int count = (int)Kept("MT", 2);
            foreach (KeyValuePair<int, double[]> s in samplers)
                sources[s.Key] = s.Value;
            var data = new List<Datum>();
            for (int n = 0; n < count; n++)
                foreach (int ch in mm)
                {
                    if (timeStamp)
                        data.Add(TimeOf(clock + hold + n * interval, ch));
                    data.AddRange(Readings(ch));
                }
            clock += hold + Math.Max(0, count - 1) * interval;
            return data.ToArray();
        }

        /// <summary>
        /// MM 18 (8-byte format): per WDCV point, per channel in MM order, a time word when TSC is 1, then an
        /// SMU's words for its CMM mode, or the CMU's R and X words of its device at the FC frequency.
        /// </summary>
        private void CvSweep()
        {
            double omega = 2 * Math.PI * Kept("FC", 1);
            double g = 1 / CmuResistance, b = omega * CmuCapacitance, y2 = g * g + b * b;
            for (int n = 0; n < (int)Kept("WDCV", 4); n++)
                foreach (int ch in mm)
                {
                    if (timeStamp)
                        Send(TimeOf(clock, ch));
                    if (ch < 1 || ch > units.Length || !units[ch - 1].StartsWith("B1520"))
                        Send(new List<Datum>(Readings(ch)).ToArray());
                    else
                    {
                        SendCmuWord(12, g / y2, ch);
                        SendCmuWord(13, -b / y2, ch);
                    }
                }
        }

        /// <summary>
        /// A CMU word: A 1, B parameter (12 R, 13 X), C the signed decade exponent of the range, D the count
        /// (range / 0x1000000 each), E status 0, G A/D converter 2, F channel.
        /// </summary>
        private void SendCmuWord(int parameter, double value, int ch)
        {
            int exponent = value == 0 ? 0 : (int)Math.Ceiling(Math.Log10(Math.Abs(value)));
            ulong count = (uint)(int)Math.Round(value / Math.Pow(10, exponent) * 0x1000000);
            ulong word = (1UL << 63) | ((ulong)parameter << 56) | ((ulong)(byte)(sbyte)exponent << 48)
                | (count << 16) | (2UL << 5) | (uint)(ch & 0x1F);
            for (int k = 56; k >= 0; k -= 8)
                output.Add((byte)(word >> k));
        }

        /// <summary>The sampling sources (MV/MI, cleared by MCC): output mode (0 voltage, 1 current), bias, compliance.</summary>
        private readonly Dictionary<int, double[]> samplers = new Dictionary<int, double[]>();
    }
}
