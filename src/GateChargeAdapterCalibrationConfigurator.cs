using Agilent.B1500.ObjectModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Xml.Linq;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	///  <para type="description">
	/// Gate charge interface adapters, such as N1259A or N1265A, need correction.
	/// Default file name extension is .pda-qg.cal.
	/// </para>
	/// </summary>
	public class GateChargeAdapterCalibrationConfigurator : Setup
	{
		/// <summary>
		/// <para type="description">
		/// Default file name extension of adapter correction file. 
		/// </para>
		/// </summary>
		static public readonly string DefaultExt = ".pda-qg.cal";

		/// <summary>
		/// One calibrator per supported adapter. An adapter not added in the constructor makes
		/// every lookup throw KeyNotFoundException.
		/// </summary>
		private readonly Dictionary<GateChargeAdapter, GateChargeAdapterCalibrator> corrections;

		public GateChargeAdapterCalibrationConfigurator(ISetupContext context, GateChargeAdapterConfigurator config)
			: base(context)
		{
			corrections = new Dictionary<GateChargeAdapter, GateChargeAdapterCalibrator>();
			corrections.Add(GateChargeAdapter.N1259A_Opt014, new N1259AOpt014Calibration(context, config));
			corrections.Add(GateChargeAdapter.N1265A_Opt014, new N1265AOpt014Calibration(context, config));
			corrections.Add(GateChargeAdapter.N1274A, new N1274ACalibration(context, config));
			corrections.Add(GateChargeAdapter.N1275A, new N1275ACalibration(context, config));
			corrections.Add(GateChargeAdapter.B1506A_OptF14, new B1506AOptF14Calibration(context, config));
		}

		/// <summary>
		/// Throws KeyNotFoundException for an adapter missing from corrections.
		/// </summary>
		public IGateChargeAdapterCorrectionItem GetResistance(GateChargeAdapter adapter) { return corrections[adapter].Resistance; }

		public IGateChargeAdapterCorrectionItem GetCapacitance(GateChargeAdapter adapter) { return corrections[adapter].Capacitance; }

		public override void SetUp() { }

		public void SetDefault(GateChargeAdapter adapter)
		{
			foreach (var item in corrections[adapter].Items)
			{
				item.SetDefault();
			}
		}

		/// <summary>
		/// <para type="description">
		/// Load adapter corrections from a file given.
		/// </para>
		/// </summary>
		public void Load(GateChargeAdapter adapter, string path) { Import(corrections[adapter], GateChargeAdapterConfigDictionary.Load(path)); }

		/// <summary>
		/// <para type="description">
		/// Save current adapter corrections to a file with the extention, ".pda-qg.cal".
		/// </para>
		/// </summary>
		public void Save(GateChargeAdapter adapter, string path)
		{
			// Strips any number of repeated default extensions and adds exactly one, so
			// "a.pda-qg.cal.pda-qg.cal" becomes "a.pda-qg.cal".
			path = NormalizeExtension(path);
			GateChargeAdapterConfigDictionary.Dump(Export(corrections[adapter]), path);
		}

		private void Import(GateChargeAdapterCalibrator corrections, XElement config)
		{
			foreach(var item in corrections.Items)
			{
				item.Import(config);
			}
		}

		private XElement Export(GateChargeAdapterCalibrator corrections)
		{
			var config = GateChargeAdapterConfigDictionary.CreateRoot();
			var header = GateChargeAdapterConfigDictionary.CreateObject("Header");
			// The key is spelled "FormartRevision" and must stay that way so files already written
			// still match.
			header.Add(GateChargeAdapterConfigDictionary.CreateString("FormartRevision", "1.0"));
			config.Add(header);

			XElement item;
			foreach (var correction in corrections.Items)
			{
				item = correction.Export();
				// An item that returns null is left out of the file.
				if (item != null) { config.Add(item); }
			}
			return config;
		}

		static private string NormalizeExtension(string path)
		{
			while (path.EndsWith(DefaultExt))
			{
				path = path.Substring(0, path.Length - DefaultExt.Length);
			}
			return path + DefaultExt;
		}
	}
}
