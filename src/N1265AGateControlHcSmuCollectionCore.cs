using Verify = Agilent.B1500.Nls.Verify;

using ModuleSlot = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ModuleSlot;
using ICloneable = System.ICloneable;
using XmlRootAttribute = System.Xml.Serialization.XmlRootAttribute;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// The XML root name and namespace must stay stable for existing serialized data to load.
    /// </summary>
    [XmlRootAttribute("N1265AGateControlHcSmuCollectionCore", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class N1265AGateControlHcSmuCollectionCore : ChannelUnitCollectionCore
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
        public N1265AGateControlHcSmuCollectionCore()
        {
        }

        /// <summary>
        /// copy ctor
        /// </summary>
        /// <param name="x">the information for the copy.</param>
        protected N1265AGateControlHcSmuCollectionCore(N1265AGateControlHcSmuCollectionCore x)
            : base(x)
        {
        }

        #endregion

        # region Properties

        /// <summary>
        /// The channel units of the collection.
        /// </summary>
        /// <remarks>
        /// 원소가 없으면 <c>Array[0]</c>입니다.
        /// 원소가 있을 경우 <c>Array[N]</c>입니다. (this.Count = N)
        /// <para/>
        /// setter는 null 원소와 중복된 원소를 허용하지 않습니다.
        /// </remarks>
        public N1265AGateControlHcSmu[] N1265AGateControlHcSmus
        {
            get { return ToArray(); }
            // Validates before clearing, so rejected input with null or duplicate elements leaves
            // the current contents intact.
            set
            {
                VerifyNoNullNoDup(value);
                Clear();
                // Replaces the whole contents; the setter does not merge with existing units.
                AddRange(value);
            }
        }

        /// <summary>
        /// An accessor for a measurement channel unit.
        /// The runtime exception is possible when index is out of bound.
        /// </summary>
        /// <remarks>An accessor for a measurement channel unit.</remarks>
        public new N1265AGateControlHcSmu this[int index]
        {
            // The cast relies on every element being an N1265AGateControlHcSmu. The typed Add and
            // the setter enforce this.
            get { return (N1265AGateControlHcSmu)base[index]; }
        }

        #endregion

        #region IMethods

        /// <summary>
        /// clone by copying.
        /// </summary>
        /// <returns>the object cloned.</returns>
        public override object Clone()
        {
            return new N1265AGateControlHcSmuCollectionCore(this);
        }

        /// <summary>
        /// Returns the channel units as an array.
        /// </summary>
        /// <returns>the channel units.</returns>
        public new N1265AGateControlHcSmu[] ToArray()
        {
            // The element type is passed so the returned array is typed and the cast succeeds. An
            // empty collection gives a zero-length array.
            return (N1265AGateControlHcSmu[])base.ToArray(typeof(N1265AGateControlHcSmu));
        }
        #endregion

        /// <summary>
        /// Accepts only this unit type, so the indexer cast above cannot fail for elements added
        /// here.
        /// </summary>
        public void Add(N1265AGateControlHcSmu unit)
        {
            base.Add(unit);
        }
    }
}
