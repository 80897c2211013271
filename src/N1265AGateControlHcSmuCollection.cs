using Verify = Agilent.B1500.Nls.Verify;

using INamed = Agilent.B1500.ObjectModels.INamed;

using ModuleSlot = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ModuleSlot;
using UntQR = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.UntQR;
using INamedCollection = Agilent.B1500.Instrumentation.Models.Spa.Primitives.INamedCollection;
using IN1265AGateControlHcSmu = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface.IN1265AGateControlHcSmu;
using IN1265AGateControlHcSmuCollection = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface.IN1265AGateControlHcSmuCollection;
using IChannelUnitCollection = Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface.IChannelUnitCollection;

using ICloneable = System.ICloneable;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// N1265AGateControlHcSmu에 대한 Collection입니다.
    /// </summary>
    /// <remarks>
    /// 이 객체는 Mutable입니다. 하지만 Collect는 같은 module slot의 중복된 unit을 추가하지 않습니다.
    /// 
    /// index는 0에서부터 시작합니다.
    /// </remarks>
    public class N1265AGateControlHcSmuCollection : ChannelUnitCollection,
        IChannelUnitCollectable,
        IN1265AGateControlHcSmuCollection

    {
        #region Constructors

        /// <summary>
        /// [CN] 빈 collection의 기본 생성자입니다.
        /// 빈 원소들로만 구성된 n-tuple을 설정합니다.
        /// hcSmus  = Array(length = 0)
        /// </summary>
        /// <remarks>빈 collection의 기본 생성자입니다.
        /// 빈 원소들로만 구성된 n-tuple을 설정합니다.
        /// hcSmus  = Array(length = 0)
        /// </remarks>
        public N1265AGateControlHcSmuCollection()
        {
            core = new N1265AGateControlHcSmuCollectionCore();
        }

        /// <summary>
        /// copying ctor
        /// </summary>
        /// <param name="core">the core object.</param>
        public N1265AGateControlHcSmuCollection(N1265AGateControlHcSmuCollectionCore core)
        {
            // Clones the given core, so later changes to the caller's core do not reach this
            // collection. A null core fails in Verify.NotNull.
            this.core = (N1265AGateControlHcSmuCollectionCore)Verify.NotNull(core).Clone();
        }

        IN1265AGateControlHcSmu IN1265AGateControlHcSmuCollection.this[int index]
        {
            get { return core[index]; }
        }

        /// <summary>
        /// An accessor for a measurement channel unit.
        /// The runtime exception is possible when index is out of bound.
        /// </summary>
        /// <remarks>An accessor for a measurement channel unit.</remarks>
        public N1265AGateControlHcSmu this[int index]
        {
            get { return core[index]; }
        }

        /// <summary>
        /// copy ctor
        /// </summary>
        /// <param name="x">the information for the copy.</param>
        protected N1265AGateControlHcSmuCollection(N1265AGateControlHcSmuCollection x)
            : base(x)
        {
            // Deep-copies the core so the clone and the source do not share one list.
            core = (N1265AGateControlHcSmuCollectionCore)x.core.Clone();
        }

        /// <summary>
        /// clone by copying.
        /// </summary>
        /// <returns>the object cloned.</returns>
        public override object Clone()
        {
            return new N1265AGateControlHcSmuCollection(this);
        }

        /// <summary>
        /// Returns a copy of the core object.
        /// </summary>
        /// <returns>the core object of object-model</returns>
        public N1265AGateControlHcSmuCollectionCore ToCore()
        {
            // Returns a clone, so changes to the returned core do not affect this collection.
            return (N1265AGateControlHcSmuCollectionCore)core.Clone();
        }

        ChannelUnit[] IChannelUnitCollectable.ToArray()
        {
            return ToArray();
        }

        /// <summary>
        /// Returns the channel units as an array.
        /// </summary>
        /// <returns>the channel units.</returns>
        public N1265AGateControlHcSmu[] ToArray()
        {
            return core.ToArray();
        }

        /// <summary>
        /// Adds a unit only when the model is "B1512A" and the slot is not yet present. Returns
        /// false for any other model or for a duplicate slot.
        /// </summary>
        public bool Collect(ModuleSlot slot, UntQR untQR)
        {
            // A NullReferenceException from a null argument is reported as ArgumentNullException.
            try
            {
                if (untQR.Model != "B1512A" || core.IndexOf(slot) >= 0)
                {
                    return false;
                }

                // Wraps a new HcSmu built from the slot and the reported revision.
                core.Add(new N1265AGateControlHcSmu(new HcSmu(slot, untQR.Revision)));

                return true;
            }
            catch (System.NullReferenceException)
            {
                // Any NullReferenceException inside the try is turned into this, including one
                // raised inside the core calls.
                throw new System.ArgumentNullException();
            }
        }

        /// <summary>
        /// Unlike the slot overload, this does not check the model. Only a duplicate slot is
        /// rejected.
        /// </summary>
        public bool Collect(HcSmu hcSmu)
        {
            try
            {
                if (core.IndexOf(hcSmu.Slot) >= 0)
                {
                    return false;
                }

                // Stores a new wrapper copying only slot and revision, not the given instance
                // itself.
                core.Add(new N1265AGateControlHcSmu(hcSmu));

                return true;
            }
            catch (System.NullReferenceException)
            {
                throw new System.ArgumentNullException();
            }
        }

        /// <summary>
        /// Exposes the live core, not a copy, so base-class operations act on this collection's
        /// data.
        /// </summary>
        protected override ChannelUnitCollectionCore GetCore()
        {
            return core;
        }
        #endregion

        #region Field

        /// <summary>
        /// core object
        /// </summary>
        private N1265AGateControlHcSmuCollectionCore core;

        #endregion
    }
}
