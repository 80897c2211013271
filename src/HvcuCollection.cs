using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface.Platform;
using System;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Represents Agilent B1514A model collection.
    /// </summary>
    public class HvcuCollection : ChannelUnitCollection, 
                                  IChannelUnitCollectable, 
                                  IHvcuCollection
    {
        /// <summary>
        /// Initializes a new instance with default parameters.
        /// </summary>
        public HvcuCollection()
        {
            core = new HvcuCollectionCore();
        }

        /// <summary>
        /// Initializes a new instance with the given parameters.
        /// </summary>
        /// <param name="core">An initial value</param>
        /// <exception cref="ArgumentNullException"><paramref name="core"/> is <c>null</c></exception>
        /// <exception cref="DuplicateException"><paramref name="core"/> contains a duplication</exception>
        public HvcuCollection(HvcuCollectionCore core)
        {
            // The given core is cloned, so later edits by the caller do not reach this collection.
            this.core = (HvcuCollectionCore)(Verify.NotNull(core).Clone());
        }
        protected HvcuCollection(HvcuCollection x) : base(x)
        {
            // Copies get a cloned core and do not share elements with the source.
            core = (HvcuCollectionCore)(x.core.Clone());
        }

        #region service interface: IHvcuCollection
        IHvcu IHvcuCollection.this[int index]
        {
            get
            {
                return core[index];
            }
        }
        #endregion

        /// <summary>
        /// Gets the element by the given index.
        /// </summary>
        public Hvcu this[int index]
        {
            get
            {
                return core[index];
            }
        }

        /// <summary>
        /// See <see cref="ChannelUnitCollection"/>.
        /// </summary>
        public override object Clone()
        {
            return new HvcuCollection(this);
        }

        /// <summary>
        /// See <see cref="ChannelUnitCollection"/>.
        /// </summary>
        public HvcuCollectionCore ToCore()
        {
            // Returns a clone, so the caller cannot change this collection through it.
            return (HvcuCollectionCore)(core.Clone());
        }

        #region service interface: IChannelUnitCollectable
        ChannelUnit[] IChannelUnitCollectable.ToArray()
        {
            return ToArray();
        }

        /// <summary>
        /// See <see cref="IChannelUnitCollectable"/>.
        /// </summary>
        public Hvcu[] ToArray()
        {
            return core.ToArray();
        }

        /// <summary>
        /// See <see cref="IChannelUnitCollectable"/>.
        /// </summary>
        public bool Collect(ModuleSlot slot, UntQR untQR)
        {
            // does nothing
            return false;
        }
        #endregion
        #region non-public
        /// <summary>
        /// Registers new element.
        /// </summary>
        /// <param name="smu">The new element</param>
        /// <exception cref="ArgumentNullException"><paramref name="smu"/> is <c>null</c></exception>
        public void Register(Hvcu smu)
        {
            Throw.ForNull(smu);

            // A unit occupies two slots, its own VSMU slot and its ISMU slot.
            var slots = new ModuleSlot[] { smu.Slot, smu.ISmu };

            // Any registered unit using either slot is dropped first, so no slot belongs to two
            // units. Walking down from the end keeps indexes valid while RemoveAt shifts later
            // items.
            int i = core.Count;
            while (0 < i)
            {
                var smu_i = core[--i];
                // For example, registering slots 1 and 2 removes a unit on slots 2 and 3, but
                // keeps one on slots 4 and 5.
                if ((0 <= Array.IndexOf(slots, smu_i.Slot)) ||
                    (0 <= Array.IndexOf(slots, smu_i.ISmu)))
                {
                    core.RemoveAt(i);
                }
            }
            // The new unit always goes in last, after any conflicting units are removed.
            core.Add(smu);
        }
        protected override ChannelUnitCollectionCore GetCore()
        {
            return core;
        }
        #endregion
        #region fields
        private HvcuCollectionCore core;
        #endregion
    }
}
