using Agilent.B1500.Instrumentation.Bus.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Intrinsics.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    ///     Sequence of ChannelUnitPortSetup objects.
    /// </summary>
    public class PortSetupSequence : SetupSequence, IPortSetupSequence
    {
        /// <summary>
        ///     An inner class for equality operations.
        /// </summary>
        public class ResourceEquality : IPredicate
        {
            private readonly IResourceDescriptor key;

            /// <summary>
            ///     Constructor.
            /// </summary>
            /// <param name="key">The key for extraction.</param>
            public ResourceEquality(IResourceDescriptor key)
            {
                this.key = key;
            }

            #region IPredicate Members

            /// <inheritdoc cref="IPredicate.Test(Setup)" />
            public bool Test(Setup x)
            {
                var c = x as ChannelUnitPortSetup;
                // Entries that are not ChannelUnitPortSetup never match, so a mixed sequence is
                // filtered without a cast failure.
                return null != c && c.ResDscr.Equals(key);
            }

            #endregion
        }

        /// <summary>
        /// Shared, not copied, by the copy constructor, so clones create new setups with the same
        /// providers.
        /// </summary>
        private ChannelUnitPortSetupProviderSet providers;

        /// <summary>
        ///     Default constructor.
        /// </summary>
        public PortSetupSequence()
            : this(new ChannelUnitPortSetupProviderSet())
        {
        }

        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="setups">An array of ChannelUnitPortSetup objects.</param>
        public PortSetupSequence(ChannelUnitPortSetup[] setups)
            : this(setups, new ChannelUnitPortSetupProviderSet())
        {
        }

        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="providers">A provider that makes ChannelUnitPortSetup objects.</param>
        protected PortSetupSequence(ChannelUnitPortSetupProviderSet providers)
        {
            Throw.ForNull(providers);
            this.providers = providers;
        }

        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="setups">An array of ChannelUnitPortSetup objects.</param>
        /// <param name="providers">A provider that makes ChannelUnitPortSetup objects.</param>
        protected PortSetupSequence(ChannelUnitPortSetup[] setups, ChannelUnitPortSetupProviderSet providers)
            : base(setups)
        {
            Throw.ForNull(providers);
            this.providers = providers;
        }

        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="x"></param>
        protected PortSetupSequence(PortSetupSequence x)
            : base(x)
        {
            // The provider set is shared between the copy and the source.
            providers = x.providers;
        }

        #region IPortSetupSequence Members

        IChannelUnitPortSetup IPortSetupSequence.this[int index]
        {
            get { return this[index]; }
        }

        /// <summary>
        ///     Gets the ChannelUnitPortSetup object at the specified index.
        /// </summary>
        public new ChannelUnitPortSetup this[int index]
        {
            // The cast throws if an element of another Setup type was added through the base
            // class.
            get { return (ChannelUnitPortSetup) base[index]; }
        }

        /// <inheritdoc/>
        public override object Clone()
        {
            return new PortSetupSequence(this);
        }

        /// <summary>
        ///     Determines the total index of the specified ChannelUnitPortSetup object in the PortSetupSequence object.
        /// </summary>
        /// <param name="setup">The ChannelUnitPortSetup to locate in the PortSetupSequence object.</param>
        /// <returns>The total index of specified ChannelUnitPortSetup in the PortSetupSequence object.</returns>
        public int IndexOf(IChannelUnitPortSetup setup)
        {
            return IndexOf(setup as Setup);
        }

        /// <summary>
        ///     Determines the total index of the specified resource descriptor in the PortSetupSequence object.
        /// </summary>
        /// <param name="resDscr">The resource descriptor of the ChannelUnitPortSetup to locate in the PortSetupSequence object.</param>
        /// <returns>The total index of specified resource descriptor in the PortSetupSequence object.</returns>
        public int IndexOf(IResourceDescriptor resDscr)
        {
            return IndexOf(new ResourceEquality(resDscr));
        }

        /// <summary>
        ///     Inserts a new ChannelUnitPortSetup object into the PortSetupSequence object.
        /// </summary>
        /// <param name="index">The index at which the item should be inserted.</param>
        /// <param name="resDscr">The resource descriptor of the new item to be inserted in the PortSetupSequence object.</param>
        /// <returns>A new ChannelUnitPortSetup object based on specified resource descriptor.</returns>
        /// <exception cref="OfflineOperationException">This device is unreachable because the device was turned off.</exception>
        public ChannelUnitPortSetup Insert(int index, IResourceDescriptor resDscr)
        {
            Throw.ForNull(resDscr);
            // A null result means the provider could not make a setup for this descriptor; nothing
            // is inserted and null is returned to the caller.
            ChannelUnitPortSetup set = providers.Create(Context, resDscr);

            if (null != set)
            {
                Insert(index, set);
            }
            return set;
        }

        /// <summary>
        ///     Adds a new ChannelUnitPortSetup object into the PortSetupSequence object.
        /// </summary>
        /// <param name="resDscr">The resource descriptor of the new item to be inserted in the PortSetupSequence object.</param>
        /// <returns>A new ChannelUnitPortSetup object based on specified resource descriptor.</returns>
        /// <exception cref="OfflineOperationException">This device is unreachable because the device was turned off.</exception>
        public ChannelUnitPortSetup Add(IResourceDescriptor resDscr)
        {
            Throw.ForNull(resDscr);
            ChannelUnitPortSetup set = providers.Create(Context, resDscr);

            if (null != set)
            {
                Add(set);
            }
            return set;
        }

        /// <summary>
        ///     Adds a range of new ChannelUnitPortSetup object into the PortSetupSequence object.
        /// </summary>
        /// <param name="resDscrs">The resource descriptor set.</param>
        /// <exception cref="OfflineOperationException">This device is unreachable because the device was turned off.</exception>
        public void AddRange(IResourceDescriptorSet resDscrs)
        {
            Throw.ForNull(resDscrs);
            // All setups are created first so the sequence gains either the whole range or
            // nothing.
            var setups = new ChannelUnitPortSetup[resDscrs.Count];
            for (int i = 0; i < setups.Length; i++)
            {
                setups[i] = providers.Create(Context, resDscrs[i]);
                if (null == setups[i])
                {
                    // On the first descriptor without a provider the method returns silently,
                    // leaving the sequence unchanged and discarding setups already created.
                    return;
                }
            }
            AddRange(setups);
        }

        /// <summary>
        ///     Moves the specified ChannelUnitPortSetup object for the specified number(step) of positions.
        ///     on the PortSetupSequence.
        /// </summary>
        /// <param name="setup">The ChannelUnitPortSetup object to location in the PortSetupSequence.</param>
        /// <param name="step">The step to move on the PortSetupSequence object.  Can be minus.</param>
        /// <returns></returns>
        public int Move(IChannelUnitPortSetup setup, int step)
        {
            return Move(setup as Setup, step);
        }

        /// <summary>
        ///     Removes a ChannelUnitPortSetup object from the PortSetupSequence object.
        /// </summary>
        /// <param name="setup">The ChannelUnitPortSetup to remove.</param>
        /// <exception cref="ArgumentNullException">setup cannot be null.</exception>
        /// <exception cref="ArgumentException">The specified ChannelUnitPortSetup does not exist.</exception>
        public void Remove(IChannelUnitPortSetup setup)
        {
            Remove(setup as Setup);
        }

        /// <summary>
        ///     Converts the PortSetupSequence to an array of ChannelUnitPortSetup.
        /// </summary>
        /// <returns>An array of ChannelUnitPortSetup.</returns>
        public ChannelUnitPortSetup[] ToArray()
        {
            return (ChannelUnitPortSetup[]) ToArray(typeof (ChannelUnitPortSetup));
        }

        /// <summary>
        ///     Creates a shallow copy by extraction.
        /// </summary>
        /// <param name="predicate">The predicate by which </param>
        /// <returns>A shallow copy.</returns>
        public PortSetupSequence Extract(IPredicate predicate)
        {
            Throw.ForNull(predicate);
            // The result holds the same setup objects as this sequence, not copies, and uses a
            // fresh default provider set.
            var dest = new PortSetupSequence();
            for (int i = 0; i < Count; i++)
            {
                if (predicate.Test(this[i]))
                {
                    dest.Add(this[i]);
                }
            }
            return dest;
        }

        #endregion
    }
}
