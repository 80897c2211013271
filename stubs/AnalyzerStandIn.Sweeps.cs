// Stand-in for the analyzer's staircase and multi-channel pulsed sweeps (MM 16 and 28): WV/WI/WNX, MCPWS/MCPWNX and the MCPNX pulses.
using System;
using System.Collections.Generic;

namespace Agilent.B1500.Instrumentation.Bus
{
    public partial class AnalyzerStandIn
    {
        /// <summary>
        /// WV/WI start a staircase sweep and WNX adds a channel that follows it; MCPWS starts a pulsed
        /// sweep and MCPWNX adds a channel to it. Each swept channel keeps {0 V|1 I, start, stop, compliance}.
        /// </summary>
        private void SweepCommand(string mnemonic, string[] args)
        {
            switch (mnemonic)
            {
                case "WV":
                case "WI":
                    staircase.Clear();
                    staircaseSteps = new[] { Int(args, 1), Int(args, 5) };
                    staircase[Int(args, 0)] = new[] { mnemonic == "WI" ? 1.0 : 0.0, Num(args, 3), Num(args, 4), Num(args, 6) };
                    break;
                case "WNX": staircase[Int(args, 1)] = new[] { Int(args, 2) - 1.0, Num(args, 4), Num(args, 5), Num(args, 6) }; break;
                case "MCPWS":
                    pulsedSweep.Clear();
                    pulsedSteps = new[] { Int(args, 0), Int(args, 1) };
                    break;
                case "MCPWNX": pulsedSweep[Int(args, 1)] = new[] { Int(args, 2) - 1.0, Num(args, 5), Num(args, 6), Num(args, 7) }; break;
            }
        }

        /// <summary>
        /// The data of one sweep: step samples (twice for a double sweep, back the same way); per sample,
        /// per channel in MM order, a time word when TSC is 1, then the readings of its CMM mode. A swept
        /// channel forces its level of the sample, an MCPNX channel (pulsed) its peak, any other its DV/DI.
        /// Samples follow the hold and delays of WT (MCPT when pulsed) from the clock on.
        /// </summary>
        private Datum[] Sweep(bool pulsed)
        {
            var held = new Dictionary<int, double[]>(sources);
            var data = new List<Datum>();
            int[] steps = pulsed ? pulsedSteps : staircaseSteps;
            int mode = steps[0], n = Math.Max(1, steps[1]), samples = mode >= 3 ? 2 * n : n;
            string timing = pulsed ? "MCPT" : "WT";
            double first = Kept(timing, 0) + Kept(timing, pulsed ? 2 : 1), every = Kept(timing, 1) + (pulsed ? 0 : Kept(timing, 2));
            if (pulsed)
                foreach (var p in pulses)
                    sources[p.Key] = new[] { p.Value[0] - 1, p.Value[2], p.Value[3] };
            for (int k = 0; k < samples; k++)
            {
                int s = k < n ? k : 2 * n - 1 - k;
                foreach (var w in pulsed ? pulsedSweep : staircase)
                {
                    double a = w.Value[1], b = w.Value[2];
                    double level = n < 2 ? a : mode % 2 == 0 ? a * Math.Pow(b / a, s / (n - 1.0)) : a + (b - a) * s / (n - 1.0);
                    sources[w.Key] = new[] { w.Value[0], level, w.Value[3] };
                }
                foreach (int ch in mm)
                {
                    if (timeStamp)
                        data.Add(TimeOf(clock + first + k * every, ch));
                    data.AddRange(Readings(ch));
                }
            }
            clock += first + (samples - 1) * every;
            sources.Clear();
            foreach (var h in held)
                sources[h.Key] = h.Value;
            return data.ToArray();
        }

        /// <summary>The swept channels of the staircase sweep (WV/WI, WNX) and of the pulsed sweep (MCPWNX); their mode (1 linear, 2 log, 3 and 4 double) and step count.</summary>
        private readonly Dictionary<int, double[]> staircase = new Dictionary<int, double[]>();
        private readonly Dictionary<int, double[]> pulsedSweep = new Dictionary<int, double[]>();
        private int[] staircaseSteps = { 1, 1 };
        private int[] pulsedSteps = { 1, 1 };
    }
}
