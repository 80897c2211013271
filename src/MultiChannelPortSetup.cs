/*
 * Manages which instrument channel ports are connected and moves the hardware from one port
 * arrangement to the next. A PortSetupSequence of SMU and CMU port entries lists the wanted ports.
 * Smus and Cmus are cached filtered views of it, dropped whenever the sequence may change. Shift
 * compares the wanted ports with those kept by an earlier Retain, or with all configured ports
 * when nothing is kept. It then damps or inactivates idle ports, activates wanted ports and sets
 * up every entry. On a SetupException it damps the kept ports that were still wanted and rethrows.
 * SetDown, Retain and Stabilize act on the same ports, and each public operation starts by
 * presetting the sequence with Context.
 */
using System;
using System.Xml.Serialization;

using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Intrinsics.ServiceInterface;

using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;

using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

using Agilent.B1500.Nls;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives 
{    
    /// <summary>
    /// smus and cmus are built lazily from sequence. Every path that changes the sequence, or hands
    /// it out for change, resets them to null.
    /// </summary>
    [XmlRoot("MultiChannelPortSetup", Namespace="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class MultiChannelPortSetup : Setup, IMultiChannelPortSetup
    {
        #region Constructors

        public MultiChannelPortSetup() : this(new NullSetupContext()) {}
        public MultiChannelPortSetup(ISetupContext context) : this(context, new PortSetupSequence()) {}
        /// <summary>
        /// The given sequence is preset with the context. The filtered views start empty and are
        /// built on first use.
        /// </summary>
        protected MultiChannelPortSetup(ISetupContext context, PortSetupSequence sequence) : base(context)
        {
            Throw.ForNull(sequence);
            (this.sequence = sequence).Preset(context);
            this.smus = null;
            this.cmus = null;
        }
        /// <summary>
        /// The sequence is cloned and the views are left empty, so they are rebuilt from the cloned
        /// sequence.
        /// </summary>
        protected MultiChannelPortSetup(MultiChannelPortSetup x) : base(x)
        {
            this.sequence = (PortSetupSequence) x.sequence.Clone();
            this.smus = null;
            this.cmus = null;
        }
        #endregion

        #region Properties

        /// <summary>
        /// The two XmlArrayItem attributes let XmlSerializer round-trip a mixed array of SMU and
        /// CMU entries. The setter builds the sequence through the virtual CreateSequence and does
        /// not preset it; each operation's Preset does that later.
        /// </summary>
        [XmlArrayItem(typeof(CmuPortSetup))]
        [XmlArrayItem(typeof(SmuPortSetup))]
        public virtual ChannelUnitPortSetup[] SetupSequenceIO
        {
            get { return this.sequence.ToArray(); }
            set { this.sequence = CreateSequence(value); ClearExtractions();  }
        }

        [XmlIgnore()]
        IPortSetupSequence IMultiChannelPortSetup.Sequence
        {
            get { return this.sequence; }
        }
        [XmlIgnore()]
        public PortSetupSequence Sequence
        {
            // The caller may change the returned sequence, so the cached views are cleared in the
            // finally block.
            get { try { return this.sequence; } finally { ClearExtractions(); } }
        }

        [XmlIgnore()]
        public IPortSetupSequence Smus
        {
            get 
            {
                // Built once with SmuConformity and reused until ClearExtractions resets it.
                if (null != this.smus) return this.smus;

                return (this.smus = this.sequence.Extract(
                    new SmuConformity())); 
            }
        }
        [XmlIgnore()]
        public IPortSetupSequence Cmus
        {
            get
            {
                if (null != this.cmus) return this.cmus;

                return (this.cmus = this.sequence.Extract(
                    new CmuConformity()));
            }
        }
        #endregion

        #region Methods
        public override object Clone()
        {
            return new MultiChannelPortSetup(this);
        }

        #region Implements IMultiChannelPortSetup
        /// <summary>
        /// Adds only when no entry for the descriptor exists, so a repeated Add leaves both the
        /// sequence and the cached views unchanged.
        /// </summary>
        public void Add(IResourceDescriptor resDscr) 
        {
            if (0 > this.sequence.IndexOf(resDscr))
            {
                this.sequence.Add(resDscr);
                ClearExtractions();
            }
        }
        /// <summary>
        /// Removes only an entry that is present; otherwise nothing changes, the caches included.
        /// </summary>
        public void Remove(IChannelUnitPortSetup setup)
        {
            if (0 <= this.sequence.IndexOf(setup))
            {
                this.sequence.Remove(setup);
                ClearExtractions();
            }
        }
        public void Clear()
        {
            this.sequence.Clear();
            ClearExtractions();
        }
        #endregion        
        
        #region Implements Setup
        public override void Preset(ISetupContext context)
        {
            base.Preset(context);
            Preset();
        }
        #endregion
        /// <summary>
        /// GenericSetupException codes 203, 204 and 655 become HighVoltageBiasRetentionException,
        /// carrying Cuio.InterlockVth and the original exception as inner. Any other code is
        /// rethrown unchanged.
        /// </summary>
        public override void SetUp()
        {
            try 
            {
                Shift();
            }
            catch (GenericSetupException e)
            {
                switch (e.Code)
                {
                    case 203:
                    case 204:
                    case 655:
                           throw new HighVoltageBiasRetentionException(this.Context.Cuio.InterlockVth, e);
                }
                throw;
            }
        }

        #endregion

        #region Helpers
        /// <summary>
        /// Each hardware phase queues its commands, flushes them together and checks them with
        /// ThrowOnError. CloseQueue sits in a finally block, so the queue is closed even when a
        /// phase throws.
        /// </summary>
        public void Shift()
        {
            Preset();

            ChannelUnitPortCollection sequence = GetPortSequence();
            // Idle ports are the retained ports, or all configured ports when nothing is retained,
            // minus the wanted ones.
            ChannelUnitPortCollection idleSet = GetIdleSequence(sequence);
            // Collects retained ports that are wanted again; these are the ports damped in the
            // rollback.
            ChannelUnitPortCollection newSet = new ChannelUnitPortCollection();

            SelectorPortWrapperCollector selectorMap = this.Context.Configuration.Accessory.SelectorPortMapProvider.Create();
            #region >> UNWRAP. REMOVED FROM RETENTION
            if (0 < this.Context.Retention.Count)
            {
                ((ICommandWriter) this.Context.Cuio).OpenQueue();
                try
                {
                    int count = 0;
                    // Walks the retention from last to first. Retained ports that are now idle are
                    // damped; the others go into newSet. Example: retention [A, B, C] with B idle
                    // damps B and gives newSet [C, A].
                    for (int i = this.Context.Retention.Count; 0 < i; )
                    {
                        ChannelUnitPort port = this.Context.Retention[--i];
                        if (idleSet.Contains(port))
                        {
                            selectorMap.Wrap(port).Damp(this.Context.Cuio);
                            ++count;
                            continue;
                        }
                        newSet.Add(port);
                    }

                    ((ICommandWriter) this.Context.Cuio).FlushQueue();
                    // Errors are checked only when at least one damp command was queued.
                    if (0 < count) this.ThrowOnError();

                    // The retention is cleared before the new setup is tried, so it stays empty
                    // even if a later step fails.
                    this.Context.Retention.Clear();
                }
                finally { ((ICommandWriter) this.Context.Cuio).CloseQueue(); }
            }
            #endregion

            try 
            {
                #region >>> UNWRAP. INSPECTION + DEACTIVATE
                // Every idle port, including the retained ones damped above, is inactivated before
                // any wanted port is activated.
                if (0 < idleSet.Count)
                {
                    ((ICommandWriter) this.Context.Cuio).OpenQueue();
                    try 
                    {
                        for (int i = 0; i < idleSet.Count; i++)
                            selectorMap.Wrap(idleSet[i]).Inactivate(this.Context.Cuio);

                        ((ICommandWriter) this.Context.Cuio).FlushQueue();
                        this.ThrowOnError();
                    }
                    finally { ((ICommandWriter) this.Context.Cuio).CloseQueue(); }
                }
                #endregion

                #region >>> PROVIDE ENSURES
                ((ICommandWriter) this.Context.Cuio).OpenQueue();
                try 
                {
                    // Wanted ports are activated in sequence order.
                    for (int i = 0; i < sequence.Count; i++)
                        selectorMap.Wrap(sequence[i]).Activate(this.Context.Cuio);

                    ((ICommandWriter) this.Context.Cuio).FlushQueue();
                    this.ThrowOnError();
                }
                finally { ((ICommandWriter) this.Context.Cuio).CloseQueue(); }
                #endregion

                #region >>> WRAP. PROVIDE FORCES + RETENTION
                // Each entry's own SetUp writes its settings, and one ThrowOnError then checks
                // them all.
                for (int i = 0; i < this.sequence.Count; i++)
                    this.sequence[i].SetUp();

                this.ThrowOnError();
                #endregion
            }
            catch (SetupException e)
            {
                #region >>>> ROLLBACK + THROW
                ((ICommandWriter) this.Context.Cuio).OpenQueue();
                try 
                {
                    // Damps newSet from its end, which restores the original retention order:
                    // newSet [C, A] damps A, then C.
                    int count = newSet.Count;
                    while (0 < count)
                        selectorMap.Wrap(newSet[--count]).Damp(this.Context.Cuio);

                    ((ICommandWriter) this.Context.Cuio).FlushQueue();
                    // Waits for zero only when no configured port is still biased.
                    if (false == ChannelUnitPort.IsBiased(this.Context.Configuration.Ports.ToArray()))
                        this.Context.Cuio.WaitForZero();

                    return;
                }
                finally 
                { 
                    ((ICommandWriter) this.Context.Cuio).CloseQueue();
                    // The finally block rethrows the caught SetupException, so after a rollback
                    // Shift always ends with that exception.
                    throw e;
                }
                #endregion
            }
        }
        /// <summary>
        /// Damps the wanted ports in reverse sequence order. A channel without a configured port
        /// gets a new ChannelUnitPort so it can still be damped.
        /// </summary>
        public void SetDown()
        {
            Preset();

            ChannelUnitPortMap portMap = this.Context.Configuration.Ports;

            SelectorPortWrapperCollector selectorMap = this.Context.Configuration.Accessory.SelectorPortMapProvider.Create();
            for (int i = this.sequence.Count; 0 < i; )
            {
                ChannelUnit channelUnit = GetChannelUnit(this.sequence[--i].ResDscr);

                ChannelUnitPort channelUnitPort = portMap[channelUnit.Channel];
                if (null == channelUnitPort) 
                    channelUnitPort = new ChannelUnitPort(channelUnit);

                selectorMap.Wrap(channelUnitPort).Damp(this.Context.Cuio);
            }
        }
        /// <summary>
        /// Replaces any earlier retention with the wanted ports in sequence order. Shift later
        /// reads this list back from its end.
        /// </summary>
        public void Retain()
        {
            Preset();

            ChannelUnitPortMap portMap = this.Context.Configuration.Ports;

            this.Context.Retention.Clear();
            for (int i = 0; i < this.sequence.Count; i++)
            {
                ChannelUnit channelUnit = GetChannelUnit(this.sequence[i].ResDscr);

                ChannelUnitPort channelUnitPort = portMap[channelUnit.Channel];
                this.Context.Retention.Add((null == channelUnitPort) ? 
                    new ChannelUnitPort(channelUnit) : channelUnitPort);
            }
        }        

        /// <summary>
        /// Records whether any configured port was biased before changing anything. It then
        /// stabilizes the wanted ports in reverse order, waits for zero only when none were biased,
        /// resumes the configured ports that are not wanted, and finally waits for completion.
        /// </summary>
        public void Stabilize()
        {
            Preset();

            ChannelUnitPortMap portMap = this.Context.Configuration.Ports;
            // Copy of all configured ports. Wanted ones are set to null below, so only the others
            // are resumed.
            ChannelUnitPort[] idleSet = this.Context.Configuration.Ports.ToArray();

            bool anyBiased = ChannelUnitPort.IsBiased(idleSet);

            SelectorPortWrapperCollector selectorMap = this.Context.Configuration.Accessory.SelectorPortMapProvider.Create();
            for (int i = this.sequence.Count; 0 < i; )
            {
                ChannelUnit channelUnit = GetChannelUnit(this.sequence[--i].ResDscr);

                ChannelUnitPort channelUnitPort = portMap[channelUnit.Channel];
                if (null == channelUnitPort) 
                    channelUnitPort = new ChannelUnitPort(channelUnit);
                else 
                    idleSet[Array.IndexOf(idleSet, channelUnitPort)] = null;

                selectorMap.Wrap(channelUnitPort).Stabilize(this.Context.Cuio);
            }

            if (false == anyBiased)
                this.Context.Cuio.WaitForZero();

            for (int i = 0; i < idleSet.Length; i++)
                if (null != idleSet[i]) selectorMap.Wrap(idleSet[i]).Resume(this.Context.Cuio);

            WaitForCompletion();
        }                
        /// <summary>
        /// Subclasses may override this to build a derived sequence type from deserialized entries.
        /// </summary>
        protected virtual PortSetupSequence CreateSequence(ChannelUnitPortSetup[] setups)
        {
            return new PortSetupSequence(setups);
        }
        private void Preset()
        {
            this.sequence.Preset(Context);
        }
        private void ClearExtractions()
        {
            this.smus = null;
            this.cmus = null;
        }

        /// <summary>
        /// An ArgumentOutOfRangeException from MapInCtxt becomes InvalidResourceDescriptorException
        /// naming the descriptor.
        /// </summary>
        private ChannelUnit GetChannelUnit(IResourceDescriptor resDscr)
        {
            try 
            {
                return MapInCtxt(resDscr);
            }
            catch (ArgumentOutOfRangeException)
            {
                throw new InvalidResourceDescriptorException(resDscr);
            }
        }
        /// <summary>
        /// Keeps sequence order. A channel without a configured port gets a new ChannelUnitPort.
        /// </summary>
        private ChannelUnitPortCollection GetPortSequence()
        {
            ChannelUnitPortMap portMap = this.Context.Configuration.Ports;
            ChannelUnitPortCollection portCollection = new ChannelUnitPortCollection();
            for (int i = 0; i < this.sequence.Count; i++)
            {
                ChannelUnit channelUnit = GetChannelUnit(this.sequence[i].ResDscr);

                ChannelUnitPort channelUnitPort = portMap[channelUnit.Channel];
                portCollection.Add((null == channelUnitPort) ? 
                    new ChannelUnitPort(channelUnit) : channelUnitPort);
            }
            return portCollection;
        }
        /// <summary>
        /// For each wanted port, the first matching entry is removed; wanted ports absent from the
        /// base set are ignored.
        /// </summary>
        private ChannelUnitPortCollection GetIdleSequence(ChannelUnitPortCollection ports)
        {
            ChannelUnitPortCollection idleSet = new ChannelUnitPortCollection(
                (0 < this.Context.Retention.Count) ? 
                this.Context.Retention.ToArray() : this.Context.Configuration.Ports.ToArray());

            for (int i = 0; i < ports.Count; i++)
            {
                int index = idleSet.IndexOf(ports[i]);
                if (0 > index) continue;
                idleSet.RemoveAt(index);
            }

            return idleSet;
        }
        /// <summary>
        /// Predicates passed to Extract to build the Smus and Cmus views.
        /// </summary>
        protected class SmuConformity : SetupSequence.IPredicate
        {
            public bool Test(Setup x)
            {
                return x is SmuPortSetup;
            }
        }
        protected class CmuConformity : SetupSequence.IPredicate
        {
            public bool Test(Setup x)
            {
                return x is CmuPortSetup;
            }
        }
        #endregion

        #region Fields
        private PortSetupSequence sequence;
        private PortSetupSequence smus;
        private PortSetupSequence cmus;
        #endregion
    }
}
