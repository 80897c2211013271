// Stand-in for the analyzer's direct sampling (DSMPLSETUP, DSMPLARM, DSMPLFLUSH) and multi-channel pulsed spot (MM 27) used by gate charge.
using System.Collections.Generic;

namespace Agilent.B1500.Instrumentation.Bus
{
    public partial class AnalyzerStandIn
    {
        /// <summary>DSMPLSETUP ch,count,interval,delay: the channel's sampling, kept as {count, interval, delay}.</summary>
        private void SetUpSampling(string[] args)
        {
            sampling[Int(args, 0)] = new double[] { Int(args, 1), Num(args, 2, 0), Num(args, 3, 0) };
        }

        /// <summary>
        /// XE in MM 27: every armed sampler takes its samples of the channel's waveform (MCPNX base, and
        /// peak from the MCPNT delay for its width; DV level when not pulsed), then the MM channels are
        /// measured at their pulse peak as Spot() measures them.
        /// </summary>
        private Datum[] PulsedSpot()
        {
            foreach (int ch in armed)
            {
                double[] s = sampling.ContainsKey(ch) ? sampling[ch] : new double[] { 0, 0, 0 };
                var data = new List<Datum>();
                for (int k = 0; k < (int)s[0]; k++)
                {
                    double t = s[2] + k * s[1];
                    bool peak = pulseTimes.ContainsKey(ch) && t >= pulseTimes[ch][0] && t < pulseTimes[ch][0] + pulseTimes[ch][1];
                    data.AddRange(AtLevel(ch, peak ? 2 : 1, false));
                }
                samples[ch] = data.ToArray();
            }
            armed.Clear();
            var spot = new List<Datum>();
            foreach (int ch in mm)
                spot.AddRange(AtLevel(ch, 2, true));
            return spot.ToArray();
        }

        /// <summary>The channel at its MCPNX base (1) or peak (2): Im then Vm, or its Spot() readings.</summary>
        private Datum[] AtLevel(int ch, int level, bool spot)
        {
            double[] kept = sources.ContainsKey(ch) ? sources[ch] : null;
            if (pulses.ContainsKey(ch))
                sources[ch] = new double[] { pulses[ch][0] - 1, pulses[ch][level], pulses[ch][3] };
            int[] all = mm;
            mm = new[] { ch };
            Datum[] data = spot ? Spot() : new[] { Measure(ch, true, 0), Measure(ch, false, 0) };
            mm = all;
            if (kept != null) sources[ch] = kept;
            else sources.Remove(ch);
            return data;
        }

        /// <summary>DSMPLFLUSH ch: the channel's samples, Im then Vm each.</summary>
        private void Flush(int ch)
        {
            Datum[] data;
            if (samples.TryGetValue(ch, out data))
                Send(data);
        }

        /// <summary>Direct sampling per channel: DSMPLSETUP {count, interval, delay}; the armed channels; the samples of the last XE.</summary>
        private readonly Dictionary<int, double[]> sampling = new Dictionary<int, double[]>();
        private readonly HashSet<int> armed = new HashSet<int>();
        private readonly Dictionary<int, Datum[]> samples = new Dictionary<int, Datum[]>();
    }
}
