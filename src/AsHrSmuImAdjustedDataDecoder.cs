/*
 * Decodes 8-byte current-monitor readings, subtracting a stored zero offset on the lowest ranges
 * (1pA to 10nA) when one is recorded for that range. For 1pA through 1nA the offset count is
 * subtracted from the reading count before scaling. For 10nA the 1nA offset is converted to
 * amperes and subtracted after scaling. Other ranges, and ranges whose offset equals Empty, go
 * through the base decoding unchanged. The 4-byte format is refused outright.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	using System;
	using Agilent.B1500.DataModels;
	using ASURIntrinsics = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

	public class AsHrSmuImAdjustedDataDecoder : AsHrSmuImDataDecoder {
		/// <summary>
		/// One offset reading per low range; an entry equal to DataFmt1XBin8B.Empty turns
		/// correction off for that range.
		/// </summary>
		private SmuIOffsetInfo offsetInfo;
		
		public AsHrSmuImAdjustedDataDecoder(
			DatumDescriptor datumDscr
		) : this(datumDscr, new SmuIOffsetInfo()) {}
		public AsHrSmuImAdjustedDataDecoder(
			DatumDescriptor datumDscr, SmuIOffsetInfo offsetInfo
		) : base(datumDscr) {
			// A null offset set is rejected here rather than failing later inside CreateValue.
			Throw.ForNull(offsetInfo);
			this.offsetInfo = offsetInfo;
		}
		
		/// <summary>
		/// This throws NotSupportedException directly, and the base Decode catch only handles
		/// ArgumentException, so callers see the exception.
		/// </summary>
		public override IQualifiedDouble Decode(ASURIntrinsics.DataFmtXBin4B data) {
			throw new NotSupportedException();
		}
		
		protected override IQualifiedDouble CreateValue(
			ASURIntrinsics.DataFmt1XBin8B data, ValidityQualifier validity
		) {
			// Each low range checks its own offset entry and falls back to base.CreateValue when
			// that entry is Empty.
			switch ((ASURIntrinsics.DataFmt1XBin8B.IRangeCodes)data.C) {
				case ASURIntrinsics.DataFmt1XBin8B.IRangeCodes.p1pA: {
					ASURIntrinsics.DataFmt1XBin8B offset = offsetInfo.Im1pARange;
					if ( ! offset.Equals(ASURIntrinsics.DataFmt1XBin8B.Empty) ) {
						return CreateAdjusted1pARangeValue(
							data, validity
						);
					}
					else return base.CreateValue(data, validity);
				}
				case ASURIntrinsics.DataFmt1XBin8B.IRangeCodes.p10pA: {
					ASURIntrinsics.DataFmt1XBin8B offset = offsetInfo.Im10pARange;
					if ( ! offset.Equals(ASURIntrinsics.DataFmt1XBin8B.Empty) ) {
						return CreateAdjusted10pARangeValue(
							data, validity
						);
					}
					else return base.CreateValue(data, validity);
				}
				case ASURIntrinsics.DataFmt1XBin8B.IRangeCodes.p100pA: {
					ASURIntrinsics.DataFmt1XBin8B offset = offsetInfo.Im100pARange;
					if ( ! offset.Equals(ASURIntrinsics.DataFmt1XBin8B.Empty) ) {
						return CreateAdjusted100pARangeValue(
							data, validity
						);
					}
					else return base.CreateValue(data, validity);
				}
				case ASURIntrinsics.DataFmt1XBin8B.IRangeCodes.p1nA: {
					ASURIntrinsics.DataFmt1XBin8B offset = offsetInfo.Im1nARange;
					if ( ! offset.Equals(ASURIntrinsics.DataFmt1XBin8B.Empty) ) {
						return CreateAdjusted1nARangeValue(
							data, validity
						);
					}
					else return base.CreateValue(data, validity);
				}
				// A 10nA reading is corrected with the 1nA offset, so this branch is gated on the
				// 1nA entry rather than on a 10nA one.
				case ASURIntrinsics.DataFmt1XBin8B.IRangeCodes.p10nA: {
					if ( ! offsetInfo.Im1nARange.Equals(ASURIntrinsics.DataFmt1XBin8B.Empty) ) {
						return CreateAdjusted10nARangeValue(
							data, validity
						);
					}
					else return base.CreateValue(data, validity);
				}
				default: return base.CreateValue(data, validity);
			}
		}
		
		#region Implementation
		
		private IQualifiedDouble CreateAdjusted1pARangeValue(
			ASURIntrinsics.DataFmt1XBin8B data, ValidityQualifier validity
		) {
			// Example on the 1pA range: a reading count of 500000 minus an offset count of 2000
			// leaves 498000, giving 1E-12*498000/1000000 = 4.98E-13.
			double fullscale = GetRangeFullScale(data);
			double count     =
				SmuMonitorDataDecoder.GetCount(data) -
				SmuMonitorDataDecoder.GetCount(offsetInfo.Im1pARange);
			return CreateAdjustedRangeValue(fullscale, count, validity);
		}
		
		private IQualifiedDouble CreateAdjusted10pARangeValue(
			ASURIntrinsics.DataFmt1XBin8B data, ValidityQualifier validity
		) {
			double fullscale = GetRangeFullScale(data);
			double count     =
				SmuMonitorDataDecoder.GetCount(data) -
				SmuMonitorDataDecoder.GetCount(offsetInfo.Im10pARange);
			return CreateAdjustedRangeValue(fullscale, count, validity);
		}
		
		private IQualifiedDouble CreateAdjusted100pARangeValue(
			ASURIntrinsics.DataFmt1XBin8B data, ValidityQualifier validity
		) {
			double fullscale = GetRangeFullScale(data);
			double count     =
				SmuMonitorDataDecoder.GetCount(data) -
				SmuMonitorDataDecoder.GetCount(offsetInfo.Im100pARange);
			return CreateAdjustedRangeValue(fullscale, count, validity);
		}
		
		private IQualifiedDouble CreateAdjusted1nARangeValue(
			ASURIntrinsics.DataFmt1XBin8B data, ValidityQualifier validity
		) {
			double fullscale = GetRangeFullScale(data);
			double count     =
				SmuMonitorDataDecoder.GetCount(data) -
				SmuMonitorDataDecoder.GetCount(offsetInfo.Im1nARange);
			return CreateAdjustedRangeValue(fullscale, count, validity);
		}
		
		private IQualifiedDouble CreateAdjusted10nARangeValue(
			ASURIntrinsics.DataFmt1XBin8B data, ValidityQualifier validity
		) {
			// Unlike the other ranges, the offset is scaled with its own range code, so it is
			// computed in amperes before subtracting.
			double fullscale = GetRangeFullScale(data);
			double count     = SmuMonitorDataDecoder.GetCount(data);
			// Example: a 1nA offset count of 2000 gives 1E-09*2000/1000000 = 2E-12; a 10nA reading
			// count of 300000 gives 3E-09, so the result is 2.998E-09.
			double offset    =
				GetRangeFullScale(offsetInfo.Im1nARange) *
				SmuMonitorDataDecoder.GetCount(offsetInfo.Im1nARange) /
				fmt1XBin8BFullCount;
			return new QualifiedDouble(
				fullscale*count/fmt1XBin8BFullCount - offset,
				int.MaxValue,
				fullscale/adcFullCount,
				validity
			);
		}
		
		/// <summary>
		/// Scales an offset-corrected count. Resolution uses the preset adcFullCount field, not the
		/// per-reading ADC that ResolveAdc would give after InvalidateAdcType.
		/// </summary>
		private IQualifiedDouble CreateAdjustedRangeValue(
			double fullScale,
			double count,
			ValidityQualifier validity
		) {
			return new QualifiedDouble(
				fullScale*count/fmt1XBin8BFullCount,
				int.MaxValue,
				fullScale/adcFullCount,
				validity
			);
		}
		
		#endregion
	}
}
