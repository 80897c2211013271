namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	using DataModels;


	/// <summary>
	/// Provides a data generator for CMU V-source.
	/// </summary>
	public abstract class CmuVsDataGenerator : CmuSourceDataGenerator
	{
		/// <summary>
		/// Returns a new instance from the specified datum descriptor and traits.
		/// </summary>
		/// <param name="datumDscr">Datum descriptor.</param>
		/// <param name="traits">CmuTraits that provides channel's capability.</param>
		protected CmuVsDataGenerator(DatumDescriptor datumDscr, CmuTraits traits) : base(datumDscr, traits)
		{
		}

		/// <summary>
		/// Creates a QualifiedDouble whose normal and full scale values are the specified double, and whose state is copied from this instance.
		/// </summary>
		/// <param name="value">CMU V-source value.</param>
		/// <returns>QualifiedDouble containing the specified value and state copied from this instance.</returns>
		protected QualifiedDouble CreateVsValue(double value)
		{
			// Starts from the widest range's resolution so a value outside every range still gets
			// one.
			var resolution = traits.GetVsRange(traits.GetMaxVs()).Resolution;

			try
			{
				resolution = traits.GetVsRange(value).Resolution;
			}
			catch (System.ArgumentOutOfRangeException)
			{
			}

			// The value is stored with int.MaxValue as its second argument and the state copied
			// from this generator.
			return new QualifiedDouble(value, int.MaxValue, resolution, NormalState);
		}
	}
}
