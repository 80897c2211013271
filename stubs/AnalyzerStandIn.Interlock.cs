// Stand-in for the analyzer's interlock circuit: opened and closed from outside, shown in status bit 3.
using System;

namespace Agilent.B1500.Instrumentation.Bus
{
    public partial class AnalyzerStandIn
    {
        /// <summary>
        /// Opens (true) or closes the interlock circuit. While it is open the status byte has bit 3
        /// set, and an output above the threshold (a DV level, a DI compliance) is refused with error 202.
        /// </summary>
        public void SetInterlock(bool open)
        {
            lock (sync)
                interlockOpen = open;
            RequestService();
        }

        /// <summary>True (and error 202 queued) when the open interlock refuses the command.</summary>
        private bool RefusedByInterlock(string mnemonic, string[] args)
        {
            double volts = mnemonic == "DV" ? Num(args, 2) : mnemonic == "DI" ? Num(args, 3) : double.NaN;
            if (!interlockOpen || !(Math.Abs(volts) > InterlockThreshold))
                return false;
            errors.Enqueue("202,\"Interlock open.\"");
            return true;
        }

        private bool interlockOpen;
    }
}
