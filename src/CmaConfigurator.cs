/*
 * Turns a preset of three descriptors (MfCmu, HvSmu, Smu) plus an enable flag into an Ercmaa
 * command and applies it. The setters look up the chosen descriptor by name among maskless-map
 * modules of the matching qualifier and store null when nothing matches. SetUp builds the command
 * and checks availability when enabled. Online, it queries the current setting with ErcmaaQ,
 * rewrites it only if a channel code differs, records the command in the context configuration and
 * writes the default path. Offline, it only records the command. An EEPROM CRC error caught during
 * the online step is held until ThrowOperableException rethrows it once.
 */
using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Intrinsics.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class CmaConfigurator : DeviceCapacitanceSelectorConfigurator, ICmaConfigurator
	{
		private CmaConfiguration preset;
		/// <summary>
		/// Set by ConfigureOnline when ThrowOnError raises AgN1266AEepromCrcException, and cleared
		/// again by ThrowOperableException.
		/// </summary>
		private SetupException operableException;

		// SFP setup
		private bool defaultPathEnabled;
		/// <summary>
		/// Built once, in enum order, from every DefaultPath value. The defaultPathEnabled flag
		/// above stays false until SetDefaultPathEnabled(true), and while it is false
		/// SetDefaultPath writes nothing.
		/// </summary>
		private IDescriptorSet defaultPaths;

		public CmaConfigurator(ISetupContext context) : base(context)
		{
			preset = new CmaConfiguration();
			operableException = null;
			defaultPathEnabled = false;
			defaultPaths = CreateDefaultPathOptions();
		}

		//----------------------
		// Access Public members 
		//----------------------
		bool ICmaConfigurator.Enabled
		{
			get { return preset.Enabled; }
			set { preset.Enabled = value; }
		}

		/// <summary>
		/// The public Enabled is read-only; the flag can be changed only through the
		/// ICmaConfigurator interface.
		/// </summary>
		public bool Enabled {
			get { return preset.Enabled; }
		}

		IDescriptor ICmaConfigurator.MfCmu
		{
			get { return GetMfCmu(); }
			set { SetMfCmu(value); }
		}

		IDescriptorSet ICmaConfigurator.MfCmus
		{
			// CreateOptions puts one blank descriptor ahead of the matching modules, so the list
			// always offers choosing nothing.
			get { return CreateOptions(GetMfCmus()); }
		}

		IDescriptor ICmaConfigurator.HvSmu
		{
			get { return GetHvSmu(); }
			set { SetHvSmu(value); }
		}

		IDescriptorSet ICmaConfigurator.HvSmus
		{
			get { return CreateOptions(GetHvSmus()); }
		}

		IDescriptor ICmaConfigurator.Smu
		{
			get { return GetSmu(); }
			set { SetSmu(value); }
		}

		IDescriptorSet ICmaConfigurator.Smus
		{
			get { return CreateOptions(GetMpSmus()); }
		}

		// for SFP
		bool ICmaConfigurator.DefaultPathEnabled
		{
			get { return defaultPathEnabled; }
		}

		IDescriptor ICmaConfigurator.DefaultPath
		{
			get { return GetDefaultPath(); }
			set { SetDefaultPath(value); }
		}

		IDescriptorSet ICmaConfigurator.DefaultPaths
		{
			get { return defaultPaths; }
		}

		/// <exception cref="T:Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface.InvalidResourceDescriptorException"/>
		public Channel MfCmuChannel
		{
			// Maps the preset's MfCmu to its channel through the maskless map; a null preset gives
			// Channel.Null.
			get { return PredicateChannel(preset.MfCmu); }
		}

		//----------------------
		// Implementation public 
		//----------------------
		public CmaConfiguration Preserve()
		{
			return new CmaConfiguration(preset);
		}

		public void Restore(CmaConfiguration preset)
		{
			// Stores a new configuration built from the argument rather than the argument itself;
			// a null argument restores a default configuration.
			this.preset = preset == null ? new CmaConfiguration() : new CmaConfiguration(preset);
		}

		void ICmaConfigurator.Configure()
		{
			SetUp();
		}

		public override void SetUp()
		{
			// Built before the try block, so an InvalidResourceDescriptorException from a
			// descriptor the map rejects leaves SetUp even when offline.
			Ercmaa ercmaa = PredicateErcmaa();

			try
			{
				// Availability of the chosen Smu is asserted only when enabled; a disabled preset
				// has already produced a parameterless Ercmaa.
				if (preset.Enabled)
				{
					UnitComposition composition = new UnitComposition(Context.Configuration);
					composition.AssertAvailability(ercmaa, preset.Smu);
				}
				// Any OfflineOperationException raised in this block diverts to ConfigureOffline,
				// which records the command without sending it.
				Context.Cuio.AssertOnline();
				ConfigureOnline(ercmaa);
				// Runs only on the online path; an offline failure skips the default-path write.
				SetDefaultPath();
			}
			catch (OfflineOperationException)
			{
				ConfigureOffline(ercmaa);
			}
		}

		public override void ThrowOperableException()
		{
			if (operableException == null)
			{
				return;
			}
			try
			{
				// The finally block clears the field before the exception leaves, so each stored
				// error is thrown at most once.
				throw operableException;
			}
			finally
			{
				operableException = null;
			}
		}

		public override void TearDown()
		{
			// Only records a parameterless Ercmaa in the configuration; nothing is written to the
			// instrument here.
			Context.Configuration.Configure(new Ercmaa());
		}

		//--------------------------
		// Public SFP
		//--------------------------
		public void SetDefaultPathEnabled(bool enabled)
		{
			defaultPathEnabled = enabled;
		}

		public void SetDefaultPath()
		{
			if (!defaultPathEnabled)
			{
				return;
			}
			switch (preset.DefaultPath)
			{
				// Unknown values write nothing, the same as Keep.
				default: // ignore unknown enum value
					return;

				case DefaultPath.Open:
					((ICommandWriter)Context.Cuio).Write(
						new Ercmaio());
					return;
				// IV writes an Ercmaio with no CMH/L or ACGS option, the PathCplDcv bias option
				// and correction off, whereas Open writes a parameterless Ercmaio.
				case DefaultPath.IV:
					((ICommandWriter)Context.Cuio).Write(
						new Ercmaio(
							Ercmaio.CmhlOption.None,
							Ercmaio.AcgsOption.None,
							Ercmaio.BiasOption.PathCplDcv,
							Ercmaio.CorrOption.Off));
					return;
				case DefaultPath.Keep:
					return;
			}
		}

		//--------------------------
		// Implementation private
		//--------------------------
		private void ConfigureOnline(Ercmaa ercmaa)
		{
			// Errors and the buffer are cleared first so stale output is neither parsed as the
			// ErcmaaQ reply nor reported by ThrowOnError.
			Context.Cuio.ClearError();
			Context.Cuio.ClearBuffer();
			((ICommandWriter)Context.Cuio).Write(new ErcmaaQ());
			ErcmaaQR ercmaaQR = ErcmaaQR.Parse(((IResponseReader)Context.Cuio).ReadAsString());

			// Runs only when any of the three codes differs from the reply. A parameterless Ercmaa
			// is written first. Unless the new command is Dissolving, a Cl for its non-null
			// channels and then the command itself follow. When all codes match, nothing is
			// written.
			if (!TestConfiguration(ercmaa, ercmaaQR))
			{
				((ICommandWriter)Context.Cuio).Write(new Ercmaa());
				if (!ercmaa.Dissolving)
				{
					((ICommandWriter)Context.Cuio).Write(new Cl(GetAvailableChannel(ercmaa)));
					((ICommandWriter)Context.Cuio).Write(ercmaa);
				}
			}

			try
			{
				// Other errors from ThrowOnError propagate out of SetUp. An EEPROM CRC error is
				// kept for later, and the command is still recorded.
				ThrowOnError();
			}
			catch (AgN1266AEepromCrcException exception)
			{
				operableException = exception;
			}
			Context.Configuration.Configure(ercmaa);
		}

		private void ConfigureOffline(Ercmaa ercmaa)
		{
			Context.Configuration.Configure(ercmaa);
		}

		//----------------------
		// Accessor implementation 
		//----------------------
		private IDescriptor GetMfCmu()
		{
			if (preset.MfCmu != null)
			{
				return preset.MfCmu;
			}
			// Returns the shared blank descriptor when no module is chosen.
			return empty;
		}

		/// <exception cref="T:Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface.SetupException"/>
		private void SetMfCmu(IDescriptor value)
		{
			CmuDescriptorSet mfCmus = GetMfCmus();
			// The name is looked up within the current MfCmu options. A null value or a name with
			// no match (negative index) clears the preset. The same pattern holds for HvSmu and
			// Smu below.
			int index = DescriptorFinder.IndexOf(value == null ? string.Empty : value.Name, mfCmus);
			preset.MfCmu = index < 0 ? null : mfCmus[index];
		}

		private IDescriptor GetHvSmu()
		{
			if (preset.HvSmu != null)
			{
				return preset.HvSmu;
			}
			return empty;
		}

		/// <exception cref="T:Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface.SetupException"/>
		private void SetHvSmu(IDescriptor value)
		{
			SmuDescriptorSet hvSmus = GetHvSmus();
			int index = DescriptorFinder.IndexOf(value == null ? string.Empty : value.Name, hvSmus);
			preset.HvSmu = index < 0 ? null : hvSmus[index];
		}

		private IDescriptor GetSmu()
		{
			if (preset.Smu != null)
			{
				return preset.Smu;
			}
			return empty;
		}

		/// <exception cref="T:Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface.SetupException"/>
		private void SetSmu(IDescriptor value)
		{
			SmuDescriptorSet smus = GetMpSmus();
			int index = DescriptorFinder.IndexOf(value == null ? string.Empty : value.Name, smus);
			preset.Smu = index < 0 ? null : smus[index];
		}

		//----------------------
		// Slot implementation 
		//----------------------
		private CmuDescriptorSet GetMfCmus()
		{
			return GetCmus<MfCmuQualifier>();
		}

		private SmuDescriptorSet GetHvSmus()
		{
			return GetSmus<HvSmuQualifier>();
		}

		private SmuDescriptorSet GetMpSmus()
		{
			return GetSmus<MpSmuQualifier>();
		}

		//--------------------------
		// SPARM conversion
		//--------------------------
		/// <exception cref="T:Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface.InvalidResourceDescriptorException"/>
		private Ercmaa PredicateErcmaa()
		{
			// Enabled maps each descriptor to its channel, with null ones giving Channel.Null;
			// disabled gives a parameterless Ercmaa.
			return preset.Enabled ? new Ercmaa(
				PredicateChannel(preset.MfCmu),
				PredicateChannel(preset.HvSmu),
				PredicateChannel(preset.Smu)) : new Ercmaa();
		}

		private bool TestConfiguration(Ercmaa ercmaa, ErcmaaQR ercmaaQR)
		{
			// Compares the command's CmuCode, HvSmuCode and GSmuCode with the Cmu, HvSmu and GSmu
			// fields of the query reply; any difference forces a rewrite.
			return
				ercmaa.CmuCode == ercmaaQR.Cmu &&
				ercmaa.HvSmuCode == ercmaaQR.HvSmu &&
				ercmaa.GSmuCode == ercmaaQR.GSmu;
		}

		//--------------------------
		// SFP conversion
		//--------------------------
		private static IDescriptorSet CreateDefaultPathOptions()
		{
			DescriptorSet options = new DescriptorSet();
			// One option per enum value, named by ToString, so that Parse can turn a chosen
			// option's name back into the value.
			foreach (DefaultPath path in (DefaultPath[])Enum.GetValues(typeof(DefaultPath)))
			{
				options.Add(new Descriptor(Format(path)));
			}
			return options;
		}

		private static string Format(DefaultPath path)
		{
			return path.ToString();
		}

		/// <exception cref="T:ArgumentException">
		///   value is either an empty string ("") or only contains white space.
		/// </exception>
		/// <exception cref="T:ArgumentNullException">value is null.</exception>
		/// <exception cref="T:ArgumentException">
		///   value is not one of the named constants defined for the enumeration. 
		/// </exception>
		private static DefaultPath Parse(string value)
		{
			return (DefaultPath)Enum.Parse(typeof(DefaultPath), value);
		}

		private IDescriptor GetDefaultPath()
		{
			return new Descriptor(Format(preset.DefaultPath));
		}

		private void SetDefaultPath(IDescriptor value)
		{
			// Null resets to Open, while a name that is not a DefaultPath member makes Enum.Parse
			// throw ArgumentException.
			preset.DefaultPath = value == null ? DefaultPath.Open : Parse(value.Name);
		}

		//--------------------------
		// Expand 'None'
		//--------------------------
		private Channel[] GetAvailableChannel(Ercmaa ercmaa)
		{
			// Collects the non-null channels in the order Cmu, HvSmu, GSmu for the Cl command. For
			// example, with only Cmu and GSmu set, the result is a two-element array.
			System.Collections.Generic.List<Channel> channels = new System.Collections.Generic.List<Channel>();
			if (!ercmaa.Cmu.Equals(Channel.Null))
			{
				channels.Add(ercmaa.Cmu);
			}

			if (!ercmaa.HvSmu.Equals(Channel.Null))
			{
				channels.Add(ercmaa.HvSmu);
			}

			if (!ercmaa.GSmu.Equals(Channel.Null))
			{
				channels.Add(ercmaa.GSmu);
			}

			return channels.ToArray();
		}
	}
}
