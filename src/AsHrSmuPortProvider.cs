/*
 * Picks the port object for an AsHrSmu as standby is turned on or off. Every method returns null
 * when the intrinsic is null, the unit is not an AsHrSmu, or the current port is not the type it
 * expects.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	public class AsHrSmuPortProvider : ISmuPortProvider {
		public ChannelUnitPort CreateStandbyOn(SmuVStepBiasIntrinsic intrinsic) {
			if ( null == intrinsic ) return null;
			if ( ! (intrinsic.Smu is AsHrSmu) ) return null;
			// The unit is taken from the intrinsic's Smu, and the intrinsic goes along to the
			// port.
			return new SmuVStandbyFixedAsuPort(intrinsic.Smu as AsHrSmu, intrinsic);
		}
		
		public ChannelUnitPort CreateStandbyOn(SmuIStepBiasIntrinsic intrinsic) {
			if ( null == intrinsic ) return null;
			if ( ! (intrinsic.Smu is AsHrSmu) ) return null;
			return new SmuIStandbyFixedAsuPort(intrinsic.Smu as AsHrSmu, intrinsic);
		}
		
		/// <summary>
		/// Only an aux-based port is swapped for its standby form; any other current port yields
		/// null.
		/// </summary>
		public ChannelUnitPort CreateNonStandbyOn(
			ChannelUnit unit, ChannelUnitPort currentPort
		) {
			if ( ! (unit is AsHrSmu) ) return null;
			if ( ! (currentPort is AuxBasedAsuPort) ) return null;
			return new AuxBasedAsuStandbyPort(unit as AsHrSmu);
		}
		
		public ChannelUnitPort CreateStandbyOff(ChannelUnit unit) {
			if ( ! (unit is AsHrSmu) ) return null;
			return new SmuFixedAsuPort(unit as AsHrSmu);
		}
		
		/// <summary>
		/// Reverses CreateNonStandbyOn: a standby aux-based port becomes a plain aux-based port
		/// again.
		/// </summary>
		public ChannelUnitPort CreateNonStandbyOff(
			ChannelUnit unit, ChannelUnitPort currentPort
		) {
			if ( ! (unit is AsHrSmu) ) return null;
			if ( ! (currentPort is AuxBasedAsuStandbyPort) ) return null;
			return new AuxBasedAsuPort(unit as AsHrSmu);
		}
	}
}
