using System.Xml.Serialization;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Represents the intrinsic that sets up a CMU AC level.
    /// </summary>
    [XmlRoot("CmuACLevelIntrinsic", Namespace =
        "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class CmuACLevelIntrinsic : SetupIntrinsic
    {
        /// <summary>Represents the values set as default of members.</summary>
        public struct Default
        {
            /// <summary>Represents the default value of the AC level.</summary>
            public const double ACLevel = 0.03;
        }

        /// <summary>The CMU this intrinsic is associated to.</summary>
        private Cmu cmu;

        /// <summary>The instrument API command for AC level setup.</summary>
        private Acv acv;

        /// <summary>
        /// Creates an <c>CmuACLevelIntrinsic</c> that is initialized to the default values.
        /// </summary>
        public CmuACLevelIntrinsic()
            : this(new MfCmu())
        {
        }

        /// <summary>
        /// Creates an <c>CmuACLevelIntrinsic</c> having the given <paramref name="cmu"/>.
        /// </summary>
        /// <param name="cmu">The CMU that this intrinsic uses.</param>
        public CmuACLevelIntrinsic(Cmu cmu)
        {
            // Traits of this CMU drive both range checks and resolution, so it must not be null.
            Throw.ForNull(cmu);
            this.cmu = cmu;
            acv = new Acv();
            // The command starts at the 0.03 V default; this default is not checked against the
            // CMU's range here.
            acv.ACLevel = Default.ACLevel;
        }

        protected CmuACLevelIntrinsic(CmuACLevelIntrinsic x)
        {
            // The CMU is shared with the source, but the command is deep-cloned so that changing
            // the copy leaves the original alone.
            cmu = x.cmu;
            acv = (Acv)x.acv.Clone();
        }

        #region Property

        /// <summary>
        /// Gets and sets the value of <see cref="Cmu"/> intrinsic.
        /// </summary>
        /// <value>The <see cref="Cmu"/> intrinsic.</value>
        [XmlIgnore]
        public Cmu Cmu
        {
            get
            {
                return cmu;
            }
            set
            {
                cmu = Verify.NotNull(value);
            }
        }

        /// <summary>
        /// Gets and sets the AC level of the CMU specified.
        /// </summary>
        /// <value>The AC level in volt to set.</value>
        [XmlIgnore]
        public IQualifiedDouble ACLevel
        {
            get
            {
                // The resolution comes from the range that contains the current level, so it can
                // change as the level changes.
                return CreateQualifiedDouble(acv.ACLevel,
                                             Cmu.Traits.GetAcRange(acv.ACLevel).Resolution);
            }

            set
            {
                // Out-of-range values throw before anything is stored, which leaves the previous
                // level in place.
                acv.ACLevel = VerifyACLevel(value).Value;
            }
        }

        /// <summary>
        /// Gets and sets the AC-only output voltage setup object.
        /// </summary>
        /// <value>
        /// The AC-only output voltage setup object.
        /// </value>
        public Acv AcvIO
        {
            get
            {
                // Returns a clone, so edits to the result do not reach this intrinsic.
                return (Acv)acv.Clone();
            }
            set
            {
                // Stores a clone, so later changes by the caller do not affect this intrinsic.
                acv = (Acv)Verify.NotNull(value).Clone();
            }
        }
        #endregion

        /// <summary>
        /// Creates and returns another intrinsic equivalent to this intrinsic.
        /// </summary>
        /// <returns>A clone of this intrinsic.</returns>
        public override object Clone()
        {
            return new CmuACLevelIntrinsic(this);
        }

        /// <summary>
        /// Tests whether the CMU AC level set as the value of the specified parameter of this
        /// intrinsic is within the range of the value that CMU can set.
        /// </summary>
        /// <exception cref="CmuACLevelOutOfRangeException">
        /// The CMU AC level is out of range.
        /// </exception>
        public void Inspect()
        {
            VerifyACLevel(ACLevel);
        }

        /// <summary>
        /// Converts this instance to the corresponding command that CMU API outputs.
        /// </summary>
        public ICommand ToCommand()
        {
            // The channel is taken from the current CMU at each call, and the command returned is
            // the internal instance, not a copy.
            acv.Channel = Cmu.Channel;
            return acv;
        }

        private IQualifiedDouble VerifyACLevel(IQualifiedDouble value)
        {
            double max = cmu.Traits.GetMaxAc();
            double min = cmu.Traits.GetMinAc();

            // The bounds are inclusive; the exception reports the CMU name and both limits.
            if (value.Value < min || value.Value > max)
                throw new CmuACLevelOutOfRangeException(Cmu.Traits.Qualifier.Name, min, max);

            return value;
        }
    }
}
