/*
 * A PfSmu current monitor decoder that also holds SmuIOffsetInfo. Decoding DataFmtXBin4B data
 * throws NotSupportedException. Values from DataFmt1XBin8B data are built by the base CreateValue
 * unchanged.
 */
using System;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using DataModels = Agilent.B1500.DataModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class PfSmuImAdjustedDataDecoder : PfSmuImDataDecoder
	{
		#region Initialization

		/// <summary>
		/// Without offset information, a new default SmuIOffsetInfo is supplied.
		/// </summary>
		public PfSmuImAdjustedDataDecoder(DataModels.DatumDescriptor datum)
			: this(datum, new SmuIOffsetInfo())
		{
		}

		public PfSmuImAdjustedDataDecoder(DataModels.DatumDescriptor datum, SmuIOffsetInfo offsetInfo)
			: base(datum)
		{
			// Verify.NotNull is applied before the offset information is stored.
			this.offsetInfo = Verify.NotNull(offsetInfo);
		}

		#endregion

		#region Public Methods

		public override DataModels.IQualifiedDouble Decode(DataFmtXBin4B data)
		{
			throw new System.NotSupportedException();
		}

		#endregion

		#region Protected Methods

		protected override DataModels.IQualifiedDouble CreateValue(DataFmt1XBin8B data, DataModels.ValidityQualifier validity)
		{
			return base.CreateValue(data, validity);
		}

		#endregion

		#region Private Fields

		private SmuIOffsetInfo offsetInfo;

		#endregion
	}
}
