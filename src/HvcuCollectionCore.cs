using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface.Platform;
using System;
using System.Xml.Serialization;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Implements keeper of Agilent B1514A model collection.
    /// </summary>
    [XmlRoot("HvcuCollectionCore", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class HvcuCollectionCore : ChannelUnitCollectionCore
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public HvcuCollectionCore()
        {
        }
        protected HvcuCollectionCore(HvcuCollectionCore x) : base(x)
        {
        }

        /// <summary>
        /// Gets/sets the model collection.
        /// </summary>
        /// <exception cref="ArgumentNullException">set value is <c>null</c></exception>
        /// <exception cref="ArgumentException">set value contains a <c>null</c></exception>
        /// <exception cref="DuplicateException">set value contains a duplication</exception>
        public Hvcu[] Hvcus
        {
            get
            {
                return ToArray();
            }
            set
            {
                // Checked before Clear, so a bad value leaves the current contents intact.
                VerifyNoNullNoDup(value);
                Clear();
                AddRange(value);
            }
        }
        /// <summary>
        /// Gets the element by the given index.
        /// </summary>
        public Hvcu this[int index]
        {
            get
            {
                // The cast holds because only Add(Hvcu) and the Hvcus setter add elements.
                return (Hvcu)base[index];
            }
        }
        public override object Clone()
        {
            // Copy constructor used so the clone keeps this derived type.
            return new HvcuCollectionCore(this);
        }
        public Hvcu[] ToArray()
        {
            return (Hvcu[])ToArray(typeof(Hvcu));
        }
        public void Add(Hvcu unit)
        {
            base.Add(unit);
        }
    }
}
