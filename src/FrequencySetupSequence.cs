/*
 * Holds an ordered list of CmuFrequencySetup items on top of SetupSequence and gives the
 * IFrequencySetupSequence interface typed access to it. The limits 1 and 20 are exposed through
 * MinCount and MaxCount, and Remove refuses to go below the lower one. Interface-typed arguments
 * are converted to Setup with as before they reach the base methods. SequenceIO and XmlRoot serve
 * XML serialization. MaxFrequencySetup and MinFrequencySetup sort a clone with SetupComparer and
 * take its last or first element.
 */
using System;
using System.Collections;

using InterOp = Agilent.B1500.InterOpModels.TalroBex;
using Generic = Agilent.B1500.Instrumentation.Models.Generic;
using TalroBex = Agilent.B1500.Instrumentation.Models.TalroBex;

using modulePrimitive = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using exProvider = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using exIntrinsic = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;
using Agilent.B1500.DataModels.ServiceInterface;
using System.Xml.Serialization;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Sequence of multiple CMU frequency setups. 1 to 20 setups.
    /// </summary>
    /// <seealso cref="CmuFrequencySetup"/>
    [XmlRoot("FrequencySetupSequence", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class FrequencySetupSequence : SetupSequence, modulePrimitive.IFrequencySetupSequence
    {
        public class SetupComparer : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                System.IComparable p = x as System.IComparable;
                System.IComparable q = y as System.IComparable;

                // Both items must implement IComparable; a null or non-comparable item throws
                // ArgumentException. Otherwise the order is whatever x's CompareTo defines.
                if (p == null || q == null) throw new ArgumentException();

                return p.CompareTo(q);
            }
        }

        #region public methods

        public FrequencySetupSequence() : base() { }

        public FrequencySetupSequence(CmuFrequencySetup[] setups) : base(setups) { }

        protected FrequencySetupSequence(FrequencySetupSequence x) : base(x) { }

        #endregion

        #region public members

        [XmlIgnore]
        public int MaxCount { get { return maxCount; } }

        [XmlIgnore]
        public int MinCount { get { return minCount; } }

        [XmlArrayItem(typeof(CmuFrequencySetup))]
        public CmuFrequencySetup[] SequenceIO
        {
            // Serialization reads the setups as a typed array in sequence order.
            get { return ToArray(); }
            // The setter appends the deserialized setups to any already present rather than
            // replacing them.
            set { this.AddRange(value); }
        }

        [System.Xml.Serialization.XmlIgnore]
        exProvider.ICmuFrequencySetup exProvider.IFrequencySetupSequence.this[int index]
        {
            get { return this[index]; }
        }

        public new CmuFrequencySetup this[int index]
        {
            // Casts the base element; an element that is not a CmuFrequencySetup throws
            // InvalidCastException.
            get { return (CmuFrequencySetup)base[index]; }
        }

        [XmlIgnore]
        public CmuFrequencySetup MaxFrequencySetup
        {
            get
            {
                // Sorting happens on the clone, so this sequence keeps its order. After the
                // ascending sort, the last element is the largest by CompareTo.
                FrequencySetupSequence temp = (FrequencySetupSequence)this.Clone();
                temp.Sort(new FrequencySetupSequence.SetupComparer());
                return temp[temp.Count - 1];
            }
        }

        [XmlIgnore]
        public CmuFrequencySetup MinFrequencySetup
        {
            get
            {
                // Uses the same clone-and-sort as MaxFrequencySetup but takes the first element
                // instead.
                FrequencySetupSequence temp = (FrequencySetupSequence)this.Clone();
                temp.Sort(new FrequencySetupSequence.SetupComparer());
                return temp[0];
            }
        }

        public override object Clone()
        {
            return new FrequencySetupSequence(this);
        }

        public int IndexOf(exProvider.ICmuFrequencySetup setup)
        {
            // An argument that is not a Setup becomes null through as before it reaches the base
            // IndexOf.
            return base.IndexOf(setup as Setup);
        }

        /// <summary>
        /// Inserts a new setup at the specified position.
        /// </summary>
        /// <param name="index">Specify the insert position.</param>
        /// <returns>Returns the new setup inserted.</returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// The specified position is invalid.
        /// </exception>
        /// <remarks>
        /// Use <see cref="MaxCount"/> property and
        /// do not call this method if the number of setups reaches the maximum.
        /// </remarks>
        public CmuFrequencySetup Insert(int index)
        {
            CmuFrequencySetup setup = new CmuFrequencySetup();
            // The new default setup is placed at index, and later setups shift back by one.
            if (setup != null) this.Insert(index, setup);
            return setup;
        }

        /// <summary>
        /// Adds a new setup.
        /// </summary>
        /// <returns>Returns the new setup added.</returns>
        /// <exception cref="InvalidOperationException">
        /// The number of setups reaches the maximum.
        /// </exception>
        /// <remarks>
        /// Use <see cref="MaxCount"/> property and 
        /// do not call this method if the number of setups reaches the maximum.
        /// </remarks>
        public virtual exProvider.ICmuFrequencySetup Add()
        {
            CmuFrequencySetup setup = new CmuFrequencySetup();
            if (setup != null) this.Add(setup);
            return setup;
        }

        public void AddRange(CmuFrequencySetup[] setups)
        {
            base.AddRange(setups);
        }

        public int Move(exProvider.ICmuFrequencySetup setup, int step)
        {
            return base.Move(setup as Setup, step);
        }

        public void Remove(exProvider.ICmuFrequencySetup setup)
        {
            // With only one setup left, this throws InvalidOperationException before the base
            // removal runs, so this method never takes the count below minCount.
            if (Count == minCount) throw new System.InvalidOperationException();
            base.Remove(setup as Setup);
        }

        public double[] GetFrequencyArray()
        {
            double[] frequencies = new double[Count];

            for (int i = 0; i < frequencies.Length; i++)
            {
                // Copies each setup's Frequency.Value in sequence order; an empty sequence yields
                // an empty array.
                frequencies[i] = this[i].Frequency.Value;
            }

            return frequencies;
        }

        #endregion

        #region private methods

        private CmuFrequencySetup[] ToArray()
        {
            return (CmuFrequencySetup[])ToArray(typeof(CmuFrequencySetup));
        }

        #endregion

        #region private members

        private const int maxCount = 20;
        private const int minCount = 1;

        #endregion
    }
}
