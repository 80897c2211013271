/*
 * Supplies full-scale values for current-monitor ranges and decides which 8-byte readings this
 * decoder accepts. Both data formats map range codes to the same decade table, from 1pA to 100mA.
 * An unknown code throws ArgumentException, and the base Decode turns that into a NaN value marked
 * invalid. Only readings whose data type is Raw or Adjusted pass TestType.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	using System;
	using Agilent.B1500.DataModels;
	using ASURIntrinsics = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
	
	public class AsHrSmuImDataDecoder : SmuMonitorDataDecoder {
		/// <summary>
		/// Chains to the base defaults: a new DatumDescriptor and the HsAdc full count.
		/// </summary>
		public AsHrSmuImDataDecoder() : base() {}
		
		public AsHrSmuImDataDecoder(
			DatumDescriptor datumDscr
		) : base(datumDscr) {}
		
		/// <summary>
		/// Each step up in range multiplies full scale by ten, so the p10nA code returns 1E-08; a
		/// count equal to the format's full count then decodes to exactly this value.
		/// </summary>
		protected override double GetRangeFullScale(ASURIntrinsics.DataFmtXBin4B data) {
			switch ((ASURIntrinsics.DataFmtXBin4B.IRangeCodes)data.C) {
				case ASURIntrinsics.DataFmtXBin4B.IRangeCodes.p1pA:   return 1E-12;
				case ASURIntrinsics.DataFmtXBin4B.IRangeCodes.p10pA:  return 1E-11;
				case ASURIntrinsics.DataFmtXBin4B.IRangeCodes.p100pA: return 1E-10;
				case ASURIntrinsics.DataFmtXBin4B.IRangeCodes.p1nA:   return 1E-09;
				case ASURIntrinsics.DataFmtXBin4B.IRangeCodes.p10nA:  return 1E-08;
				case ASURIntrinsics.DataFmtXBin4B.IRangeCodes.p100nA: return 1E-07;
				case ASURIntrinsics.DataFmtXBin4B.IRangeCodes.p1uA:   return 1E-06;
				case ASURIntrinsics.DataFmtXBin4B.IRangeCodes.p10uA:  return 1E-05;
				case ASURIntrinsics.DataFmtXBin4B.IRangeCodes.p100uA: return 1E-04;
				case ASURIntrinsics.DataFmtXBin4B.IRangeCodes.p1mA:   return 1E-03;
				case ASURIntrinsics.DataFmtXBin4B.IRangeCodes.p10mA:  return 1E-02;
				case ASURIntrinsics.DataFmtXBin4B.IRangeCodes.p100mA: return 1E-01;
			}
			// Reached for any code not listed; the base Decode catches this exception.
			throw new ArgumentException();
		}
		
		/// <summary>
		/// Same table as the 4-byte overload, keyed on the 8-byte format's own range code enum.
		/// </summary>
		protected override double GetRangeFullScale(ASURIntrinsics.DataFmt1XBin8B data) {
			switch ((ASURIntrinsics.DataFmt1XBin8B.IRangeCodes)data.C) {
				case ASURIntrinsics.DataFmt1XBin8B.IRangeCodes.p1pA:   return 1E-12;
				case ASURIntrinsics.DataFmt1XBin8B.IRangeCodes.p10pA:  return 1E-11;
				case ASURIntrinsics.DataFmt1XBin8B.IRangeCodes.p100pA: return 1E-10;
				case ASURIntrinsics.DataFmt1XBin8B.IRangeCodes.p1nA:   return 1E-09;
				case ASURIntrinsics.DataFmt1XBin8B.IRangeCodes.p10nA:  return 1E-08;
				case ASURIntrinsics.DataFmt1XBin8B.IRangeCodes.p100nA: return 1E-07;
				case ASURIntrinsics.DataFmt1XBin8B.IRangeCodes.p1uA:   return 1E-06;
				case ASURIntrinsics.DataFmt1XBin8B.IRangeCodes.p10uA:  return 1E-05;
				case ASURIntrinsics.DataFmt1XBin8B.IRangeCodes.p100uA: return 1E-04;
				case ASURIntrinsics.DataFmt1XBin8B.IRangeCodes.p1mA:   return 1E-03;
				case ASURIntrinsics.DataFmt1XBin8B.IRangeCodes.p10mA:  return 1E-02;
				case ASURIntrinsics.DataFmt1XBin8B.IRangeCodes.p100mA: return 1E-01;
			}
			throw new ArgumentException();
		}
		
		/// <summary>
		/// CanDecode calls this after the channel check; both enum values and field B are compared
		/// as ints.
		/// </summary>
		protected override bool TestType(ASURIntrinsics.DataFmt1XBin8B data) {
			ASURIntrinsics.DataFmt1XBin8B.DataType raw =
				ASURIntrinsics.DataFmt1XBin8B.DataType.Raw;
			ASURIntrinsics.DataFmt1XBin8B.DataType adjusted =
				ASURIntrinsics.DataFmt1XBin8B.DataType.Adjusted;
			return (((int)raw  == (int)data.B) || ((int)adjusted == (int)data.B));
		}
	}
}
