using System;
using System.Collections;
using System.Collections.Generic;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.InterOpModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// A set of N1258A selectors.
    /// </summary>
    public class MineZoSelectorSet : AutoMarshalByRefObject, IMineZoSelectorSet
    {
        #region IMineZoSelectorSet implementation
        /// <summary>Gets the element at the specified index.</summary>
        /// <param name="index">The zero-based index of the element to get.</param>
        /// <returns>
        /// <see cref="MineZoSelector"/> --- The element at the specified index.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Thrown when index is less than 0, or index is equal to or greater than System.Collections.CollectionBase.Count.
        /// </exception>
        IMineZoSelector IMineZoSelectorSet.this[int index]
        {
            // This explicit interface indexer returns the same element as the public indexer, with
            // the same range exceptions.
            get
            {
                return this[index];
            }
        }
        #endregion

        /// <summary>
        /// The list of selectors.
        /// </summary>
        private List<MineZoSelector> selectors;

        /// <summary>
        /// Initializes a new instance of the <see cref="MineZoSelectorSet"/> class.
        /// </summary>
        public MineZoSelectorSet()
        {
            // The list starts empty, so Count is 0 until Add is called.
            selectors = new List<MineZoSelector>();
        }

        #region Properties of Class
        /// <summary>Gets the number of elements actually contained in the<see cref="MineZoSelectorSet"/>.</summary>
        /// <returns>
        /// The number of elements actually contained in the<see cref="MineZoSelectorSet"/>.
        /// </returns>
        public int Count
        {
            get
            {
                // Count matches the number of successful Add calls, because nothing is ever
                // removed.
                return selectors.Count;
            }
        }

        /// <summary>Gets the element at the specified index.</summary>
        /// <param name="index">The zero-based index of the element to get.</param>
        /// <returns>
        /// <see cref="MineZoSelector"/> --- The element at the specified index.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Thrown when index is less than 0, or index is equal to or greater than System.Collections.CollectionBase.Count.
        /// </exception>
        public MineZoSelector this[int index]
        {
            get
            {
                // Indexes outside zero to Count minus one throw ArgumentOutOfRangeException from
                // the list.
                return selectors[index];
            }
        }
        #endregion

        #region Methods of Class
        /// <summary>
        /// Adds an <see cref="MineZoSelector"/> object.
        /// </summary>
        /// <param name="selector">The N1258A receiving the value.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when the specified object is null.
        /// </exception>
        public void Add(MineZoSelector selector)
        {
            // Null is rejected, so the indexers never return null. Duplicates are not checked, and
            // the same selector may be added more than once.
            Throw.ForNull(selector);

            this.selectors.Add(selector);
        }
        #endregion
    }
}
