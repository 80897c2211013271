/*
 * Decodes PfSmu current monitor data from the DataFmtXBin4B and DataFmt1XBin8B formats, with the
 * ADC type fixed to HrHsAdc. Both constructors pass HrHsAdc to the base. SetAdcType and
 * InvalidateAdcType return the decoder unchanged, and ResolveAdc always answers HrHsAdc. TestType
 * accepts only the two monitor data types.
 */
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using DataModels = Agilent.B1500.DataModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class PfSmuImDataDecoder : SmuMonitorDataDecoder
	{
		#region Initialization

		public PfSmuImDataDecoder()
			: base(AdcType.HrHsAdc)
		{
		}

		public PfSmuImDataDecoder(DataModels.DatumDescriptor datum)
			: base(datum, AdcType.HrHsAdc)
		{
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// The argument is ignored, so this decoder can never be switched to another ADC. The same
		/// instance is returned.
		/// </summary>
		public override SmuMonitorDataDecoder SetAdcType(AdcType adc)
		{
			return this;
		}
		public override SmuMonitorDataDecoder InvalidateAdcType()
		{
			return this;
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Maps a range code to its full-scale value; codes outside 10 uA to 1 A throw. Each range
		/// step is a factor of ten, from 0.00001 at 10 uA to 1 at 1 A.
		/// </summary>
		protected override double GetRangeFullScale(DataFmtXBin4B data)
		{
			switch ((DataFmtXBin4B.IRangeCodes)data.C)
			{
				case DataFmtXBin4B.IRangeCodes._10uA:
				{
					return 0.00001;
				}
				case DataFmtXBin4B.IRangeCodes._100uA:
				{
					return 0.0001;
				}
				case DataFmtXBin4B.IRangeCodes._1mA:
				{
					return 0.001;
				}
				case DataFmtXBin4B.IRangeCodes._10mA:
				{
					return 0.01;
				}
				case DataFmtXBin4B.IRangeCodes._100mA:
				{
					return 0.1;
				}
				case DataFmtXBin4B.IRangeCodes.I1A:
				{
					return 1;
				}
				default:
				{
					throw new System.ArgumentException();
				}
			}
		}
		/// <summary>
		/// This is the same mapping read through the DataFmt1XBin8B range-code enum. For example, a
		/// code of _100mA gives 0.1.
		/// </summary>
		protected override double GetRangeFullScale(DataFmt1XBin8B data)
		{
			switch ((DataFmt1XBin8B.IRangeCodes)data.C)
			{
				case DataFmt1XBin8B.IRangeCodes._10uA:
				{
					return 0.00001;
				}
				case DataFmt1XBin8B.IRangeCodes._100uA:
				{
					return 0.0001;
				}
				case DataFmt1XBin8B.IRangeCodes._1mA:
				{
					return 0.001;
				}
				case DataFmt1XBin8B.IRangeCodes._10mA:
				{
					return 0.01;
				}
				case DataFmt1XBin8B.IRangeCodes._100mA:
				{
					return 0.1;
				}
				case DataFmt1XBin8B.IRangeCodes.I1A:
				{
					return 1;
				}
				default:
				{
					throw new System.ArgumentException();
				}
			}
		}
		protected override AdcType ResolveAdc(DataFmt1XBin8B data)
		{
			return AdcType.HrHsAdc;
		}
		protected override bool TestType(DataFmt1XBin8B data)
		{
			// The data type is read from field B. Any type other than the two monitor types,
			// calibrated or not, returns false.
			DataFmt1XBin8B.DataType type = (DataFmt1XBin8B.DataType) data.B;
			if (type == DataFmt1XBin8B.DataType.MonitorDataForIOrVStimulus
				|| type == DataFmt1XBin8B.DataType.CalibratedMonitorDataForIOrVSimulus)
			{
				return true;
			}
			return false;
		}

		#endregion
	}
}
