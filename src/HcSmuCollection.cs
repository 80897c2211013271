/*
 * Gathers B1512A units into a collection whose items live in an HcSmuCollectionCore. Collect adds
 * one HcSmu per slot, the indexers and ToArray read through the core, and GetCore hands that same
 * core to the ChannelUnitCollection base. Cores passed in or handed out go through Clone, so
 * callers get a different core object from the one held in core.
 */
using System;
using System.Xml.Serialization;
using InterOp = Agilent.B1500.InterOpModels.TalroBex;
using TalroBex = Agilent.B1500.Instrumentation.Models.TalroBex;
using exProvider = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using exIntrinsic = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;
using Agilent.B1500.DataModels.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// A collection of HC-SMUs.
    /// </summary>
    public class HcSmuCollection : ChannelUnitCollection,
        IChannelUnitCollectable, exProvider.IHcSmuCollection
    {
        #region public methods

        public HcSmuCollection() : base() { core = new HcSmuCollectionCore(); }

        public HcSmuCollection(HcSmuCollectionCore core) : this()
        {
            // this() first creates an empty core, which is then replaced by a clone of the given
            // one.
            this.core = (HcSmuCollectionCore)Verify.NotNull(core).Clone();
        }

        protected HcSmuCollection(HcSmuCollection x) : base(x)
        {
            this.core = (HcSmuCollectionCore)x.core.Clone();
        }

        #endregion

        #region public members

        exProvider.IHcSmu exProvider.IHcSmuCollection.this[int index]
        {
            get { return this.core[index]; }
        }

        public HcSmu this[int index]
        {
            get { return this.core[index]; }
        }

        public override object Clone()
        {
            return new HcSmuCollection(this);
        }

        public HcSmuCollectionCore ToCore()
        {
            // Returns a clone, so the caller receives a separate core object rather than this
            // collection's own.
            return (HcSmuCollectionCore)this.core.Clone();
        }

        ChannelUnit[] IChannelUnitCollectable.ToArray()
        {
            return ToArray();
        }

        public HcSmu[] ToArray()
        {
            return this.core.ToArray();
        }

        public bool Collect(TalroBex.Intrinsics.ModuleSlot slot, TalroBex.Intrinsics.UntQR untQR)
        {
            try
            {
                // Returns false without adding when the unit model is not B1512A or the slot
                // already has an entry, so a slot is never collected twice.
                if (untQR.Model != "B1512A" || this.core.IndexOf(slot) >= 0) return false;
                this.core.Add(new HcSmu(slot, untQR.Revision));
                return true;
            }
            catch (NullReferenceException)
            {
                // Any NullReferenceException raised while reading untQR or calling the core is
                // reported as ArgumentNullException.
                throw new ArgumentNullException();
            }
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Returns the live core, not a clone.
        /// </summary>
        protected override ChannelUnitCollectionCore GetCore() { return this.core; }

        #endregion

        #region private members

        private HcSmuCollectionCore core;

        #endregion
    }

}
