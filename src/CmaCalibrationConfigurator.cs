/*
 * Keeps a calibration-file preset and, on SetUp, loads a lookup table from that file when
 * CmaCalibrationTableIO.TryImport accepts it, with Applied recording the outcome. An empty preset
 * stands for the default data file. GetCalibrationFile turns empty into the default path, and the
 * CalibrationFile setter turns the default path back into empty. The preset therefore stays empty
 * whichever way the default is chosen. ApplyCorrection builds a new CmaCalibrationSelector over
 * the current table on each call.
 */
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class CmaCalibrationConfigurator : Setup, ICmaCalibrationConfigurator
	{
		private CmaCalibrationConfiguration preset;
		private CmaCalibrationLookupTable table;
		private bool applied;

		public CmaCalibrationConfigurator(ISetupContext context):
			base(context)
		{
			preset = new CmaCalibrationConfiguration();
			table = new CmaCalibrationLookupTable();
			applied = false;
		}

		//--------------------------
		// Access Public members
		//--------------------------
		public bool Applied
		{
			get { return applied; }
		}

		public string CalibrationFile
		{
			get { return preset.CalibrationFile; }
			set { SetCalibrationFile(value); }
		}

		public string UserCalibrationPath
		{
			get { return CmaCalibrationTableIO.GetUserDataFolder(); }
		}

		public string DialogFilter
		{
			get { return CmaCalibrationTableIO.DialogFilter; }
		}

		//----------------------
		// Implementation public 
		//----------------------
		public CmaCalibrationConfiguration Preserve()
		{
			return new CmaCalibrationConfiguration(preset);
		}

		public void Restore(CmaCalibrationConfiguration preset)
		{
			// Stores a new configuration built from the argument rather than the argument itself;
			// a null argument resets to an empty file name.
			this.preset = preset == null ? new CmaCalibrationConfiguration() : new CmaCalibrationConfiguration(preset);
		}

		public override void SetUp()
		{
			string file = GetCalibrationFile();
			applied = CmaCalibrationTableIO.TryImport(file);
			// When TryImport refuses the file, the previous table stays in place. Corrections then
			// use the table from the last successful SetUp, or the empty one made by the
			// constructor.
			if (applied)
			{
				table = CmaCalibrationTableIO.Import(file);
			}
		}

		public void SetFactoryDefault()
		{
			preset.CalibrationFile = string.Empty;
		}

		/// <exception cref="T:Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface.InvalidResourceDescriptorException"/>
		public bool ApplyCorrection(Intrinsics.Channel channel, double frequency = 0)
		{
			CmaCalibrationSelector selector = new CmaCalibrationSelector(Context, table);
			return selector.ApplyCorrection(channel, frequency);
		}

		public string GetCalibrationFile()
		{
			return preset.CalibrationFile == string.Empty ? CmaCalibrationTableIO.GetDefaultDataFilePath() : preset.CalibrationFile;
		}

		//----------------------
		// Accessor implementation 
		//----------------------
		private void SetCalibrationFile(string file)
		{
			preset.CalibrationFile =
				file == CmaCalibrationTableIO.GetDefaultDataFilePath() ?
				string.Empty : file;
		}
	}
}
