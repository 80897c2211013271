/*
 * Creates ports for HvSmu units. Standby-on returns a voltage or current standby port bound to the
 * given step-bias intrinsic, while non-standby and standby-off return a plain SmuPort. Each method
 * returns null when the unit, or the intrinsic's Smu, is not an HvSmu, and the standby-on methods
 * also return null for a null intrinsic.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	public class HvSmuPortProvider : ISmuPortProvider {
	// for ISmuPortProvider
		public ChannelUnitPort CreateStandbyOn(
			SmuVStepBiasIntrinsic intrinsic)
		{
			if (intrinsic != null && intrinsic.Smu is HvSmu) {
				return new SmuVStandbyPort(intrinsic.Smu as HvSmu, intrinsic);
			}
			return null;
		}

		public ChannelUnitPort CreateStandbyOn(
			SmuIStepBiasIntrinsic intrinsic)
		{
			if (intrinsic != null && intrinsic.Smu is HvSmu) {
				return new SmuIStandbyPort(intrinsic.Smu as HvSmu, intrinsic);
			}
			return null;
		}

		public ChannelUnitPort CreateNonStandbyOn(ChannelUnit unit,
			ChannelUnitPort currentPort)
		{
			// currentPort is not consulted here; a new SmuPort is created for every HvSmu.
			if (unit is HvSmu) return new SmuPort(unit as HvSmu);
			return null;
		}
		
		public ChannelUnitPort CreateStandbyOff(ChannelUnit unit) {
			if (unit is HvSmu) return new SmuPort(unit as HvSmu);
			return null;
		}

		public ChannelUnitPort CreateNonStandbyOff(ChannelUnit unit,
			ChannelUnitPort currentPort)
		{
			if (unit is HvSmu) return new SmuPort(unit as HvSmu);
			return null;
		}
	}
}
