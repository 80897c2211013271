/*
 * Collection of MfCmu units built on an MfCmuCollectionCore. Construction, copying and ToCore
 * clone the core, so callers never hold the core that this collection uses. Collect adds units
 * found during slot discovery, and GetCore gives the base class the live core.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
    using ServiceInterface;
    using Spa.Primitives.ServiceInterface;
    using Intrinsics;
    public class MfCmuCollection : ChannelUnitCollection, IMfCmuCollection, IChannelUnitCollectable {
        public MfCmuCollection() {
            core = new MfCmuCollectionCore();
        }
        public MfCmuCollection(MfCmuCollectionCore core) {
            // A null core is rejected, and the caller's core is cloned rather than shared.
            this.core = (MfCmuCollectionCore)Verify.NotNull(core).Clone();
        }
        protected MfCmuCollection(MfCmuCollection x) : base(x) {
            this.core = (MfCmuCollectionCore)x.core.Clone();
        }
        IMfCmu IMfCmuCollection.this[int index] {
            get { return core[index]; }
        }
        public MfCmu this[int index] {
            get { return core[index]; }
        }
        public override object Clone() {
            return new MfCmuCollection(this);
        }
        public MfCmuCollectionCore ToCore() {
            return (MfCmuCollectionCore)core.Clone();
        }
        ChannelUnit[] IChannelUnitCollectable.ToArray() {
            return ToArray();
        }
        public new MfCmu[] ToArray() {
            return core.ToArray();
        }
        /// <summary>
        /// Returns false for a unit of another model or for a slot already in the collection, and
        /// true after adding a new unit; a null untQR comes out as ArgumentNullException instead of
        /// NullReferenceException.
        /// </summary>
        public bool Collect(ModuleSlot slot, UntQR untQR) {
            try {
                if (untQR.Model != "B1520A" ||
                    core.IndexOf(slot) >= 0) {
                    return false;
                }
                core.Add(new MfCmu(slot, untQR.Revision));
                return true;
            }
            catch (System.NullReferenceException) {
                throw new System.ArgumentNullException();
            }
        }
        protected override ChannelUnitCollectionCore GetCore() {
            // The live core is returned, not a clone, so base class operations change this
            // collection.
            return core;
        }
        protected MfCmuCollectionCore core;
    }
}
