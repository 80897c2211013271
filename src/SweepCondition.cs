/*
 * Keeps a sweep stop criterion and a Wm settings object together and converts between them. The
 * criterion decides Wm's automatic-abort switch, and reading a Wm or Errmsk back through the
 * setters changes the criterion. When power compliance is requested, a None criterion is raised to
 * StopAnyAbnormal before it is returned or written out. SetUp writes a Wm through the context's
 * Cuio. For SkipAnyAbnormal only, it then also writes an Errmsk carrying error code 227 with a
 * hardware report.
 */
using System;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class SweepCondition
    {
        /// <summary>
        /// Starts with criterion None, so a new instance produces a Wm with auto abort Off until
        /// the criterion changes.
        /// </summary>
        public SweepCondition()
        {
            this.wm = new Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Wm();
            this.condition = Agilent.B1500.Instrumentation.Models.Spa.Primitives.SweepStopCriterion.None;
        }

        /// <summary>
        /// The Wm is cloned so two conditions never share one mutable Wm. The criterion descriptor
        /// is shared by reference.
        /// </summary>
        protected SweepCondition (SweepCondition x)
        {
            this.wm = (Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Wm)x.wm.Clone();
            this.condition = x.condition;
        }

        #region Sweep Conditions

        /// <summary>
        /// The getter returns a fresh clone whose AutoSweepAbort is derived from the criterion, so
        /// edits to it do nothing until it is assigned back. Assigning a Wm replaces the stored one
        /// and may change the criterion.
        /// </summary>
        public Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Wm Wm
        {
            get { return CreateWm(); }
            set { Recall(value); }
        }

        /// <summary>
        /// Reads as null unless the criterion is SkipAnyAbnormal. Assigning null leaves the
        /// criterion as it is.
        /// </summary>
        public Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Errmsk Errmsk
        {
            get { return CreateErrmsk(); }
            set { Recall(value); }
        }

        /// <summary>
        /// Unlike Wm, this reads and writes the stored Wm directly, without cloning.
        /// </summary>
        public Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.PostSweepOutput PostSweepOutput
        {
            get { return wm.PostSweepOutput; }
            set { wm.PostSweepOutput = value; }
        }

        #endregion

        #region ICodomain

        public object Clone()
        {
            return new SweepCondition(this);
        }

        #endregion

        #region ICondition

        /// <summary>
        /// Calling this with true can permanently change the stored criterion, because
        /// AdjustCondition writes the field.
        /// </summary>
        public Agilent.B1500.DataModels.IDescriptor GetCondition (bool powerCompliant)
        {
            AdjustCondition (powerCompliant);
            return condition;
        }

        public void SetCondition (Agilent.B1500.DataModels.IDescriptor value)
        {
            // The descriptor is matched by name only, so the stored value is the set's own
            // instance rather than the caller's object.
            Agilent.B1500.DataModels.IDescriptor result = Agilent.B1500.DataModels.DescriptorFinder.Find (value.Name, Agilent.B1500.Instrumentation.Models.Spa.Primitives.SweepStopCriterion.Set);
            if (result == null) {
                throw new Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface.SmuSweepStopConditionOutOfOptionsException (value, Agilent.B1500.Instrumentation.Models.Spa.Primitives.SweepStopCriterion.Set);
            } else {
                condition = result;
            }
        }

        public Agilent.B1500.DataModels.IDescriptorSet GetConditions (bool powerCompliant)
        {
            if (!powerCompliant) {
                return Agilent.B1500.Instrumentation.Models.Spa.Primitives.SweepStopCriterion.Set;
            } else {
                return Agilent.B1500.Instrumentation.Models.Spa.Primitives.SweepStopCriterion.PowerCompliantSet;
            }
        }

        #endregion

        #region ISetupable

        /// <summary>
        /// AdjustCondition must run before CreateWm so that the abort switch reflects a criterion
        /// raised for power compliance.
        /// </summary>
        public void SetUp (ISetupContext context, bool powerCompliant)
        {
            AdjustCondition (powerCompliant);

            context.Cuio.Write (CreateWm());

            if (condition.Equals (Agilent.B1500.Instrumentation.Models.Spa.Primitives.SweepStopCriterion.SkipAnyAbnormal))
                context.Cuio.Write (CreateErrmsk());
        }

        #endregion

        void AdjustCondition (bool powerCompliant)
        {
            // This is one-way. Once None has been raised to StopAnyAbnormal, a later call with
            // false does not restore None.
            if (powerCompliant && condition.Equals (Agilent.B1500.Instrumentation.Models.Spa.Primitives.SweepStopCriterion.None))
                condition = Agilent.B1500.Instrumentation.Models.Spa.Primitives.SweepStopCriterion.StopAnyAbnormal;
        }

        /// <summary>
        /// Works on a clone so the stored Wm keeps the AutoSweepAbort value it was recalled with.
        /// </summary>
        Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Wm CreateWm()
        {
            Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Wm wm = (Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Wm)this.wm.Clone();

            wm.AutoSweepAbort = condition.Equals (Agilent.B1500.Instrumentation.Models.Spa.Primitives.SweepStopCriterion.None)
                              ? Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.AutoSweepAbortSwitch.Off
                              : Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.AutoSweepAbortSwitch.On;
            return wm;
        }

        Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Errmsk CreateErrmsk()
        {
            // The mask built here is exactly the pattern that Recall(Errmsk) recognises, so a
            // written Errmsk reads back as SkipAnyAbnormal.
            return condition.Equals (Agilent.B1500.Instrumentation.Models.Spa.Primitives.SweepStopCriterion.SkipAnyAbnormal)
                 ? new Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Errmsk()
                    {
                        ErrorCode = new Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ErrorCode (227),
                        ErrorReport = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Errmsk.ErrorReports.Hardware
                    }
                 : null;
        }

        /// <summary>
        /// A Wm with Off gives None. With On, SkipAnyAbnormal is kept and any other criterion
        /// becomes StopAnyAbnormal. Any other switch value leaves the criterion unchanged.
        /// </summary>
        void Recall (Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Wm wm)
        {
            if (wm == null)
                return;

            this.wm = (Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Wm)wm.Clone();

            if (wm.AutoSweepAbort.Equals (Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.AutoSweepAbortSwitch.Off))
                condition = Agilent.B1500.Instrumentation.Models.Spa.Primitives.SweepStopCriterion.None;
            else if (wm.AutoSweepAbort.Equals (Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.AutoSweepAbortSwitch.On) &&
                     !condition.Equals (Agilent.B1500.Instrumentation.Models.Spa.Primitives.SweepStopCriterion.SkipAnyAbnormal))
                condition = Agilent.B1500.Instrumentation.Models.Spa.Primitives.SweepStopCriterion.StopAnyAbnormal;
        }

        /// <summary>
        /// Only code 227 with a hardware report sets SkipAnyAbnormal. Any other mask leaves the
        /// criterion as it was and never clears it.
        /// </summary>
        void Recall (Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Errmsk errmsk)
        {
            if (errmsk == null)
                return;

            if (errmsk.ErrorCode.Code == 227 && errmsk.ErrorReport == Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Errmsk.ErrorReports.Hardware)
                condition = Agilent.B1500.Instrumentation.Models.Spa.Primitives.SweepStopCriterion.SkipAnyAbnormal;
        }

        public static Agilent.B1500.DataModels.IDescriptor FindStopCondition (string stopCondition)
        {
            return Agilent.B1500.Instrumentation.Models.Spa.Primitives.SweepStopCriterion.FindInSet (stopCondition);
        }

        /// <summary>
        /// Holds every Wm setting except the abort switch that is handed out, which is always
        /// recomputed from the criterion.
        /// </summary>
        Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Wm wm;
        Agilent.B1500.DataModels.IDescriptor condition;
    }
}
