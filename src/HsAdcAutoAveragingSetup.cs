/*
 * Auto averaging mode for the high-speed ADC: it owns an AitHsAuto command object, which the base
 * class reaches through AitHs to check and store the coefficient, write it to the instrument and
 * record it in the context. Mode is always Auto, and the equivalent aperture time is NaN rather
 * than a computed time.
 */
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Std = System.Math;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    [XmlRoot( "HsAdcAutoAveragingSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives"
     )
    ]
    public class HsAdcAutoAveragingSetup : HsAdcAveragingSetup,
                                           Spa.Primitives.ServiceInterface.IHsAdcAutoAveragingSetup
    {
        /// <summary>
        /// Builds the setup on a NullSetupContext so it can be created without a real context, as
        /// XmlSerializer needs.
        /// </summary>
        public HsAdcAutoAveragingSetup()
            : this( new NullSetupContext() )
        {
        }

        public HsAdcAutoAveragingSetup(
            ISetupContext context
        )
            : base( context )
        {
            aitHsAuto = new Intrinsics.AitHsAuto();
        }

        protected HsAdcAutoAveragingSetup(
            HsAdcAutoAveragingSetup x
        )
            : base( x )
        {
            // Clones the source's command object rather than sharing it, so coefficient changes on
            // the copy stay on the copy.
            aitHsAuto = (Intrinsics.AitHsAuto)x.aitHsAuto.Clone();
        }

        [XmlIgnore]
        public override IDescriptor Mode
        {
            get
            {
                return AveragingMode.Auto;
            }
        }

        public override object Clone()
        {
            return new HsAdcAutoAveragingSetup( this );
        }

        protected override Intrinsics.AitHs AitHs
        {
            get
            {
                return aitHsAuto;
            }
        }

        protected override double GetEquivalentApertureTime()
        {
            // Auto mode gives no aperture time, and HsAdcSetup.EquivalentApertureTime passes this
            // NaN on when Auto is the effective mode.
            return double.NaN;
        }

        Intrinsics.AitHsAuto aitHsAuto;
    }
}
