using Agilent.B1500.DataModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics
{
    /// <summary>CMM channel,mode: the measurement mode of an SMU channel.</summary>
    public class Cmm : AsciiCommand
    {
        public Cmm() : base("CMM")
        {
        }

        public Channel Channel { get; set; }

        public Modes Mode { get; set; }

        /// <summary>Compliance side, current, voltage, force side, and current and voltage.</summary>
        public static ISet<Modes> AllModes
        {
            get
            {
                var set = new Set<Modes>();
                set.Add(Modes.Compliance);
                set.Add(Modes.Current);
                set.Add(Modes.VoltageOnly);
                set.Add(Modes.Force);
                set.Add(Modes.CurrentAndVoltage);
                return set;
            }
        }

        protected override object[] GetArguments()
        {
            return Channel == null ? new object[0] : new object[] { Channel.Number, Mode };
        }

        /// <summary>The analyzer's codes: 0 compliance side, 1 current, 2 voltage, 3 force side, 4 current and voltage.</summary>
        public enum Modes
        {
            Compliance = 0, None = 0, Limited = 0,
            Current = 1, CurrentOnly = 1, Im = 1, IMeasured = 1, CurrentMonitor = 1, Mode1 = 1,
            HighMeasurementAccuracy = 1, CmuOrHrsmu1a = 1, ChargePump = 1,
            VoltageOnly = 2,
            Force = 3,
            CurrentAndVoltage = 4, CurrentVoltage = 4, VoltageAndCurrent = 4, Direct = 4,
            HighCurrent = 4, PulsedCurrent = 4, IntegralCapacitance = 4, SmuPath = 4,
        }
    }
}
