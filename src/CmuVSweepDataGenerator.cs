namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	using System;


	using DataModels;


	/// <summary>
	/// Provides a sweep data generator for CMU V-source.
	/// </summary>
	public class CmuVSweepDataGenerator : CmuVsDataGenerator
	{
		private readonly double start;
		private readonly double stop;
		private readonly int count;
		private int index;
		private CmuSourceDataGenerator.SamplingMethod sampling;
		private CmuSourceDataGenerator.IndexingMethod indexing;


        /// <summary>
        /// Returns a new instance from the specified resource name, traits, sweep parameters, and the machine state.
        /// </summary>
        /// <param name="datumDscr">Datum descriptor.</param>
        /// <param name="traits">CmuTraits that provides channel's capability.</param>
        /// <param name="oscillatory">True in case of an oscillatory sweep, false otherwise.</param>
        /// <param name="start">Sweep start value.</param>
        /// <param name="stop">Sweep stop value.</param>
        /// <param name="count">Sweep step count. It must not be negative.</param>
		public CmuVSweepDataGenerator(DatumDescriptor datumDscr, CmuTraits traits, bool oscillatory, double start, double stop, int count) : this(datumDscr, traits, false, oscillatory, start, stop, count)
		{
		}

		/// <summary>
		/// Returns a new instance from the specified resource name, traits, sweep parameters, and the machine state.
		/// </summary>
		/// <param name="datumDscr">Datum descriptor.</param>
		/// <param name="traits">CmuTraits that provides channel's capability.</param>
		/// <param name="exponential">True in case of an exponential sweep, false otherwise.</param>
		/// <param name="oscillatory">True in case of an oscillatory sweep, false otherwise.</param>
		/// <param name="start">Sweep start value.</param>
		/// <param name="stop">Sweep stop value.</param>
		/// <param name="count">Sweep step count. It must not be negative.</param>
		public CmuVSweepDataGenerator(DatumDescriptor datumDscr, CmuTraits traits, bool exponential, bool oscillatory, double start, double stop, int count) : base(datumDscr, traits)
		{
			// A zero or negative count throws here, so Generate never runs with fewer than one
			// point.
			if (count < 1)
			{
				throw new ArgumentException();
			}

			this.start = start;
			this.stop = stop;
			this.count = count;
			this.index = 0;
			// The sampling method picks the series shape and the indexing method picks the order,
			// so one generator covers all four combinations.
			this.sampling = exponential ? new CmuSourceDataGenerator.SamplingMethod(ExponentialSeries.Sample) : new CmuSourceDataGenerator.SamplingMethod(LinearSeries.Sample);
			this.indexing = oscillatory ? new CmuSourceDataGenerator.IndexingMethod(CmuSourceDataGenerator.OscillateIndex) : new CmuSourceDataGenerator.IndexingMethod(CmuSourceDataGenerator.CirculateIndex);
		}


		/// <summary>
		/// Gets the next value of the CMU V-source series.
		/// </summary>
		/// <returns>The next CMU V-source value.</returns>
		public override IQualifiedDouble Generate()
		{
			if (count < 2)
			{
				// A single point always yields start, since sampling needs at least two points to
				// span start to stop.
				return CreateVsValue(start);     // Assume count == 1 but general count < 2 is acceptable.
			}

			// The index grows without bound; the indexing method maps it back into 0 to count-1,
			// cycling or back and forth.
			return CreateVsValue(sampling(start, stop, count, indexing(index++, count)));
		}
	}
}
