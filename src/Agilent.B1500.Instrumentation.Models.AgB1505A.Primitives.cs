/*
 * Stores, measures, saves and loads per-resistor residual resistances for gate charge adapters,
 * and turns sampled gate charge waveforms into charge-domain curves.
 * GateChargeAdapterResidualResistance keeps the active list, seeded from a built-in table for the
 * adapter. Initialize pushes that list into its GateChargeAdapterResidualResistanceMeasurement,
 * whose Measure fills entries by list index, and Update pulls the results back. Stored values have
 * the resistor enum's integer value subtracted, and LookUp adds it back.
 * GateChargeCorrectionExtensions corrects sampled current and voltage with an open capacitance and
 * a short resistance, then sums charge between two gate voltages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Diagnostics;
using Switch = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Switch;
using System.Xml.Linq;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using static Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Erpfgr;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Spa.Intrinsics;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.ObjectModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	#region ResidualResistance
	/// <summary>
	/// Active residual table for one adapter, exchanged with a measurement object and with XML
	/// configuration. The list starts as the adapter's entry in Default.Residuals; an adapter
	/// missing from that table makes the Dictionary indexer throw KeyNotFoundException here and in
	/// SetDefault.
	/// </summary>
	public sealed class GateChargeAdapterResidualResistance : IGateChargeAdapterCorrectionItem
	{
		private GateChargeAdapter adapter;
		private IList<KeyValuePair<GateResistor, double>> resistances;
		private GateChargeAdapterResidualResistanceMeasurement measurement;

		/// <summary>
		/// The measurement's Resistances setter receives the default list here, so Measure has
		/// resistor keys to work through even before Initialize.
		/// </summary>
		public GateChargeAdapterResidualResistance(GateChargeAdapter adapter, GateChargeAdapterResidualResistanceMeasurement measurement)
		{
			Throw.ForNull(measurement);

			this.adapter = adapter;
			this.resistances = Default.Residuals[adapter];

			this.measurement = measurement;
			this.measurement.Resistances = this.resistances;
		}

		public IGateChargeAdapterCalibrationMeasurement Measurement
		{
			get
			{
				return this.measurement;
			}
		}

		/// <summary>
		/// The setter stores the list as given; Import replaces it with a freshly built list.
		/// </summary>
		public IList<KeyValuePair<GateResistor, double>> Resistances
		{
			get
			{
				return this.resistances;
			}

			set
			{
				this.resistances = value;
			}
		}

		public int Count
		{
			get
			{
				return this.resistances.Count;
			}
		}

		/// <summary>
		/// Drops any measured or imported values and returns to the built-in table for the adapter.
		/// </summary>
		public void SetDefault()
		{
			this.resistances = Default.Residuals[adapter];
		}

		/// <summary>
		/// Call before measuring: Measure works through the keys of the measurement's list, so the
		/// list sent here fixes which resistors get measured and in what order.
		/// </summary>
		public void Initialize()
		{
			this.measurement.Resistances = this.resistances;
		}

		/// <summary>
		/// Takes the measurement's copy of its results; call after the Measure calls are done.
		/// </summary>
		public void Update()
		{
			this.resistances = this.measurement.Resistances;
		}

		/// <summary>
		/// Route.HighPower.Map picks a route from value, which is cast to GateResistor and matched
		/// against the list. The route's integer value is added to the stored residual, undoing the
		/// subtraction done in Measure. A single-entry list returns its value whatever the input,
		/// and no matching key gives NaN.
		/// </summary>
		public double LookUp(double value)
		{
			if (this.resistances.Count == 1)
			{
				return this.resistances[0].Value;
			}

			Route current = Route.HighPower;
			current = current.Map(value);

			foreach (var r in this.resistances)
			{
				if (r.Key == (GateResistor)current)
				{
					return r.Value + (int)current;
				}
			}

			return double.NaN;
		}

		public XElement Export()
		{
			return Export(this.resistances);
		}

		/// <summary>
		/// Reads the child element named by Xfer.DataObjectName and changes nothing when it is
		/// absent. Only resistors present both in the XML and in the current list are updated;
		/// others keep their values, and XML names matching no list key are ignored. Edits go into
		/// a copy, so if parsing throws part-way the current list stays unchanged.
		/// </summary>
		public void Import(XElement config)
		{
			XElement x = config.Element(Xfer.DataObjectName);

			if (x == null)
			{
				return;
			}

			IList<KeyValuePair<GateResistor, double>> a = this.resistances.Clone();
			string y;
			int j;

			foreach (GateResistor r in Enum.GetValues(typeof(GateResistor)))
			{
				// First child whose element name equals the enum name, or null when there is none.
				y = x.Elements().Where(item => item.Name == r.ToString()).Select(item => item.Value).FirstOrDefault();
				j = a.IndexOf(r);

				if (y != null && j != -1)
				{
					a[j] = new KeyValuePair<GateResistor, double>(r, InvariantParser.Parse(default(Invariant<double>), y));
				}
			}

			this.Resistances = a;
		}

		/// <summary>
		/// Writes one string entry per list item, in list order, named after the enum value so
		/// Import can find it by the same name.
		/// </summary>
		private static XElement Export(IList<KeyValuePair<GateResistor, double>> resistances)
		{
			XElement x = GateChargeAdapterConfigDictionary.CreateObject(Xfer.DataObjectName);
			string k, v;

			foreach (var n in resistances)
			{
				k = n.Key.ToString();
				v = new Invariant<double>(n.Value).ToString();
				x.Add(GateChargeAdapterConfigDictionary.CreateString(k, v));
			}

			return x;
		}

		public sealed class Xfer
		{
			public const string DataObjectName = "ResidualResistance";
		}

		public sealed class Default
		{
			/// <summary>
			/// Built-in residuals per adapter, in the form to which LookUp adds the resistor's
			/// integer value. Adapters with only an R0Ohm entry make LookUp return that value for
			/// any input.
			/// </summary>
			public static readonly Dictionary<GateChargeAdapter, List<KeyValuePair<GateResistor, double>>> Residuals = new Dictionary<GateChargeAdapter, List<KeyValuePair<GateResistor, double>>>()
			{
				{
					GateChargeAdapter.N1259A_Opt014, new List<KeyValuePair<GateResistor, double>>{
						new KeyValuePair<GateResistor, double>(GateResistor.R0Ohm, 0.025612)
					}
				},
				{
					GateChargeAdapter.N1265A_Opt014, new List<KeyValuePair<GateResistor, double>>{
						new KeyValuePair<GateResistor, double>(GateResistor.R0Ohm, 0.344246),
						new KeyValuePair<GateResistor, double>(GateResistor.R10Ohm, 0.272879999999999),
						new KeyValuePair<GateResistor, double>(GateResistor.R100Ohm, 0.997599999999991),
						new KeyValuePair<GateResistor, double>(GateResistor.R1kOhm, 0.807000000000016),
					}
				},
				{
					GateChargeAdapter.N1274A, new List<KeyValuePair<GateResistor, double>>{
						new KeyValuePair<GateResistor, double>(GateResistor.R0Ohm, 0.561751)
					}
				},
				{
					GateChargeAdapter.N1275A, new List<KeyValuePair<GateResistor, double>>{
						new KeyValuePair<GateResistor, double>(GateResistor.R0Ohm, 0.791139)
					}
				},
				{
					GateChargeAdapter.B1506A_OptF14, new List<KeyValuePair<GateResistor, double>>{
						new KeyValuePair<GateResistor, double>(GateResistor.R0Ohm, 0.38),
						new KeyValuePair<GateResistor, double>(GateResistor.R10Ohm, 0.28),
						new KeyValuePair<GateResistor, double>(GateResistor.R100Ohm, 1.0),
						new KeyValuePair<GateResistor, double>(GateResistor.R1kOhm, 0.7),
					}
				},
			};
		}
	}

	public static class ResidualResistanceExtentions
	{
		/// <summary>
		/// Copies entry by entry into a new List; KeyValuePair is a struct, so the result shares no
		/// storage with the source.
		/// </summary>
		public static IList<KeyValuePair<GateResistor, double>> Clone(this IList<KeyValuePair<GateResistor, double>> x)
		{
			IList<KeyValuePair<GateResistor, double>> y = new List<KeyValuePair<GateResistor, double>>();
			for (int i = 0; i < x.Count; ++i)
			{
				y.Add(new KeyValuePair<GateResistor, double>(x[i].Key, x[i].Value));
			}

			return y;
		}

		/// <summary>
		/// Linear search by key that returns the first match or -1; Import uses -1 to skip
		/// resistors missing from the list.
		/// </summary>
		public static int IndexOf(this IList<KeyValuePair<GateResistor, double>> x, GateResistor r)
		{
			for (int i = 0; i < x.Count; ++i)
			{
				if (x[i].Key == r)
				{
					return i;
				}
			}

			return -1;
		}
	}

	/// <summary>
	/// Runs the residual measurement on the gate unit through the adapter's router, one resistor
	/// per Measure call, and writes the results into its own list.
	/// </summary>
	public class GateChargeAdapterResidualResistanceMeasurement : GateChargeSetup, IGateChargeAdapterCalibrationMeasurement
	{
		private readonly GateChargeAdapterConfigurator config;
		private IList<KeyValuePair<GateResistor, double>> resistances;
		private bool isAborting;
		private GateChargeSetup.UnitSet units;

		public GateChargeAdapterResidualResistanceMeasurement(ISetupContext context, GateChargeAdapterConfigurator config) : base(context)
		{
			Throw.ForNull(config);

			this.config = config;
			this.resistances = new List<KeyValuePair<GateResistor, double>>();
			this.isAborting = false;
			this.units = GetUnits(config.Preserve());
		}

		/// <summary>
		/// Both directions copy, so neither side can change this list through a shared reference.
		/// </summary>
		public IList<KeyValuePair<GateResistor, double>> Resistances
		{
			get
			{
				return this.resistances.Clone();
			}

			set
			{
				this.resistances = value.Clone();
			}
		}

		/// <summary>
		/// Clears an earlier Abort, refreshes units, opens the selector paths and throws on any
		/// reported instrument error before the measurements start.
		/// </summary>
		public void Starting()
		{
			this.isAborting = false;
			this.units = GetUnits(config.Preserve());
			SelectorOpen();
			this.ThrowOnError();
		}

		/// <summary>
		/// id is a position in the current list, not a resistor value: with the list R0Ohm, R10Ohm,
		/// an id of 1 measures R10Ohm using its entry in Conditions. An id at or past the list
		/// length throws ArgumentException, and after Abort every call returns without measuring.
		/// The stored result has the resistor's integer value subtracted.
		/// </summary>
		public void Measure(int id)
		{
			if (this.isAborting)
			{
				return;
			}

			GateResistor[] rs = this.resistances.Select(x => x.Key).ToArray();

			if (id < rs.Length)
			{
				Condition c = Conditions[rs[id]];
				double r = this.MeasureR(c);
				this.resistances[id] = new KeyValuePair<GateResistor, double>(c.Rg, r - (int)c.Rg);
			}
			else
			{
				throw new ArgumentException();
			}
		}

		public void Finishing()
		{
		}

		public override void SetUp()
		{
		}

		/// <summary>
		/// Only sets a flag. A Measure already running completes, and later calls are skipped until
		/// Starting clears the flag.
		/// </summary>
		public void Abort()
		{
			isAborting = true;
		}

		/// <summary>
		/// Forces the same current in both directions and divides the voltage difference by twice
		/// the current, so any voltage offset common to both readings cancels. Example: 0.1 A
		/// giving +0.05 V and −0.05 V yields 0.1 / 0.2 = 0.5. The object returned by router.Route
		/// is disposed when the using block ends, also on errors.
		/// </summary>
		private double MeasureR(Condition condition)
		{
			double vps, vns, ip, r;

			try
			{
				var router = GateChargeAdapterExtensions.GetRouter(this.config.Preserve().Adapter, this.units, (int)condition.Rg);

				using (router.Route(this.Context.Cuio))
				{
					this.ThrowOnError();

					this.Setup(condition);

					this.Bias(condition, polarity: +1);
					this.Trigger();
					// The current reading is discarded; only the voltages enter the result.
					this.Read(out vps, out ip);

					this.Bias(condition, polarity: -1);
					this.Trigger();
					this.Read(out vns, out ip);

					r = (vps - vns) / (2 * condition.Current);
				}
			}
			catch
			{
				throw;
			}

			return r;
		}

		/// <summary>
		/// Issues a fixed reset-and-configure sequence for the gate channel, including
		/// pulsed-current mode and the VmIm output format, then throws on any reported error.
		/// </summary>
		private void Setup(Condition condition)
		{
			this.Issue(new In());
			this.Issue(new Cl());
			this.Issue(new Cnx(new Channel[]{ this.units.Gate.Channel }));
			this.Issue(new Fl(Switch.Off, new Channel[]{ this.units.Gate.Channel }));
			this.Issue(GetAitHsPlc());
			this.Issue(GetAad(this.units.Gate.Channel));
			this.Issue(GetCmm(this.units.Gate.Channel, Cmm.Modes.PulsedCurrent));
			this.Issue(GetRi(this.units.Gate.Channel));
			this.Issue(GetRv(this.units.Gate.Channel));
			this.Issue(GetTsc(false));
			this.Issue(GetFmt(Fmt.Formats.VmIm, Fmt.Modes.Ascii));
			this.Issue(GetMm1(this.units.Gate.Channel));

			this.ThrowOnError();
		}

		/// <summary>
		/// Forces condition.Current times polarity, so −1 reverses the current while keeping the
		/// same voltage compliance.
		/// </summary>
		private void Bias(Condition condition, int polarity = 1)
		{
			var di = new Di();
			di.Channel = this.units.Gate.Channel;
			di.Source = condition.Current * polarity;
			di.Compliance = condition.VCompliance;
			this.Issue(di);
			this.ThrowOnError();
		}

		/// <summary>
		/// Clears the interface buffer before triggering, so the following Read cannot pick up
		/// stale data.
		/// </summary>
		public void Trigger()
		{
			Cuio.ClearBuffer();
			this.Issue(new Xe());
		}

		/// <summary>
		/// Waits up to 30 s for one row of two values, and any other count throws. CreateReader
		/// orders its decoders as current, then voltage, which fixes the buffer indices read below.
		/// </summary>
		private void Read(out double voltage, out double current)
		{
			var timeoutOfRead = TimeSpan.FromSeconds(30);
			var dataBuffer = CreateBuffer(1, 2);
			var reader = CreateReader();

			if (reader.Read((int)timeoutOfRead.TotalMilliseconds, dataBuffer, 0) != 2)
			{
				throw new InvalidOperationException(this.ToString());
			}

			// Check Reading
			current = AssertValidity(dataBuffer[0][0]).Value;
			voltage = AssertValidity(dataBuffer[0][1]).Value;
		}

		/// <summary>
		/// Rejects values flagged invalid or carrying any description text by throwing
		/// GateChargeCalibrationFailedException.
		/// </summary>
		private IQualifiedDouble AssertValidity(IQualifiedDouble value)
		{
			if (value.Validity.Valid == false ||
				value.Validity.Description != string.Empty)
			{
				throw new GateChargeCalibrationFailedException();
			}

			return value;
		}

		private DataFmt1XBin8BReader CreateReader()
		{
			Smu s = this.units.Gate;
			return new DataFmt1XBin8BReader(Cuio, new ChannelDataDecoder[]{
			s.CreateImDataDecoder().SetAdcType(AdcType.HsAdc),
			s.CreateVmDataDecoder().SetAdcType(AdcType.HsAdc)
			});
		}

		/// <summary>
		/// Jagged array of m rows, each holding n empty slots for the reader to fill.
		/// </summary>
		private static IQualifiedDouble[][] CreateBuffer(int m, int n)
		{
			IQualifiedDouble[][] buffer = new IQualifiedDouble[m][];
			for (int i = 0; i < buffer.Length; ++i)
			{
				buffer[i] = new IQualifiedDouble[n];
			}

			return buffer;
		}

		protected static AitHsPlc GetAitHsPlc()
		{
			var ait = new AitHsPlc();
			ait.Coeff = 1;
			return ait;
		}

		protected static Aad GetAad(Channel channel)
		{
			return new Aad()
			{
				Channel = channel,
				AdcType = new HsAdcType(),
			};
		}

		protected static Mm1 GetMm1(Channel channel)
		{
			return new Mm1()
			{
				Channels = new ChannelCollection(new Channel[] { channel }),
			};
		}

		/// <summary>
		/// Queries the selector mode and opens the matching path for each set bit with value 2 or
		/// 4; with neither bit set, nothing is written.
		/// </summary>
		private void SelectorOpen()
		{
			Context.Cuio.Write(new ErmodQ());
			ErmodQR resp = ErmodQR.Parse(Context.Cuio.ReadAsString());

			if ((resp.Mode & 2) != 0)
			{
				Context.Cuio.Write(new Erhpp(Erhpp.Paths.Open));
			}

			if ((resp.Mode & 4) != 0)
			{
				Context.Cuio.Write(new Erpfdp(Erpfdp.Route.Open));
			}
		}

		/// <summary>
		/// Source current and 2 V compliance per resistor. MeasureR divides by the current, so it
		/// must not be zero, and Measure throws KeyNotFoundException for a resistor missing here.
		/// </summary>
		private static readonly Dictionary<GateResistor, Condition> Conditions = new Dictionary<GateResistor, Condition>()
		{
			{
				GateResistor.R0Ohm, new Condition(GateResistor.R0Ohm, current: 0.1, vcomp: 2.0)
			},
			{
				GateResistor.R10Ohm, new Condition(GateResistor.R10Ohm, current: 0.1, vcomp: 2.0)
			},
			{
				GateResistor.R100Ohm, new Condition(GateResistor.R100Ohm, current: 0.01, vcomp: 2.0)
			},
			{
				GateResistor.R1kOhm, new Condition(GateResistor.R1kOhm, current: 0.001, vcomp: 2.0)
			}
		};

		private class Condition
		{
			public readonly GateResistor Rg;
			public readonly double Current;
			public readonly double VCompliance;

			public Condition(GateResistor rg, double current, double vcomp)
			{
				this.Rg = rg;
				this.Current = current;
				this.VCompliance = vcomp;
			}
		}
	}
	#endregion ResidualResistance

	/// <summary>
	/// Used to hold one charge domain sample of Gate Charge measurements.
	/// </summary>
	public struct GateChargeChargeDomainSample
	{
		/// <summary>
		/// Both fields are NaN, for samples that have no usable value.
		/// </summary>
		public static readonly GateChargeChargeDomainSample NaN = new GateChargeChargeDomainSample(
			new FullScaleQualifiedDouble(double.NaN),
			new FullScaleQualifiedDouble(double.NaN));

		public readonly IQualifiedDouble Charge;
		public readonly IQualifiedDouble Value;

		public GateChargeChargeDomainSample(double charge, double value) :
			this(new FullScaleQualifiedDouble(charge), new FullScaleQualifiedDouble(value))
		{ }

		public GateChargeChargeDomainSample(IQualifiedDouble charge, IQualifiedDouble value)
		{
			this.Charge = Verify.NotNull(charge);
			this.Value = Verify.NotNull(value);
		}

		/// <summary>
		/// Same object as Value, for charge-versus-voltage use.
		/// </summary>
		public IQualifiedDouble Voltage
		{
			get
			{
				return this.Value;
			}
		}
	}

	/// <summary>
	/// Open capacitance and short resistance used by TransformIntoChargeVariation; with the default
	/// of 0 for both, the corrected voltages equal the measured ones.
	/// </summary>
	public sealed class GateChargeCorrection : IGateChargeCorrection
	{
		private readonly IQualifiedDouble openC;
		private readonly IQualifiedDouble shortR;

		public GateChargeCorrection(double openC = 0, double shortR = 0)
		{
			this.openC = new FullScaleQualifiedDouble(openC);
			this.shortR = new FullScaleQualifiedDouble(shortR);
		}

		public IQualifiedDouble OpenC
		{
			get
			{
				return Verify.Clone(this.openC);
			}
		}

		public IQualifiedDouble ShortR
		{
			get
			{
				return Verify.Clone(this.shortR);
			}
		}
	}

	public static class GateChargeCorrectionExtensions
	{
		/// <summary>
		/// Sums corrected charge across the gate-voltage window from vgs.A to vgs.B. start is the
		/// first sample reaching vgs.A in the direction of the polarity's sign, and stop is the
		/// first sample from there reaching vgs.B; the loop includes stop. All three outputs share
		/// the running charge. tVds is read at the same indices as tVgs, bounded by the shorter
		/// list, and if vgs.A is never reached all three lists are empty.
		/// </summary>
		public static void AccumulateCharge(this IGateChargeCorrection x, GateChargeSetup.Range<double> vgs, int polarity, IList<GateChargeTimeDomainSample> tVgs, IList<GateChargeTimeDomainSample> tVds, out List<GateChargeChargeDomainSample> qgVgs, out List<GateChargeChargeDomainSample> qgVds, out List<GateChargeChargeDomainSample> qgId)
		{
			List<GateChargeChargeDomainSample> qv = TransformIntoChargeVariation(x, tVgs);

			int start = FindFirstAfter(vgs.A, qv, Math.Sign(polarity));
			int stop = FindFirstAfter(vgs.B, qv, Math.Sign(polarity), start);

			double a = (start > 0) ? qv[start - 1].Voltage.Value : 0;
			// b starts negative so that, once the first step's charge is added, only the part of
			// that step above vgs.A remains, by linear interpolation. Example: previous voltage 1
			// V, start voltage 3 V, vgs.A 2 V and step charge 4 give b = 4·(1−2)/(3−1) = −2, and
			// the first charge is then 2. When start is 0, the previous voltage is taken as 0.
			double b = (start < qv.Count) ? (qv[start].Charge.Value * (a - vgs.A) / (qv[start].Voltage.Value - a)) : 0;

			qgVgs = new List<GateChargeChargeDomainSample>(qv.Count);
			qgVds = new List<GateChargeChargeDomainSample>(qv.Count);
			qgId = new List<GateChargeChargeDomainSample>(qv.Count);

			for (int i = start; i <= stop && i < qv.Count && i < tVds.Count; i++)
			{
				// b += both updates the running sum and passes it on, so the next two lines use
				// the same accumulated charge.
				qgVgs.Add(new GateChargeChargeDomainSample(b += qv[i].Charge.Value, qv[i].Voltage.Value));
				qgVds.Add(new GateChargeChargeDomainSample(b, tVds[i].Voltage.Value));
				qgId.Add(new GateChargeChargeDomainSample(b, tVds[i].Current.Value));
			}
		}

		/// <summary>
		/// Returns per-step charge increments, not running totals, each paired with a corrected
		/// gate voltage; fewer than three samples give an empty list. Current through the open
		/// capacitance, c·dV/dt, is removed using a central difference inside the series and
		/// one-sided differences at the ends, and the drop r·i is subtracted from the voltage. Each
		/// increment is the step time times the mean of the previous and present corrected
		/// currents: 2 mA and 4 mA over 1 µs give 3 nC.
		/// </summary>
		public static List<GateChargeChargeDomainSample> TransformIntoChargeVariation(this IGateChargeCorrection x, IList<GateChargeTimeDomainSample> timeDomain)
		{
			double c = Verify.NotNull(x).OpenC.Value;
			double r = Verify.NotNull(x).ShortR.Value;
			var qv = new List<GateChargeChargeDomainSample>(Verify.NotNull(timeDomain).Count);

			if (timeDomain.Count < 3)
			{
				return qv;
			}

			GateChargeTimeDomainSample tvm1 = timeDomain[0];
			GateChargeTimeDomainSample tvp1 = timeDomain[1];
			double ip1 = c / (tvp1.Time.Value - tvm1.Time.Value) * (tvp1.Voltage.Value - tvm1.Voltage.Value);
			double ic = ip1;
			double vc = tvm1.Voltage.Value - r * ip1;

			// The first sample carries no charge; its voltage is corrected with the capacitive
			// current estimated over the first interval.
			qv.Add(new GateChargeChargeDomainSample(0, vc));

			for (int i = 1; i < timeDomain.Count - 1; i++)
			{
				tvm1 = timeDomain[i - 1];
				tvp1 = timeDomain[i + 1];
				ic = timeDomain[i].Current.Value - c / (tvp1.Time.Value - tvm1.Time.Value) * (tvp1.Voltage.Value - tvm1.Voltage.Value);
				vc = timeDomain[i].Voltage.Value - r * ic;
				qv.Add(new GateChargeChargeDomainSample(
					(timeDomain[i].Time.Value - timeDomain[i - 1].Time.Value) * ((ip1 + ic) / 2),
					vc));

				ip1 = ic;
			}

			tvm1 = timeDomain[timeDomain.Count - 2];
			tvp1 = timeDomain[timeDomain.Count - 1];
			ic = timeDomain[timeDomain.Count - 1].Current.Value - c / (tvp1.Time.Value - tvm1.Time.Value) * (tvp1.Voltage.Value - tvm1.Voltage.Value);
			vc = timeDomain[timeDomain.Count - 1].Voltage.Value - r * ic;
			qv.Add(new GateChargeChargeDomainSample(
				(timeDomain[timeDomain.Count - 1].Time.Value - timeDomain[timeDomain.Count - 2].Time.Value) * ((ip1 + ic) / 2),
				vc));

			return qv;
		}

		/// <summary>
		/// A gain of −1 flips the comparison, so falling voltages are found; returns dqv.Count when
		/// no sample qualifies.
		/// </summary>
		private static int FindFirstAfter(double voltage, IList<GateChargeChargeDomainSample> dqv, int gain, int first = 0)
		{
			for (int i = first; i < dqv.Count; i++)
			{
				if (gain * dqv[i].Voltage.Value >= gain * voltage)
				{
					return i;
				}
			}

			return dqv.Count;
		}
	}

	/// <summary>
	/// Tuning values kept in static fields, so setting one through any subclass changes it for
	/// every instance.
	/// </summary>
	public abstract class  GateChargeLoadAdjustment : GateChargeSetup
	{
		protected static double idOnErrorRatio = 0.01;
		protected static double apertureRatio = 0.5;
		protected static double gatingResolution = 1e-3;
		protected static int gatingDivision = 10;
		protected static int maxRecursion = 20;

		public static IQualifiedDouble IdOnErrorRatio
		{
			get
			{
				return new FullScaleQualifiedDouble(idOnErrorRatio);
			}

			// This setter and the ones below store the absolute value, so a negative input is
			// taken as its magnitude.
			set
			{
				idOnErrorRatio = Math.Abs(value.Value);
			}
		}

		public static IQualifiedDouble ApertureRatio
		{
			get
			{
				return new FullScaleQualifiedDouble(apertureRatio);
			}

			set
			{
				apertureRatio = Math.Abs(value.Value);
			}
		}

		public static IQualifiedDouble GatingResolution
		{
			get
			{
				return new FullScaleQualifiedDouble(gatingResolution);
			}

			set
			{
				gatingResolution = Math.Abs(value.Value);
			}
		}

		public static IQualifiedDouble GatingDivision
		{
			get
			{
				return new IntegralQualifiedDouble(gatingDivision);
			}

			// Rounds before taking the magnitude, so −2.6 becomes 3; Math.Round rounds halves to
			// even by default, so 2.5 becomes 2.
			set
			{
				gatingDivision = (int)Math.Abs(Math.Round(value.Value));
			}
		}

		public static IQualifiedDouble MaxRecursion
		{
			get
			{
				return new IntegralQualifiedDouble(maxRecursion);
			}

			set
			{
				maxRecursion = (int)Math.Abs(Math.Round(value.Value));
			}
		}

		protected GateChargeLoadAdjustment(ISetupContext context) : base(context)
		{
		}
	}
}
