/*
 * Serialisable store of HvSpgu units built on ChannelUnitCollectionCore, adding members that are
 * typed to HvSpgu. HvSpgus reads and replaces the whole set, and the indexer and ToArray cast the
 * base storage back to HvSpgu.
 */
using System.Xml.Serialization;
using Agilent.B1500.ObjectModels;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    [XmlRoot("HvSpguCollectionCore", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class HvSpguCollectionCore : ChannelUnitCollectionCore
    {
        public HvSpguCollectionCore()
        {
        }

        protected HvSpguCollectionCore(HvSpguCollectionCore x)
            : base(x)
        {
        }

        #region properties & indexer
        public HvSpgu[] HvSpgus
        {
            get
            {
                return ToArray();
            }

            set
            {
                // The check runs before Clear, so the existing units are dropped only after the
                // check returns.
                ChannelUnitCollectionCore.VerifyNoNullNoDup(value);

                Clear();
                AddRange(value);
            }
        }

        public HvSpgu this[int index]
        {
            get
            {
                // The cast throws InvalidCastException if the stored item is not an HvSpgu.
                return (HvSpgu)(base[index]);
            }
        }
        #endregion properties

        #region methods
        public override object Clone()
        {
            return new HvSpguCollectionCore(this);
        }

        public HvSpgu[] ToArray()
        {
            // The base array built for typeof(HvSpgu) is cast to HvSpgu[].
            return (HvSpgu[])ToArray(typeof(HvSpgu));
        }

        #endregion methods


        #region type specific methods
        /// <summary>
        /// Accepts only HvSpgu at compile time before handing the unit to the base Add.
        /// </summary>
        public void Add(HvSpgu unit)
        {
            base.Add(unit);
        }
        #endregion
    }
}
