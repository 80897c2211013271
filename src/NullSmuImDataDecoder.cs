/*
 * Current-monitor decoder that supplies its SmuMonitorDataDecoder base with range and type hooks
 * for a 4-byte and an 8-byte binary format. Field C of a record gives the full-scale current, and
 * field B decides whether an 8-byte record is a current measurement.
 */
using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class NullSmuImDataDecoder : SmuMonitorDataDecoder
	{
		public NullSmuImDataDecoder()
		{
		}

		public NullSmuImDataDecoder(DatumDescriptor datumDscr)
			: base(datumDscr)
		{
		}

		protected override double GetRangeFullScale(DataFmtXBin4B data)
		{
			// Field C is cast to the current-range enum, and each of the nine codes maps to a
			// decade step from 1e-9 to 100e-3. For example, the 10uA code yields 10e-6.
			switch ((DataFmtXBin4B.IRangeCodes)data.C)
			{
				case DataFmtXBin4B.IRangeCodes.Fullscale1nA: return 1e-9;
				case DataFmtXBin4B.IRangeCodes.Fullscale10nA: return 10e-9;
				case DataFmtXBin4B.IRangeCodes.Fullscale100nA: return 100e-9;
				case DataFmtXBin4B.IRangeCodes.Fullscale1uA: return 1e-6;
				case DataFmtXBin4B.IRangeCodes.Fullscale10uA: return 10e-6;
				case DataFmtXBin4B.IRangeCodes.Fullscale100uA: return 100E-6;
				case DataFmtXBin4B.IRangeCodes.Fullscale1mA: return 1e-3;
				case DataFmtXBin4B.IRangeCodes.Fullscale10mA: return 10e-3;
				case DataFmtXBin4B.IRangeCodes.Fullscale100mA: return 100e-3;
				default:
					{
						// Any other code throws an ArgumentException with no message instead of
						// falling back to a default scale.
						throw new ArgumentException();
					}
			}
		}

		protected override double GetRangeFullScale(DataFmt1XBin8B data)
		{
			// This repeats the 4-byte table against the 8-byte enum, so the two tables must change
			// together.
			switch ((DataFmt1XBin8B.IRangeCodes)data.C)
			{
				case DataFmt1XBin8B.IRangeCodes.Fullscale1nA: return 1e-9;
				case DataFmt1XBin8B.IRangeCodes.Fullscale10nA: return 10e-9;
				case DataFmt1XBin8B.IRangeCodes.Fullscale100nA: return 100e-9;
				case DataFmt1XBin8B.IRangeCodes.Fullscale1uA: return 1e-6;
				case DataFmt1XBin8B.IRangeCodes.Fullscale10uA: return 10e-6;
				case DataFmt1XBin8B.IRangeCodes.Fullscale100uA: return 100E-6;
				case DataFmt1XBin8B.IRangeCodes.Fullscale1mA: return 1e-3;
				case DataFmt1XBin8B.IRangeCodes.Fullscale10mA: return 10e-3;
				case DataFmt1XBin8B.IRangeCodes.Fullscale100mA: return 100e-3;
				default:
					{
						throw new ArgumentException();
					}
			}
		}

		protected override bool TestType(DataFmt1XBin8B data)
		{
			var measurementType = DataFmt1XBin8B.DataType.IMeasurement;
			var limitedType = DataFmt1XBin8B.DataType.ISecondarySweepRangeLimitedmeasurement;
			// Plain and range-limited current measurements are both accepted. Any other type code
			// in B returns false.
			return ((int)data.B == (int)measurementType) || ((int)data.B == (int)limitedType);
		}
	}
}
