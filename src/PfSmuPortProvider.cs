/*
 * Builds ports for PfSmu units only. Each method returns null when the unit or intrinsic is not a
 * PfSmu or is null. A standby-on request with a voltage or current step-bias intrinsic gets the
 * matching standby port. Every non-standby or standby-off request gets a plain SmuPort, and
 * currentPort is ignored.
 */
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class PfSmuPortProvider : ISmuPortProvider
	{
		#region Public Methods

		public ChannelUnitPort CreateStandbyOn(SmuVStepBiasIntrinsic intrinsic)
		{
			// The is test is false for a null Smu, so that case also returns null.
			if (intrinsic != null && intrinsic.Smu is PfSmu)
			{
				return new SmuVStandbyPort(intrinsic.Smu as PfSmu, intrinsic);
			}
			return null;
		}

		public ChannelUnitPort CreateStandbyOn(SmuIStepBiasIntrinsic intrinsic)
		{
			if (intrinsic != null && intrinsic.Smu is PfSmu)
			{
				return new SmuIStandbyPort(intrinsic.Smu as PfSmu, intrinsic);
			}
			return null;
		}

		public ChannelUnitPort CreateNonStandbyOn(ChannelUnit unit, ChannelUnitPort currentPort)
		{
			if (unit is PfSmu)
			{
				return new SmuPort(unit as PfSmu);
			}
			return null;
		}

		public ChannelUnitPort CreateStandbyOff(ChannelUnit unit)
		{
			if (unit is PfSmu)
			{
				return new SmuPort(unit as PfSmu);
			}
			return null;
		}

		public ChannelUnitPort CreateNonStandbyOff(ChannelUnit unit, ChannelUnitPort currentPort)
		{
			if (unit is PfSmu)
			{
				return new SmuPort(unit as PfSmu);
			}
			return null;
		}
		#endregion
	}
}
