using System;
using System.Xml.Serialization;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilentcmu = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Represents an intrinsic that sets up the integration time mode on the A/D converter.
    /// <remarks>
    /// This class is the root of a type hierarchy of CmuAdcIntegTimeSetup.
    /// </remarks>
    /// </summary>
    [XmlRoot("CmuAdcIntegTimeSetup", Namespace =
        "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public abstract class CmuAdcIntegTimeSetup : Setup, ICmuAdcIntegTimeSetup
    {
        #region IntegrationMode Class

        /// <summary>
        /// Represents integration mode abilities.
        /// </summary>
        public class IntegrationMode
        {
            /// <summary>
            /// An integration mode auto.
            /// </summary>
            public static readonly IDescriptor Auto;

            /// <summary>
            /// An integration mode PLC.
            /// </summary>
            public static readonly IDescriptor Plc;

            /// <summary>
            /// A set of all possible integral modes.
            /// </summary>
            public static readonly IDescriptorSet Set;

            /// <summary>
            /// Auto and Plc are assigned inside the Add calls, so the static fields and the set
            /// share the same descriptor instances.
            /// </summary>
            static IntegrationMode()
            {
                DescriptorSet desrs = new DescriptorSet();

                desrs.Add(Auto = new Descriptor("AUTO"));
                desrs.Add(Plc = new Descriptor("PLC"));

                Set = desrs;
            }

            /// <summary>
            /// Searches for an integration mode having a specified value in the set of possible 
            /// integration modes.
            /// </summary>
            /// <param name="value">The value to search for.</param>
            /// <returns>
            /// The integration mode having the specified value; or <c>null</c> if not found.
            /// </returns>
            public static IDescriptor FindInSet(string value)
            {
                // Matching uses exact, case-sensitive string equality of the descriptor text; it
                // returns null when nothing matches.
                for(int i = 0; i < Set.Count; i++)
                    if(Set[i].ToString() == value)
                        return Set[i];

                return null;
            }
        }
        #endregion IntegrationMode Class

        /// <summary>
        /// The integration mode.
        /// </summary>
        [XmlIgnore]
        public abstract IDescriptor Mode
        {
            get;
        }

        /// <summary>
        /// Gets the <see cref="Act"/> object of this class.
        /// </summary>
        protected abstract Agilentcmu.Act Act
        {
            get;
        }

        /// <summary>
        /// Instantiates a <see cref="CmuAdcIntegTimeSetup"/> object to setup the A/D converter.
        /// </summary>
        /// <param name="context">
        /// The <see cref="ISetupContext"/> which provides the resources the object requires when
        /// it performs the setup.
        /// </param>
        protected CmuAdcIntegTimeSetup(ISetupContext context)
            : base(context) {}

        /// <summary>
        /// Instantiates a <see cref="CmuAdcIntegTimeSetup"/> object that is copied from a
        /// specified <see cref="CmuAdcIntegTimeSetup"/> object.
        /// </summary>
        /// <param name="x">The source <see cref="CmuAdcIntegTimeSetup"/> object to copy.</param>
        protected CmuAdcIntegTimeSetup(CmuAdcIntegTimeSetup x)
            : base(x) {}

        #region Property

        /// <summary>
        /// Gets and sets a coefficient in the current integration mode.
        /// </summary>
        [XmlIgnore]
        public virtual IQualifiedDouble Coeff
        {
            get
            {
                return new IntegralQualifiedDouble(CoeffValue);
            }
            set 
            {
                // The value is rounded to the nearest integer before range checking, so 2.6 is
                // stored as 3. A null value is rejected.
                CoeffValue = (int)Math.Round(Verify.NotNull(value).Value);
            }
        }

        /// <summary>
        /// Gets and sets integer values in the current integration mode.
        /// </summary>
        public int CoeffValue
        {
            get
            {
                return Act.Coeff;
            }
            set 
            {
                try
                {
                    // Range enforcement is left to the command object; its range error is rethrown
                    // with the mode name and the min and max coefficients.
                    Act.Coeff = value;
                }
                catch(ArgumentOutOfRangeException)
                {
                    throw new CmuAdcIntegTimeCoeffOutOfRangeException(
                        Mode.Name, Act.MinCoeff, Act.MaxCoeff);
                }
            }
        }
        #endregion Property

        #region Methods for setup

        /// <summary>
        /// Applies hardware level settings.
        /// </summary>
        public override void SetUp()
        {
            // Writes the mode's command object to the context's CMU I/O.
            Context.Cuio.Write(Act);
        }
        #endregion Methods for setup
    }
}
