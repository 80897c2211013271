/*
 * Holds an ordered list of channel units on top of ChannelUnitCollectionCore and exposes it as a
 * typed array for XmlSerializer. Each listed unit subtype may appear as an element of that array,
 * and setting the array replaces the whole list in array order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    [XmlRoot("ChannelUnitSequenceCore", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class ChannelUnitSequenceCore : ChannelUnitCollectionCore
    {
        public ChannelUnitSequenceCore()
        {
        }

        public ChannelUnitSequenceCore(params ChannelUnit[] units)
            : base(units)
        {
        }

        protected ChannelUnitSequenceCore(ChannelUnitSequenceCore x)
            : base(x)
        {
        }

		[XmlArrayItem(typeof(VirtualCmu))]
		[XmlArrayItem(typeof(HpSmu))]
		[XmlArrayItem(typeof(MfCmu))]
		[XmlArrayItem(typeof(ScuuMfCmu))]
		[XmlArrayItem(typeof(MpSmu))]
		[XmlArrayItem(typeof(HrSmu))]
		[XmlArrayItem(typeof(VirtualSmu))]
		[XmlArrayItem(typeof(AsHrSmu))]
        public ChannelUnit[] ChannelUnits
        {
            get { return this.ToArray(); }
            // VerifyNoNullNoDup runs before Clear, so if it throws, the current contents stay
            // unchanged.
            set
            {
                VerifyNoNullNoDup(value);
                Clear();
                this.AddRange(value);
            }
        }

        public new ChannelUnit this[int index]
        {
            get { return base[index]; }
        }

        /// <summary>
        /// The copy goes through the protected copy constructor, so the clone holds whatever
        /// base(x) copies.
        /// </summary>
        public override object Clone()
        {
            return new ChannelUnitSequenceCore(this);
        }

        /// <summary>
        /// Hides the base ToArray with a typed version; the cast relies on base.ToArray(Type)
        /// returning an array of ChannelUnit.
        /// </summary>
        public new ChannelUnit[] ToArray() { return (ChannelUnit[])base.ToArray(typeof(ChannelUnit)); }

        public void Add(ChannelUnit unit) { base.Add(unit); }

        public void AddRange(ChannelUnit[] unit) { base.AddRange(unit); }
    }
}
