/*
 * Decodes capacitance-measurement records for an SMU monitor from the 8-byte binary data format
 * into qualified doubles. A record is accepted when its type field is Cmeas. Its C field then
 * selects a full-scale value, which scales the raw count. The 4-byte format is not supported.
 */
using System;

using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class SmuCmDataDecoder : SmuMonitorDataDecoder
	{
		public SmuCmDataDecoder() {}

		public SmuCmDataDecoder(DatumDescriptor datumDscr)
			: base(datumDscr) {}

		/// <summary>
		/// Any call with the 4-byte format throws NotSupportedException.
		/// </summary>
		protected override double GetRangeFullScale(DataFmtXBin4B data)
		{
			// It can't be accured.
			throw new NotSupportedException();
		}

		protected override double GetRangeFullScale(DataFmt1XBin8B data)
		{
			// Each range code in field C maps to a power of ten, from 1e-12 up to 1e+00.
			switch ((DataFmt1XBin8B.CRangeCodes) data.C)
			{
				case DataFmt1XBin8B.CRangeCodes.Range0000p1nA: return 1e-12;
				case DataFmt1XBin8B.CRangeCodes.Range000p01nA: return 1e-11;
				case DataFmt1XBin8B.CRangeCodes.Range00p001nA: return 1e-10;
				case DataFmt1XBin8B.CRangeCodes.Range0p0001nA: return 1e-09;
				case DataFmt1XBin8B.CRangeCodes.Range000001mA: return 1e-08;
				case DataFmt1XBin8B.CRangeCodes.Range00001mA : return 1e-07;
				case DataFmt1XBin8B.CRangeCodes.Range0001mA  : return 1e-06;
				case DataFmt1XBin8B.CRangeCodes.Range001mA   : return 1e-05;
				case DataFmt1XBin8B.CRangeCodes.Range01mA    : return 1e-04;
				case DataFmt1XBin8B.CRangeCodes.Range1mA     : return 1e-03;
				case DataFmt1XBin8B.CRangeCodes.Range10mA    : return 1e-02;
				case DataFmt1XBin8B.CRangeCodes.Range100mA   : return 1e-01;
				case DataFmt1XBin8B.CRangeCodes.Range1A      : return 1e+00;
				// A code outside the listed ranges throws ArgumentException and no value is
				// produced.
				default: throw new ArgumentException();
			}
		}

		protected override IQualifiedDouble CreateValue(DataFmt1XBin8B data, ValidityQualifier validity)
		{
			double rangeFullScale = this.GetRangeFullScale(data);
			double fmt1XBin8BValue = GetCount(data);

			// Value is fullScale × count ÷ fmt1XBin8BFullCount, and the resolution is one count's
			// worth; for example, Range1mA (1e-03) with a count of half the full count gives
			// 0.5e-03.
			return new QualifiedDouble(rangeFullScale * fmt1XBin8BValue / fmt1XBin8BFullCount, Int32.MaxValue, rangeFullScale / fmt1XBin8BFullCount, validity);
		}

		protected override bool TestType(DataFmt1XBin8B data)
		{
			// Only records whose B field is the Cmeas type pass; the base decoder handles any
			// other type.
			return (DataFmt1XBin8B.DataType) data.B == DataFmt1XBin8B.DataType.Cmeas;
		}
	}
}
