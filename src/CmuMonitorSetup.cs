/*
 * Base class for CMU monitor setups. It keeps the CMU descriptor and resolves it to a Cmu through
 * SecureCmu, and the result is cached. The unit is resolved when the descriptor is set, on Preset,
 * or lazily on first access. It is exposed to the base class as the channel unit and resource
 * descriptor.
 */
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.AgB220xA.Primitives;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    [XmlRoot("CmuMonitorSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public abstract class CmuMonitorSetup : ChannelUnitMonitorSetup, ICmuMonitorSetup
    {
        #region Construction
        public CmuMonitorSetup()
            : this(new NullSetupContext(), CmuDescriptor.CreateVirtual())
        { }

        public CmuMonitorSetup(ISetupContext context, CmuDescriptor cmuDscr)
            : base(context)
        {
            // A null descriptor is rejected. The Cmu is not resolved yet, so GetCmu resolves it on
            // first use.
            this.cmuDscr = Verify.NotNull<CmuDescriptor>(cmuDscr);
            this.cmu = null;
        }

        protected CmuMonitorSetup(CmuMonitorSetup x)
            : base(x)
        {
            // The descriptor is cloned, but the resolved Cmu is shared with the source.
            this.cmuDscr = x.cmuDscr.Clone();
            this.cmu = x.cmu;
        }
        #endregion

        #region ICmuMonitorSetup Members
        [XmlIgnore]
        ICmuDescriptor ICmuMonitorSetup.CmuDscr { get { return cmuDscr; } }

        public CmuDescriptor CmuDscr
        {
            get { return cmuDscr; }
            // The descriptor is stored before SecureCmu runs, and the unit is then resolved
            // eagerly.
            set { this.cmu = SecureCmu(cmuDscr = Verify.NotNull<CmuDescriptor>(value)); }
        }

        [XmlIgnore]
        public Cmu Cmu
        {
            get { return GetCmu(); }
        }
        #endregion

        #region IChannelUnitMonitorSetup Overridables
        public override void Preset(ISetupContext context)
        {
            // The base preset runs first and the Cmu is then resolved again, so a cached unit from
            // before the preset is replaced.
            base.Preset(context);
            Preset();
        }
        #endregion

        #region Protected Members
        protected Cmu GetCmu()
        {
            // Once a unit is cached, later calls return it until CmuDscr is set or Preset runs.
            if (cmu != null)
            {
                return cmu;
            }
            return cmu = SecureCmu(cmuDscr);
        }
        #endregion

        #region ChannelUnitMonitorSetup Overridables
        protected override ChannelUnit GetChannelUnit()
        {
            return this.Cmu;
        }

        protected override ResourceDescriptor GetResDscr()
        {
            return CmuDscr;
        }
        #endregion

        #region Private Members
        private void Preset()
        {
            cmu = SecureCmu(cmuDscr);
        }

        private CmuDescriptor cmuDscr;
        private Cmu cmu;
        #endregion
    }
}
