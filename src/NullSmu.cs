/*
 * Stands in for an SMU slot with no working unit: it reports the model "NONE", shares one static
 * NullSmuTraits, and answers the decoder and descriptor factories it overrides with null variants
 * built from the same inputs.
 */
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using XmlElement = System.Xml.Linq.XElement;
using XmlRootAttribute = System.Xml.Serialization.XmlRootAttribute;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
    [XmlRoot("NullSmu", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class NullSmu : Smu {
        /// <summary>
        /// Parameterless constructor, as XmlSerializer requires for the XmlRoot-marked type.
        /// </summary>
        public NullSmu() { }
        /// <summary>
        /// Forwards the slot with an empty string as the second base argument.
        /// </summary>
        public NullSmu(ModuleSlot slot)
            : base(slot, string.Empty) {
        }
        public override SmuTraits Traits { get { return traits; } }
        /// <summary>
        /// Static, so every NullSmu instance returns the same traits object.
        /// </summary>
        private static readonly NullSmuTraits traits = new NullSmuTraits();

        public override SmuMonitorDataDecoder CreateImDataDecoder(DatumDescriptor datumDscr) {
            return new NullSmuImDataDecoder(datumDscr);
        }
        /// <summary>
        /// ranging and ait are ignored; the result matches the single-argument overload.
        /// </summary>
        public override SmuMonitorDataDecoder CreateImDataDecoder(DatumDescriptor datumDscr, SmuImRanging ranging, Ait ait) {
            return new NullSmuImDataDecoder(datumDscr);
        }
        public override SmuMonitorDataDecoder CreateVmDataDecoder(DatumDescriptor datumDscr) {
            return new NullSmuVmDataDecoder(datumDscr);
        }
        public override SmuDescriptor CreateDescriptor(int number) {
            return SmuDescriptor.CreateNullSmu(number);
        }
        protected override string GetModel() {
            return "NONE";
        }

        /// <summary>
        /// Returns a new 1 nA limited auto-ranging object on each call.
        /// </summary>
        protected override SmuImLimitedAutoRanging GetImAutoRangingEquivalent() {
            return new SmuIm1nALimitedAutoRanging();
        }
    }
}
