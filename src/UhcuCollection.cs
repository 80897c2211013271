/*
 * Keeps a list of Uhcu units inside a clonable UhcuCollectionCore and exposes it through typed
 * indexers, arrays and the generic channel-unit interfaces. The wrapper never shares its core:
 * constructors and ToCore clone it, so outside code cannot change this list behind its back.
 * Register replaces any stored unit that occupies either of the new unit's two slots, then appends
 * the new unit. UhcuCollectionCore is the XML-serializable part, whose Uhcus property reads and
 * rewrites the whole list.
 */
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using System.Xml.Serialization;
using System;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class UhcuCollection : ChannelUnitCollection, IChannelUnitCollectable, IUhcuCollection
    {
        private UhcuCollectionCore core;

        public UhcuCollection() : base()
        {
            core = new UhcuCollectionCore();
        }

        public UhcuCollection(UhcuCollectionCore core) : base()
        {
            // Cloning here means later changes to the caller's core do not reach this collection.
            this.core = (UhcuCollectionCore)Verify.NotNull(core).Clone();
        }

        protected UhcuCollection(UhcuCollection x) : base(x)
        {
            core = (UhcuCollectionCore)x.core.Clone();
        }

        IUhcu IUhcuCollection.this[int index]
        {
            get
            {
                return core[index];
            }
        }

        public Uhcu this[int index]
        {
            get
            {
                return core[index];
            }
        }

        public override Object Clone()
        {
            return new UhcuCollection(this);
        }

        public UhcuCollectionCore ToCore()
        {
            return (UhcuCollectionCore)core.Clone();
        }

        ChannelUnit[] IChannelUnitCollectable.ToArray()
        {
            return ToArray();
        }

        public Uhcu[] ToArray()
        {
            return core.ToArray();
        }

        /// <summary>
        /// No unit is ever gathered from a module slot here; Register is the way units enter.
        /// </summary>
        public bool Collect(ModuleSlot slot, UntQR untQR)
        {
            return false;
        }

        public void Register(Uhcu smu)
        {
            Throw.ForNull(smu);
            // Both slots of the new unit are compared against both slots of every stored unit. For
            // example, a unit with Slot 3 and ISmu 4 removes any stored unit found at 3 or 4 in
            // either role.
            ModuleSlot[] slots = new ModuleSlot[] { smu.Slot, smu.ISmu };
            // Walking from the end means RemoveAt only shifts entries that have already been
            // checked.
            for (int i = core.Count; i > 0;)
            {
                Uhcu u = core[--i];
                if (Array.IndexOf(slots, u.Slot) >= 0 || Array.IndexOf(slots, u.ISmu) >= 0)
                    core.RemoveAt(i);
            }
            core.Add(smu);
        }

        protected override ChannelUnitCollectionCore GetCore()
        {
            return core;
        }
    }

    [XmlRoot("UhcuCollectionCore", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class UhcuCollectionCore : ChannelUnitCollectionCore
    {
        public UhcuCollectionCore() : base()
        {
        }

        protected UhcuCollectionCore(UhcuCollectionCore x) : base(x)
        {
        }

        public Uhcu[] Uhcus
        {
            get
            {
                return ToArray();
            }
            set
            {
                // Validation runs before Clear, so the old contents are replaced only after the
                // check returns.
                VerifyNoNullNoDup(value);
                Clear();
                AddRange(value);
            }
        }

        public Uhcu this[int index]
        {
            get
            {
                return (Uhcu)base[index];
            }
        }

        public override Object Clone()
        {
            return new UhcuCollectionCore(this);
        }

        public Uhcu[] ToArray()
        {
            return (Uhcu[])ToArray(typeof(Uhcu));
        }

        public void Add(Uhcu unit)
        {
            base.Add(unit);
        }
    }
}
