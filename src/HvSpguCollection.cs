/*
 * Keeps the HV SPGU channel units found in module slots, inside an HvSpguCollectionCore that
 * crosses the public boundary only through Clone. Collect fills it by adding two HvSpgu units for
 * each new B1525A slot. Readers use the indexers or ToArray, the base class works on the live core
 * from GetCore, and ToCore hands out a clone.
 */
using System;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.DataModels;
using Agilent.B1500.ObjectModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class HvSpguCollection : ChannelUnitCollection, IChannelUnitCollectable, IHvSpguCollection
    {
        protected HvSpguCollectionCore core;

        public HvSpguCollection()
        {
            this.core = new HvSpguCollectionCore();
        }

        public HvSpguCollection(HvSpguCollectionCore core)
        {
            // The field holds whatever Clone returns, cast with as, so it is null if Clone yields
            // something other than an HvSpguCollectionCore.
            this.core = Verify.NotNull(core).Clone() as HvSpguCollectionCore;
        }

        protected HvSpguCollection(HvSpguCollection x)
            : base(x)
        {
            this.core = x.core.Clone() as HvSpguCollectionCore;
        }

        #region IHvSpguCollection

        IHvSpgu IHvSpguCollection.this[int index]
        {
            get { return this.core[index]; }
        }

        public HvSpgu this[int index]
        {
            get { return this.core[index]; }
        }
        #endregion IHvSpguCollection


        #region IChannelUnitCollection
        public override object Clone()
        {
            return new HvSpguCollection(this);
        }
        #endregion IChannelUnitCollection


        #region IChannelUnitCollectable

        public HvSpguCollectionCore ToCore()
        {
            return this.core.Clone() as HvSpguCollectionCore;
        }

        ChannelUnit[] IChannelUnitCollectable.ToArray()
        {
            return ToArray();
        }

        public HvSpgu[] ToArray()
        {
            return this.core.ToArray();
        }

        public bool Collect(ModuleSlot slot, UntQR untQR)
        {
            try
            {
                // A slot is accepted once only: if the model is not B1525A, or any stored unit
                // already has this slot (IndexOf >= 0), nothing is added and false is returned.
                if (untQR.Model != "B1525A" || this.core.IndexOf(slot) >= 0)
                {
                    return false;
                }

                // Each accepted slot yields exactly two units, sub-slot 1 and sub-slot 2, both
                // carrying the reported revision.
                this.core.Add(new HvSpgu(slot, ModuleSubSlot.SubSlot1, untQR.Revision));
                this.core.Add(new HvSpgu(slot, ModuleSubSlot.SubSlot2, untQR.Revision));

                return true;
            }
            catch (NullReferenceException)
            {
                // A null untQR fails at the Model access with NullReferenceException, which is
                // rethrown here as ArgumentNullException without the original as inner exception.
                throw new ArgumentNullException();
            }
        }

        #endregion IChannelUnitCollectable


        #region overrides
        /// <summary>
        /// Returns the live core rather than a clone, so base-class operations change this
        /// collection's own units.
        /// </summary>
        protected override ChannelUnitCollectionCore GetCore()
        {
            return this.core;
        }
        #endregion overrides
    }
}
