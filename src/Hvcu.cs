using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using System.Xml.Serialization;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Represents Agilent B1514A high voltage current unit model.
    /// </summary>
    [XmlRoot("Hvcu", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class Hvcu : Smu, IHvcu
    {
        /// <summary> 
        /// Initializes a new instance with default parameters.
        /// </summary>
        public Hvcu()
        {
            // The default constructor leaves both companion slots at the null slot, for XML
            // deserialization.
            iSmu = ModuleSlot.Null;
            hvSmu = ModuleSlot.Null;
        }

        /// <summary>
        /// Initializes a new instance with the given parameters.
        /// </summary>
        /// <param name="vSmu">The VSMU slot number</param>
        /// <param name="iSmu">The ISMU slot number</param>
        /// <param name="hvSmu">The HV-SMU slot number</param>
        public Hvcu(ModuleSlot vSmu, ModuleSlot iSmu, ModuleSlot hvSmu)
            : this(vSmu, iSmu, hvSmu, null)
        {
        }

        /// <summary>
        /// Initializes a new instance with the given parameters.
        /// </summary>
        /// <param name="vSmu">The VSMU slot number</param>
        /// <param name="iSmu">The ISMU slot number</param>
        /// <param name="hvSmu">The HV-SMU slot number</param>
        /// <param name="revision">The revision</param>
        public Hvcu(ModuleSlot vSmu, ModuleSlot iSmu, ModuleSlot hvSmu, string revision)
            : base(vSmu, revision)
        {
            // The companion slots must not be null; the VSMU slot is handed to the base class as
            // this unit's own slot.
            this.iSmu = Verify.NotNull(iSmu);
            this.hvSmu = Verify.NotNull(hvSmu);
        }

        /// <summary>
        /// See <see cref="Smu"/>.
        /// </summary>
        public override SmuTraits Traits
        {
            get
            {
                // All instances share one static traits object.
                return traits;
            }
        }

        /// <summary>
        /// See <see cref="IHvcu"/>.
        /// </summary>
        public ModuleSlot ISmu
        {
            get
            {
                return iSmu;
            }
        }

        /// <summary>
        /// See <see cref="IHvcu"/>.
        /// </summary>
        public ModuleSlot HvSmu
        {
            get
            {
                return hvSmu;
            }
        }

        /// <summary>
        /// Creates a decoder instance for the current measurement data.
        /// </summary>
        /// <param name="datum">The descriptor which identifies the measurement type.</param>
        public override SmuMonitorDataDecoder CreateImDataDecoder(DatumDescriptor datum)
        {
            return new HvcuImDataDecoder(datum);
        }
        
        /// <summary>
        /// Creates a decoder instance for the current measurement data.
        /// </summary>
        /// <param name="datum">The descriptor which identifies the measurement type.</param>
        /// <param name="ranging">The ranging type.</param>
        /// <param name="ait">The AIT mode.</param>
        public override SmuMonitorDataDecoder CreateImDataDecoder(DatumDescriptor datum, SmuImRanging ranging, Ait ait)
        {
            // Adjusted decoding is chosen only when offset data exist for this ranging and AIT
            // pair; otherwise decoding falls back to the plain decoder.
            var offset = QueryIOffsetInfo(ranging, ait);
            if (null != offset)
            {
                return new HvcuImAdjustedDataDecoder(datum, offset);
            }
            return new HvcuImDataDecoder(datum);
        }
        
        /// <summary>
        /// Creates a decoder instance for the voltage measurement data.
        /// </summary>
        /// <param name="datum">The descriptor which identifies the measurement type.</param>
        public override SmuMonitorDataDecoder CreateVmDataDecoder(DatumDescriptor datum)
        {
            // Voltage decoding ignores ranging and AIT.
            return new HvcuVmDataDecoder(datum);
        }

        /// <summary>
        /// See <see cref="Smu"/>.
        /// </summary>
        /// <param name="number">The unit number</param>
        public override SmuDescriptor CreateDescriptor(int number)
        {
            return SmuDescriptor.CreateHvcu(number);
        }

        /// <summary>
        /// See <see cref="Smu"/>.
        /// </summary>
        protected override string GetModel()
        {
            // Model string reported for this unit type.
            return "B1514A";
        }

        /// <summary>
        /// See <see cref="Smu"/>.
        /// </summary>
        protected override SmuImLimitedAutoRanging GetImAutoRangingEquivalent()
        {
            // Auto ranging is treated as limited auto ranging from 100 mA, the lower of the two
            // current ranges the decoder accepts.
            return new SmuIm100mALimitedAutoRanging();
        }

        private ModuleSlot iSmu;
        private ModuleSlot hvSmu;
        private static readonly HvcuTraits traits = new HvcuTraits();
    }
}
