/*
 * Keeps a gate charge adapter setup (adapter model, SMU assignments, default path and calibration
 * file) in a preset object and exposes it as descriptors picked from option sets. The SMU and
 * default path setters, the adapter setter and the calibration file setter clear the applied flag.
 * Configure and SetUp run ApplyConfiguration, which checks the assigned SMUs against the
 * instrument map. For the N1274A adapter it also drives the instrument to check the connection. It
 * then installs either a real GateChargeMeasurement or a NullGateChargeMeasurement, depending on
 * whether every step passed. The adapter setter, the calibration file setter, SetFactoryDefault
 * and Restore each reload calibration data.
 */
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using System;
using System.Collections.Generic;
using System.IO;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class GateChargeAdapterConfigurator : GateChargeSetup, IGateChargeAdapterConfigurator
	{
		/// <summary>
		/// Starts unapplied with a null measurement object, so Measurement can be read before any
		/// configuration. The adapter and default path option sets are built once here from their
		/// enums.
		/// </summary>
		public GateChargeAdapterConfigurator(ISetupContext context) : base(context)
		{
			this.applied = false;
			this.preset = new GateChargeAdapterConfiguration();
			this.calibration = new GateChargeAdapterCalibrationConfigurator(context, this);
			this.measurement = new NullGateChargeMeasurement();
			this.adapters = GateChargeAdapterConfigurator.CreateAdapterOptions();
			this.defaultPaths = GateChargeAdapterConfigurator.CreateDefaultPathOptions();
		}

		/// <summary>
		/// The getter builds a fresh descriptor from the adapter's model name. The setter parses
		/// that name back and reloads calibration for the new adapter.
		/// </summary>
		IDescriptor IGateChargeAdapterConfigurator.Adapter
		{
			get
			{
				return this.GetAdapter();
			}
			set
			{
				this.SetAdapter(value);
			}
		}

		IDescriptorSet IGateChargeAdapterConfigurator.Adapters
		{
			get
			{
				return this.adapters;
			}
		}

		IDescriptor IGateChargeAdapterConfigurator.GateSmu
		{
			get
			{
				return this.GetGateSmu();
			}
			set
			{
				this.SetGateSmu(value);
			}
		}

		/// <summary>
		/// Rebuilt on each read from the current instrument map. A blank descriptor comes first,
		/// followed by the candidate SMUs.
		/// </summary>
		IDescriptorSet IGateChargeAdapterConfigurator.GateSmus
		{
			get
			{
				return GateChargeAdapterConfigurator.CreateOptions(this.GetPfSmusOrHcSmus());
			}
		}

		IDescriptor IGateChargeAdapterConfigurator.HvSmu
		{
			get
			{
				return this.GetHvSmu();
			}
			set
			{
				this.SetHvSmu(value);
			}
		}

		IDescriptorSet IGateChargeAdapterConfigurator.HvSmus
		{
			get
			{
				return GateChargeAdapterConfigurator.CreateOptions(this.GetHvSmus());
			}
		}

		IDescriptor IGateChargeAdapterConfigurator.UhcuHcSmu
		{
			get
			{
				return this.GetUhcuHcSmu();
			}
			set
			{
				this.SetUhcuHcSmu(value);
			}
		}

		IDescriptorSet IGateChargeAdapterConfigurator.UhcuHcSmus
		{
			get
			{
				return GateChargeAdapterConfigurator.CreateOptions(this.GetUhcuOrHcSmus());
			}
		}

		IDescriptor IGateChargeAdapterConfigurator.CurrentLoadControl
		{
			get
			{
				return this.GetCurrentLoadControlSmu();
			}
			set
			{
				this.SetCurrentLoadControlSmu(value);
			}
		}

		IDescriptorSet IGateChargeAdapterConfigurator.CurrentLoadControls
		{
			get
			{
				return GateChargeAdapterConfigurator.CreateOptions(this.GetMcSmus());
			}
		}

		/// <summary>
		/// True only for N1274A, matching the only adapter for which ApplyConfiguration and the
		/// public SetDefaultPath send a path command.
		/// </summary>
		bool IGateChargeAdapterConfigurator.DefaultPathEnabled
		{
			get
			{
				return this.preset.Adapter == GateChargeAdapter.N1274A;
			}
		}

		IDescriptor IGateChargeAdapterConfigurator.DefaultPath
		{
			get
			{
				return this.GetDefaultPath();
			}
			set
			{
				this.SetDefaultPath(value);
			}
		}

		IDescriptorSet IGateChargeAdapterConfigurator.DefaultPaths
		{
			get
			{
				return this.defaultPaths;
			}
		}

		string IGateChargeAdapterConfigurator.CalibrationFile
		{
			get
			{
				return this.GetCalibrationFile();
			}
			set
			{
				// The name is stored first so that LoadCalibrationFile can resolve it. If the file
				// does not exist, the load clears the stored name, and the getter then reports the
				// factory default file.
				this.SetCalibrationFile(value);
				this.LoadCalibrationFile();
			}
		}

		bool IGateChargeAdapterConfigurator.IsN1265AResister
		{
			get
			{
				return this.preset.Adapter == GateChargeAdapter.N1265A_Opt014 || this.preset.Adapter == GateChargeAdapter.B1506A_OptF14;
			}
		}

		IList<double> IGateChargeAdapterConfigurator.ResidualResistance
		{
			get
			{
				List<double> list = new List<double>();
				// The as cast yields null for any other calibration type, so the property returns
				// an empty list rather than throwing.
				GateChargeAdapterResidualResistance gateChargeAdapterResidualResistance = this.calibration.GetResistance(this.preset.Adapter) as GateChargeAdapterResidualResistance;
				if (gateChargeAdapterResidualResistance != null)
				{
					for (int i = 0; i < gateChargeAdapterResidualResistance.Resistances.Count; i++)
					{
						list.Add(gateChargeAdapterResidualResistance.Resistances[i].Value);
					}
				}
				return list;
			}
		}

		IList<double> IGateChargeAdapterConfigurator.ParasiticCapacitance
		{
			get
			{
				List<double> list = new List<double>();
				GateChargeAdapterParasiticCapacitance gateChargeAdapterParasiticCapacitance = this.calibration.GetCapacitance(this.preset.Adapter) as GateChargeAdapterParasiticCapacitance;
				if (gateChargeAdapterParasiticCapacitance != null)
				{
					for (int i = 0; i < gateChargeAdapterParasiticCapacitance.Capacitances.Count; i++)
					{
						list.Add(gateChargeAdapterParasiticCapacitance.Capacitances[i].Value);
					}
				}
				return list;
			}
		}

		string IGateChargeAdapterConfigurator.UserCalibrationPath
		{
			get
			{
				// Reading this property creates the folder if needed. For example, with N1274A it
				// is UserCalibrationData\N1274A under the common application data tree.
				string text = Path.Combine(this.GetUserCalibrationPath(), this.preset.Adapter.ToString());
				if (!Directory.Exists(text))
				{
					Directory.CreateDirectory(text);
				}
				return text;
			}
		}

		string IGateChargeAdapterConfigurator.DefaultUserCalibrationFile
		{
			get
			{
				return this.preset.Adapter.ToString();
			}
		}

		string IGateChargeAdapterConfigurator.DialogFilter
		{
			get
			{
				return string.Format("Calibration File ({0})|*{0}|All File (*.*)|*.*", GateChargeAdapterCalibrationConfigurator.DefaultExt);
			}
		}

		string IGateChargeAdapterConfigurator.DefaultExt
		{
			get
			{
				return GateChargeAdapterCalibrationConfigurator.DefaultExt;
			}
		}

		bool IGateChargeAdapterConfigurator.Applicable
		{
			get
			{
				return this.Applicable();
			}
		}

		bool IGateChargeAdapterConfigurator.Applied
		{
			get
			{
				return this.applied;
			}
		}

		public GateChargeAdapterCalibrationConfigurator Calibration
		{
			get
			{
				return this.calibration;
			}
		}

		public IGateChargeMeasurement Measurement
		{
			get
			{
				return this.measurement;
			}
		}

		void IGateChargeAdapterConfigurator.Configure()
		{
			// The Cuio context lock is held for the whole apply sequence, including the instrument
			// I/O done for N1274A.
			using (base.Context.Cuio.LockContext(GateChargeSetup.contextLockTimeout))
			{
				this.ApplyConfiguration();
			}
		}

		void IGateChargeAdapterConfigurator.SetFactoryDefault()
		{
			// An empty calibration file name means "use the factory default file" throughout this
			// class.
			this.preset.SetCalibrationFile(string.Empty);
			this.LoadCalibrationFile();
		}

		/// <summary>
		/// This returns a copy of the preset, so later setter calls do not change what the caller
		/// holds.
		/// </summary>
		public GateChargeAdapterConfiguration Preserve()
		{
			return new GateChargeAdapterConfiguration(this.preset);
		}

		/// <summary>
		/// The argument is copied so later setter calls do not change the caller's object. Null
		/// resets to a fresh configuration.
		/// </summary>
		public void Restore(GateChargeAdapterConfiguration preset)
		{
			this.preset = ((preset != null) ? new GateChargeAdapterConfiguration(preset) : new GateChargeAdapterConfiguration());
			this.LoadCalibrationFile();
		}

		public override void SetUp()
		{
			this.ApplyConfiguration();
		}

		/// <summary>
		/// Sends the stored path only when the adapter is N1274A, the ERMOD? reply has the bit with
		/// value 2 set, and the ERHPE? reply is 1. Otherwise it returns without error.
		/// </summary>
		public void SetDefaultPath()
		{
			if (this.preset.Adapter != GateChargeAdapter.N1274A)
			{
				return;
			}
			base.Context.Cuio.ClearBuffer();
			base.Context.Cuio.Write(new ErmodQ());
			if ((ErmodQR.Parse(base.Context.Cuio.ReadAsString()).Mode & 2) == 0)
			{
				return;
			}
			base.Context.Cuio.Write(new ErhpeQ());
			if (1 != ErhpeQR.Parse(base.Context.Cuio.ReadAsString()).OnOff)
			{
				return;
			}
			this.SetDefaultPath(this.preset.DefaultPath);
		}

		/// <summary>
		/// Only Open and IV produce an ERHPQG command. Any other enum value writes nothing.
		/// </summary>
		private void SetDefaultPath(GateChargeAdapterDefaultPath path)
		{
			GateChargeAdapterDefaultPath gateChargeAdapterDefaultPath = path;
			if (gateChargeAdapterDefaultPath == GateChargeAdapterDefaultPath.Open)
			{
				base.Context.Cuio.Write(new Erhpqg(Erhpqg.ModeOption.Open));
				return;
			}
			if (gateChargeAdapterDefaultPath != GateChargeAdapterDefaultPath.IV)
			{
				return;
			}
			base.Context.Cuio.Write(new Erhpqg(Erhpqg.ModeOption.IV));
		}

		private IDescriptor GetGateSmu()
		{
			if (this.preset.GateSmu != null)
			{
				return this.preset.GateSmu;
			}
			return GateChargeAdapterConfigurator.empty;
		}

		/// <summary>
		/// Looks up the given name among the current candidates and stores the candidate's own
		/// descriptor. A null value or an unknown name stores null, which makes Applicable false.
		/// </summary>
		private void SetGateSmu(IDescriptor value)
		{
			SmuDescriptorSet pfSmusOrHcSmus = this.GetPfSmusOrHcSmus();
			int num = DescriptorFinder.IndexOf((value == null) ? string.Empty : value.Name, pfSmusOrHcSmus);
			this.preset.GateSmu = ((num < 0) ? null : pfSmusOrHcSmus[num]);
			this.applied = false;
		}

		private IDescriptor GetHvSmu()
		{
			if (this.preset.HvSmu != null)
			{
				return this.preset.HvSmu;
			}
			return GateChargeAdapterConfigurator.empty;
		}

		private void SetHvSmu(IDescriptor value)
		{
			SmuDescriptorSet hvSmus = this.GetHvSmus();
			int num = DescriptorFinder.IndexOf((value == null) ? string.Empty : value.Name, hvSmus);
			this.preset.HvSmu = ((num < 0) ? null : hvSmus[num]);
			this.applied = false;
		}

		private IDescriptor GetUhcuHcSmu()
		{
			if (this.preset.UhcuHcSmu != null)
			{
				return this.preset.UhcuHcSmu;
			}
			return GateChargeAdapterConfigurator.empty;
		}

		private void SetUhcuHcSmu(IDescriptor value)
		{
			SmuDescriptorSet uhcuOrHcSmus = this.GetUhcuOrHcSmus();
			int num = DescriptorFinder.IndexOf((value == null) ? string.Empty : value.Name, uhcuOrHcSmus);
			this.preset.UhcuHcSmu = ((num < 0) ? null : uhcuOrHcSmus[num]);
			this.applied = false;
		}

		private IDescriptor GetCurrentLoadControlSmu()
		{
			if (this.preset.CurrentLoadControl != null)
			{
				return this.preset.CurrentLoadControl;
			}
			return GateChargeAdapterConfigurator.empty;
		}

		private void SetCurrentLoadControlSmu(IDescriptor value)
		{
			SmuDescriptorSet mcSmus = this.GetMcSmus();
			int num = DescriptorFinder.IndexOf((value == null) ? string.Empty : value.Name, mcSmus);
			this.preset.CurrentLoadControl = ((num < 0) ? null : mcSmus[num]);
			this.applied = false;
		}

		private SmuDescriptorSet GetMcSmus()
		{
			return this.GetSmus<PfSmuQualifier>(true);
		}

		private SmuDescriptorSet GetHvSmus()
		{
			return this.GetSmus<HvSmuQualifier>(false);
		}

		/// <summary>
		/// HC SMUs join the list only when the maskless map has at least two of them, but the ones
		/// added come from the masked map. For example, two HC SMUs in the maskless map with one
		/// masked out adds one.
		/// </summary>
		private SmuDescriptorSet GetPfSmusOrHcSmus()
		{
			SmuDescriptorSet smus = this.GetSmus<PfSmuQualifier>(true);
			SmuDescriptorSet smus2 = this.GetSmus<HcSmuQualifier>(false);
			if (smus2.Count >= 2)
			{
				smus.Add(this.GetSmus<HcSmuQualifier>(true));
			}
			return smus;
		}

		private SmuDescriptorSet GetUhcuOrHcSmus()
		{
			// UHCUs come first, then the 500A variant, then HC SMUs, and that order is the order
			// of the options list.
			SmuDescriptorSet uhcus = this.GetUhcus();
			uhcus.Add(this.GetSmus<HcSmuQualifier>(true));
			return uhcus;
		}

		private SmuDescriptorSet GetUhcus()
		{
			SmuDescriptorSet smus = this.GetSmus<UhcuQualifier>(true);
			smus.Add(this.GetSmus<Uhcu500AQualifier>(true));
			return smus;
		}

		protected SmuDescriptorSet GetSmus<T>() where T : SmuQualifier
		{
			return this.GetSmus<T>(false);
		}

		/// <summary>
		/// The masked flag chooses between Map and MasklessMap. Because the test is "is T",
		/// qualifiers derived from T match too.
		/// </summary>
		protected SmuDescriptorSet GetSmus<T>(bool masked) where T : SmuQualifier
		{
			SmuDescriptorSet smuDescriptorSet = new SmuDescriptorSet();
			SmuDescriptorSet smuDescriptorSet2 = masked ? base.Context.Configuration.Map.GetSmuDescriptors() : base.Context.Configuration.MasklessMap.GetSmuDescriptors();
			for (int i = 0; i < smuDescriptorSet2.Count; i++)
			{
				SmuDescriptor smuDescriptor = smuDescriptorSet2[i];
				if (smuDescriptor.Qualifier is T)
				{
					smuDescriptorSet.Add(smuDescriptor);
				}
			}
			return smuDescriptorSet;
		}

		protected static IDescriptorSet CreateOptions(SmuDescriptorSet smus)
		{
			return GateChargeAdapterConfigurator.CreateOptions(smus, 1);
		}

		/// <summary>
		/// Leading blank descriptors are added before the SMUs. For example, three SMUs with the
		/// default one empty give four entries, with the blank first.
		/// </summary>
		protected static IDescriptorSet CreateOptions(SmuDescriptorSet smus, int empties)
		{
			DescriptorSet descriptorSet = new DescriptorSet();
			while (empties > 0)
			{
				descriptorSet.Add(new Descriptor());
				empties--;
			}
			for (int i = 0; i < smus.Count; i++)
			{
				descriptorSet.Add(smus[i]);
			}
			return descriptorSet;
		}

		/// <summary>
		/// Matches by Name against the masked map only, so an SMU that is present but masked counts
		/// as missing.
		/// </summary>
		private bool SmuContains(SmuDescriptor smu)
		{
			SmuDescriptorSet smuDescriptors = base.Context.Configuration.Map.GetSmuDescriptors();
			for (int i = 0; i < smuDescriptors.Count; i++)
			{
				if (smuDescriptors[i].Name == smu.Name)
				{
					return true;
				}
			}
			return false;
		}

		private bool Applicable()
		{
			// The current load control SMU is optional and does not affect applicability.
			return this.preset.GateSmu != null && this.preset.UhcuHcSmu != null && this.preset.HvSmu != null;
		}

		private void CheckResource(SmuDescriptor smu)
		{
			if (!this.SmuContains(smu))
			{
				throw new InvalidResourceDescriptorException(smu);
			}
		}

		/// <summary>
		/// Compares only the gate SMU with the UHCU/HC SMU and with the current load control. The
		/// second test reads GateSmu.Name without a null check, so it relies on ApplyConfiguration
		/// calling it only after Applicable has passed.
		/// </summary>
		private void CheckDuplication()
		{
			if (this.preset.GateSmu != null && this.preset.UhcuHcSmu != null && this.preset.GateSmu.Name == this.preset.UhcuHcSmu.Name)
			{
				throw new InvalidResourceDescriptorException(this.preset.UhcuHcSmu);
			}
			if (this.preset.CurrentLoadControl != null && this.preset.GateSmu.Name == this.preset.CurrentLoadControl.Name)
			{
				throw new InvalidResourceDescriptorException(this.preset.CurrentLoadControl);
			}
		}

		private static IDescriptorSet CreateAdapterOptions()
		{
			DescriptorSet descriptorSet = new DescriptorSet();
			// Produces one descriptor per enum value, in enum order, each named by its model name.
			GateChargeAdapter[] array = (GateChargeAdapter[])Enum.GetValues(typeof(GateChargeAdapter));
			for (int i = 0; i < array.Length; i++)
			{
				descriptorSet.Add(new Descriptor(GateChargeAdapterConfigurator.Format(array[i])));
			}
			return descriptorSet;
		}

		private IDescriptor GetAdapter()
		{
			return new Descriptor(GateChargeAdapterConfigurator.Format(this.preset.Adapter));
		}

		private void SetAdapter(IDescriptor value)
		{
			// A null value falls back to N1259A_Opt014. The calibration reload follows because the
			// factory default file path depends on the adapter.
			this.preset.Adapter = ((value == null) ? GateChargeAdapter.N1259A_Opt014 : GateChargeAdapterConfigurator.ParseAdapter(value.Name));
			this.applied = false;
			this.LoadCalibrationFile();
		}

		private static IDescriptorSet CreateDefaultPathOptions()
		{
			DescriptorSet descriptorSet = new DescriptorSet();
			GateChargeAdapterDefaultPath[] array = (GateChargeAdapterDefaultPath[])Enum.GetValues(typeof(GateChargeAdapterDefaultPath));
			for (int i = 0; i < array.Length; i++)
			{
				descriptorSet.Add(new Descriptor(GateChargeAdapterConfigurator.Format(array[i])));
			}
			return descriptorSet;
		}

		private static string Format(GateChargeAdapter adapter)
		{
			return adapter.ToModelName();
		}

		private static string Format(GateChargeAdapterDefaultPath path)
		{
			return path.ToString();
		}

		private static GateChargeAdapter ParseAdapter(string value)
		{
			return GateChargeAdapter.N1259A_Opt014.FromModelName(value);
		}

		private static GateChargeAdapterDefaultPath ParseDefaultPath(string value)
		{
			return (GateChargeAdapterDefaultPath)Enum.Parse(typeof(GateChargeAdapterDefaultPath), value);
		}

		private IDescriptor GetDefaultPath()
		{
			return new Descriptor(GateChargeAdapterConfigurator.Format(this.preset.DefaultPath));
		}

		private void SetDefaultPath(IDescriptor value)
		{
			// A null value falls back to Open. An unknown name makes Enum.Parse throw.
			this.preset.DefaultPath = ((value == null) ? GateChargeAdapterDefaultPath.Open : GateChargeAdapterConfigurator.ParseDefaultPath(value.Name));
			this.applied = false;
		}

		private string GetCalibrationFile()
		{
			// An empty stored name resolves to the adapter's factory default file.
			if (!(this.preset.GetCalibrationFile() != string.Empty))
			{
				return this.GetFactoryDefaultFile();
			}
			return this.preset.GetCalibrationFile();
		}

		private void SetCalibrationFile(string file)
		{
			// A path equal to the current factory default is stored as empty, so it keeps pointing
			// at the factory file of whatever adapter is selected later.
			this.preset.SetCalibrationFile((file != this.GetFactoryDefaultFile()) ? file : string.Empty);
			this.applied = false;
		}

		private string GetFactoryDefaultFile()
		{
			// Builds <ProgramFiles>\Agilent\B1500\EasyEXPERT\GateChargeAdapter\<adapter enum
			// name>, with DefaultExt as the extension.
			return Path.ChangeExtension(Path.Combine(GateChargeAdapterConfigurator.GetDefaultDataFolder(), this.preset.Adapter.ToString()), GateChargeAdapterCalibrationConfigurator.DefaultExt);
		}

		private static string GetDefaultDataFolder()
		{
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), Path.Combine("Agilent", Path.Combine("B1500", Path.Combine("EasyEXPERT", "GateChargeAdapter"))));
		}

		private string GetUserCalibrationPath()
		{
			return Path.Combine(GateChargeAdapterConfigurator.CommonApplicationDataFolder(), "UserCalibrationData");
		}

		private static string CommonApplicationDataFolder()
		{
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Path.Combine("Agilent", Path.Combine("EasyEXPERT", Path.Combine("User", "GateChargeAdapter"))));
		}

		private void LoadCalibrationFile()
		{
			// A missing file, whether user or factory, clears the stored name and loads the
			// adapter's built-in defaults instead.
			string calibrationFile = this.GetCalibrationFile();
			if (File.Exists(calibrationFile))
			{
				this.calibration.Load(this.preset.Adapter, calibrationFile);
				return;
			}
			this.preset.SetCalibrationFile(string.Empty);
			this.calibration.SetDefault(this.preset.Adapter);
		}

		private void ApplyConfiguration()
		{
			// Applied is cleared first, so any exception below leaves it false and the finally
			// block installs the null measurement. If the setup is not applicable, no exception is
			// raised, but the result is the same.
			this.applied = false;
			try
			{
				if (this.Applicable())
				{
					this.CheckResource(this.preset.GateSmu);
					this.CheckResource(this.preset.HvSmu);
					this.CheckResource(this.preset.UhcuHcSmu);
					if (this.preset.CurrentLoadControl != null)
					{
						this.CheckResource(this.preset.CurrentLoadControl);
					}
					this.CheckDuplication();
					// The order matters for N1274A. The presence check comes first, then ERHPE on,
					// then the connection test, then the path. ThrowOnError at the end turns any
					// instrument error into an exception before applied is set.
					if (this.preset.Adapter == GateChargeAdapter.N1274A)
					{
						this.AssertN1274AWithN1258A();
						base.Context.Cuio.Write(new Erhpe(Switch.On));
						this.AssertN1274AConnection();
						this.SetDefaultPath(this.preset.DefaultPath);
						this.ThrowOnError();
					}
					this.applied = true;
				}
			}
			finally
			{
				if (this.applied)
				{
					// The measurement object is built from the live preset and calibration
					// objects.
					this.measurement = new GateChargeMeasurement(base.Context, this.preset, this.calibration);
				}
				else
				{
					this.measurement = new NullGateChargeMeasurement();
				}
			}
		}

		private void AssertN1274AConnection()
		{
			// Runs a single spot measurement on the HV SMU channel. It resets with IN and CL, sets
			// ERHPR ports 1 to 5 low and 6 high, connects the channel with the filter off, then
			// uses the high-speed ADC in current and voltage mode with 8-byte binary output.
			Smu smu = base.SecureSmu(this.preset.HvSmu);
			Channel channel = smu.Channel;
			base.Issue(new In());
			base.Issue(new Cl());
			base.Issue(new Erhpr(1, Erhpr.Levels.Low));
			base.Issue(new Erhpr(2, Erhpr.Levels.Low));
			base.Issue(new Erhpr(3, Erhpr.Levels.Low));
			base.Issue(new Erhpr(4, Erhpr.Levels.Low));
			base.Issue(new Erhpr(5, Erhpr.Levels.Low));
			base.Issue(new Erhpr(6, Erhpr.Levels.High));
			base.Issue(new Cnx(new Channel[]
			{
				channel
			}));
			base.Issue(new Fl(Switch.Off, new Channel[]
			{
				channel
			}));
			base.Issue(GateChargeAdapterConfigurator.GetAitHsPlc());
			base.Issue(GateChargeAdapterConfigurator.GetAad(channel));
			base.Issue(GateChargeSetup.GetCmm(channel, Cmm.Modes.CurrentAndVoltage));
			base.Issue(GateChargeSetup.GetRi(channel));
			base.Issue(GateChargeSetup.GetRv(channel));
			base.Issue(GateChargeSetup.GetTsc(false));
			base.Issue(GateChargeSetup.GetFmt(Fmt.Formats.Binary8Byte, Fmt.Modes.Normal));
			base.Issue(GateChargeAdapterConfigurator.GetMm1(channel));
			// The values 10.0 and 0.001 are passed to GetDv for the test channel.
			base.Issue(GateChargeSetup.GetDv(channel, 10.0, 0.001));
			this.ThrowOnError();
			// The buffer is cleared after the setup errors are checked and before XE triggers the
			// measurement, so the reader sees only the new data.
			base.Cuio.ClearBuffer();
			base.Issue(new Xe());
			double num;
			double num2;
			// The readings are discarded, because the test is done inside Read through
			// AssertValidity.
			this.Read(smu, out num2, out num);
		}

		private void AssertN1274AWithN1258A()
		{
			// Uses the same ERMOD? bit check as the public SetDefaultPath, but here a clear bit
			// raises N1274AWithoutN1258AException.
			base.Context.Cuio.ClearBuffer();
			base.Context.Cuio.Write(new ErmodQ());
			if ((ErmodQR.Parse(base.Context.Cuio.ReadAsString()).Mode & 2) == 0)
			{
				throw new N1274AWithoutN1258AException();
			}
		}

		protected static AitHsPlc GetAitHsPlc()
		{
			return new AitHsPlc
			{
				Coeff = 1
			};
		}

		protected static Aad GetAad(Channel channel)
		{
			return new Aad
			{
				Channel = channel,
				AdcType = new HsAdcType()
			};
		}

		protected static Mm1 GetMm1(Channel channel)
		{
			return new Mm1
			{
				Channels = new ChannelCollection(new Channel[]
				{
					channel
				})
			};
		}

		private void Read(Smu smu, out double voltage, out double current)
		{
			TimeSpan timeout = TimeSpan.FromSeconds(30.0);
			IQualifiedDouble[][] array = GateChargeAdapterConfigurator.CreateBuffer(1, 2);
			// Waits up to 30 s for one row of two values and throws unless exactly two arrive.
			if (this.CreateReader(smu).Read((int)timeout.TotalMilliseconds, array, 0) != 2)
			{
				throw new InvalidOperationException(this.ToString());
			}
			// The reader's decoders are ordered current then voltage, which is why column 0 is
			// current and column 1 is voltage.
			current = this.AssertValidity(array[0][0]).Value;
			voltage = this.AssertValidity(array[0][1]).Value;
		}

		private IQualifiedDouble AssertValidity(IQualifiedDouble value)
		{
			// A value fails if it is invalid or if it carries any status description, even when
			// flagged valid. Either case is reported as N1274AConnectionException.
			if (!value.Validity.Valid || value.Validity.Description != string.Empty)
			{
				throw new N1274AConnectionException();
			}
			return value;
		}

		private DataFmt1XBin8BReader CreateReader(Smu smu)
		{
			return new DataFmt1XBin8BReader(this.Cuio, new ChannelDataDecoder[]
			{
				smu.CreateImDataDecoder().SetAdcType(AdcType.HsAdc),
				smu.CreateVmDataDecoder().SetAdcType(AdcType.HsAdc)
			});
		}

		private static IQualifiedDouble[][] CreateBuffer(int m, int n)
		{
			// Builds a jagged array of m rows, each holding n elements.
			IQualifiedDouble[][] array = new IQualifiedDouble[m][];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = new IQualifiedDouble[n];
			}
			return array;
		}

		/// <summary>
		/// A shared blank descriptor that the SMU getters return when nothing is assigned.
		/// </summary>
		protected static readonly IDescriptor empty = new Descriptor();

		/// <summary>
		/// Set only by a successful ApplyConfiguration and cleared by the setters.
		/// </summary>
		private bool applied;

		/// <summary>
		/// Holds the working configuration, which Preserve and Restore copy out and in.
		/// </summary>
		private GateChargeAdapterConfiguration preset;

		private GateChargeAdapterCalibrationConfigurator calibration;

		/// <summary>
		/// Replaced on every ApplyConfiguration, so callers should read it again after configuring.
		/// </summary>
		private IGateChargeMeasurement measurement;

		private IDescriptorSet adapters;

		private IDescriptorSet defaultPaths;
	}
}
