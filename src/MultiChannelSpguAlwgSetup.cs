/*
 * Base setup for multi-channel Spgu Alwg operation; by itself it does nothing, because Count is 0.
 * Subclasses supply Count, Inspect, Align and SetupWaveform. When Count is nonzero, SetUp
 * inspects, writes a Sim command in Alwg mode to Context.Cuio and then calls SetupWaveform.
 */
using System;
using System.Xml.Serialization;

using Agilent.B1500.DataModels;

using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

using Agilent.B1500.Nls;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives 
{
    public class MultiChannelSpguAlwgSetup : Setup, IMultiChannelSpguAlwgSetup
    {
        #region Constructors

        public MultiChannelSpguAlwgSetup() : this(new NullSetupContext()) {}
        public MultiChannelSpguAlwgSetup(ISetupContext context) : base(context) {}
        protected MultiChannelSpguAlwgSetup(MultiChannelSpguAlwgSetup x) : base(x) {}
        #endregion

        #region Properties

        /// <summary>
        /// Zero here, so SetUp returns before writing anything. An override returning a nonzero
        /// count enables the command path.
        /// </summary>
        public virtual int Count { get { return 0; } }
        #endregion

        #region Methods

        #region Implements Setup
        public override object Clone()
        {
            return new MultiChannelSpguAlwgSetup(this);
        }

        public override void Preset(ISetupContext context)
        {
            base.Preset(context);
        }
        #endregion

        #region Implements IMultiChannelSpguAlwgSetup
        public virtual void Align(MultiChannelBiasSetup bias) {}
        public virtual void Inspect() {}
        #endregion

        #region Overrides Setup
        /// <summary>
        /// Inspect runs before the Sim command is written, so a failing check sends nothing to the
        /// instrument.
        /// </summary>
        public override void SetUp()
        {
            if (0 == this.Count) return;

            Inspect();

            Sim sim = new Sim(); sim.Mode = SpguOperationMode.Alwg;
            ((ICommandWriter) this.Context.Cuio).Write(sim);

            SetupWaveform();
        }
        #endregion

        #region Virtuals and templated methods

        /// <summary>
        /// Called after the Sim command has been written; empty here.
        /// </summary>
        protected virtual void SetupWaveform() {}
        #endregion
        #endregion
    }
}
