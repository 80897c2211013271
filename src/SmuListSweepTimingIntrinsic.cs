using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Timing of a list sweep: a hold time before the first point, a delay per list point and a
    /// step delay, within the limits of the WT command (hold 0 to 655.35 s in 10 ms, delays 0 to
    /// 65.535 s and step delay 0 to 1 s in 100 us). Unset values (NaN) read as the defaults.
    /// </summary>
    public abstract class SmuListSweepTimingIntrinsic : SetupIntrinsic
    {
        public class Default
        {
            public const double HoldTime = 0.0;
            public const double DelayTime = 0.0;
            public const double DelayTimeSclr = 0.0;
        }

        private const double MaxHold = 655.35;
        private const double HoldResolution = 0.01;
        private const double MaxDelay = 65.535;
        private const double MaxStepDelay = 1.0;
        private const double DelayResolution = 1e-4;

        private double hold;
        private double[] delays;
        private double stepDelay;

        protected SmuListSweepTimingIntrinsic()
        {
            hold = double.NaN;
            delays = new double[] { double.NaN };
            stepDelay = double.NaN;
        }

        /// <summary>
        /// Takes over the values of another list sweep timing.
        /// </summary>
        protected SmuListSweepTimingIntrinsic(SmuListSweepTimingIntrinsic x)
        {
            Throw.ForNull(x);
            hold = x.hold;
            delays = (double[])x.delays.Clone();
            stepDelay = x.stepDelay;
        }

        public IQualifiedDouble HoldTime
        {
            get { return CreateQualifiedDouble(Secure(hold, Default.HoldTime), HoldResolution); }
            set { hold = VerifyTime(value == null ? Secure(hold, Default.HoldTime) : value.Value, MaxHold); }
        }

        /// <summary>
        /// The delay of each list point, in the first column.
        /// </summary>
        public QualifiedDoubleTable DelayTime
        {
            get
            {
                var column = new double[delays.Length];
                for (int i = 0; i < column.Length; i++)
                    column[i] = Secure(delays[i], Default.DelayTime);
                return new QualifiedDoubleTable(column, CreateQualifiedDouble(0.0, DelayResolution));
            }
            set
            {
                if (value == null)
                {
                    delays = new double[] { double.NaN };
                    return;
                }
                double[] column = value[0];
                if (column.Length < 1 || column.Length > 10001)
                    throw new ArgumentOutOfRangeException("DelayTime", column.Length, "1 to 10001 points");
                var checkedColumn = new double[column.Length];
                for (int i = 0; i < column.Length; i++)
                    checkedColumn[i] = VerifyTime(column[i], MaxDelay);
                delays = checkedColumn;
            }
        }

        public IQualifiedDouble DelayTimeSclr
        {
            get { return CreateQualifiedDouble(Secure(stepDelay, Default.DelayTimeSclr), DelayResolution); }
            set { stepDelay = VerifyTime(value == null ? Secure(stepDelay, Default.DelayTimeSclr) : value.Value, MaxStepDelay); }
        }

        public IQualifiedDouble[] HoldTimes
        {
            get { return Typical(HoldResolution, 0.0, 0.01, 0.1, 1.0, 10.0); }
        }

        public IQualifiedDouble[] DelayTimes
        {
            get { return Typical(DelayResolution, 0.0, 0.001, 0.01, 0.1, 1.0); }
        }

        public IQualifiedDouble[] DelayTimeSclrs
        {
            get { return Typical(DelayResolution, 0.0, 0.001, 0.01, 0.1, 1.0); }
        }

        /// <summary>The number of list points the delays are given for.</summary>
        public int Count
        {
            get { return delays.Length; }
        }

        /// <summary>
        /// Checks every value against its limit.
        /// </summary>
        public virtual void Inspect()
        {
            VerifyTime(Secure(hold, Default.HoldTime), MaxHold);
            foreach (double delay in delays)
                VerifyTime(Secure(delay, Default.DelayTime), MaxDelay);
            VerifyTime(Secure(stepDelay, Default.DelayTimeSclr), MaxStepDelay);
        }

        /// <summary>
        /// The timing command of the list point at the given index.
        /// </summary>
        public abstract ICommand ToCommand(int index);

        protected double SecureHoldTime() { return Secure(hold, Default.HoldTime); }
        protected double SecureDelayTime(int index) { return Secure(delays[Math.Min(index, delays.Length - 1)], Default.DelayTime); }
        protected double SecureDelayTimeSclr() { return Secure(stepDelay, Default.DelayTimeSclr); }

        private static double Secure(double value, double defaultValue)
        {
            return double.IsNaN(value) ? defaultValue : value;
        }

        private static double VerifyTime(double value, double max)
        {
            if (double.IsNaN(value) || value < 0.0 || value > max)
                throw new ArgumentOutOfRangeException("value", value, "0 to " + max + " s");
            return value;
        }

        private static IQualifiedDouble[] Typical(double resolution, params double[] values)
        {
            var typical = new IQualifiedDouble[values.Length];
            for (int i = 0; i < values.Length; i++)
                typical[i] = CreateQualifiedDouble(values[i], resolution);
            return typical;
        }
    }
}
