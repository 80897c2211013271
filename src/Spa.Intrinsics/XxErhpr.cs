using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.XxErhpr;

namespace Agilent.B1500.Instrumentation.Models.Spa.Intrinsics
{
    /// <summary>
    /// XXERHPR relay,state: opens or closes one relay of the N1258A selector (a service command).
    /// It stands here because the library uses the name TalroBex.Intrinsics.XxErhpr as
    /// the namespace of its relay addresses and states.
    /// </summary>
    public class XxErhpr : AsciiCommand
    {
        public XxErhpr(DeviceAddress relay, DeviceState state) : base("XXERHPR")
        {
            Relay = relay;
            State = state;
        }

        public DeviceAddress Relay { get; private set; }

        public DeviceState State { get; private set; }

        protected override object[] GetArguments()
        {
            return new object[] { Relay, State };
        }
    }
}
