namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	using System;


    using DataModels;
    using Intrinsics;
	using ServiceInterface;


	/// <summary>
	/// Provides the traits of Cmu.
	/// </summary>
	public abstract class CmuTraits
	{
		/// <summary>
		/// Values offered as typical choices in hertz; they are shared arrays returned as-is by
		/// GetFrequencies.
		/// </summary>
		private static readonly IQualifiedDouble[] typicalFrequencies = new IQualifiedDouble[]
		{
			new FullScaleQualifiedDouble(1000), new FullScaleQualifiedDouble(5000), new FullScaleQualifiedDouble(10000),
			new FullScaleQualifiedDouble(50000), new FullScaleQualifiedDouble(100000), new FullScaleQualifiedDouble(1000000), new FullScaleQualifiedDouble(5000000)
		};

		/// <summary>
		/// Typical AC levels in volts, from 0 up to the 0.25 maximum of the only AC range.
		/// </summary>
		private static readonly IQualifiedDouble[] typicalACLevels = new IQualifiedDouble[]
		{
			new FullScaleQualifiedDouble(0), new FullScaleQualifiedDouble(0.01), new FullScaleQualifiedDouble(0.02), new FullScaleQualifiedDouble(0.05),
            new FullScaleQualifiedDouble(0.1), new FullScaleQualifiedDouble(0.2), new FullScaleQualifiedDouble(0.25)
		};


		/// <summary>
		/// Searched in this order and the first range containing the value wins, so where ranges
		/// overlap the higher ones take precedence.
		/// </summary>
		private static readonly CmuFsRange[] fsRanges = new CmuFsRange[]
		{
			CmuFsRange.Fs5MHz, CmuFsRange.Fs1MHz, CmuFsRange.Fs100KHz, CmuFsRange.Fs10KHz
		};

		/// <summary>
		/// Holds one range, so GetMinAc and GetMaxAc are taken straight from it.
		/// </summary>
		private static readonly CmuAcRange[] acRanges = new CmuAcRange[]            // Sorted in ascending order.
		{
			CmuAcRange.Ac250mV
		};


		/// <summary>
		/// Gets Qualifier.
		/// </summary>
		public abstract CmuQualifier Qualifier { get; }


		/// <summary>
		/// Gets CmuVsRange corresponding to the specified source.
		/// </summary>
		/// <param name="source">Cmu voltage source value and sign at which to get CmuVsRange.</param>
		/// <returns>CmuVsRange corresponding to the specified source.</returns>
		public abstract CmuVsRange GetVsRange(double source);

		/// <summary>
		/// Gets the maximum absolute CMU voltage source value writable.
		/// </summary>
		/// <returns>The maximum absolute CMU voltage source value writable.</returns>
		public abstract double GetMaxVs();

		/// <summary>
		/// Gets typical source value with possible resolutions.
		/// </summary>
		/// <returns>Typical source value with possible resolutions.</returns>
		public abstract IQualifiedDouble[] GetTypicalSources();


		/// <summary>
		/// Gets CmuFsRange corresponding to the specified source.
		/// </summary>
		/// <param name="source">Cmu frequency source value at which to get CmuFsRange.</param>
		/// <returns>CmuFsRange corresponding to the specified source.</returns>
		public CmuFsRange GetFsRange(double source)
		{
			for (int i = 0; i < fsRanges.Length; ++i)
			{
				var range = fsRanges[i];

				if (range.MinValue <= source && range.MaxValue >= source)
				{
					return range;
				}
			}

			// A frequency outside every range throws instead of returning the nearest range.
			throw new ArgumentOutOfRangeException();
		}

		/// <summary>
		/// Gets the maximum Cmu frequency source value writable.
		/// </summary>
		/// <returns>The maximum Cmu frequency source value writable.</returns>
		public Double GetMaxFs()
		{
			return CmuFsRange.Fs5MHz.MaxValue;
		}

		/// <summary>
		/// Gets the minimum Cmu frequency source value writable.
		/// </summary>
		/// <returns>The minimum Cmu frequency source value writable.</returns>
		public Double GetMinFs()
		{
			// The minimum comes from the lowest range, which is last in fsRanges.
			return CmuFsRange.Fs10KHz.MinValue;
		}

		/// <summary>
		/// Gets typical value and resolution of frequency.
		/// </summary>
		/// <returns>Typical value and resolution of frequency.</returns>
		public IQualifiedDouble[] GetFrequencies()
		{
			return typicalFrequencies;
		}

		/// <summary>
		/// Gets CmuAcRange corresponding to the specified source.
		/// </summary>
		/// <param name="source">Cmu AC level source value at which to get CmuAcRange.</param>
		/// <returns>CmuAcRange corresponding to the specified source.</returns>
		public CmuAcRange GetAcRange(double source)
		{
			for (int i = 0; i < acRanges.Length; ++i)
			{
				var range = acRanges[i];

				if (range.MinValue <= source && range.MaxValue >= source)
				{
					return range;
				}
			}

			// A level outside the single AC range throws.
			throw new ArgumentOutOfRangeException();
		}

		/// <summary>
		/// Gets the maximum AC level writable.
		/// </summary>
		/// <returns>The maximum AC level writable.</returns>
		public double GetMaxAc()
		{
			return CmuAcRange.Ac250mV.MaxValue;
		}

		/// <summary>
		/// Gets the minimum AC level writable.
		/// </summary>
		/// <returns>The minimum AC level writable.</returns>
		public double GetMinAc()
		{
			return CmuAcRange.Ac250mV.MinValue;
		}

		/// <summary>
		/// Gets typical value and resolution of AC level.
		/// </summary>
		/// <returns>Typical value and resolution of AC level.</returns>
		public IQualifiedDouble[] GetACLevels()
		{
			return typicalACLevels;
		}
	}
}
