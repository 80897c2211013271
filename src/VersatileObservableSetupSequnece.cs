using System;
using System.Diagnostics.CodeAnalysis;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Sequence of <see cref="VersatileObservableSetup"/> instances.
    /// </summary>
    public class VersatileObservableSetupSequnece : SetupSequence, IVersatileObservableSetupSequnece
    {
        /// <summary>
        /// Setups hold a delegate to this sequence's QueryCandidates, which reads the field on each
        /// call, so a later SetCandidatesQuery here reaches every setup bound to it.
        /// </summary>
        public delegate ResourceDescriptorSet CandidatesQuery();

        private CandidatesQuery queryCandidates;

        /// <summary>
        /// Initializes a instance of the <see cref="VersatileObservableSetupSequnece"/> class.
        /// </summary>
        public VersatileObservableSetupSequnece()
        {
            this.queryCandidates = new CandidatesQuery(Fallback);
        }

        /// <summary>
        /// Initializes a instance of the <see cref="VersatileObservableSetupSequnece"/> class.
        /// </summary>
        /// <param name="setups">The initial data.</param>
        public VersatileObservableSetupSequnece(VersatileObservableSetup[] setups)
            : base(setups)
        {
            this.queryCandidates = new CandidatesQuery(Fallback);

            // Binds each given setup to this sequence, replacing any query it had.
            for (int i = 0; i < this.Count; i++)
            {
                (base[i] as VersatileObservableSetup).SetCandidatesQuery(new VersatileObservableSetup.CandidatesQuery(this.QueryCandidates));
            }
        }

        /// <summary>
        /// Initializes a instance of the <see cref="VersatileObservableSetupSequnece"/> class.
        /// </summary>
        /// <param name="x">The instance to be copied.</param>
        protected VersatileObservableSetupSequnece(VersatileObservableSetupSequnece x)
            : base(x)
        {
            this.queryCandidates = x.queryCandidates;

            // Rebinds the copy's setups to the new sequence instead of the source.
            for (int i = 0; i < this.Count; i++)
            {
                (base[i] as VersatileObservableSetup).SetCandidatesQuery(new VersatileObservableSetup.CandidatesQuery(this.QueryCandidates));
            }
        }

        /// <summary>
        /// Gets maximum number of setups that can be added to this sequence.
        /// </summary>
        /// <value>The maximum number of setups.</value>
        public int MaxCount
        {
            get
            {
                // Either int.MaxValue or 0: unlimited when at least one SMU or CMU candidate
                // exists, otherwise none.
                ResourceDescriptorSet units = this.QueryCandidates();
                for (int i = 0; i < units.Count; i++)
                {
                    if (units[i] is SmuDescriptor || units[i] is CmuDescriptor)
                    {
                        return int.MaxValue;
                    }
                }

                return 0;
            }
        }

        IVersatileObservableSetup IVersatileObservableSetupSequnece.this[int index]
        {
            get
            {
                return this[index];
            }
        }

        /// <summary>
        /// Gets the element at the index.
        /// </summary>
        /// <param name="index">The index of the element.</param>
        /// <returns>The setup.</returns>
        public new VersatileObservableSetup this[int index]
        {
            get
            {
                return (VersatileObservableSetup)base[index];
            }
        }

        IVersatileObservableSetup IVersatileObservableSetupSequnece.Add()
        {
            return this.Add();
        }

        /// <summary>
        /// Adds a new setup.
        /// </summary>
        /// <returns>
        /// A new instance of the <see cref="VersatileObservableSetup"/> class.
        /// </returns>
        public VersatileObservableSetup Add()
        {
            // The unit picks the type, whose DefaultName prefixes the new name. Count is read
            // before the setup is added, giving a one-based position. For example, with two setups
            // and a CMU first among the candidates, the name is "Freq3".
            ResourceDescriptor unit = this.GetNextResource();
            VersatileObservableSetup setup = this.CreateSetup(unit);
            setup.SetCandidatesQuery(new VersatileObservableSetup.CandidatesQuery(this.QueryCandidates));
            setup.Name = setup.Type.DefaultName + (this.Count + 1);
            this.Add(setup);
            return setup;
        }

        /// <summary>
        /// Removes the specified setup.
        /// </summary>
        /// <param name="setup">The setup to be removed.</param>
        /// <example>
        /// <para>Acquire the collection of versatile observables and remove the first item: </para>
        /// <code source="Examples/CS_Primitives_ASnippets.cs" region="Snippet_Primitives_VersatileObservableSetupSequnece_Remove_0" language="CS" />
        /// </example>
        public void Remove(IVersatileObservableSetup setup)
        {
            base.Remove(setup as Setup);
        }

        /// <summary>
        /// Copies to an one dimensional array.
        /// </summary>
        /// <returns>A newly copied one dimensional array.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods", Justification = "To be compatible with version 6.2.")]
        public VersatileObservableSetup[] ToArray()
        {
            return (VersatileObservableSetup[])base.ToArray(typeof(VersatileObservableSetup));
        }

        /// <summary>
        /// Makes a shallow or deep copy of the object.
        /// </summary>
        /// <returns>A new copy of the <see cref="VersatileObservableSetupSequnece"/> object.</returns>
        public override object Clone()
        {
            return new VersatileObservableSetupSequnece(this);
        }

        public void SetCandidatesQuery(CandidatesQuery value)
        {
            // A null argument restores the empty fallback, so the query is never null.
            this.queryCandidates = value == null ? new CandidatesQuery(Fallback) : value;
        }

        /// <summary>
        /// Create an instance of the <see cref="VersatileObservableSetup"/> class.
        /// </summary>
        /// <param name="unit">The observable SMU/CMU resource.</param>
        /// <returns>A newly created setup.</returns>
        protected virtual VersatileObservableSetup CreateSetup(ResourceDescriptor unit)
        {
            return new VersatileObservableSetup(unit);
        }

        /// <summary>
        /// Returns the first SMU or CMU in candidate order. With none, it returns a virtual SMU, so
        /// Add still succeeds when MaxCount is 0.
        /// </summary>
        private ResourceDescriptor GetNextResource()
        {
            var units = this.QueryCandidates();
            for (int i = 0; i < units.Count; i++)
            {
                if (units[i] is SmuDescriptor || units[i] is CmuDescriptor)
                {
                    return units[i];
                }
            }

            return SmuDescriptor.CreateVirtual();
        }

        private ResourceDescriptorSet QueryCandidates()
        {
            return this.queryCandidates();
        }

        private static ResourceDescriptorSet Fallback()
        {
            return new ResourceDescriptorSet();
        }
    }
}
