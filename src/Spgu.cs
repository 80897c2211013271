/*
 * Defines the SPGU channel unit types. The abstract Spgu requires every subclass to build its own
 * SpguDescriptor. HvSpgu reports the B1525A model, the string that HvSpguCollection.Collect checks
 * before creating units.
 */
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.ObjectModels;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    [XmlRoot("Spgu", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public abstract class Spgu : ChannelUnit, ISpgu
    {
        #region methods to override
        /// <summary>
        /// Each subclass builds the descriptor for a given number; HvSpgu delegates to
        /// SpguDescriptor.CreateHv.
        /// </summary>
        public abstract SpguDescriptor CreateDescriptor(int number);
        #endregion

        protected Spgu()
        {
        }

        protected Spgu(ModuleSlot slot, ModuleSubSlot subSlot, string revision)
            : base(slot, subSlot, revision)
        {
        }
    }

    [XmlRoot("HvSpgu", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class HvSpgu : Spgu, IHvSpgu
    {
        public HvSpgu()
        {
        }

        /// <summary>
        /// The shorter constructors chain downward: the slot-only form uses sub-slot 1, and both
        /// shorter forms pass a null revision.
        /// </summary>
        public HvSpgu(ModuleSlot slot)
            : this(slot, ModuleSubSlot.SubSlot1)
        {
        }

        public HvSpgu(ModuleSlot slot, ModuleSubSlot subSlot)
            : this(slot, subSlot, null)
        {
        }

        public HvSpgu(ModuleSlot slot, ModuleSubSlot subSlot, string revision)
            : base(slot, subSlot, revision)
        {
        }

        #region overrides
        protected override string GetModel()
        {
            // Must equal the model string checked in HvSpguCollection.Collect; otherwise Collect
            // rejects every slot.
            return "B1525A";
        }

        public override SpguDescriptor CreateDescriptor(int number)
        {
            return SpguDescriptor.CreateHv(number);
        }
        #endregion overrides
    }
}
