/*
 * Gives MfCmu units an MfCmuStandbyPort for the standby-on case and a plain ChannelUnitPort for
 * the off case; any other unit type gets null.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
    public class MfCmuPortProvider : ICmuPortProvider, INonStandbyPortProvider {
        public ChannelUnitPort CreateNonStandbyOn(ChannelUnit unit) {
            return (unit is MfCmu) ? new MfCmuStandbyPort(unit as MfCmu) : null;
        }
        public ChannelUnitPort CreateNonStandbyOff(ChannelUnit unit) {
            return (unit is MfCmu) ? new ChannelUnitPort(unit) : null;
        }
    }
}
