using System;
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	/// <summary>
	/// Generates data to step the current source.
	/// Start and Stop in parameters map to quantity of real physical electricity, not to voltage source or electric measurement.
	/// </summary>
	public class SmuIStepDataGenerator : SmuIsDataGenerator {
		/// <summary>
		/// Specifications.
		/// </summary>
		private readonly double start, stop;

		/// <summary>
		/// How many items to generate.
		/// </summary>
		private readonly int count;

		/// <summary>
		/// Index of generations generated.
		/// </summary>
		private int index;

		/// <summary>
		/// How many samples should be generated per one step of sweep.
		/// </summary>
		private readonly int sampleCountPerStep;

		/// <summary>
		/// Index of sample generations generated.
		/// </summary>
		private int sampleIndex;

		public SmuIStepDataGenerator(DatumDescriptor datumDscr, SmuTraits traits, ISmuIsRangePredicate ranging, double start, double stop, int count, int sampleCountPerStep)
			: base(datumDscr, traits, ranging) {
			// At least two steps are needed to span start to stop, and at least one sample per
			// step.
			if (count < 2 || sampleCountPerStep < 1) {
				throw new ArgumentException();
			}
			this.start = start;
			this.stop = stop;
			this.count = count;
			index = 0;
			this.sampleCountPerStep = sampleCountPerStep;
			sampleIndex = 0;
		}

		public override IQualifiedDouble Generate() {
			// The index wraps with count, so after the last step the series starts again at start.
			var result = CreateIsValue(LinearSeries.Sample(start, stop, count, CirculateIndex(index, count)));
			// The step advances once every sampleCountPerStep calls; with 3 samples, calls 0 to 2
			// give step 0 and calls 3 to 5 give step 1.
			if (++sampleIndex % sampleCountPerStep == 0) {
				index++;
			}
			return result;
		}
	}
}
