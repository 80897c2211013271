/*
 * Swaps a channel unit's port for a standby or non-standby, on or off variant by asking a fixed
 * chain of port providers. Each method first tries the SMU providers in array order. The
 * non-standby methods then try the second array. The first non-null port receives the current
 * port's SelectorPort and is returned. When no provider answers, currentPort comes back unchanged,
 * so the result is always usable in place of the old port.
 */
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class ChannelUnitPortProviderSet
	{
		private static readonly ISmuPortProvider[] smuProviders =
			new ISmuPortProvider[] {
				new HrSmuPortProvider(),
				new MpSmuPortProvider(),
				new HpSmuPortProvider(),
				new AsHrSmuPortProvider(),
				new HcSmuPortProvider(),
				new DualHcSmuPortProvider(),
				new PfSmuPortProvider(),
				new HvSmuPortProvider(),
				new UhcuPortProvider(),
				new HvcuPortProvider(),
				new UhvuPortProvider()
			};
		private static readonly INonStandbyPortProvider[] nonStandbyPortProviders =
			new INonStandbyPortProvider[] {
				new MfCmuPortProvider(),
				new ScuuMfCmuPortProvider(),
				new HvSpguPortProvider()
			};

		public ChannelUnitPort CreateStandbyOn(SmuVStepBiasIntrinsic intrinsic, ChannelUnitPort currentPort)
		{
			foreach (ISmuPortProvider prov in smuProviders) {
				ChannelUnitPort port = prov.CreateStandbyOn(intrinsic);
				if (null != port) {
					// Only SelectorPort is carried over from currentPort. Every other setting of
					// the new port comes from the provider.
					port.SelectorPort = currentPort.SelectorPort;
					return port;
				}
			}
			// currentPort is dereferenced only when a provider answers, so a null currentPort is
			// returned as is when none does.
			return currentPort;
		}
		public ChannelUnitPort CreateStandbyOn(SmuIStepBiasIntrinsic intrinsic, ChannelUnitPort currentPort)
		{
			foreach (ISmuPortProvider prov in smuProviders) {
				ChannelUnitPort port = prov.CreateStandbyOn(intrinsic);
				if (null != port) {
					port.SelectorPort = currentPort.SelectorPort;
					return port;
				}
			}
			return currentPort;
		}

		public ChannelUnitPort CreateNonStandbyOn(ChannelUnit unit, ChannelUnitPort currentPort)
		{
			foreach (ISmuPortProvider prov in smuProviders) {
				// SMU providers also receive currentPort, while the non-standby providers see only
				// the unit. SMU providers take precedence when both could answer.
				ChannelUnitPort port = prov.CreateNonStandbyOn(unit, currentPort);
				if (null != port) {
					port.SelectorPort = currentPort.SelectorPort;
					return port;
				}
			}
			foreach (INonStandbyPortProvider prov in nonStandbyPortProviders) {
				ChannelUnitPort port = prov.CreateNonStandbyOn(unit);
				if (null != port) {
					port.SelectorPort = currentPort.SelectorPort;
					return port;
				}
			}
			return currentPort;
		}

		/// <summary>
		/// Standby-off consults only the SMU providers, so any unit they do not answer for keeps
		/// its current port.
		/// </summary>
		public ChannelUnitPort CreateStandbyOff(ChannelUnit unit, ChannelUnitPort currentPort)
		{
			foreach (ISmuPortProvider prov in smuProviders) {
				ChannelUnitPort port = prov.CreateStandbyOff(unit);
				if (null != port) {
					port.SelectorPort = currentPort.SelectorPort;
					return port;
				}
			}
			return currentPort;
		}

		public ChannelUnitPort CreateNonStandbyOff(ChannelUnit unit, ChannelUnitPort currentPort)
		{
			foreach (ISmuPortProvider prov in smuProviders) {
				ChannelUnitPort port = prov.CreateNonStandbyOff(unit, currentPort);
				if (null != port) {
					port.SelectorPort = currentPort.SelectorPort;
					return port;
				}
			}
			foreach (INonStandbyPortProvider prov in nonStandbyPortProviders) {
				ChannelUnitPort port = prov.CreateNonStandbyOff(unit);
				if (null != port) {
					port.SelectorPort = currentPort.SelectorPort;
					return port;
				}
			}
			return currentPort;
		}
	}
}
