using System;
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	/// <summary>
	/// Generates data to sweep the current source.
	/// Start and Stop in parameters map to quantity of real physical electricity, not to voltage source or electric measurement.
	/// </summary>
	public class SmuISweepDataGenerator : SmuIsDataGenerator {
		/// <summary>
		/// Specifications.
		/// The member <see cref="count"/> governs size of generated series even under exponential-sweep.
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
		/// Sampling method specified at initialization.
		/// </summary>
		private SmuSourceDataGenerator.SamplingMethod sampling;

		/// <summary>
		/// Indexing method specified at initialization.
		/// </summary>
		private SmuSourceDataGenerator.IndexingMethod indexing;

		/// <summary>
		/// Initializing constructor.
		/// </summary>
		/// <param name="datumDscr">
		/// Digit count for significant part.
		/// This value will be propagated to generate series of returns of electric measurement
		/// so that we can control display of electric measurement.
		/// </param>
		/// <param name="traits">
		/// Tools to translate values measuring instrument deals with to real physical value.
		/// </param>
		/// <param name="ranging">
		/// Which output range predicate should be applied by.
		/// </param>
		/// <param name="exponential">
		/// If this flag is pulled, the series is sampled exponentially between start and stop.
		/// </param>
		/// <param name="oscillatory">
		/// If this flag is pulled, sweep series go back and forth between start and stop.
		/// </param>
		/// <param name="start">
		/// Specifications.
		/// </param>
		/// <param name="stop">
		/// Specifications.
		/// </param>
		/// <param name="count">
		/// How many series items to generate per sweep.
		/// This count must be greater than 1.
		/// </param>
		public SmuISweepDataGenerator(DatumDescriptor datumDscr, SmuTraits traits, ISmuIsRangePredicate ranging, bool exponential, bool oscillatory, double start, double stop, int count)
			: base(datumDscr, traits, ranging) {
			// A sweep needs two points at least, one at start and one at stop.
			if (count < 2) {
				throw new ArgumentOutOfRangeException();
			}
			this.start = start;
			this.stop = stop;
			this.count = count;
			index = 0;
			// Both methods are chosen once here, so Generate makes no further decisions.
			sampling = exponential ? new SmuSourceDataGenerator.SamplingMethod(ExponentialSeries.Sample) : new SmuSourceDataGenerator.SamplingMethod(LinearSeries.Sample);
			indexing = oscillatory ? new SmuSourceDataGenerator.IndexingMethod(OscillateIndex) : new SmuSourceDataGenerator.IndexingMethod(CirculateIndex);
		}

		/// <summary>
		/// Generates data with conversion regarding hysteretic and exponential.
		/// </summary>
		public override IQualifiedDouble Generate() {
			// The index grows without bound and the indexing method maps it into the count;
			// oscillating runs back and forth instead of restarting.
			return CreateIsValue(sampling(start, stop, count, indexing(index++, count)));
		}
	}
}
