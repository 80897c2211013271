using System;
using System.Xml.Serialization;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Represents a dispatcher for CMU driver models.
    /// </summary>
    [XmlRoot("Cmu", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public abstract class Cmu : ChannelUnit, ICmu
    {
        /// <summary>
        /// Gets the allowed settings of this instance.
        /// </summary>
        public abstract CmuTraits Traits { get; }

        public abstract CmuDescriptor CreateDescriptor(int number);

        /// <summary>
        /// Initializes a new instance of the Cmu class.
        /// </summary>
        protected Cmu()
        {
        }

        /// <summary>
        /// Initializes a new instance of the Cmu class.
        /// </summary>
        /// <param name="slot">The <see cref="ModuleSlot"/> value.</param>
        /// <param name="revision">The CMU firmware revision.</param>
        protected Cmu(ModuleSlot slot, string revision)
            : base(slot, revision)
        {
        }

        /// <summary>
        /// Creates Z-parameter monitor data decoders.
        /// </summary>
        /// <param name="datumRe">The descriptor for real part.</param>
        /// <param name="datumIm">The descriptor for imaginary part.</param>
        /// <returns>An array of <see cref="CmuMonitorDataDecoder"/>.</returns>
        public CmuMonitorDataDecoder[] CreateZDataDecoders(DataModels.DatumDescriptor datumRe, DataModels.DatumDescriptor datumIm)
        {
            // The real and imaginary decoders share one converter instance, taken from the real
            // decoder. This keeps both parts of a reading going through the same conversion state.
            var buffer = new CmuMonitorDataDecoder[2];
            buffer[0] = new CmuCmReDataDecoder(datumRe, new CmuZDataConverter());
            var converter = (buffer[0] as CmuCmReDataDecoder).Converter;
            buffer[1] = new CmuCmImDataDecoder(datumIm, converter as CmuCmDataConverter);
            return buffer;
        }

        /// <summary>
        /// Creates Z-parameter monitor data decoders.
        /// </summary>
        /// <param name="datumRe">The descriptor for real part.</param>
        /// <param name="datumIm">The descriptor for imaginary part.</param>
        /// <returns>A <see cref="CmuMonitorDataDecoder"/> array.</returns>
        public CmuMonitorDataDecoder[] CreateStrictZDataDecoders(DataModels.DatumDescriptor datumRe, DataModels.DatumDescriptor datumIm)
        {
            // The Strict variants also stamp this unit's Channel onto every decoder. The plain
            // variants leave Channel unset.
            return SetChannel(CreateZDataDecoders(datumRe, datumIm));
        }

        /// <summary>
        /// Creates Y-parameter monitor data decoders.
        /// </summary>
        /// <param name="datumRe">The descriptor for real part.</param>
        /// <param name="datumIm">The descriptor for imaginary part.</param>
        /// <returns>A <see cref="CmuMonitorDataDecoder"/> array.</returns>
        public CmuMonitorDataDecoder[] CreateYDataDecoders(DataModels.DatumDescriptor datumRe, DataModels.DatumDescriptor datumIm)
        {
            // This has the same shared-converter pairing as the Z decoders, but uses the Y
            // converter.
            var buffer = new CmuMonitorDataDecoder[2];
            buffer[0] = new CmuCmReDataDecoder(datumRe, new CmuYDataConverter());
            var converter = (buffer[0] as CmuCmReDataDecoder).Converter;
            buffer[1] = new CmuCmImDataDecoder(datumIm, converter as CmuCmDataConverter);
            return buffer;
        }

        /// <summary>
        /// Creates Y-parameter monitor data decoders.
        /// </summary>
        /// <param name="datumRe">The descriptor for real part.</param>
        /// <param name="datumIm">The descriptor for imaginary part.</param>
        /// <returns>A <see cref="CmuMonitorDataDecoder"/> array.</returns>
        public CmuMonitorDataDecoder[] CreateStrictYDataDecoders(DataModels.DatumDescriptor datumRe, DataModels.DatumDescriptor datumIm)
        {
            return SetChannel(CreateYDataDecoders(datumRe, datumIm));
        }

        /// <summary>
        /// Creates DC data format converter.
        /// </summary>
        /// <param name="datumDscr">The data descriptor for the converter.</param>
        /// <returns>A <see cref="CmuMonitorDataDecoder"/>.</returns>
        public CmuMonitorDataDecoder CreateDcDataDecoder(DataModels.DatumDescriptor datumDscr)
        {
            return new CmuDcDataDecoder(datumDscr);
        }

        /// <summary>
        /// Creates DC data format converter.
        /// </summary>
        /// <param name="datumDscr">The data descriptor for the converter.</param>
        /// <returns>A <see cref="CmuMonitorDataDecoder"/>.</returns>
        public CmuMonitorDataDecoder CreateStrictDcDataDecoder(DataModels.DatumDescriptor datumDscr)
        {
            // SetChannel takes a params array, so one decoder is wrapped in a one-element array
            // and [0] gets it back.
            return SetChannel(CreateDcDataDecoder(datumDscr))[0];
        }

        /// <summary>
        /// Creates AC data format converter.
        /// </summary>
        /// <param name="datumDscr">The data descriptor for the converter.</param>
        /// <returns>A <see cref="CmuMonitorDataDecoder"/>.</returns>
        public CmuMonitorDataDecoder CreateAcDataDecoder(DataModels.DatumDescriptor datumDscr)
        {
            return new CmuAcDataDecoder(datumDscr);
        }

        /// <summary>
        /// Creates DC data format converter.
        /// </summary>
        /// <param name="datumDscr">The data descriptor for the converter.</param>
        /// <returns>A <see cref="CmuMonitorDataDecoder"/>.</returns>
        public CmuMonitorDataDecoder CreateStrictAcDataDecoder(DataModels.DatumDescriptor datumDscr)
        {
            return SetChannel(CreateAcDataDecoder(datumDscr))[0];
        }

        /// <summary>
        /// Creates DC monitor value format converter.
        /// </summary>
        /// <param name="datumDscr">The data descriptor for the converter.</param>
        /// <returns>A <see cref="CmuMonitorDataDecoder"/>.</returns>
        public CmuMonitorDataDecoder CreateDcMonitorDataDecoder(DataModels.DatumDescriptor datumDscr)
        {
            return new CmuDcMonitorDataDecoder(datumDscr);
        }

        /// <summary>
        /// Creates DC monitor value format converter.
        /// </summary>
        /// <param name="datumDscr">The data descriptor for the converter.</param>
        /// <returns>A <see cref="CmuMonitorDataDecoder"/>.</returns>
        public CmuMonitorDataDecoder CreateStrictDcMonitorDataDecoder(DataModels.DatumDescriptor datumDscr)
        {
            return SetChannel(CreateDcMonitorDataDecoder(datumDscr))[0];
        }

        /// <summary>
        /// Creates AC data format converter.
        /// </summary>
        /// <param name="datumDscr">The data descriptor for the converter.</param>
        /// <returns>A <see cref="CmuMonitorDataDecoder"/>.</returns>
        public CmuMonitorDataDecoder CreateAcMonitorDataDecoder(DataModels.DatumDescriptor datumDscr)
        {
            return new CmuAcMonitorDataDecoder(datumDscr);
        }

        /// <summary>
        /// Creates DC data format converter.
        /// </summary>
        /// <param name="datumDscr">The data descriptor for the converter.</param>
        /// <returns>A <see cref="CmuMonitorDataDecoder"/>.</returns>
        public CmuMonitorDataDecoder CreateStrictAcMonitorDataDecoder(DataModels.DatumDescriptor datumDscr)
        {
            return SetChannel(CreateAcMonitorDataDecoder(datumDscr))[0];
        }

        /// <summary>
        /// Creates frequency data format converter.
        /// </summary>
        /// <param name="datumDscr">The data descriptor for the converter.</param>
        /// <returns>A <see cref="CmuMonitorDataDecoder"/>.</returns>
        public CmuMonitorDataDecoder CreateFreqDataDecoder(DataModels.DatumDescriptor datumDscr)
        {
            return new CmuFreqDataDecoder(datumDscr);
        }

        /// <summary>
        /// Creates frequency data format converter.
        /// </summary>
        /// <param name="datumDscr">The data descriptor for the converter.</param>
        /// <returns>A <see cref="CmuMonitorDataDecoder"/>.</returns>
        public CmuMonitorDataDecoder CreateStrictFreqDataDecoder(DataModels.DatumDescriptor datumDscr)
        {
            return SetChannel(CreateFreqDataDecoder(datumDscr))[0];
        }

        /// <summary>
        /// Changes the decoders in place and returns the same array.
        /// </summary>
        private CmuMonitorDataDecoder[] SetChannel(params CmuMonitorDataDecoder[] decoders)
        {
            foreach (var decoder in decoders)
                decoder.Channel = this.Channel;

            return decoders;
        }
    }
}
