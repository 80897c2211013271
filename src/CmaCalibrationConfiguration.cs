/*
 * Holds a calibration file path that starts as the empty string. Clone goes through the copy
 * constructor, which rejects a null source.
 */
using System;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public sealed class CmaCalibrationConfiguration : ICloneable
	{
		private string calibrationFile;

		public CmaCalibrationConfiguration()
		{
			calibrationFile = string.Empty;
		}

		public CmaCalibrationConfiguration(CmaCalibrationConfiguration x)
		{
			Throw.ForNull(x);
			calibrationFile = x.calibrationFile;
		}

		public string CalibrationFile
		{
			get { return calibrationFile; }
			set { calibrationFile = value; }
		}

		public object Clone()
		{
			return new CmaCalibrationConfiguration(this);
		}
	}
}
