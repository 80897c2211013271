// Stand-in for the analyzer's SPGU run state (SRP, SPP, SPST?), the N1258A selector's relays (XXERHPR) and the end of the data output.
using System.Collections.Generic;

namespace Agilent.B1500.Instrumentation.Bus
{
    public partial class AnalyzerStandIn
    {
        /// <summary>SRP starts the SPGU outputs: in free run (SPRM 0, kept as a setting) they keep running; burst and duration runs end at once.</summary>
        private void StartSpgu()
        {
            spguRunning = Kept("SPRM", 0) == 0;
        }

        /// <summary>XXERHPR relay,state: closes (1) or opens (0) one relay of the selector.</summary>
        private void SwitchRelay(string[] args)
        {
            relaysSwitched = true;
            if (Int(args, 1) == 1) closedRelays.Add(Int(args, 0));
            else closedRelays.Remove(Int(args, 0));
        }

        /// <summary>
        /// The resistance an SMU sees: once a selector relay has been switched, the selector's path, which
        /// conducts (a small resistance) with two or more relays closed and is open otherwise; before, the resistor.
        /// </summary>
        private double SelectorPath()
        {
            if (!relaysSwitched) return resistance;
            return closedRelays.Count >= 2 ? 1.0 : double.PositiveInfinity;
        }

        /// <summary>*RST stops the SPGU outputs and opens the selector's relays.</summary>
        private void ResetSpguAndSelector()
        {
            spguRunning = false;
            relaysSwitched = false;
            closedRelays.Clear();
        }

        private bool spguRunning;
        private bool relaysSwitched;
        private readonly HashSet<int> closedRelays = new HashSet<int>();
        /// <summary>Set when binary data has been read, cleared by BC: a read past the end then returns no bytes instead of timing out.</summary>
        private bool dataRead;
    }
}
