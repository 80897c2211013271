/*
 * Voltage-monitor decoder that supplies its SmuMonitorDataDecoder base with range and type hooks
 * for a 4-byte and an 8-byte binary format. Field C gives the full-scale voltage, and field B is
 * checked for a voltage measurement.
 */
using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class NullSmuVmDataDecoder : SmuMonitorDataDecoder
	{
		public NullSmuVmDataDecoder()
		{
		}

		public NullSmuVmDataDecoder(DatumDescriptor datumDscr)
			: base(datumDscr)
		{
		}

		protected override double GetRangeFullScale(DataFmtXBin4B data)
		{
			// The seven range codes map to full scales from 0.2 to 100.0. For example,
			// Fullscale02V yields 0.2 and Fullscale40V yields 40.0.
			switch ((DataFmtXBin4B.VRangeCodes)data.C)
			{
				case DataFmtXBin4B.VRangeCodes.Fullscale02V: return 0.2;
				case DataFmtXBin4B.VRangeCodes.Fullscale05V: return 0.5;
				case DataFmtXBin4B.VRangeCodes.Fullscale2V: return 2.0;
				case DataFmtXBin4B.VRangeCodes.Fullscale5V: return 5.0;
				case DataFmtXBin4B.VRangeCodes.Fullscale20V: return 20.0;
				case DataFmtXBin4B.VRangeCodes.Fullscale40V: return 40.0;
				case DataFmtXBin4B.VRangeCodes.Fullscale100V: return 100.0;
				default:
					{
						// Unlisted codes, including current-range codes, throw with no message.
						throw new ArgumentException();
					}
			}
		}

		protected override double GetRangeFullScale(DataFmt1XBin8B data)
		{
			// This must stay in step with the 4-byte table above.
			switch ((DataFmt1XBin8B.VRangeCodes)data.C)
			{
				case DataFmt1XBin8B.VRangeCodes.Fullscale02V: return 0.2;
				case DataFmt1XBin8B.VRangeCodes.Fullscale05V: return 0.5;
				case DataFmt1XBin8B.VRangeCodes.Fullscale2V: return 2.0;
				case DataFmt1XBin8B.VRangeCodes.Fullscale5V: return 5.0;
				case DataFmt1XBin8B.VRangeCodes.Fullscale20V: return 20.0;
				case DataFmt1XBin8B.VRangeCodes.Fullscale40V: return 40.0;
				case DataFmt1XBin8B.VRangeCodes.Fullscale100V: return 100.0;
				default:
					{
						throw new ArgumentException();
					}
			}
		}

		protected override bool TestType(DataFmt1XBin8B data)
		{
			var measurementType = DataFmt1XBin8B.DataType.VMeasurement;
			// Only the plain voltage measurement type is accepted, with no range-limited variant.
			return ((int)data.B == (int)measurementType);
		}
	}
}
