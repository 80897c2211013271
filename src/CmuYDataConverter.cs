namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	using DataModels;

	using DalroVik.Primitives;


	/// <summary>
	/// Provides functionality to convert Cmu immittance to Y parameters.
	/// </summary>
	public class CmuYDataConverter : CmuCmDataConverter
	{
		/// <summary>
		/// Returns a new instance with the default methods.
		/// </summary>
		public CmuYDataConverter() : this(Constant1, new NullImpedanceCompensator())
		{
		}

		/// <summary>
		/// Returns a new instance with the specified compensator.
		/// </summary>
		/// <param name="compensator">ImpedanceCompensator.</param>
		public CmuYDataConverter(IImpedanceCompensator compensator) : this(Constant1, compensator)
		{
		}

		/// <summary>
		/// Returns a new instance with the specified methods.
		/// </summary>
		/// <param name="getFrequency">Determines how to get frequency from model parameters.</param>
		/// <param name="compensator">ImpedanceCompensator.</param>
		protected CmuYDataConverter(GetFrequency getFrequency, IImpedanceCompensator compensator) : base(getFrequency, compensator)
		{
		}


		/// <summary>
		/// Provides delegate to normalize immittance model parameters.
		/// </summary>
		/// <param name="zy">Immittance model parameters to be converted.</param>
		/// <param name="x">Real part of the model parameter to be converted.</param>
		/// <param name="y">Imaginary part of the model parameter to be converted.</param>
		protected override void ConvertToModelParameters(IImmittance zy, out double x, out double y)
		{
			// The cast throws if the immittance is not an admittance.
			var cm = (IAdmittance)zy;
			x = cm.Re.Value;
			y = cm.Im.Value;
		}

		/// <summary>
		/// Gets a constant frequency of 1 Hz.
		/// </summary>
		/// <returns>Frequency in Hz, always 1.</returns>
		private static double Constant1()
		{
			// A fixed 1 Hz is used as the frequency for the default constructors.
			return 1;
		}
	}
}
