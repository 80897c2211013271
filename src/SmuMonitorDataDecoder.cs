/*
 * Converts SMU monitor counts into values by multiplying the range full scale by the count and
 * dividing by the format's full count. Resolution is full scale divided by an ADC full count. The
 * 4-byte path always reports valid data. The 8-byte path first builds a ValidityQualifier from
 * status fields A and E and returns NaN when invalid. The createValueMethd delegate picks where
 * the ADC full count comes from. Constructors and SetAdcType use a preset count; InvalidateAdcType
 * uses the ADC coded in each record's field G. An ArgumentException from range lookup yields NaN
 * with an InvalidValidityQualifier.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	using System;
	using Agilent.B1500.DataModels;
	using ASURIntrinsics = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
	
	public abstract class SmuMonitorDataDecoder : ChannelDataDecoder {
		/// <summary>
		/// Letters are concatenated in the order tested in CreateValidityQualifier; an empty string
		/// means no flags.
		/// </summary>
		public class StatusDescription {
			public const string Normal = "";
			public const string AdcOverflowed = "V";
			public const string Oscillated = "X";
			public const string OtherComplied = "T";
			public const string ThisComplied = "C";
			public const string SearchFailed = "F";
			public const string SearchStopped = "S";
		}
		
		/// <summary>
		/// Example: a 4-byte count of 25000 on a 1E-09 range gives 1E-09*25000/50000 = 5E-10.
		/// </summary>
		protected const double fmtXBin4BFullCount = 50000.0;
		protected const double fmt1XBin8BFullCount = 1000000.0;
		
		/// <summary>
		/// Used only while the delegate points at CreateValueWithPresetAdcFullCount and in the
		/// offset-adjusted subclass paths.
		/// </summary>
		protected double adcFullCount;
		
		protected abstract double GetRangeFullScale(ASURIntrinsics.DataFmtXBin4B data);
		protected abstract double GetRangeFullScale(ASURIntrinsics.DataFmt1XBin8B data);
		
		protected SmuMonitorDataDecoder() : this(
			ASURIntrinsics.AdcType.HsAdc
		) {}
		
		protected SmuMonitorDataDecoder(ASURIntrinsics.AdcType adc) {
			adcFullCount = adc.FullCount;
			createValueMethd = CreateValueWithPresetAdcFullCount;
		}

		protected SmuMonitorDataDecoder(
			DatumDescriptor datumDscr
		) : this(
			datumDscr, ASURIntrinsics.AdcType.HsAdc
		) {}
		
		protected SmuMonitorDataDecoder(
			DatumDescriptor datumDscr,
			ASURIntrinsics.AdcType adc
		) : base(datumDscr) {
			adcFullCount = adc.FullCount;
			createValueMethd = CreateValueWithPresetAdcFullCount;
		}
		
		/// <summary>
		/// Rejects null, restores preset mode and returns this so calls can be chained.
		/// </summary>
		public virtual SmuMonitorDataDecoder SetAdcType(ASURIntrinsics.AdcType adc) {
			Throw.ForNull(adc);
			adcFullCount = adc.FullCount;
			createValueMethd = CreateValueWithPresetAdcFullCount;
			return this;
		}
		
		/// <summary>
		/// adcFullCount keeps its old value but the base 8-byte path no longer reads it.
		/// </summary>
		public virtual SmuMonitorDataDecoder InvalidateAdcType() {
			createValueMethd = CreateValueWithImmediateAdcFullCount;
			return this;
		}
		
		public override IQualifiedDouble Decode(ASURIntrinsics.DataFmtXBin4B data) {
			try {
				double fullscale = GetRangeFullScale(data);
				double count     = GetCount (data);
				return new QualifiedDouble(
					fullscale*count/fmtXBin4BFullCount,
					int.MaxValue,
					fullscale/adcFullCount,
					new ValidValidityQualifier()
				);
			}
			catch(ArgumentException) {
				return new QualifiedDouble(
					double.NaN,
					int.MaxValue,
					double.NaN,
					new InvalidValidityQualifier()
				);
			}
		}
		
		public override IQualifiedDouble Decode(ASURIntrinsics.DataFmt1XBin8B data) {
			try {
				ValidityQualifier validity = CreateValidityQualifier(
					data.A,
					data.E
				);
				// Value and resolution are NaN, but the original qualifier is kept so its status
				// letters reach the caller.
				if ( ! validity.Valid ) return new QualifiedDouble(
					double.NaN,
					int.MaxValue,
					double.NaN,
					validity
				);
				return CreateValue(data, validity);
			}
			catch(ArgumentException) {
				return new QualifiedDouble(
					double.NaN,
					int.MaxValue,
					double.NaN,
					new InvalidValidityQualifier()
				);
			}
		}
		
		protected virtual IQualifiedDouble CreateValue(
			ASURIntrinsics.DataFmt1XBin8B data, ValidityQualifier validity
		) {
			return createValueMethd(data, validity);
		}
		
		/// <summary>
		/// A field G code that AdcType.Decode rejects falls back to HrAdc instead of failing the
		/// reading.
		/// </summary>
		protected virtual ASURIntrinsics.AdcType ResolveAdc(ASURIntrinsics.DataFmt1XBin8B data) {
			try {
				return ASURIntrinsics.AdcType.Decode((int)data.G);
			}
			catch(ArgumentException) {
				return ASURIntrinsics.AdcType.HrAdc;
			}
		}
		
		protected static double GetCount(ASURIntrinsics.DataFmtXBin4B data) {
			// Sign-extends bit 16: when it is set, OR with -65536 fills the upper bits. For
			// example, D = 0x1FFFF gives -1 and D = 0x10000 gives -65536.
			return ((int)data.D|((0 == (data.D & 0x00010000U))?0:-65536));
		}
		
		protected static double GetCount(ASURIntrinsics.DataFmt1XBin8B data) {
			// The 8-byte count is taken through an int cast with no separate sign-extension step.
			return (int)data.D;
		}
		
		#region Implementation
		
		private delegate IQualifiedDouble CreateValueMethod(
			ASURIntrinsics.DataFmt1XBin8B data, ValidityQualifier validity
		);
		/// <summary>
		/// Every constructor assigns this, so CreateValue never finds it null.
		/// </summary>
		private CreateValueMethod createValueMethd;
		
		private IQualifiedDouble CreateValueWithPresetAdcFullCount(
			ASURIntrinsics.DataFmt1XBin8B data, ValidityQualifier validity
		) {
			double fullscale = GetRangeFullScale(data);
			double count     = GetCount (data);
			return new QualifiedDouble(
				fullscale*count/fmt1XBin8BFullCount,
				int.MaxValue,
				fullscale/adcFullCount,
				validity
			);
		}
		
		private IQualifiedDouble CreateValueWithImmediateAdcFullCount(
			ASURIntrinsics.DataFmt1XBin8B data, ValidityQualifier validity
		) {
			double fullscale = GetRangeFullScale(data);
			double count     = GetCount (data);
			return new QualifiedDouble(
				fullscale*count/fmt1XBin8BFullCount,
				int.MaxValue,
				fullscale/ResolveAdc(data).FullCount,
				validity
			);
		}
		
		private static bool Asserted(
			ulong e, ASURIntrinsics.DataFmt1XBin8B.SmuStatus status
		) {
			// True when any bit of the status mask is set in e.
			return ! ((0 == ((long)e & (int)status)));
		}
		
		private static ValidityQualifier CreateValidityQualifier(
			ulong a, ulong e
		) {
			// When field A says no value was returned, the reading is valid with no description,
			// and the E flags are not examined.
			ASURIntrinsics.DataFmt1XBin8B.MeasureStatus isDataReturned =
				(ASURIntrinsics.DataFmt1XBin8B.MeasureStatus)((long)a);
			if (
				ASURIntrinsics.DataFmt1XBin8B.MeasureStatus.ValueNotReturned ==
				isDataReturned
			) return new ValidityQualifier(true);
			
			// Only ADC overflow makes the reading invalid; the other flags just add letters. For
			// example, overflow plus this-channel compliance gives "VC" and invalid.
			bool valid = true;
			string statusDescription = StatusDescription.Normal;
			if (Asserted(
					e, ASURIntrinsics.DataFmt1XBin8B.SmuStatus.AdcOverflow
			)) {
				statusDescription = statusDescription + StatusDescription.AdcOverflowed;
				valid = false;
			}
			if (Asserted(
					e, ASURIntrinsics.DataFmt1XBin8B.SmuStatus.OscillationError
			)) {
				statusDescription = statusDescription + StatusDescription.Oscillated;
			}
			if (Asserted(
					e, ASURIntrinsics.DataFmt1XBin8B.SmuStatus.OtherChannelCompliance
			)) {
				statusDescription = statusDescription + StatusDescription.OtherComplied;
			}
			if (Asserted(
					e, ASURIntrinsics.DataFmt1XBin8B.SmuStatus.ThisChannelCompliance
			)) {
				statusDescription = statusDescription + StatusDescription.ThisComplied;
			}
			if (Asserted(e, ASURIntrinsics.DataFmt1XBin8B.SmuStatus.SearchFailed)) {
				statusDescription = statusDescription + StatusDescription.SearchFailed;
			}
			if (Asserted(e, ASURIntrinsics.DataFmt1XBin8B.SmuStatus.SearchStopped)) {
				statusDescription = statusDescription + StatusDescription.SearchStopped;
			}
			return new ValidityQualifier(valid, statusDescription);
		}
		
		#endregion
	}
}
