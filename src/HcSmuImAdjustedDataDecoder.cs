using InterOp = Agilent.B1500.InterOpModels.TalroBex;
using Generic = Agilent.B1500.Instrumentation.Models.Generic;
using TalroBex = Agilent.B1500.Instrumentation.Models.TalroBex;
using exProvider = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using exIntrinsic = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;
using Agilent.B1500.DataModels.ServiceInterface;
using System;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// The equipment-specific IMU data decoder to convert raw value to double considering the decimal point adjustment of B1512A.
    /// </summary>
    public class HcSmuImAdjustedDataDecoder : HcSmuImDataDecoder
    {
        /// <summary>
        /// Constructs object.<br/>
        /// No fullscale adjustment is performed.
        /// </summary>
        /// <param name="datumDscr">Specify the DatumDescriptor.</param>
        public HcSmuImAdjustedDataDecoder(DataModels.DatumDescriptor datumDscr)
            : this(datumDscr, new SmuIOffsetInfo())
        {
        }

        /// <summary>
        /// Constructs object with the fullscale adjustment parameters.
        /// </summary>
        /// <param name="datumDscr">Specify the DatumDescriptor.</param>
        /// <param name="offsetInfo">Specify the fullscale adjustment parameters to use.</param>
        public HcSmuImAdjustedDataDecoder(DataModels.DatumDescriptor datumDscr, SmuIOffsetInfo offsetInfo)
            : base(datumDscr)
        {
            // Null offset info is rejected before it is stored.
            Throw.ForNull(offsetInfo);
            this.offsetInfo = offsetInfo;
        }

        /// <summary>
        /// Not supported for this data format.
        /// </summary>
        /// <param name="data">Specify the raw data obtained from B1500A.</param>
        /// <returns>Never returns.</returns>
        /// <exception cref="NotSupportedException">Always thrown.</exception>
        public override DataModels.IQualifiedDouble Decode(TalroBex.Intrinsics.DataFmtXBin4B data)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Currently hands straight to the base decoder without changing the value.
        /// </summary>
        protected override DataModels.IQualifiedDouble CreateValue(TalroBex.Intrinsics.DataFmt1XBin8B data,
            DataModels.ValidityQualifier validity)
        {
            return base.CreateValue(data, validity); 
        }

        private SmuIOffsetInfo offsetInfo;
    }
}
