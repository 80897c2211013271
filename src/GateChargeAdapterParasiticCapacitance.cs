/*
 * Keeps one parasitic capacitance per current range for a single gate charge adapter. The values
 * start from a built-in table and can be replaced by calibration results or by an XML config.
 * Initialize hands the current list to the measurement, Update takes the measured list back, and
 * SetDefault goes back to the table. LookUp maps a gate current to a CurrentRange and returns that
 * range's capacitance. Export and Import write and read one element whose children are named after
 * CurrentRange members.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

    public sealed class GateChargeAdapterParasiticCapacitance : IGateChargeAdapterCorrectionItem
    {
        private GateChargeAdapter adapter;
        private GateChargeAdapterParasiticCapacitanceMeasurement measurement;
        /// <summary>
        /// Ordered (range, capacitance) pairs. After construction or SetDefault this field is the
        /// list object stored in Default.Parasitics itself. Import and Update replace it with new
        /// lists.
        /// </summary>
        private IList<KeyValuePair<CurrentRange, double>> capacitances;

        public GateChargeAdapterParasiticCapacitance(GateChargeAdapter adapter, GateChargeAdapterParasiticCapacitanceMeasurement measurement)
        {
            Throw.ForNull(measurement);
            this.adapter = adapter;
            this.measurement = measurement;
            // The dictionary indexer throws KeyNotFoundException for an adapter that has no entry
            // in Default.Parasitics.
            this.capacitances = Default.Parasitics[adapter];
        }

        public IGateChargeAdapterCalibrationMeasurement Measurement
        {
            get
            {
                return this.measurement;
            }
        }

        public int Count
        {
            get
            {
                return this.capacitances.Count;
            }
        }

        public IList<KeyValuePair<CurrentRange, double>> Capacitances
        {
            get
            {
                return this.capacitances;
            }

            // Stores the given list by reference, so later changes the caller makes to it show up
            // here.
            set
            {
                this.capacitances = value;
            }
        }

        public void SetDefault()
        {
            this.capacitances = Default.Parasitics[adapter];
        }

        /// <summary>
        /// The measurement's Capacitances setter stores a clone, so measuring changes neither this
        /// list nor the default table.
        /// </summary>
        public void Initialize()
        {
            this.measurement.Capacitances = capacitances;
        }

        /// <summary>
        /// Use this after measuring. The measurement's getter returns a clone of its measured
        /// pairs, and that clone replaces this list.
        /// </summary>
        public void Update()
        {
            this.capacitances = this.measurement.Capacitances;
        }

        /// <summary>
        /// Scans for the pair whose range matches ToCurrentRange(value). It returns NaN when no
        /// pair has that range, for example after an Import that lacked it. A value whose range
        /// exceeds 1 A throws.
        /// </summary>
        public double LookUp(double value)
        {
            var gateRange = ToCurrentRange(value);
            foreach (var item in this.capacitances)
            {
                if (item.Key == gateRange)
                {
                    return item.Value;
                }
            }

            return double.NaN;
        }

        public XElement Export()
        {
            return Export(this.capacitances);
        }

        /// <summary>
        /// Reads the element named Xfer.DataObjectName and falls back to Xfer.DataObjectTypoName.
        /// When neither element exists, the current list stays unchanged.
        /// </summary>
        public void Import(XElement config)
        {
            var parasitcCapacitanceElement = config.Element(Xfer.DataObjectName);
            if (parasitcCapacitanceElement == null)
            {
                parasitcCapacitanceElement = config.Element(Xfer.DataObjectTypoName);
                if (parasitcCapacitanceElement == null)
                {
                    return;
                }
            }

            var capcitanceList = new List<KeyValuePair<CurrentRange, double>>();

            // Goes through CurrentRange in enum order, so the new list follows that order. Ranges
            // with no child element are left out, and when a name repeats only the first child is
            // read.
            foreach (CurrentRange range in Enum.GetValues(typeof(CurrentRange)))
            {
                var capacitanceString = parasitcCapacitanceElement.Elements().Where(item => item.Name == range.ToString()).Select(item => item.Value).FirstOrDefault();
                if (capacitanceString != null)
                {
                    // Parses with the invariant parser, matching the Invariant<double> text that
                    // Export writes.
                    capcitanceList.Add(new KeyValuePair<CurrentRange, double>(range, (double)InvariantParser.Parse(default(Invariant<double>), capacitanceString)));
                }
            }

            Capacitances = capcitanceList;
        }

        /// <summary>
        /// Writes the built-in table for this adapter, not the current values.
        /// </summary>
        public XElement ExportDefault()
        {
            return Export(Default.Parasitics[this.adapter]);
        }

        /// <summary>
        /// Adds one string child per pair, in list order, named by the CurrentRange member (for
        /// example I1mAr) so Import can match it by name.
        /// </summary>
        private static XElement Export(IList<KeyValuePair<CurrentRange, double>> capacitances)
        {
            var parasitcCapacitanceElement = GateChargeAdapterConfigDictionary.CreateObject(Xfer.DataObjectName);
            foreach (var item in capacitances)
            {
                var name = item.Key.ToString();
                var value = new Invariant<double>(item.Value).ToString();
                parasitcCapacitanceElement.Add(GateChargeAdapterConfigDictionary.CreateString(name, value));
            }

            return parasitcCapacitanceElement;
        }

        /// <summary>
        /// Asks PfSmuTraits for the pulsed auto range that covers ig, then places that range's
        /// nominal value on the decade thresholds. For example, a nominal 0.001 fails the first two
        /// tests and gives I1mAr. Anything above 1.0 throws ArgumentException.
        /// </summary>
        public static CurrentRange ToCurrentRange(double ig)
        {
            var range = new PfSmuTraits().GetPulsedIsRange(SmuIsRanging.IsAuto, ig);
            ig = range.NominalValue;
            if (ig <= 0.00001)
            {
                return CurrentRange.I10uAr;
            }

            if (ig <= 0.0001)
            {
                return CurrentRange.I100uAr;
            }

            if (ig <= 0.001)
            {
                return CurrentRange.I1mAr;
            }

            if (ig <= 0.01)
            {
                return CurrentRange.I10mAr;
            }

            if (ig <= 0.1)
            {
                return CurrentRange.I100mAr;
            }

            if (ig <= 1.0)
            {
                return CurrentRange.I1Ar;
            }

            throw new ArgumentException();
        }

        /// <summary>
        /// Element names for the config. Export writes only DataObjectName, while Import accepts
        /// either name.
        /// </summary>
        public sealed class Xfer
        {
            public const string DataObjectName = "ParasiticCapacitance";
            public const string DataObjectTypoName = "ParasticCapacitance";
        }

        /// <summary>
        /// Table values for five adapters, each with six ranges from I10uAr to I1Ar. The lists are
        /// mutable and are handed out by reference through the constructor and SetDefault.
        /// </summary>
        public sealed class Default
        {
            public static readonly Dictionary<GateChargeAdapter, IList<KeyValuePair<CurrentRange, double>>> Parasitics = new Dictionary<GateChargeAdapter, IList<KeyValuePair<CurrentRange, double>>>
            {
                {GateChargeAdapter.N1259A_Opt014, new List<KeyValuePair<CurrentRange, double>>
                    {
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I10uAr, 1.35417467941334E-09),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I100uAr, 1.35261071959135E-09),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I1mAr, 1.34549969746386E-09),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I10mAr, 1.32192537714948E-09),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I100mAr, 4.54994740095756E-10),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I1Ar, -1.18272150167014E-08)
                    }
                }, 
                {GateChargeAdapter.N1265A_Opt014, new List<KeyValuePair<CurrentRange, double>>
                    {
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I10uAr, 1.49372591347282E-09),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I100uAr, 1.49181615426395E-09),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I1mAr, 1.48420096771015E-09),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I10mAr, 1.45940493551159E-09),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I100mAr, 5.91571021588442E-10),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I1Ar, -1.16970409183847E-08)
                    }
                },
                {GateChargeAdapter.N1274A, new List<KeyValuePair<CurrentRange, double>>
                    {
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I10uAr, 1.46923066877296E-09),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I100uAr, 1.46763855306172E-09),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I1mAr, 1.46019446567755E-09),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I10mAr, 1.43780859297096E-09),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I100mAr, 5.65638030466745E-10),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I1Ar, -1.1650874255556E-08)
                    }
                },
                {GateChargeAdapter.N1275A, new List<KeyValuePair<CurrentRange, double>>
                    {
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I10uAr, 1.74613126176308E-09),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I100uAr, 1.74422032329837E-09),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I1mAr, 1.73479613817558E-09),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I10mAr, 1.70949275251937E-09),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I100mAr, 8.45640011217603E-10),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I1Ar, -1.14185932434835E-08)
                    }
                },
                {GateChargeAdapter.B1506A_OptF14, new List<KeyValuePair<CurrentRange, double>>
                    {
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I10uAr, 1.62033E-09),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I100uAr, 1.61774E-09),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I1mAr, 1.6099E-09),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I10mAr, 1.55703E-09),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I100mAr, 6.85863E-10),
                        new KeyValuePair<CurrentRange, double>(CurrentRange.I1Ar, -1.15624E-08)
                    }
                },
            };
        }
    }

    public static class ParasiticCapacitanceExtentions
    {
        /// <summary>
        /// Copies each pair into a new List. KeyValuePair is a struct, so editing the clone's
        /// entries leaves the source untouched. The measurement's Capacitances getter and setter
        /// both rely on this.
        /// </summary>
        public static IList<KeyValuePair<CurrentRange, double>> Clone(this IList<KeyValuePair<CurrentRange, double>> x)
        {
            IList<KeyValuePair<CurrentRange, double>> clone = new List<KeyValuePair<CurrentRange, double>>();
            for (int i = 0; i < x.Count; i++)
            {
                clone.Add(new KeyValuePair<CurrentRange, double>(x[i].Key, x[i].Value));
            }

            return clone;
        }
    }
}
