// Stand-in for the analyzer on the bus: a plain mainframe with a resistor on each SMU, answering through IDeviceIO.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Agilent.B1500.Instrumentation.Bus
{
    /// <summary>
    /// A plain analyzer: made with its model, ROM revision and the module in each slot, it answers *IDN?,
    /// UNT?, ERRX? and *OPC?, stores and runs programs (ST/END/RU/SCR), forces DV/DI and measures TI/TV
    /// and MM/XE spot data through a fixed resistor, in the data format that the last FMT chose. Every
    /// command runs at once; afterwards it requests service when the status byte meets the *SRE mask.
    /// </summary>
    public partial class AnalyzerStandIn : IDeviceIO
    {
        /// <param name="model">The mainframe model, e.g. "B1505A".</param>
        /// <param name="revision">The ROM revision *IDN? gives, e.g. "A.05.60.2016.0401".</param>
        /// <param name="slots">The UNT? entry of slot 1, 2, ...: "B1510A" or "model,revision"; null or "" for an empty slot.</param>
        /// <param name="resistance">The device under test on each SMU, in ohms.</param>
        public AnalyzerStandIn(string model, string revision, string[] slots, double resistance = 1.0e6)
        {
            this.model = model;
            this.revision = revision;
            this.resistance = resistance;
            for (int i = 0; i < units.Length; i++)
            {
                string s = i < slots.Length && !string.IsNullOrEmpty(slots[i]) ? slots[i] : "0,0";
                units[i] = s.IndexOf(',') < 0 ? s + ",0" : s;
            }
            Timeout = 2000;
            ListSeparator = ",";
            InterlockThreshold = 42;
            settings["XXLFQ"] = "50";
            Reset();
        }

        public int Timeout { get; set; }

        /// <summary>What is fitted, set when the stand-in is made: the ERMOD? mode bits of the attached fixture or selector.</summary>
        public int DigitalIOMode { get; set; }

        /// <summary>The power fixture's model (ERPFMODEL?), e.g. "N1265A"; null when none.</summary>
        public string Fixture { get; set; }

        /// <summary>The option codes that ERPFUHCMAX? and ERUHVMAX? answer.</summary>
        public int UhcuMax { get; set; }

        public int UhvMax { get; set; }

        /// <summary>The interlock threshold in volts (INTLKVTH?).</summary>
        public double InterlockThreshold { get; set; }

        public string ListSeparator { get; set; }

        public event SrqEventHandler SrqAsserted;

        /// <summary>Puts an error into the error queue, as the analyzer does when a command fails.</summary>
        public void PushError(int code, string message = "Error.")
        {
            lock (sync)
                errors.Enqueue(code.ToString(CultureInfo.InvariantCulture) + ",\"" + message + "\"");
            RequestService();
        }

        public void Write(string value)
        {
            lock (sync)
                foreach (string command in value.Split(';'))
                    if (command.Trim().Length > 0)
                        Execute(command.Trim());
            RequestService();
        }

        public void Write(byte[] value)
        {
            Write(Encoding.ASCII.GetString(value));
        }

        /// <summary>The next reply, up to its line feed, without CR/LF.</summary>
        public string ReadAsString()
        {
            lock (sync)
            {
                AssertOutput();
                int n = output.IndexOf((byte)'\n') + 1;
                return Encoding.ASCII.GetString(Take(n > 0 ? n : output.Count)).TrimEnd('\r', '\n');
            }
        }

        public int ReadAsInt()
        {
            return int.Parse(ReadAsString(), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        public string[] ReadListAsStringArray()
        {
            return ReadAsString().Split(new string[] { ListSeparator }, StringSplitOptions.None);
        }

        /// <summary>Up to count bytes; fewer when the output ends first, none past the end of data read until BC.</summary>
        public byte[] ReadAsByteArray(int count)
        {
            lock (sync)
            {
                if (output.Count == 0 && dataRead) return new byte[0];
                AssertOutput();
                dataRead = true;
                return Take(Math.Min(count, output.Count));
            }
        }

        /// <summary>Bit 0 data ready, bit 3 interlock open, bit 4 set ready (always: every command has run), bit 5 error.</summary>
        public byte ReadStatusByte()
        {
            lock (sync)
                return (byte)(StatusByte.SetReadyBit | (output.Count > 0 ? StatusByte.DataReadyBit : 0)
                    | (errors.Count > 0 ? StatusByte.ErrorBit : 0) | (interlockOpen ? StatusByte.InterlockOpenBit : 0));
        }

        public void Clear()
        {
            lock (sync)
            {
                output.Clear();
                storing = 0;
            }
        }

        public void ClearReadBuffer()
        {
            lock (sync)
                output.Clear();
        }

        public void Close()
        {
        }

        public void ThrowTimeoutException()
        {
            throw new ServiceInterface.TimeoutException("The IO operation timed out after " + Timeout + " ms.");
        }

        private void RequestService()
        {
            byte stb = ReadStatusByte();
            SrqEventHandler handler = SrqAsserted;
            if ((stb & sre) != 0 && handler != null)
                handler(this, new SrqEventArgs((byte)(stb | StatusByte.RqsBit)));
        }

        private void AssertOutput()
        {
            if (output.Count == 0)
                ThrowTimeoutException();
        }

        private byte[] Take(int count)
        {
            byte[] bytes = output.GetRange(0, count).ToArray();
            output.RemoveRange(0, count);
            return bytes;
        }

        private void Reset()
        {
            output.Clear();
            sources.Clear();
            cmm.Clear();
            adc.Clear();
            pulses.Clear();
            pulseTimes.Clear();
            samplers.Clear();
            staircase.Clear();
            pulsedSweep.Clear();
            sampling.Clear(); armed.Clear(); samples.Clear();
            mm = new int[0];
            measureMode = 1;
            timeStamp = false;
            clock = 0;
            format = 1;
            storing = 0;
            ResetSpguAndSelector();
        }

        private void Execute(string command)
        {
            int space = command.IndexOf(' ');
            string mnemonic = (space < 0 ? command : command.Substring(0, space)).ToUpperInvariant();
            string[] args = space < 0 ? new string[0] : command.Substring(space + 1).Split(',');

            if (storing != 0 && mnemonic != "END")
            {
                programs[storing].Add(command);
                return;
            }
            if (RefusedByInterlock(mnemonic, args))
                return;
            switch (mnemonic)
            {
                case "*RST": Reset(); break;
                case "*SRE": sre = Int(args, 0); break;
                case "BC": output.Clear(); dataRead = false; break;
                case "FMT": format = Int(args, 0); break;
                case "CMM": cmm[Int(args, 0)] = Int(args, 1); break;
                case "AAD": adc[Int(args, 0)] = Int(args, 1); break;
                case "DV": sources[Int(args, 0)] = new double[] { 0, Num(args, 2), Num(args, 3) }; break;
                case "DI": sources[Int(args, 0)] = new double[] { 1, Num(args, 2), Num(args, 3) }; break;
                case "CL":
                    if (args.Length == 0) sources.Clear();
                    for (int k = 0; k < args.Length; k++) sources.Remove(Int(args, k));
                    break;
                case "MM":
                    measureMode = Int(args, 0);
                    mm = new int[Math.Max(0, args.Length - 1)];
                    for (int i = 0; i < mm.Length; i++) mm[i] = Int(args, i + 1);
                    break;
                case "TI": Send(Measure(Int(args, 0), true, Int(args, 1))); break;
                case "TV": Send(Measure(Int(args, 0), false, Int(args, 1))); break;
                case "MCPNX": pulses[Int(args, 1)] = new double[] { Int(args, 2), Num(args, 3), Num(args, 4), Num(args, 5) }; break;
                case "MCPNT": pulseTimes[Int(args, 0)] = new double[] { Num(args, 1), Num(args, 2) }; break;
                case "MCC": samplers.Clear(); break;
                case "MV": KeepSampler(Int(args, 0), 0, args); break;
                case "MI": KeepSampler(Int(args, 0), 1, args); break;
                case "TSC": timeStamp = Int(args, 0) == 1; break;
                case "TSR": clock = 0; break;
                case "WV": case "WI": case "WNX": case "MCPWS": case "MCPWNX": SweepCommand(mnemonic, args); break;
                case "SRP": StartSpgu(); break;
                case "SPP": spguRunning = false; break;
                case "SPST?": Reply(spguRunning ? "1" : "0"); break;
                case "XXERHPR": SwitchRelay(args); break;
                case "DSMPLSETUP": SetUpSampling(args); break;
                case "DSMPLARM": armed.Add(Int(args, 0)); break;
                case "DSMPLFLUSH": Flush(Int(args, 0)); break;
                case "XE":
                    switch (measureMode)
                    {
                        case 10: Send(Sampling()); break;
                        case 18: CvSweep(); break;
                        case 16: case 28: Send(Sweep(measureMode == 28)); break;
                        case 27: Send(PulsedSpot()); break;
                        default: Send(Spot()); break;
                    }
                    break;
                case "ST":
                    storing = Int(args, 0);
                    programs[storing] = new List<string>();
                    break;
                case "END": storing = 0; break;
                case "SCR":
                    if (args.Length == 0) programs.Clear();
                    else programs.Remove(Int(args, 0));
                    break;
                case "RU":
                    for (int n = Int(args, 0); n <= Int(args, 1); n++)
                        if (programs.ContainsKey(n))
                            foreach (string line in programs[n].ToArray())
                                Execute(line);
                    break;
                case "*IDN?": Reply("Agilent Technologies," + model + ",0," + revision); break;
                case "UNT?": Reply(string.Join(";", units)); break;
                case "ERRX?": Reply(errors.Count > 0 ? errors.Dequeue() : "0,\"No Error.\""); break;
                case "*OPC?": Reply("1"); break;
                case "ERMOD?": Reply(Text(DigitalIOMode)); break;
                case "ERPFMODEL?": Reply(Fixture ?? ""); break;
                case "ERPFUHCMAX?": Reply(Text(UhcuMax)); break;
                case "ERUHVMAX?": Reply(Text(UhvMax)); break;
                case "INTLKVTH?": Reply(Text(InterlockThreshold)); break;
                default:
                    // A setting is kept as it was sent and its query answers it; a query of nothing kept answers 0.
                    string kept;
                    if (!mnemonic.EndsWith("?"))
                        settings[mnemonic] = string.Join(",", args).Replace(" ", "");
                    else
                        Reply(settings.TryGetValue(mnemonic.TrimEnd('?'), out kept) && kept.Length > 0 ? kept : "0");
                    break;
            }
        }

        /// <summary>One reading per channel in MM order, of the quantities that its CMM mode names.</summary>
        private Datum[] Spot()
        {
            var data = new List<Datum>();
            foreach (int ch in mm)
                data.AddRange(Readings(ch));
            return data.ToArray();
        }

        /// <summary>The readings of a channel by its CMM mode: 1 current, 2 voltage, 4 current then voltage; 0 the compliance side, 3 the force side.</summary>
        private IEnumerable<Datum> Readings(int ch)
        {
            int mode = cmm.ContainsKey(ch) ? cmm[ch] : 0;
            bool forcingCurrent = sources.ContainsKey(ch) && sources[ch][0] != 0;
            if (mode == 1 || mode == 4 || mode == (forcingCurrent ? 3 : 0))
                yield return Measure(ch, true, 0);
            if (mode == 2 || mode == 4 || mode == (forcingCurrent ? 0 : 3))
                yield return Measure(ch, false, 0);
        }

        /// <summary>A time word (8-byte format, parameter 3): the seconds since TSR, counted in microseconds.</summary>
        private static Datum TimeOf(double seconds, int ch)
        {
            return new Datum { Channel = ch, Time = true, Value = seconds };
        }

        /// <summary>
        /// The current (or voltage) of channel ch through the resistor, with the status of compliance; the
        /// range is chosen from the module's ranges by the range parameter: 0 auto, n limited auto, -n fixed.
        /// </summary>
        private Datum Measure(int ch, bool current, int range)
        {
            double resistance = SelectorPath();
            double[] s = sources.ContainsKey(ch) ? sources[ch] : new double[] { 0, 0, double.NaN };
            double v = s[0] == 0 ? s[1] : s[1] * resistance;
            double i = s[0] == 0 ? s[1] / resistance : s[1];
            int status = 0;
            double limit = s[0] == 0 ? i : v;
            if (!double.IsNaN(s[2]) && s[2] != 0 && Math.Abs(limit) > Math.Abs(s[2]))
            {
                // In compliance the source stops at its limit and the other quantity follows the resistor.
                if (s[0] == 0) { i = Math.Sign(i) * Math.Abs(s[2]); v = i * resistance; }
                else { v = Math.Sign(v) * Math.Abs(s[2]); i = v / resistance; }
                status = 8;
            }
            var d = new Datum { Channel = ch, Current = current, Value = current ? i : v, Status = status };
            d.Adc = adc.ContainsKey(ch) ? adc[ch] : 0;

            // Model's ranges: lowest and highest current range code (10^(C-20) A), and voltage range code
            // (11 2 V, 12 20 V, 13 40 V, 14 100 V, 15 200 V, 16 500 V, 17 1500 V, 18 3000 V).
            string unit = ch >= 1 && ch <= units.Length ? units[ch - 1] : "";
            int[] r = unit.StartsWith("B1511") ? new[] { 11, 19, 11, 14 }
                : unit.StartsWith("B1517") ? new[] { 8, 19, 11, 14 }
                : unit.StartsWith("B1512") ? new[] { 15, 20, 11, 13 }
                : unit.StartsWith("B1514") ? new[] { 15, 20, 11, 13 }
                : unit.StartsWith("B1513") ? new[] { 11, 18, 15, 18 }
                : new[] { 11, 20, 11, 15 };
            int lo = current ? r[0] : r[2], hi = current ? r[1] : r[3];
            if (!current && Math.Abs(range) >= 20)
                range = Math.Sign(range) * (Array.IndexOf(VoltageRangeParameters, Math.Abs(range)) + 11);
            if (range < 0 && (current || -range >= 11))
            {
                d.Range = -range;
            }
            else
            {
                d.Range = range > lo ? Math.Min(range, hi) : lo;
                while (d.Range < hi && Math.Abs(d.Value) > FullScale(current, d.Range))
                    d.Range++;
            }
            return d;
        }

        private static double FullScale(bool current, int code)
        {
            return current ? Math.Pow(10, code - 20) : VoltageFullScales[code - 11];
        }

        /// <summary>
        /// Appends the data in the format of the last FMT: 13/14 the 8-byte words, 3/4 the 4-byte words,
        /// any other an ASCII line ("NAI+1.00000E-06"; 13 digits from FMT 11 on; no header for even formats).
        /// </summary>
        private void Send(params Datum[] data)
        {
            var text = new StringBuilder();
            foreach (Datum d in data)
            {
                if (d.Time)
                {
                    ulong micro = (ulong)Math.Round(d.Value * 1000000.0) & 0xFFFFFFFFFFFFUL;
                    ulong word = (3UL << 56) | (micro << 8) | (uint)(d.Channel & 0x1F);
                    for (int k = 56; k >= 0; k -= 8)
                        output.Add((byte)(word >> k));
                    continue;
                }
                double fullScale = FullScale(d.Current, d.Range);
                if (format == 13 || format == 14)
                {
                    // A type, B parameter, C range, D count (range / 1000000 each), E status, G A/D converter, F channel.
                    ulong count = (uint)(int)Math.Round(d.Value / fullScale * 1000000.0);
                    ulong word = (1UL << 63) | ((d.Current ? 1UL : 0UL) << 56) | ((ulong)(uint)d.Range << 48)
                        | (count << 16) | ((ulong)(uint)d.Status << 8) | ((ulong)(uint)(d.Adc & 0x7) << 5) | (uint)(d.Channel & 0x1F);
                    for (int k = 56; k >= 0; k -= 8)
                        output.Add((byte)(word >> k));
                }
                else if (format == 3 || format == 4)
                {
                    // A type, B parameter, C range (5 bits), D count (17 bits, range / 50000 each), E status (4: compliance), F channel.
                    uint count = (uint)(int)Math.Round(d.Value / fullScale * 50000.0) & 0x1FFFF;
                    uint word = (1U << 31) | ((d.Current ? 1U : 0U) << 30) | ((uint)(d.Range & 0x1F) << 25)
                        | (count << 8) | ((d.Status != 0 ? 4U : 0U) << 5) | (uint)(d.Channel & 0x1F);
                    for (int k = 24; k >= 0; k -= 8)
                        output.Add((byte)(word >> k));
                }
                else
                {
                    if (text.Length > 0) text.Append(',');
                    if (format % 2 == 1)
                        text.Append(d.Status != 0 ? 'C' : 'N').Append((char)('A' + d.Channel - 1)).Append(d.Current ? 'I' : 'V');
                    text.Append(d.Value.ToString(format > 10 ? "+0.000000E+00;-0.000000E+00" : "+0.00000E+00;-0.00000E+00",
                        CultureInfo.InvariantCulture));
                }
            }
            if (text.Length > 0)
                Reply(text.ToString());
        }

        private void Reply(string text)
        {
            output.AddRange(Encoding.ASCII.GetBytes(text + "\r\n"));
        }

        /// <summary>Argument index of the setting last kept under mnemonic, as a number; 0 when none.</summary>
        private double Kept(string mnemonic, int index)
        {
            string kept;
            return settings.TryGetValue(mnemonic, out kept) ? Num(kept.Split(','), index, 0) : 0;
        }

        private static string Text(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        private static int Int(string[] args, int index)
        {
            return (int)Num(args, index, 0);
        }

        private static double Num(string[] args, int index, double none = double.NaN)
        {
            double value;
            return index < args.Length && double.TryParse(args[index].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                ? value : none;
        }

        private class Datum
        {
            public int Channel;
            public bool Current;
            public bool Time;
            public double Value;
            public int Status;
            public int Range;
            public int Adc;
        }

        private static readonly int[] VoltageRangeParameters = { 20, 200, 400, 1000, 2000, 5000, 15000, 30000 };
        private static readonly double[] VoltageFullScales = { 2, 20, 40, 100, 200, 500, 1500, 3000 };

        private readonly object sync = new object();
        private readonly string model;
        private readonly string revision;
        private readonly double resistance;
        private readonly string[] units = new string[10];
        private readonly List<byte> output = new List<byte>();
        private readonly Queue<string> errors = new Queue<string>();
        private readonly Dictionary<int, List<string>> programs = new Dictionary<int, List<string>>();
        private readonly Dictionary<int, double[]> sources = new Dictionary<int, double[]>();
        private readonly Dictionary<int, int> cmm = new Dictionary<int, int>();
        private readonly Dictionary<int, int> adc = new Dictionary<int, int>();
        /// <summary>The pulsed channels (MCPNX): output mode (1 voltage, 2 current), base, peak, compliance; and their MCPNT delay, width.</summary>
        private readonly Dictionary<int, double[]> pulses = new Dictionary<int, double[]>();
        private readonly Dictionary<int, double[]> pulseTimes = new Dictionary<int, double[]>();
        private readonly Dictionary<string, string> settings = new Dictionary<string, string>();
        private int[] mm;
        private int measureMode;
        private bool timeStamp;
        private double clock;
        private int sre;
        private int format;
        private int storing;
    }
}
