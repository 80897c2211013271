using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// Represents a decoder class always decoding as null.
	/// </summary>
	public class NullChannelDataDecoder : ChannelDataDecoder
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NullChannelDataDecoder"/> class.
		/// </summary>
		public NullChannelDataDecoder() : base()
		{
		}
		/// <summary>
		/// Decodes the raw B1500A data as current measurement value.
		/// </summary>
		/// <param name="data">Raw B1500A data to be decoded.</param>
		/// <returns>Decoded value.</returns>
		public override IQualifiedDouble Decode(DataFmtXBin4B data)
		{
			// Current data never yields a value through this decoder, so callers must handle null.
			return null;
		}
		/// <summary>
		/// Decodes the raw B1500A data as voltage measurement value.
		/// </summary>
		/// <param name="data">Raw B1500A data to be decoded.</param>
		/// <returns>Decoded value.</returns>
		public override IQualifiedDouble Decode(DataFmt1XBin8B data)
		{
			// Voltage data also yields null.
			return null;
		}
		/// <summary>
		/// Tests if the raw B1500A data is acceptable by this decoder.
		/// </summary>
		/// <param name="data">Raw B1500A data to be tested.</param>
		/// <returns>True if acceptable.</returns>
		/// <remarks>
		/// This method always return true. See <see cref="IsEffectiveFor(DataFmt1XBin8B)"/>.
		/// </remarks>
		protected override bool TestType(DataFmt1XBin8B data)
		{
			// Accepting every voltage-format record lets this decoder take any channel's data and
			// discard it as null.
			return true;
		}
	}
}
