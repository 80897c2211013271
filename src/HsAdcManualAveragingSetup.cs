/*
 * Manual averaging mode for the high-speed ADC, built on an AitHsManual command object. The base
 * class uses it for coefficient checks, the instrument write and the context record, while this
 * class gives Mode Manual and gets the equivalent aperture time from the object's ToSeconds.
 */
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Std = System.Math;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    [XmlRoot( "HsAdcManualAveragingSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives"
     )
    ]
    public class HsAdcManualAveragingSetup : HsAdcAveragingSetup,
                                             Spa.Primitives.ServiceInterface.IHsAdcManualAveragingSetup
    {
        /// <summary>
        /// Uses a NullSetupContext so the setup can be built without a real context, for example by
        /// XmlSerializer.
        /// </summary>
        public HsAdcManualAveragingSetup()
            : this( new NullSetupContext() )
        {
        }

        public HsAdcManualAveragingSetup(
            ISetupContext context
        )
            : base( context )
        {
            aitHsManual = new Intrinsics.AitHsManual();
        }

        protected HsAdcManualAveragingSetup(
            HsAdcManualAveragingSetup x
        )
            : base( x )
        {
            // Clones the command object so the copy and the source do not share one coefficient.
            aitHsManual = (Intrinsics.AitHsManual)x.aitHsManual.Clone();
        }

        [XmlIgnore]
        public override IDescriptor Mode
        {
            get
            {
                return AveragingMode.Manual;
            }
        }

        public override object Clone()
        {
            return new HsAdcManualAveragingSetup( this );
        }

        protected override Intrinsics.AitHs AitHs
        {
            get
            {
                return aitHsManual;
            }
        }

        protected override double GetEquivalentApertureTime()
        {
            // The seconds value comes from AitHsManual.ToSeconds with no input from the context,
            // unlike the PLC mode.
            return aitHsManual.ToSeconds();
        }

        Intrinsics.AitHsManual aitHsManual;
    }
}
