/*
 * Represents the instrument mainframe. The constructor reads its identity by sending an identity
 * query, and falls back to a supplied or empty identity when that fails. Line frequency is
 * converted in both directions between two shared descriptors and the control unit's frequency
 * enum. The Assume factories supply a made-up identity for one model, which is used only when the
 * query fails.
 */
using System;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
    using InterOpModels;
    using ServiceInterface;
    using DataModels;
    using Spa.Primitives.ServiceInterface;
    using Intrinsics;
    using License;
    public class MainFrame : AutoMarshalByRefObject, IMainFrame {
        /// <summary>
        /// The two descriptors and their set are created once; SetLineFrequency compares incoming
        /// values against these same instances with Equals.
        /// </summary>
        public class LineFreqOption {
            public readonly static IDescriptor LF50Hz;
            public readonly static IDescriptor LF60Hz;
            public readonly static IDescriptorSet Set;
            static LineFreqOption() {
                var x = new DescriptorSet();
                x.Add(LF50Hz = new Descriptor("50Hz"));
                x.Add(LF60Hz = new Descriptor("60Hz"));
                Set = x;
            }
        }
        /// <summary>
        /// If the instrument answers the query, its real identity replaces the assumed B1500A one.
        /// </summary>
        public static MainFrame AssumeB1500A(IControlUnitIO cuio) {
            return new MainFrame(cuio, IdnQR.Parse(InventB1500AResponse()));
        }
        public static MainFrame AssumeB1505A(IControlUnitIO cuio) {
            return new MainFrame(cuio, IdnQR.Parse(InventB1505AResponse()));
        }
        public static MainFrame AssumeB1506A(IControlUnitIO cuio) {
            return new MainFrame(cuio, IdnQR.Parse(InventB1506AResponse()));
        }
        public static MainFrame AssumeB1507A(IControlUnitIO cuio) {
            return new MainFrame(cuio, IdnQR.Parse(InventB1507AResponse()));
        }
        /// <summary>
        /// No query is sent here; the unit starts with a null IO object and an empty identity.
        /// </summary>
        public MainFrame() {
            this.cuio = new NullControlUnitIO();
            this.idnQR = IdnQR.Empty;
        }
        /// <summary>
        /// With no fallback identity, a failed query leaves the identity as IdnQR.Empty.
        /// </summary>
        public MainFrame(IControlUnitIO cuio)
            : this(cuio, null) {
        }
        private MainFrame(IControlUnitIO cuio, IdnQR idnQR) {
            Throw.ForNull(cuio);
            this.cuio = cuio;
            try {
                // The buffer is cleared before the query, so data already waiting there is not
                // parsed as the identity response.
                this.cuio.ClearBuffer();
                cuio.Write(new IdnQ());
                this.idnQR = IdnQR.Parse(cuio.ReadCsvAsStringArray());
            }
            catch {
                // Any exception from clearing, writing, reading or parsing lands here.
                this.idnQR = (idnQR == null) ? IdnQR.Empty : idnQR;
            }
        }
        public string Model {
            get { return idnQR.Model; }
        }
        public string RomRevision {
            get { return idnQR.Rom; }
        }
        public string LicensingHostId {
            get { return LicenseServiceProvider.GetHostId(); }
        }
        public IDescriptor LineFrequency {
            get { return GetLineFrequency(); }
            set { SetLineFrequency(value); }
        }
        public IDescriptorSet LineFrequencies {
            // Offline, an empty set is returned instead of the two options.
            get {
                try {
                    cuio.AssertOnline();
                    return LineFreqOption.Set;
                }
                catch (OfflineOperationException) {
                    return new DescriptorSet();
                }
            }
        }
        private IDescriptor GetLineFrequency() {
            switch (cuio.LineFrequency) {
            case XxLfq.Frequencies.LF50: return LineFreqOption.LF50Hz;
            case XxLfq.Frequencies.LF60: return LineFreqOption.LF60Hz;
            // Any frequency other than 50 or 60 Hz makes the getter throw.
            default: throw new InvalidOperationException();
            }
        }
        private void SetLineFrequency(IDescriptor value) {
            if (LineFreqOption.LF50Hz.Equals(value)) {
                cuio.LineFrequency = XxLfq.Frequencies.LF50;
                return;
            }
            if (LineFreqOption.LF60Hz.Equals(value)) {
                cuio.LineFrequency = XxLfq.Frequencies.LF60;
                return;
            }
            // Only LF50Hz and LF60Hz are accepted; any other descriptor throws ArgumentException.
            throw new ArgumentException();
        }
        private static string[] InventB1500AResponse() {
            // The array has one slot per IdnQR.Fields value; only the Model slot is filled and the
            // rest stay empty, so parsing gives an identity that has only a model.
            var x = new string[Enum.GetValues(typeof(IdnQR.Fields)).Length];
            for (int i = 0; i < x.Length; i++) {
                x[i] = (i == (int)IdnQR.Fields.Model) ? "B1500A" : string.Empty;
            }
            return x;
        }
        private static string[] InventB1505AResponse() {
            var x = new string[Enum.GetValues(typeof(IdnQR.Fields)).Length];
            for (int i = 0; i < x.Length; i++) {
                x[i] = (i == (int)IdnQR.Fields.Model) ? "B1505A" : string.Empty;
            }
            return x;
        }
        private static string[] InventB1506AResponse() {
            var x = new string[Enum.GetValues(typeof(IdnQR.Fields)).Length];
            for (int i = 0; i < x.Length; i++) {
                x[i] = (i == (int)IdnQR.Fields.Model) ? "B1506A" : string.Empty;
            }
            return x;
        }
        private static string[] InventB1507AResponse() {
            var x = new string[Enum.GetValues(typeof(IdnQR.Fields)).Length];
            for (int i = 0; i < x.Length; i++) {
                x[i] = (i == (int)IdnQR.Fields.Model) ? "B1507A" : string.Empty;
            }
            return x;
        }
        private IdnQR idnQR;
        private IControlUnitIO cuio;
    }
}
