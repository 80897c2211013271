/*
 * Describes a module channel unit by slot, sub-slot and revision, and resolves its Channel from
 * those two on first use. The parameterless constructor leaves Null slot and sub-slot. SlotCode
 * and SubSlotCode may each replace them once, while the constructors taking a slot fix them.
 */
using System;
using System.Xml.Serialization;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Spa.Intrinsics.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// A module channel unit identified by its slot, sub-slot and revision.
    /// </summary>
    [XmlRoot("ChannelUnit", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public abstract class ChannelUnit : AutoMarshalByRefObject, IChannelUnit
    {
        private ModuleSlot slot;
        private ModuleSubSlot subSlot;
        private string revision;
        private Channel channel;

        /// <summary>
        /// The revision is empty rather than null, so the unit counts as available.
        /// </summary>
        protected ChannelUnit()
        {
            slot = ModuleSlot.Null;
            subSlot = ModuleSubSlot.Null;
            revision = string.Empty;
            channel = null;
        }

        protected ChannelUnit(ModuleSlot slot, string revision)
            : this(slot, ModuleSubSlot.Null, revision)
        {
        }

        protected ChannelUnit(ModuleSlot slot, ModuleSubSlot subSlot, string revision)
        {
            this.slot = Verify.NotNull(slot);
            this.subSlot = Verify.NotNull(subSlot);
            this.revision = revision;
            channel = null;
        }

        protected abstract string GetModel();

        /// <summary>
        /// A null revision, possible only through the slot constructors, marks the unit
        /// unavailable, while Revision still reports an empty string.
        /// </summary>
        public bool Available
        {
            get { return revision != null; }
        }

        [XmlIgnore]
        ISlot IChannelUnit.Slot
        {
            get { return slot; }
        }

        [XmlIgnore]
        public ModuleSlot Slot
        {
            get { return slot; }
        }

        public int SlotCode
        {
            get
            {
                return ((Generic.Intrinsics.MbrIntegralAsciiCommandParameter)slot).Code;
            }
            // Allowed only while the slot is Null. It drops the cached channel so that channel is
            // rebuilt from the decoded slot; any later set throws InvalidOperationException.
            set
            {
                if (slot.Equals((object)ModuleSlot.Null))
                {
                    slot = ModuleSlot.Decode(value);
                    channel = null;
                    return;
                }
                throw new InvalidOperationException();
            }
        }

        [XmlIgnore]
        public ModuleSubSlot SubSlot
        {
            get { return subSlot; }
        }

        public int SubSlotCode
        {
            get
            {
                return subSlot.Code;
            }
            set
            {
                if (subSlot.Equals((object)ModuleSubSlot.Null))
                {
                    subSlot = ModuleSubSlot.Decode(value);
                    channel = null;
                    return;
                }
                throw new InvalidOperationException();
            }
        }

        [XmlIgnore]
        IChannel IChannelUnit.Channel
        {
            get { return Channel; }
        }

        [XmlIgnore]
        public virtual Channel Channel
        {
            // Cached after the first read until a code setter clears it.
            get { return channel ?? (channel = Channel.FromSlot(slot, subSlot)); }
        }

        public string Model
        {
            get { return GetModel(); }
        }

        public string Revision
        {
            get { return revision ?? string.Empty; }
        }
    }
}
