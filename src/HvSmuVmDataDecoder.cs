/*
 * Decodes voltage-monitor readings with the ADC type fixed at HrHsAdc: both ADC setters return the
 * decoder unchanged, and ResolveAdc reports that same type. The full scale comes from the range
 * code in each record's C field, and an 8-byte record is accepted only when its B field marks a
 * voltage measurement.
 */
using System;

using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;


namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {

	public class HvSmuVmDataDecoder : SmuMonitorDataDecoder {

		public HvSmuVmDataDecoder() : base(AdcType.HrHsAdc) { }
		public HvSmuVmDataDecoder(DatumDescriptor datumDscr) : base(datumDscr, AdcType.HrHsAdc) { }


		public override SmuMonitorDataDecoder SetAdcType(AdcType adc) {
			return this;
		}
		public override SmuMonitorDataDecoder InvalidateAdcType() {
			return this;
		}

		/// <summary>
		/// Only the four fixed voltage range codes are known, and any other code throws
		/// ArgumentException. For example, a Vm500VFixed code yields 500.0.
		/// </summary>
		protected override double GetRangeFullScale(DataFmtXBin4B data) {
			switch ((DataFmtXBin4B.VRangeCodes)data.C) {

				case (DataFmtXBin4B.VRangeCodes.Vm200VFixed) :
					return 200.0;
				case (DataFmtXBin4B.VRangeCodes.Vm500VFixed):
					return 500.0;
				case (DataFmtXBin4B.VRangeCodes.Vm1500VFixed):
					return  1.5e3;
				case (DataFmtXBin4B.VRangeCodes.Vm3kVFixed) :
					return  3.0e3;
				default :
					throw new ArgumentException();
			}
		}

		protected override double GetRangeFullScale(DataFmt1XBin8B data) {
			switch ((DataFmt1XBin8B.VRangeCodes)data.C) {

				case (DataFmt1XBin8B.VRangeCodes.Vm200VFixed) :
					return 200.0;
				case (DataFmt1XBin8B.VRangeCodes.Vm500VFixed):
					return 500.0;
				case (DataFmt1XBin8B.VRangeCodes.Vm1500VFixed):
					return  1.5e3;
				case (DataFmt1XBin8B.VRangeCodes.Vm3kVFixed) :
					return  3.0e3;
				default :
					throw new ArgumentException();
			}
		}

		protected override AdcType ResolveAdc(DataFmt1XBin8B data) {
			return AdcType.HrHsAdc;
		}

		/// <summary>
		/// Every type other than VoltageMeasure is rejected.
		/// </summary>
		protected override bool TestType(DataFmt1XBin8B data) {
			var type = (DataFmt1XBin8B.DataType)data.B;

			if(type == DataFmt1XBin8B.DataType.VoltageMeasure){
				return true; 
			}
			else {
				return false;
			}
		}
	}
}
