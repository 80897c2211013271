/*
 * Turns raw current-monitor readings from an HvSmu into amperes. The base decoder is fixed to the
 * HrHsAdc converter, and its range lookups map each current range code to a full-scale value that
 * the base class scales by the reading. The adjusted subclass accepts only the 8-byte format. On
 * the two lowest ranges it subtracts an offset taken from a stored 1nA-range sample, and falls
 * back to the unadjusted value when that sample equals DataFmt1XBin8B.Empty.
 */
using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	public class HvSmuImDataDecoder : SmuMonitorDataDecoder {
		public HvSmuImDataDecoder() : base(AdcType.HrHsAdc) {}

		public HvSmuImDataDecoder(DatumDescriptor datumDscr) :
			base(datumDscr, AdcType.HrHsAdc)
		{}

		/// <summary>
		/// Both ADC setters ignore their input and return this, so the converter stays HrHsAdc for
		/// the decoder's whole life.
		/// </summary>
		public override SmuMonitorDataDecoder SetAdcType(AdcType adc) {return this;}
		public override SmuMonitorDataDecoder InvalidateAdcType() {return this;}

		/// <summary>
		/// Maps each range code to its full scale in amperes, for example Im10uA gives 1e-5. Any
		/// code not listed throws ArgumentException.
		/// </summary>
		protected override double GetRangeFullScale(DataFmtXBin4B data) {
			switch ((DataFmtXBin4B.IRangeCodes)data.C) {
			case DataFmtXBin4B.IRangeCodes.Im1nA:	return 1e-9;
			case DataFmtXBin4B.IRangeCodes.Im10nA:	return 1e-8;
			case DataFmtXBin4B.IRangeCodes.Im100nA:	return 1e-7;
			case DataFmtXBin4B.IRangeCodes.Im1uA:	return 1e-6;
			case DataFmtXBin4B.IRangeCodes.Im10uA:	return 1e-5;
			case DataFmtXBin4B.IRangeCodes.Im100uA:	return 1e-4;
			case DataFmtXBin4B.IRangeCodes.Im1mA:	return 1e-3;
			case DataFmtXBin4B.IRangeCodes.Im10mA:	return 1e-2;
			default:	
				throw new ArgumentException();
			}
		}

		protected override double GetRangeFullScale(DataFmt1XBin8B data) {
			switch ((DataFmt1XBin8B.IRangeCodes)data.C) {
			case DataFmt1XBin8B.IRangeCodes.Im1nA:	return 1e-9;
			case DataFmt1XBin8B.IRangeCodes.Im10nA:	return 1e-8;
			case DataFmt1XBin8B.IRangeCodes.Im100nA:	return 1e-7;
			case DataFmt1XBin8B.IRangeCodes.Im1uA:	return 1e-6;
			case DataFmt1XBin8B.IRangeCodes.Im10uA:	return 1e-5;
			case DataFmt1XBin8B.IRangeCodes.Im100uA:	return 1e-4;
			case DataFmt1XBin8B.IRangeCodes.Im1mA:	return 1e-3;
			case DataFmt1XBin8B.IRangeCodes.Im10mA:	return 1e-2;
			default:	
				throw new ArgumentException();
			}
		}

		protected override AdcType ResolveAdc(DataFmt1XBin8B data) {
			return AdcType.HrHsAdc;
		}

		/// <summary>
		/// Only the Ch1Im1ARng and Ch2Im1ARng data types are accepted by this decoder.
		/// </summary>
		protected override bool TestType(DataFmt1XBin8B data) {
			var type = (DataFmt1XBin8B.DataType)data.B;
			if (type == DataFmt1XBin8B.DataType.Ch1Im1ARng
				|| type == DataFmt1XBin8B.DataType.Ch2Im1ARng)
			{
				return true;
			}
			return false;
		}
	}

	public class HvSmuImAdjustedDataDecoder : HvSmuImDataDecoder {
		public HvSmuImAdjustedDataDecoder(DatumDescriptor datumDscr) :
			this(datumDscr, new SmuIOffsetInfo())
		{}

		public HvSmuImAdjustedDataDecoder(DatumDescriptor datumDscr, SmuIOffsetInfo offsetInfo)
			: base(datumDscr)
		{
			Throw.ForNull(offsetInfo);
			this.offsetInfo = offsetInfo;
		}

		/// <summary>
		/// The 4-byte format is refused outright, so only 8-byte data reaches the offset
		/// adjustment.
		/// </summary>
		public override IQualifiedDouble Decode(DataFmtXBin4B data) {
			throw new NotSupportedException();
		}

		protected override IQualifiedDouble CreateValue(DataFmt1XBin8B data,
			ValidityQualifier validity)
		{
			switch ((DataFmt1XBin8B.IRangeCodes)data.C) {
			case DataFmt1XBin8B.IRangeCodes.Im1nA:
				var range = offsetInfo.Im1nARange;
				if (!range.Equals(DataFmt1XBin8B.Empty)) {
					return CreateAdjusted1nARangeValue(data, validity);
				} else {
					return base.CreateValue(data, validity);
				}
			case DataFmt1XBin8B.IRangeCodes.Im10nA:
				if (!offsetInfo.Im1nARange.Equals(DataFmt1XBin8B.Empty)) {
					return CreateAdjusted10nARangeValue(data, validity);
				} else {
					return base.CreateValue(data, validity);
				}
			default:
				return base.CreateValue(data, validity);
			}
		}

		private IQualifiedDouble CreateAdjusted1nARangeValue(
			DataFmt1XBin8B data, ValidityQualifier validity)
		{
			var fullScale = GetRangeFullScale(data);
			// Both readings share the 1nA range, so the offset is removed in counts before
			// scaling. With a reading of 1000 counts and an offset of 200, the value is 1e-9 * 800
			// / fmt1XBin8BFullCount.
			var count = GetCount(data) - GetCount(offsetInfo.Im1nARange);
			return CreateAdjustedRangeValue(fullScale, count, validity);
		}

		private IQualifiedDouble CreateAdjusted10nARangeValue(
			DataFmt1XBin8B data, ValidityQualifier validity)
		{
			var fullScale = GetRangeFullScale(data);
			var count = GetCount(data);
			// The offset sample is on a different range, so it is converted to amperes with its
			// own full scale before being subtracted. When the sample holds the 1nA code, count C
			// and offset count O give (1e-8 * C - 1e-9 * O) / fmt1XBin8BFullCount.
			var iOffset = GetRangeFullScale(offsetInfo.Im1nARange)
				* GetCount(offsetInfo.Im1nARange) / fmt1XBin8BFullCount;
			var q = new QualifiedDouble(
				fullScale * count / fmt1XBin8BFullCount - iOffset,
				int.MaxValue, fullScale / adcFullCount, validity);
			return q;
		}

		private IQualifiedDouble
		CreateAdjustedRangeValue(double fullScale, double count, ValidityQualifier validity) {
			// The resolution is the range's full scale divided by adcFullCount, the same as in the
			// 10nA path.
			var q = new QualifiedDouble(fullScale * count / fmt1XBin8BFullCount,
				int.MaxValue, fullScale / adcFullCount, validity);
			return q;
		}

		private SmuIOffsetInfo offsetInfo;
	}
}
