using System.Xml.Serialization;

using InterOp = Agilent.B1500.InterOpModels.TalroBex;
using TalroBex = Agilent.B1500.Instrumentation.Models.TalroBex;
using exProvider = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using exIntrinsic = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;
using Agilent.B1500.DataModels.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// B1512A.
    /// </summary>
    [XmlRoot("HcSmu", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class HcSmu : Smu, exProvider.IHcSmu
    {
        #region public methods

        public HcSmu() : base() { }

        /// <summary>
        /// A null revision is passed on to the base constructor.
        /// </summary>
        public HcSmu(TalroBex.Intrinsics.ModuleSlot slot)
            : this(slot, null) { }

        public HcSmu(TalroBex.Intrinsics.ModuleSlot slot, string revision)
            : base(slot, revision) { }

        #endregion

        #region public members

        /// <summary>
        /// Gets the SMU traits.
        /// </summary>
        public override SmuTraits Traits { get { return HcSmu.traits; } }

        /// <summary>
        /// Creates a new instance of <see cref="SmuMonitorDataDecoder"/>,
        /// which decodes IM data measured through this port to double format.
        /// </summary>
        /// <param name="datumDscr">
        /// Specify the DatumDescriptor which represents IM and is associated with this port.
        /// </param>
        /// <returns>
        /// Returns the new instance.
        /// </returns>
        public override SmuMonitorDataDecoder CreateImDataDecoder(DataModels.DatumDescriptor datumDscr)
        {
            return new HcSmuImDataDecoder(datumDscr);
        }

        /// <summary>
        /// Creates a new instance of <see cref="SmuMonitorDataDecoder"/>,
        /// which decodes IM data measured through this unit to double format,
        /// considering the decimal point of returned raw value.
        /// </summary>
        /// <param name="datumDscr">
        /// Specify the DatumDescriptor which represents IM and is associated with this unit.
        /// </param>
        /// <param name="ranging">
        /// Specify the ranging mode setting for calculating the adjusted effective fullscale of IM and its increment.
        /// </param>
        /// <param name="ait">
        /// Specify the measurement time setting for calculating the adjusted effective fullscale of IM and its increment.
        /// </param>
        /// <returns>
        /// Returns the new instance.
        /// </returns>
        public override SmuMonitorDataDecoder CreateImDataDecoder(DataModels.DatumDescriptor datumDscr,
            TalroBex.Intrinsics.SmuImRanging ranging, TalroBex.Intrinsics.Ait ait)
        {
            // If there is no offset info for this ranging and measurement-time pair, the plain
            // decoder is used with no full-scale adjustment.
            SmuIOffsetInfo info = QueryIOffsetInfo(ranging, ait);
            if (info != null) return new HcSmuImAdjustedDataDecoder(datumDscr, info);
            else return new HcSmuImDataDecoder(datumDscr);
        }

        /// <summary>
        /// Creates a new instance of <see cref="SmuMonitorDataDecoder"/>,
        /// which decodes VM data measured through this port to double format.
        /// </summary>
        /// <param name="datumDscr">
        /// Specify the DatumDescriptor which represents VM and is associated with this port.
        /// </param>
        /// <returns>
        /// Returns the new instance.
        /// </returns>
        public override SmuMonitorDataDecoder CreateVmDataDecoder(DataModels.DatumDescriptor datumDscr)
        {
            return new HcSmuVmDataDecoder(datumDscr);
        }

        /// <summary>
        /// Creates a new descriptor of this unit.
        /// </summary>
        /// <param name="number">Specify the display number</param>
        /// <returns>Returns the created descriptor.</returns>
        public override exProvider.SmuDescriptor CreateDescriptor(int number)
        {
            return exProvider.SmuDescriptor.CreateHc(number);
        }

        protected override string GetModel()
        {
            return "B1512A";
        }

        /// <summary>
        /// Limited auto-ranging with a 10 µA lowest range is treated as the equivalent current
        /// auto-ranging mode for this unit.
        /// </summary>
        protected override TalroBex.Intrinsics.SmuImLimitedAutoRanging GetImAutoRangingEquivalent()
        {
            return new TalroBex.Intrinsics.SmuIm10uALimitedAutoRanging();
        }

        #endregion

        #region private members

        /// <summary>
        /// One shared traits instance serves every B1512A unit.
        /// </summary>
        private static readonly HcSmuTraits traits = new HcSmuTraits();

        #endregion
    }

}
