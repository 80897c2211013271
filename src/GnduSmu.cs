using System;

using TalroBex = Agilent.B1500.Instrumentation.Models.TalroBex;
using exIntrinsic = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface;
using exProvider = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using System.Xml.Serialization;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.DataModels.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// GNDU is not a real SMU.<br/>
    /// The port is always connected to the cable shield.
    /// </summary>
    [XmlRoot("GnduSmu", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class GnduSmu : Smu
    {
        #region public methods

        public GnduSmu() : base() { }

        #endregion

        #region public members

        /// <summary>
        /// Gets the SMU traits.
        /// </summary>
        public override SmuTraits Traits { get { return GnduSmu.traits; } }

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
        /// <exception cref="NotSupportedException">
        /// This unit does not measure data.
        /// </exception>
        public override SmuMonitorDataDecoder CreateImDataDecoder(DataModels.DatumDescriptor datumDscr)
        {
            // The ground unit has no current measurement, so every decoder request for current
            // measurement throws.
            throw new NotSupportedException();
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
        /// <exception cref="NotSupportedException">
        /// This unit does not measure data.
        /// </exception>
        public override SmuMonitorDataDecoder CreateImDataDecoder(DataModels.DatumDescriptor datumDscr,
            SmuImRanging ranging, Ait ait)
        {
            // This overload throws as well, whatever the ranging or ait values are.
            throw new NotSupportedException();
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
        /// <exception cref="InvalidOperationException">
        /// This unit does not force voltage.
        /// </exception>
        public override SmuMonitorDataDecoder CreateVmDataDecoder(DataModels.DatumDescriptor datumDscr)
        {
            // Unlike the current-measurement requests, this throws InvalidOperationException,
            // because the unit does not force voltage.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Creates a new descriptor of this unit.
        /// </summary>
        /// <param name="number">Specify the display number</param>
        /// <returns>Returns the created descriptor.</returns>
        public override SmuDescriptor CreateDescriptor(int number)
        {
            return SmuDescriptor.CreateGndu();
        }

        protected override string GetModel()
        {
            return "GNDU";
        }

        /// <summary>
        /// There is no current ranging to map, so there is no auto-ranging equivalent.
        /// </summary>
        protected override SmuImLimitedAutoRanging GetImAutoRangingEquivalent()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region private members

        /// <summary>
        /// One shared traits instance serves every ground unit.
        /// </summary>
        private static readonly VirtualSmuTraits traits = new VirtualSmuTraits();

        #endregion
    }
}
