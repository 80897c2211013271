/*
 * Holds the seven settings of a gate-charge drive, each kept as a FullScaleQualifiedDouble that
 * the constructor creates once from a plain double. The properties never replace these objects:
 * reads return Verify.Clone of the field, and writes copy only the incoming Value into the
 * existing field, so the qualification chosen at construction stays for the object's lifetime. A
 * bias Vds equal to autoBiasVds counts as the automatic setting, which AutoBiasVds reports.
 */
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using XmlElement = System.Xml.Linq.XElement;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
    public class GateChargeDrive : IGateChargeDrive {
        /// <summary>
        /// Each argument has its own default; biasVds defaults to autoBiasVds, so a drive built
        /// with no arguments reports AutoBiasVds as true.
        /// </summary>
        public GateChargeDrive(double ig = 5e-3, double rgExt = 0, double vgsStartOffset = -3, double vgsStopOffset = 0.5, double vgsDelay = 50e-6, double onPeriod = 400e-6, double biasVds = autoBiasVds) {
            this.ig = new FullScaleQualifiedDouble(ig);
            this.rgExt = new FullScaleQualifiedDouble(rgExt);
            this.vgsStartOffset = new FullScaleQualifiedDouble(vgsStartOffset);
            this.vgsStopOffset = new FullScaleQualifiedDouble(vgsStopOffset);
            this.vgsDelay = new FullScaleQualifiedDouble(vgsDelay);
            this.onPeriod = new FullScaleQualifiedDouble(onPeriod);
            this.biasVds = new FullScaleQualifiedDouble(biasVds);
        }

        /// <summary>
        /// Sentinel for automatic bias: because it is 0, any bias set to exactly 0 is read back as
        /// automatic.
        /// </summary>
        private const double autoBiasVds = 0;
        private readonly IQualifiedDouble ig;
        private readonly IQualifiedDouble rgExt;
        private readonly IQualifiedDouble vgsStartOffset;
        private readonly IQualifiedDouble vgsStopOffset;
        private readonly IQualifiedDouble vgsDelay;
        private readonly IQualifiedDouble onPeriod;
        private readonly IQualifiedDouble biasVds;

        public IQualifiedDouble Ig {
            get { return Verify.Clone<IQualifiedDouble>(ig); }
            // Verify.NotNull is applied to the argument before its Value is read; only the number
            // is taken, never the argument object itself.
            set { ig.Value = Verify.NotNull(value).Value; }
        }
        public IQualifiedDouble RgExt {
            get { return Verify.Clone<IQualifiedDouble>(rgExt); }
            set { rgExt.Value = Verify.NotNull(value).Value; }
        }
        public IQualifiedDouble VgsStartOffset {
            get { return Verify.Clone<IQualifiedDouble>(vgsStartOffset); }
            set { vgsStartOffset.Value = Verify.NotNull(value).Value; }
        }
        public IQualifiedDouble VgsStopOffset {
            get { return Verify.Clone<IQualifiedDouble>(vgsStopOffset); }
            set { vgsStopOffset.Value = Verify.NotNull(value).Value; }
        }
        public IQualifiedDouble VgsDelay {
            get { return Verify.Clone<IQualifiedDouble>(vgsDelay); }
            set { vgsDelay.Value = Verify.NotNull(value).Value; }
        }
        public IQualifiedDouble OnPeriod {
            get { return Verify.Clone<IQualifiedDouble>(onPeriod); }
            set { onPeriod.Value = Verify.NotNull(value).Value; }
        }
        public IQualifiedDouble BiasVds {
            get { return Verify.Clone<IQualifiedDouble>(biasVds); }
            set { biasVds.Value = Verify.NotNull(value).Value; }
        }
        /// <summary>
        /// Exact floating-point comparison: a BiasVds of 0 gives true, while a value such as 1e-9
        /// gives false.
        /// </summary>
        public bool AutoBiasVds { get { return biasVds.Value == autoBiasVds; } }
    }
}
