using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using DataModels = Agilent.B1500.DataModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// Current-monitor decoder that always reports the HrHsAdc type; requests to change or
	/// invalidate the ADC type are ignored.
	/// </summary>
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
		/// Maps a range code to its full-scale value; codes outside 10 pA to 1 uA throw. Each range
		/// step is a factor of ten, from 0.00001 at 10 pA to 1 at 1 uA.
		/// </summary>
		protected override double GetRangeFullScale(DataFmtXBin4B data)
		{
			switch ((DataFmtXBin4B.IRangeCodes)data.C)
			{
				case DataFmtXBin4B.IRangeCodes._10pA:
				{
					return 0.00001;
				}
				case DataFmtXBin4B.IRangeCodes._100pA:
				{
					return 0.0001;
				}
				case DataFmtXBin4B.IRangeCodes._1nA:
				{
					return 0.001;
				}
				case DataFmtXBin4B.IRangeCodes._10nA:
				{
					return 0.01;
				}
				case DataFmtXBin4B.IRangeCodes._100nA:
				{
					return 0.1;
				}
				case DataFmtXBin4B.IRangeCodes._1uA:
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
		/// Same table as the 4-byte format; keep the two in step.
		/// </summary>
		protected override double GetRangeFullScale(DataFmt1XBin8B data)
		{
			switch ((DataFmt1XBin8B.IRangeCodes)data.C)
			{
				case DataFmt1XBin8B.IRangeCodes._10pA:
				{
					return 0.00001;
				}
				case DataFmt1XBin8B.IRangeCodes._100pA:
				{
					return 0.0001;
				}
				case DataFmt1XBin8B.IRangeCodes._1nA:
				{
					return 0.001;
				}
				case DataFmt1XBin8B.IRangeCodes._10nA:
				{
					return 0.01;
				}
				case DataFmt1XBin8B.IRangeCodes._100nA:
				{
					return 0.1;
				}
				case DataFmt1XBin8B.IRangeCodes._1uA:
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
