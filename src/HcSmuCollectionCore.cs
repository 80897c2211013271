/*
 * Typed store of HcSmu units over ChannelUnitCollectionCore. The indexer, ToArray and Add narrow
 * the base members to HcSmu, and HcSmus exposes the whole set as an array for XML serialization.
 */
using TalroBex = Agilent.B1500.Instrumentation.Models.TalroBex;
using exProvider = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using System.Collections.Generic;
using System.Xml.Serialization;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    [XmlRoot("HcSmuCollectionCore", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class HcSmuCollectionCore : ChannelUnitCollectionCore
    {
        #region public methods

        public HcSmuCollectionCore() : base() { }

        protected HcSmuCollectionCore(HcSmuCollectionCore x) : base(x) { }

        #endregion

        #region public members

        public HcSmu[] HcSmus
        {
            get { return this.ToArray(); }
            // VerifyNoNullNoDup runs before Clear, so the existing contents are kept if the check
            // throws; otherwise the array replaces them in order.
            set { VerifyNoNullNoDup(value); this.Clear(); this.AddRange(value); }
        }

        public new HcSmu this[int index] { get { return (HcSmu)base[index]; } }

        public override object Clone()
        {
            return new HcSmuCollectionCore(this);
        }

        public HcSmu[] ToArray()
        {
            // ToArray(typeof(HcSmu)) builds an HcSmu-typed array that the cast can accept.
            return (HcSmu[])ToArray(typeof(HcSmu));
        }

        public void Add(HcSmu unit)
        {
            base.Add(unit);
        }

        #endregion
    }
}
