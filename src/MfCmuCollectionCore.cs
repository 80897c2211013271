/*
 * Typed storage for MfCmu units. The MfCmus property serializes the contents to XML and loads them
 * back.
 */
using System.Xml.Serialization;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
    using ServiceInterface;
    [XmlRoot("MfCmuCollectionCore", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class MfCmuCollectionCore : ChannelUnitCollectionCore {
        public MfCmuCollectionCore() {
        }
        protected MfCmuCollectionCore(MfCmuCollectionCore x) : base(x) {
        }
        public MfCmu[] MfCmus {
            get { return ToArray(); }
            set {
                // Validation runs before Clear, so if it throws, the current contents stay in
                // place.
                VerifyNoNullNoDup(value);
                Clear();
                AddRange(value);
            }
        }
        public new MfCmu this[int index] {
            get { return (MfCmu)base[index]; }
        }
        public override object Clone() {
            return new MfCmuCollectionCore(this);
        }
        public new MfCmu[] ToArray() {
            // Builds a new typed array on each call.
            return (MfCmu[])base.ToArray(typeof(MfCmu));
        }
        public void Add(MfCmu unit) {
            base.Add(unit);
        }
    }
}
