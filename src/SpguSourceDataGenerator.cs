/*
 * Abstract channel data generator for Spgu sources. It only passes its datum descriptor to the
 * base and adds no behavior.
 */
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using IntrinsicServices = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;
using IntrinsicModels = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public abstract class SpguSourceDataGenerator : ChannelDataGenerator
	{
		public SpguSourceDataGenerator(DatumDescriptor datumDscr)
		       : base(datumDscr)
		{
		}
	}
}
