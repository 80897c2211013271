/*
 * Runs the calibration that measures an adapter's parasitic capacitance on the gate SMU, one
 * current range at a time. Starting clears the abort flag, re-reads the units, sets up the
 * instrument and chooses the current path. Each Measure(id) builds a pulse Condition for the id-th
 * range, routes the adapter, samples gate current and voltage over the pulse, and writes the
 * fitted capacitance back in place. The capacitance comes from integrating current into charge and
 * fitting that charge against gate voltage between the off and on levels.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    using System.Collections.Generic;
    using System.Linq;
    using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
    using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
    using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

    public class GateChargeAdapterParasiticCapacitanceMeasurement : GateChargeSetup, IGateChargeAdapterCalibrationMeasurement
    {
        private readonly GateChargeAdapterConfigurator config;
        private IList<KeyValuePair<CurrentRange, double>> capacitances;
        private bool isAborting;
        /// <summary>
        /// Set from config.Preserve() in the constructor and again in Starting, so Measure uses the
        /// units from the last Starting.
        /// </summary>
        private UnitSet units;

        public GateChargeAdapterParasiticCapacitanceMeasurement(ISetupContext context, GateChargeAdapterConfigurator config)
            : base(context)
        {
            Throw.ForNull(config);
            this.config = config;
            this.capacitances = new List<KeyValuePair<CurrentRange, double>>();
            this.isAborting = false;
            this.units = GetUnits(config.Preserve());
        }

        /// <summary>
        /// Both directions clone, so callers never hold the list that Measure overwrites. The
        /// setter also fixes which ranges exist and their order, because Measure indexes by
        /// position.
        /// </summary>
        public IList<KeyValuePair<CurrentRange, double>> Capacitances
        {
            get
            {
                return this.capacitances.Clone();
            }

            set
            {
                this.capacitances = value.Clone();
            }
        }

        public void Starting()
        {
            this.isAborting = false;
            this.units = GetUnits(config.Preserve());
            Setup();
            SelectHc();
            ThrowOnError();
        }

        /// <summary>
        /// id is a position in the list, not a CurrentRange. With an empty list or an id out of
        /// bounds, ranges[id] throws IndexOutOfRangeException. After Abort the method returns at
        /// once and the entry keeps its previous value.
        /// </summary>
        public void Measure(int id)
        {
            if (this.isAborting)
            {
                return;
            }

            var ranges = this.capacitances.Select(x => x.Key).ToArray();
            var condition = new Condition(ranges[id]);
            var capacitance = MeasureCp(condition);
            this.capacitances[id] = new KeyValuePair<CurrentRange, double>(ranges[id], capacitance);
        }

        public override void SetUp()
        {
        }

        public void Finishing()
        {
        }

        public void Abort()
        {
            this.isAborting = true;
        }

        private double MeasureCp(Condition condition)
        {
            try
            {
                // The router gets a gate resistance of 0.0. The using block disposes the route
                // even when sampling throws.
                using (var route = config.Preserve().Adapter.GetRouter(this.units, 0.0).Route(Context.Cuio))
                {
                    ThrowOnError();
                    // The sampler is armed before SetupMeasurement and Trigger. Its window runs
                    // from Delay to Delay + Width, which is 0 to 4 ms with the default Condition.
                    IGateChargeSmuSampler feeder = new GateChargeSmuSampler<Smu>(Context, this.units.Gate);
                    feeder.Delay = condition.Delay;
                    feeder.Duration = condition.Delay + condition.Width;
                    feeder.Arm();
                    SetupMeasurement(condition);
                    Trigger();
                    var dataset = feeder.Feed();

                    // ExtractCp needs at least one sample because it writes qg[0], so an empty
                    // dataset is reported as a GenericSetupException instead.
                    if (dataset.Count == 0)
                    {
                        throw new GenericSetupException(-1, "Invalid response for DSMPLFLUSH.");
                    }

                    return ExtractCp(condition, dataset);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Resets and clears the instrument and connects the gate channel with its filter off. It
        /// then issues high-current mode, current and voltage ranging, the F8 data format and the
        /// GetMm27 command, and checks for errors once at the end.
        /// </summary>
        private void Setup()
        {
            Issue(new In());
            Issue(new Cl());
            Issue(new Cnx(this.units.Gate.Channel));
            Issue(new Fl(Switch.Off, this.units.Gate.Channel));
            Issue(GetCmm(this.units.Gate.Channel, Cmm.Modes.HighCurrent));
            Issue(GetRi(this.units.Gate.Channel));
            Issue(GetRv(this.units.Gate.Channel));
            Issue(GetFmt(Fmt.Formats.F8StringData, Fmt.Modes.SingleSourceMode));
            Issue(GetMm27());
            ThrowOnError();
        }

        /// <summary>
        /// Issues Wncc, then the pulse levels VgsBase to VgsPeak with the range's compliance, then
        /// Delay and Width for the gate channel.
        /// </summary>
        private void SetupMeasurement(Condition condition)
        {
            Issue(new Wncc());
            Issue(GetMcpnx(1, this.units.Gate.Channel, condition.VgsBase, condition.VgsPeak, condition.ICompliance));
            Issue(GetMcpnt(this.units.Gate.Channel, condition.Delay, condition.Width));
            Issue(GetMcpt(0.0, 0.0, 0.0, 1));
            ThrowOnError();
        }

        /// <summary>
        /// The buffer is cleared before Xe, so reads after the trigger start from an empty buffer.
        /// </summary>
        public void Trigger()
        {
            Cuio.ClearBuffer();
            Issue(new Xe());
        }

        private double ExtractCp(Condition condition, List<GateChargeTimeDomainSample> sample)
        {
            var t = sample.Select(x => x.Time.Value).ToArray();
            var ig = sample.Select(x => x.Current.Value).ToArray();
            var vgs = sample.Select(x => x.Voltage.Value).ToArray();

            var qg = new double[ig.Length];
            qg[0] = 0.0;
            // Running sum of ig times the time step ending at each sample, so qg[i] is the charge
            // delivered up to t[i]. For example, a steady 1 mA with samples 2 µs apart adds 2 nC
            // per step.
            for (var i = 1; i < qg.Length; i++)
            {
                qg[i] = qg[i - 1] + ig[i] * (t[i] - t[i - 1]);
            }

            var start = 0;
            var end = 0;

            var n1 = 0;
            var n2 = 0;
            var n3 = 0;
            var n4 = 0;
            var n5 = 0;
            // Each index keeps the last sample that passes its test: n1 is the last below VgsOff,
            // n2 the last below VgsOn, and n3 the last before 100 µs. A test that no sample passes
            // leaves 0.
            for (var i = 0; i < vgs.Length; i++)
            {
                if (vgs[i] < condition.VgsOff)
                {
                    n1 = i;
                }

                if (vgs[i] < condition.VgsOn)
                {
                    n2 = i;
                }

                if (t[i] < 0.0001)
                {
                    n3 = i;
                }
            }

            n1++;
            n3++;
            // The fit starts at the later of the first sample after 100 µs and the first sample
            // after the last one below VgsOff.
            start = n3 > n1 ? n3 : n1;
            // end is the last sample still below VgsOn, and it is included in the fit.
            end = n2;

            // No fit is made when the window is empty. For example, when no sample is below VgsOn,
            // end is 0 and the result is 0.
            if (start >= end)
            {
                return 0.0;
            }

            double a, b;
            // The slope of charge against gate voltage (dQ/dV) is taken as the capacitance; the
            // intercept b is not used.
            FitLinear(vgs.Skip(start).Take(end - start + 1).ToArray(), qg.Skip(start).Take(end - start + 1).ToArray(), out a, out b);
            return a;
        }

        /// <summary>
        /// Closed-form least-squares line y = a·x + b. When all x are equal the shared denominator
        /// is zero, and double division then yields NaN or infinity instead of throwing.
        /// </summary>
        private static void FitLinear(double[] x, double[] y, out double a, out double b)
        {
            var count = x.Length;
            var sumX = 0.0;
            var sumY = 0.0;
            var sumX2 = 0.0;
            var sumXY = 0.0;

            for (var i = 0; i < count; i++)
            {
                sumX += x[i];
                sumY += y[i];
                sumX2 += x[i] * x[i];
                sumXY += x[i] * y[i];
            }

            a = ((count * sumXY) - (sumX * sumY)) / ((count * sumX2) - (sumX * sumX));
            b = ((sumX2 * sumY) - (sumXY * sumX)) / ((count * sumX2) - (sumX * sumX));
        }

        /// <summary>
        /// Reads the ErmodQ reply as bit flags. It writes Erhpp MediumCurrent when ResourceInUse is
        /// set and Erpfdp Filter when AllowForceNonFilteredPath is set. These writes go straight to
        /// Cuio and skip Issue and ThrowOnError.
        /// </summary>
        private void SelectHc()
        {
            Context.Cuio.Write(new ErmodQ());
            var response = ErmodQR.Parse(Context.Cuio.ReadAsString());
            if ((response.Mode & (int)ErmodQR.Modes.ResourceInUse) != 0)
            {
                Context.Cuio.Write(new Erhpp(Erhpp.Paths.MediumCurrent));
            }

            if ((response.Mode & (int)ErmodQR.Modes.AllowForceNonFilteredPath) != 0)
            {
                Context.Cuio.Write(new Erpfdp(Erpfdp.Route.Filter));
            }
        }

        /// <summary>
        /// Pulse and sampling settings for one range. Only the compliance depends on the range; the
        /// levels and width come from Default.
        /// </summary>
        public sealed class Condition
        {
            public readonly double VgsBase;
            public readonly double VgsPeak;
            public readonly double VgsOff;
            public readonly double VgsOn;
            public readonly double Width;
            public readonly double Delay;
            public readonly double HoldTime;
            public readonly double ICompliance;
            public readonly CurrentRange IRange;
            public readonly int SamplingNos;
            public readonly double SamplingInterval;
            public readonly double SamplingDelay;

            public Condition(CurrentRange irange)
                : this(irange, Default.VgsBase, Default.VgsPeak, Default.VgsOff, Default.VgsOn, Default.ICompliances[irange], Default.Width)
            {
            }

            private Condition(CurrentRange irange, double vgsBase, double vgsPeak, double vgsOff, double vgsOn, double ig, double width)
            {
                this.VgsBase = vgsBase;
                this.VgsPeak = vgsPeak;
                this.VgsOff = vgsOff;
                this.VgsOn = vgsOn;
                this.Width = width;
                this.Delay = 0.0;
                this.HoldTime = this.Width;
                this.ICompliance = ig;
                this.IRange = irange;
                this.SamplingNos = 2000;
                // With Delay 0 and the default 4 ms width this is 4e-3 / 2000 = 2 µs per sample.
                this.SamplingInterval = (this.Delay + this.Width) / this.SamplingNos;
                this.SamplingDelay = 0;
            }

            public class Default
            {
                /// <summary>
                /// Each compliance is half of its range, for example 5.0e-4 A for I1mAr. A range
                /// missing here makes the public Condition constructor throw KeyNotFoundException.
                /// </summary>
                public static readonly IDictionary<CurrentRange, double> ICompliances
                    = new Dictionary<CurrentRange, double>
                      {
                          { CurrentRange.I10uAr, 5.0e-6 }, 
                          { CurrentRange.I100uAr, 5.0e-5 }, 
                          { CurrentRange.I1mAr, 5.0e-4 }, 
                          { CurrentRange.I10mAr, 5.0e-3 }, 
                          { CurrentRange.I100mAr, 5.0e-2 }, 
                          { CurrentRange.I1Ar, 5.0e-1 }
                      };

                public const double VgsBase = -2.0;
                public const double VgsPeak = 16.0;
                /// <summary>
                /// VgsOff and VgsOn bound the voltage window that ExtractCp fits. Both lie inside
                /// the -2 V to 16 V pulse, so a full swing crosses both.
                /// </summary>
                public const double VgsOff = -0.5;
                public const double VgsOn = 14.5;
                public const double Width = 4e-3;
            }
        }
    }
}
