/*
 * An internal trigger for sampling whose Trigger does nothing and which reports itself as not
 * retentive. When the trigger is operative and retaining, FixUp checks whether the sampling setup
 * steps sequentially. If it does, FixUp turns off Sampling and Simultaneous on every
 * SpguVBiasSetup in the bias sequence and leaves other entries as they are.
 */
using Agilent.B1500.DataModels;
using ServiceModels = Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using InstrumentServices = Agilent.B1500.Instrumentation.Models.Spa.Intrinsics.ServiceInterface;
using PrimitiveServices = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using IntrinsicServices = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;
using IntrinsicModels = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class SpguSamplingInternalTrigger : SpguInternalTrigger
	{
		public SpguSamplingInternalTrigger(ISetupContext context)
			: base(context)
		{
		}

		public override void Trigger()
		{
		}

		public void FixUp(MultiChannelBiasSetup bias, SmuSamplingSetup sampling)
		{
			// FixUp returns early unless both Operative and GetRetaining hold, leaving the bias
			// setups untouched.
			if (!Operative || !GetRetaining())
				return;
			if (sampling.Stepping == SmuSamplingSetup.StepMode.Sequential) {
				// Disable bias sampling if in sequential measurement mode.
				var sequence = bias.Sequence;
				for (int k = 0; k < sequence.Count; k++) {
					var x = sequence[k] as SpguVBiasSetup;
					if (x is not null) {
						x.Bias.Sampling = false;
						x.Bias.Simultaneous = false;
					}
				}
			}
		}

		protected override bool GetRetentive()
		{
			return false;
		}
	}
}
