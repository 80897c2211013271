/*
 * Channel unit that reports model "B1520A". All instances share one static MfCmuTraits object, and
 * descriptors are created through CmuDescriptor.CreateMf.
 */
using System.Xml.Serialization;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
    using Spa.Primitives.ServiceInterface;
    using ServiceInterface;
    using Intrinsics;
    [XmlRoot("MfCmu", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class MfCmu : Cmu, IMfCmu {
        private static readonly MfCmuTraits traits = new MfCmuTraits();
        public MfCmu() {
        }
        public MfCmu(ModuleSlot slot)
            : this(slot, null) {
        }
        public MfCmu(ModuleSlot slot, string revision)
            : base(slot, revision) {
        }
        public override CmuTraits Traits {
            get { return MfCmu.traits; }
        }
        public override CmuDescriptor CreateDescriptor(int number) {
            return CmuDescriptor.CreateMf(number);
        }
        /// <summary>
        /// MfCmuCollection.Collect matches discovered units against this same model string.
        /// </summary>
        protected override string GetModel() {
            return "B1520A";
        }
    }
}
