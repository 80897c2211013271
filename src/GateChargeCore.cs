/*
 * Gate-charge result containers that store arrays of qualified values. When the argument for a
 * property is null or empty by IsNullOrEmpty, the constructor stores the array that a new matching
 * Null object reports for that property. The base class holds Qg and Jesd24_2Vgs. The derived
 * subclass adds high-current and high-voltage Vgs, Vds and Id, and the measured subclass adds Vgs,
 * Vds and Id. Subclasses pass Qg and Jesd24_2Vgs to the base constructor, so those two always get
 * their defaults from NullChargeDomainGateCharge.
 */
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class ChargeDomainGateCharge : IChargeDomainGateCharge
    {
        /// <summary>
        /// Caller arrays are stored by reference, not copied, and the properties return these same
        /// arrays.
        /// </summary>
        protected readonly IQualifiedDouble[] qg;
        protected readonly IQualifiedDouble[] jesd24_2Vgs;

        public ChargeDomainGateCharge(IQualifiedDouble[] qg = null,
                                      IQualifiedDouble[] jesd24_2Vgs = null)
        {
            // A fresh NullChargeDomainGateCharge is created for each defaulted property only to
            // read its array.
            this.qg = (qg.IsNullOrEmpty()) ? new NullChargeDomainGateCharge().Qg : qg;
            this.jesd24_2Vgs = (jesd24_2Vgs.IsNullOrEmpty()) ? new NullChargeDomainGateCharge().Jesd24_2Vgs : jesd24_2Vgs;
        }

        /// <summary>
        /// Returns the stored array itself, so element changes made through it are seen by every
        /// holder of this object.
        /// </summary>
        public IQualifiedDouble[] Qg { get { return qg; } }

        public IQualifiedDouble[] Jesd24_2Vgs { get { return jesd24_2Vgs; } }
    }

    public sealed class ChargeDomainDerivedGateCharge : ChargeDomainGateCharge, IChargeDomainDerivedGateCharge
    {
        public ChargeDomainDerivedGateCharge(IQualifiedDouble[] qg = null,
                                             IQualifiedDouble[] jesd24_2Vgs = null,
                                             IQualifiedDouble[] highCurrentVgs = null,
                                             IQualifiedDouble[] highCurrentVds = null,
                                             IQualifiedDouble[] highCurrentId = null,
                                             IQualifiedDouble[] highVoltageVgs = null,
                                             IQualifiedDouble[] highVoltageVds = null,
                                             IQualifiedDouble[] highVoltageId = null)
            : base(qg, jesd24_2Vgs)
        {
            // The six extra arrays take their defaults from NullChargeDomainDerivedGateCharge, one
            // new instance per defaulted argument.
            this.highCurrentVgs = (highCurrentVgs.IsNullOrEmpty()) ? new NullChargeDomainDerivedGateCharge().HighCurrentVgs : highCurrentVgs;
            this.highCurrentVds = (highCurrentVds.IsNullOrEmpty()) ? new NullChargeDomainDerivedGateCharge().HighCurrentVds : highCurrentVds;
            this.highCurrentId = (highCurrentId.IsNullOrEmpty()) ? new NullChargeDomainDerivedGateCharge().HighCurrentId : highCurrentId;
            this.highVoltageVgs = (highVoltageVgs.IsNullOrEmpty()) ? new NullChargeDomainDerivedGateCharge().HighVoltageVgs : highVoltageVgs;
            this.highVoltageVds = (highVoltageVds.IsNullOrEmpty()) ? new NullChargeDomainDerivedGateCharge().HighVoltageVds : highVoltageVds;
            this.highVoltageId = (highVoltageId.IsNullOrEmpty()) ? new NullChargeDomainDerivedGateCharge().HighVoltageId : highVoltageId;
        }

        /// <summary>
        /// These fields are readonly and set only in the constructor above, so each instance keeps
        /// the arrays chosen there.
        /// </summary>
        private readonly IQualifiedDouble[] highCurrentVgs;
        private readonly IQualifiedDouble[] highCurrentVds;
        private readonly IQualifiedDouble[] highCurrentId;
        private readonly IQualifiedDouble[] highVoltageVgs;
        private readonly IQualifiedDouble[] highVoltageVds;
        private readonly IQualifiedDouble[] highVoltageId;

        public IQualifiedDouble[] HighCurrentVgs { get { return highCurrentVgs; } }

        public IQualifiedDouble[] HighCurrentVds { get { return highCurrentVds; } }

        public IQualifiedDouble[] HighCurrentId { get { return highCurrentId; } }

        public IQualifiedDouble[] HighVoltageVgs { get { return highVoltageVgs; } }

        public IQualifiedDouble[] HighVoltageVds { get { return highVoltageVds; } }

        public IQualifiedDouble[] HighVoltageId { get { return highVoltageId; } }
    }

    public sealed class ChargeDomainMeasuredGateCharge : ChargeDomainGateCharge, IChargeDomainMeasuredGateCharge
    {
        public ChargeDomainMeasuredGateCharge(IQualifiedDouble[] qg = null,
                                              IQualifiedDouble[] jesd24_2Vgs = null,
                                              IQualifiedDouble[] vgs = null,
                                              IQualifiedDouble[] vds = null,
                                              IQualifiedDouble[] id = null
                                              )
            : base(qg, jesd24_2Vgs)
        {
            // The measured variant defaults Vgs, Vds and Id from
            // NullChargeDomainMeasuredGateCharge.
            this.vgs = (vgs.IsNullOrEmpty()) ? new NullChargeDomainMeasuredGateCharge().Vgs : vgs;
            this.vds = (vds.IsNullOrEmpty()) ? new NullChargeDomainMeasuredGateCharge().Vds : vds;
            this.id = (id.IsNullOrEmpty()) ? new NullChargeDomainMeasuredGateCharge().Id : id;
        }

        private readonly IQualifiedDouble[] vgs;

        private readonly IQualifiedDouble[] vds;

        private readonly IQualifiedDouble[] id;

        public IQualifiedDouble[] Vgs { get { return vgs; } }

        public IQualifiedDouble[] Vds { get { return vds; } }

        public IQualifiedDouble[] Id { get { return id; } }
    }
}
