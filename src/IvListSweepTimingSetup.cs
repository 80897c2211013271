/*
 * Keeps list sweep timing in one intrinsic object, which is either the staircase variant or the
 * pulse variant, and forwards hold, delay and scalar delay settings and counts to it. Setting
 * Pulsed swaps the variant by building the other type from the current one, so later reads and
 * writes reach the new object. Step turns a list index into a command. SetUp only inspects the
 * intrinsic and writes nothing.
 */
using System.Xml.Serialization;

using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    [XmlRoot("IvListSweepTimingSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class IvListSweepTimingSetup : Setup, IIvListSweepTimingSetup
    {
        //*************************************************************************
        //  Instance Members
        //*************************************************************************
        // Fields
        private SmuListSweepTimingIntrinsic intrinsic;

        // Constructors
        public IvListSweepTimingSetup(ISetupContext context)
            : base(context)
        {
            // A new setup starts with the staircase variant, so Pulsed reads false.
            this.intrinsic = new SmuIvStaircaseListSweepTimingIntrinsic();
        }
        protected IvListSweepTimingSetup(IvListSweepTimingSetup x)
            : base(x)
        {
            // The intrinsic is cloned, so the copy keeps its own timing values.
            this.intrinsic = (SmuListSweepTimingIntrinsic)x.intrinsic.Clone();
        }

        // Properties
        [XmlIgnore]
        public bool Pulsed
        {
            get {
                // Pulsed is derived from the intrinsic's runtime type rather than stored
                // separately.
                return (this.intrinsic is SmuIvPulseListSweepTimingIntrinsic);
            }
            set {
                SetPulsed(value);
            }
        }

        [XmlIgnore]
        public virtual IQualifiedDouble HoldTime
        {
            get { return this.intrinsic.HoldTime; }
            set { this.intrinsic.HoldTime = value; }
        }
        [XmlIgnore]
        public IQualifiedDouble[] HoldTimes
        {
            get { return this.intrinsic.HoldTimes; }
        }

        [XmlIgnore]
        public virtual QualifiedDoubleTable DelayTime
        {
            get { return this.intrinsic.DelayTime; }
            set { this.intrinsic.DelayTime = value; }
        }
        [XmlIgnore]
        public IQualifiedDouble[] DelayTimes
        {
            get { return this.intrinsic.DelayTimes; }
        }

        [XmlIgnore]
        public virtual IQualifiedDouble DelayTimeSclr
        {
            get { return this.intrinsic.DelayTimeSclr; }
            set { this.intrinsic.DelayTimeSclr = value; }
        }
        [XmlIgnore]
        public IQualifiedDouble[] DelayTimeSclrs
        {
            get { return this.intrinsic.DelayTimeSclrs; }
        }

        [XmlIgnore]
        public int Count
        {
            get { return this.intrinsic.Count; }
        }

        // Methods
        public void Inspect()
        {
            this.intrinsic.Inspect();
        }

        public void Associate(MultiChannelIvPulseSetup pulse)
        {
            // Only the pulse variant takes the association. With the staircase variant, the call
            // does nothing.
            var pulsed = this.intrinsic as SmuIvPulseListSweepTimingIntrinsic;
            if (pulsed != null)
            {
                pulsed.Associate(pulse);
            }
        }

        public ICommand Step(int index)
        {
            return this.intrinsic.ToCommand(index);
        }

        private void SetPulsed(bool pulsed)
        {
            // The intrinsic is rebuilt only when the variant changes, so setting Pulsed to its
            // current value keeps the same object and its settings. A change passes the old
            // intrinsic to the new variant's constructor.
            if (pulsed)
            {
                if (!(this.intrinsic is SmuIvPulseListSweepTimingIntrinsic))
                {
                    this.intrinsic = new SmuIvPulseListSweepTimingIntrinsic(this.intrinsic);
                }
            }
            else
            {
                if (this.intrinsic is SmuIvPulseListSweepTimingIntrinsic)
                {
                    this.intrinsic = new SmuIvStaircaseListSweepTimingIntrinsic(this.intrinsic);
                }
            }
        }

        public override object Clone()
        {
            return new IvListSweepTimingSetup(this);
        }

        public override void SetUp()
        {
            // No command is written here. Per-point commands come from Step.
            this.intrinsic.Inspect();
        }
    }
}
