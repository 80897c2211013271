/*
 * Builds the setup and data-reading pieces for a CV sweep measurement. CvSweepSourceSetup pairs a
 * primary and a secondary sweep, with an optional index datum, and CvSweepTimingSetup holds the
 * hold and delay times written to the instrument. Two channel data readers pull fixed-size binary
 * records through an IResponseReader and pass each value to a matching ChannelDataDecoder.
 * Parameter lists type and check command arguments. DualHcSmu describes an SMU that spans a master
 * slot and a slave slot, and its collection keeps registered units from sharing slots.
 */
using System;
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.Utilities;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    #region ICvSweepSourceSetup
    /// <summary>
    /// Serialized through PrimaryIO, SecondaryIO and IndexName, because Primary and Secondary are
    /// XmlIgnore. Inspect, SetUp and the private Preset each act on the primary sub-setup before
    /// the secondary one.
    /// </summary>
    [XmlRoot("CvSweepSourceSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class CvSweepSourceSetup : Setup, ICvSweepSourceSetup
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless form. It builds the setup with a
        /// NullSetupContext and virtual CMU and SMU descriptors.
        /// </summary>
        public CvSweepSourceSetup()
            : this(new NullSetupContext(), CmuDescriptor.CreateVirtual(), SmuDescriptor.CreateVirtual())
        { }

        public CvSweepSourceSetup(
            ISetupContext context,
            CmuDescriptor cmu,
            SmuDescriptor smu)
            : base(context)
        {
            // Both descriptors are checked before either sub-setup is built. The secondary
            // sub-setup receives only the CMU descriptor.
            Throw.ForNullArgs(cmu, smu);

            this.primary = new PrimaryCvSweepSetup(context, cmu, smu);
            this.secondary = new SecondaryCvSweepSetup(context, cmu);
            this.indexName = String.Empty;
        }

        /// <summary>
        /// The given sub-setups are stored as they are, not cloned, and each is preset with this
        /// context. The caller's objects are therefore changed and then shared with this setup.
        /// </summary>
        protected CvSweepSourceSetup(
            ISetupContext context,
            PrimaryCvSweepSetup primary,
            SecondaryCvSweepSetup secondary)
            : base(context)
        {
            Throw.ForNullArgs(primary, secondary);

            this.primary = primary;
            this.primary.Preset(context);
            this.secondary = secondary;
            this.secondary.Preset(context);
            this.indexName = String.Empty;
        }

        /// <summary>
        /// Both sub-setups are cloned so that the copy and the source never share a sweep object.
        /// The index name is a string, so copying the reference is enough.
        /// </summary>
        protected CvSweepSourceSetup(CvSweepSourceSetup x) : base(x)
        {
            this.primary = (PrimaryCvSweepSetup)x.primary.Clone();
            this.secondary = (SecondaryCvSweepSetup)x.secondary.Clone();
            this.indexName = x.indexName;
        }

        private PrimaryCvSweepSetup primary;
        /// <summary>
        /// The interface view and the public property return the same live instance, not a copy.
        /// </summary>
        [XmlIgnore]
        IPrimaryCvSweepSetup ICvSweepSourceSetup.Primary
        {
            get { return this.primary; }
        }
        [XmlIgnore]
        public PrimaryCvSweepSetup Primary
        {
            get { return this.primary; }
        }
        /// <summary>
        /// The getter returns the live instance. The setter stores a clone of a non-null value, so
        /// later edits to the caller's object do not reach this setup.
        /// </summary>
        public virtual PrimaryCvSweepSetup PrimaryIO
        {
            get { return this.primary; }
            set { this.primary = (PrimaryCvSweepSetup)Verify.NotNull(value).Clone(); }
        }
        
        private SecondaryCvSweepSetup secondary;
        [XmlIgnore]
        ISecondaryCvSweepSetup ICvSweepSourceSetup.Secondary
        {
            get { return this.secondary; }
        }
        [XmlIgnore]
        public SecondaryCvSweepSetup Secondary
        {
            get { return this.secondary; }
        }
        /// <summary>
        /// Works like PrimaryIO: the getter returns the live object and the setter stores a clone.
        /// </summary>
        public virtual SecondaryCvSweepSetup SecondaryIO
        {
            get { return this.secondary; }
            set { this.secondary = (SecondaryCvSweepSetup)Verify.NotNull(value).Clone(); }
        }

        /// <summary>
        /// Never null. The constructors set it to empty, and the setter turns null into empty and
        /// trims other values. For example, " Idx " is stored as "Idx", and an all-space name
        /// becomes empty, which turns the index datum off in CollectData and SelectData.
        /// </summary>
        private string indexName;
        public string IndexName
        {
            get { return this.indexName; }
            set { this.indexName = value == null ? String.Empty : value.Trim(); }
        }

        public override object Clone()
        {
            return new CvSweepSourceSetup(this);
        }

        public void Inspect()
        {
            this.primary.Inspect();
            this.secondary.Inspect();
        }

        /// <summary>
        /// Appends the primary sweep's descriptors, then the secondary's, then the index datum when
        /// a name is set. If the collection already holds the index descriptor, a
        /// DuplicateDataNameException is thrown before the index is added.
        /// </summary>
        public void CollectData(DatumDescriptorSet collection)
        {
            Throw.ForNull(collection);

            this.primary.Sweep.CollectData(collection);
            this.secondary.Sweep.CollectData(collection);

            if (this.indexName.Length > 0)
            {
                var index = CreateIndex();

                if (collection.IndexOf(index) >= 0)
                {
                    throw new DuplicateDataNameException(index.Name);
                }

                collection.Add(index);
            }
        }

        /// <summary>
        /// Returns a ChannelDataGeneratorSet with a generator for each selected part. A null result
        /// from SelectDatum adds nothing for that part.
        /// </summary>
        public IChannelDataReader SelectData(DatumDescriptorSet selection)
        {
            Throw.ForNull(selection);

            ChannelDataGeneratorSet generator = new ChannelDataGeneratorSet();

            ChannelDataGenerator primary = this.primary.Sweep.SelectDatum(selection);
            if (primary != null)
            {
                // An ArgumentException from Add is turned into a DuplicateDataNameException that
                // carries the datum's name.
                try
                {
                    generator.Add(primary);
                }
                catch (ArgumentException)
                {
                    throw new DuplicateDataNameException(primary.DatumDscr.Name);
                }
            }

            // The secondary sweep receives the primary sweep's sample count, the same factor
            // CreateIndex uses.
            ChannelDataGenerator secondary = this.secondary.Sweep.SelectDatum(selection, this.primary.Sweep.SampleCount);
            if (secondary != null)
            {
                try
                {
                    generator.Add(secondary);
                }
                catch (ArgumentException)
                {
                    throw new DuplicateDataNameException(secondary.DatumDscr.Name);
                }
            }

            // The index generator is added only when a name is set and the selection contains the
            // index descriptor built by CreateIndex.
            if (this.indexName.Length > 0)
            {
                var index = CreateIndex();

                if (selection.IndexOf(index) >= 0)
                {
                    try
                    {
                        generator.Add(new IndexDataGenerator(index));
                    }
                    catch (ArgumentException)
                    {
                        throw new DuplicateDataNameException(index.Name);
                    }
                }
            }

            return generator;
        }

        public override void SetUp()
        {
            this.primary.SetUp();
            this.secondary.SetUp();
        }

        /// <summary>
        /// base.Preset runs first. The sub-setups are then preset with the Context property, not
        /// with the argument.
        /// </summary>
        public override void Preset(ISetupContext context)
        {
            base.Preset(context);

            Preset();
        }

        private void Preset()
        {
            primary.Preset(Context);
            secondary.Preset(Context);
        }

        /// <summary>
        /// The index covers the full grid of both sweeps. For example, 11 primary samples times 3
        /// secondary sequence values gives a count of 33 for the index datum.
        /// </summary>
        private DatumDescriptor CreateIndex()
        {
            int count = this.primary.Sweep.SampleCount * this.secondary.Sweep.Sequence.Count;
            return IndexDataGenerator.CreateDatum(this.indexName, 1, count);
        }
    }
    #endregion ICvSweepSourceSetup

    #region ICvSweepTimingSetup
    /// <summary>
    /// Wraps a Wtdcv object that holds the hold time and the delay time. SetUp writes that object
    /// through Context.Cuio.
    /// </summary>
    [XmlRoot("CvSweepTimingSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class CvSweepTimingSetup : Setup, ICvSweepTimingSetup
    {
        public CvSweepTimingSetup()
            : this(new NullSetupContext())
        { }

        /// <summary>
        /// A new Wtdcv is created for each setup, so instances never share timing state.
        /// </summary>
        public CvSweepTimingSetup(ISetupContext context) : base(context)
        {
            this.wtdcv = new Intrinsics.Wtdcv();
        }

        protected CvSweepTimingSetup(CvSweepTimingSetup x) : base(x)
        {
            this.wtdcv = (Intrinsics.Wtdcv)x.wtdcv.Clone();
        }

        private Intrinsics.Wtdcv wtdcv;

        /// <summary>
        /// Both directions clone, unlike the sweep IO properties. A caller that edits the returned
        /// object does not change this setup.
        /// </summary>
        public Intrinsics.Wtdcv WtdcvIO
        {
            get { return (Intrinsics.Wtdcv)this.wtdcv.Clone(); }
            set { this.wtdcv = (Intrinsics.Wtdcv)Verify.NotNull(value).Clone(); }
        }


        /// <summary>
        /// A range error from Wtdcv is rethrown as the CV sweep exception. The limits 0.0 and
        /// 655.35 are written here, not read from Wtdcv.
        /// </summary>
        [XmlIgnore]
        public virtual IQualifiedDouble HoldTime
        {
            get { return this.wtdcv.HoldTime; }
            set
            {
                try
                {
                    this.wtdcv.HoldTime = value;
                }
                catch (ArgumentOutOfRangeException)
                {
                    throw new CvSweepHoldTimeOutOfRagneException(0.0, 655.35);
                }
            }
        }

        /// <summary>
        /// Returns the single static array itself, so it is shared by every instance. Callers must
        /// not write into it.
        /// </summary>
        [XmlIgnore]
        public IQualifiedDouble[] HoldTimes
        {
            get { return typicalHoldTimes; }
        }

        /// <summary>
        /// Suggested hold times, from 0 up to 50.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalHoldTimes = new IQualifiedDouble[]
            {
                new FullScaleQualifiedDouble(0.0),
                new FullScaleQualifiedDouble(1.0),
                new FullScaleQualifiedDouble(2.0),
                new FullScaleQualifiedDouble(5.0),
                new FullScaleQualifiedDouble(10.0),
                new FullScaleQualifiedDouble(20.0),
                new FullScaleQualifiedDouble(50.0),
            };

        /// <summary>
        /// Works like HoldTime: a range error becomes the delay-time exception with the same fixed
        /// limits.
        /// </summary>
        [XmlIgnore]
        public virtual IQualifiedDouble DelayTime
        {
            get { return this.wtdcv.DelayTime; }
            set
            {
                try
                {
                    this.wtdcv.DelayTime = value;
                }
                catch (ArgumentOutOfRangeException)
                {
                    throw new CvSweepDelayTimeOutOfRagneException(0.0, 655.35);
                }
            }
        }

        /// <summary>
        /// Returns the shared static array of suggested delay times, from 0 to 2. It is the same
        /// array for every instance.
        /// </summary>
        [XmlIgnore]
        public IQualifiedDouble[] DelayTimes
        {
            get { return typicalDelayTimes; }
        }

        private static readonly IQualifiedDouble[] typicalDelayTimes = new IQualifiedDouble[]
            {
                new FullScaleQualifiedDouble(0.0),
                new FullScaleQualifiedDouble(0.05),
                new FullScaleQualifiedDouble(0.10),
                new FullScaleQualifiedDouble(0.20),
                new FullScaleQualifiedDouble(0.50),
                new FullScaleQualifiedDouble(1.0),
                new FullScaleQualifiedDouble(2.0),
            };

        public override object Clone()
        {
            return new CvSweepTimingSetup(this);
        }

        /// <summary>
        /// Writes the instance field itself, so the command sent is exactly the current hold and
        /// delay setting.
        /// </summary>
        public override void SetUp()
        {
            Context.Cuio.Write(this.wtdcv);
        }
    }
    #endregion ICvSweepTimingSetup

    #region IDataBufferReaderParameterList
    /// <summary>
    /// A parameter list with one optional Int32 at ordinal 0, read back through Iteration.
    /// </summary>
    public class DataBufferReaderParameterList : Generic.Intrinsics.ParameterList
    {
        public DataBufferReaderParameterList()
        { }

        private DataBufferReaderParameterList(DataBufferReaderParameterList x) : base(x)
        { }

        /// <summary>
        /// Copies through the copy constructor, so any parameters already set are carried into the
        /// clone.
        /// </summary>
        public override object Clone()
        {
            // Returns a copy, so any parameters already set are carried into the clone.
            return new DataBufferReaderParameterList(this);
        }

        /// <summary>
        /// Falls back to 1 when the list is empty or when unboxing the first parameter throws, as
        /// happens for a null or non-Int32 value. Every exception from the cast is swallowed.
        /// </summary>
        public int Iteration
        {
            get 
            {
                if (this.Count < 1)
                {
                    return 1;
                }
                else
                {
                    try
                    {
                        return (Int32)this[0];
                    }
                    catch { }

                    return 1;
                }
            }
        }

        /// <summary>
        /// Only ordinal 0 has a type. Every other ordinal reports ParameterType.None.
        /// </summary>
        protected override ParameterType GetType(int ordinal)
        {
            switch (ordinal)
            {
            case 0:
                return ParameterType.Int32;
            }

            return ParameterType.None;
        }
    }
    #endregion IDataBufferReaderParameterList

    #region DataFmt1XBin8BReader
    /// <summary>
    /// Reads records in which each value is one DataFmt1XBin8B item and collects the items in a
    /// block that is reused between calls. Each decoder that is not a null SMU decoder uses one
    /// item per record.
    /// </summary>
    public class DataFmt1XBin8BReader : IChannelDataReader
    {
        private static readonly Intrinsics.Fmt fmt;

        /// <summary>
        /// The format is built once and shared by all readers. GetFmt hands out clones, so callers
        /// cannot change the shared object.
        /// </summary>
        static DataFmt1XBin8BReader()
        {
            fmt = new Intrinsics.Fmt();
            fmt.Format = Intrinsics.Fmt.Formats.DataFmt1XBin8B;
            fmt.Mode = Intrinsics.Fmt.Modes.NoReturn;
        }

        public static Intrinsics.Fmt GetFmt()
        {
            return (Intrinsics.Fmt)fmt.Clone();
        }

        /// <summary>
        /// Sets how many items a record holds and which descriptors the reader reports. For
        /// example, decoders [Im, NullSmuVm, NullChannel, Vm] give numberOfDecoders 3 but only 2
        /// descriptors: a NullChannelDataDecoder still uses an item but adds no descriptor.
        /// Duplicate descriptor names throw DuplicateDataNameException.
        /// </summary>
        public DataFmt1XBin8BReader(IResponseReader reader, params ChannelDataDecoder[] decoders)
        {
            this.reader = Verify.NotNull(reader);
            this.decoders = (ChannelDataDecoder[])Verify.ContainsNoNull(decoders);

            this.datumDscrs = new DatumDescriptorSet();
            this.numberOfDecoders = this.decoders.Length;

            for (int n = 0; n < this.decoders.Length; ++n)
            {
                if (this.decoders[n] is NullChannelDataDecoder)
                {
                    continue;
                }

                if ((this.decoders[n] is NullSmuImDataDecoder) || (this.decoders[n] is NullSmuVmDataDecoder))
                {
                    this.numberOfDecoders--;
                }
                else
                {
                    DatumDescriptor datumDscr = this.decoders[n].DatumDscr;

                    try
                    {
                        this.datumDscrs.Add(datumDscr);
                    }
                    catch (ArgumentException)
                    {
                        throw new DuplicateDataNameException(datumDscr.Name);
                    }
                }
            }

            this.block = new Intrinsics.DataFmt1XBin8BCollection();
            this.dataEnded = false;
        }

        #region LorreTor.Models.IChannelDataReader
        public IDatumDescriptorSet DatumDscrs
        {
            get { return this.datumDscrs; }
        }

        public bool DataEnded
        {
            get { return this.dataEnded; }
        }

        /// <summary>
        /// The block is cleared as well, so no partial items remain in the next record.
        /// </summary>
        public void ClearDataEnded()
        {
            this.block.Clear();
            this.dataEnded = false;
        }

        public DatumDescriptorSet CloneDatumDscrs()
        {
            return this.datumDscrs.Clone();
        }

        /// <summary>
        /// Reads one record into buffer, starting at offset. The return value is the descriptor
        /// count, not the number of values written, because a converter can write several values.
        /// </summary>
        public int Read(int timeout, IQualifiedDouble[] buffer, int offset)
        {
            int number = this.numberOfDecoders;
            // Requests only the items still missing from the block. The block is cleared on every
            // exit, so this is normally the full record.
            int count = number - this.block.Count;

            // The assignment stores the end flag as part of the test. A short read discards what
            // arrived and returns -1.
            if ((this.dataEnded = (this.reader.Read(this.block, count, timeout) < count)) == true)
            {
                this.block.Clear();
                return -1;
            }

            // n walks the decoders and m walks the block items. Null SMU decoders are skipped
            // without moving m, because they have no item in the record.
            for (int n = 0, m = 0; n < this.decoders.Length; n++)
            {
                if (this.decoders[n] is NullSmuImDataDecoder)
                { continue; }
                if (this.decoders[n] is NullSmuVmDataDecoder)
                { continue; }
                var v = this.decoders[n].Decode(this.block[m++]);
                // A null decode result is replaced by whatever the decoder's converter produces,
                // if it has one. A null converter array writes nothing.
                if (v == null)
                {
                    IConvertableDataDecoder cddc = this.decoders[n] as IConvertableDataDecoder;
                    if (cddc != null)
                    {
                        var conv = cddc.Converter;
                        var arr = conv.Convert();
                        if (arr != null)
                        {
                            for (int k = 0; k < arr.Length; k++)
                            {
                                buffer[offset++] = arr[k];
                            }
                        }
                    }
                }
                else
                { buffer[offset++] = v; }
            }
            this.block.Clear();

            return this.datumDscrs.Count;
        }

        /// <summary>
        /// Reads buffer.Length records in one request. Each row n is written starting again at
        /// offset.
        /// </summary>
        public int Read(int timeout, IQualifiedDouble[][] buffer, int offset)
        {
            this.block.Clear();

            int number = this.numberOfDecoders;
            // For example, 3 decoders and 10 rows request 30 items. A shorter reply sets the end
            // flag and returns -1, with no row written.
            int count = number * buffer.Length;

            if ((this.dataEnded = (this.reader.Read(this.block, count, timeout) < count)) == true)
            {
                this.block.Clear();
                return -1;
            }

            for (int n = 0; n < buffer.Length; n++)
            {
                for (int m = 0, j = 0, k = offset; m < this.decoders.Length; m++)
                {
                    if (this.decoders[m] is NullSmuImDataDecoder)
                    { continue; }
                    if (this.decoders[m] is NullSmuVmDataDecoder)
                    { continue; }
                    ChannelDataDecoder cdd = this.decoders[m];
                    // Row n's items start at n * number, and j counts only the decoders that
                    // consume an item.
                    Intrinsics.DataFmt1XBin8B dfxb8b = this.block[n * number + j++];
                    var v = cdd.Decode(dfxb8b);
                    if (v == null)
                    {
                        IConvertableDataDecoder cddc = this.decoders[m] as IConvertableDataDecoder;
                        if (cddc != null)
                        {
                            var conv = cddc.Converter;
                            var arr = conv.Convert();
                            if (arr != null)
                            {
                                for (int q = 0; q < arr.Length; q++)
                                { buffer[n][k++] = arr[q]; }
                            }
                        }
                    }
                    else
                    { buffer[n][k++] = v; }
                }
            }
            this.block.Clear();
            return datumDscrs.Count;
        }
        #endregion

        #region Privates
        private readonly IResponseReader reader;
        private readonly ChannelDataDecoder[] decoders;
        private readonly DatumDescriptorSet datumDscrs;

        private Intrinsics.DataFmt1XBin8BCollection block;
        private volatile bool dataEnded;
        private int numberOfDecoders;
        #endregion
    }
    #endregion DataFmt1XBin8BReader

    #region DataFmtXBin4BReader
    /// <summary>
    /// Reads records as raw bytes, 4 bytes per value, with no block kept between calls.
    /// </summary>
    public class DataFmtXBin4BReader : IChannelDataReader
    {
        private static readonly Intrinsics.Fmt fmt;

        static DataFmtXBin4BReader()
        {
            fmt = new Intrinsics.Fmt();
            fmt.Format = Intrinsics.Fmt.Formats.DataFmtXBin4B;
            fmt.Mode = Intrinsics.Fmt.Modes.NoReturn;
        }

        public static Intrinsics.Fmt GetFmt()
        {
            return (Intrinsics.Fmt)fmt.Clone();
        }
        public DataFmtXBin4BReader(IResponseReader reader, params ChannelDataDecoder[] decoders)
        {
            this.reader = Verify.NotNull(reader);
            this.decoders = (ChannelDataDecoder[])Verify.ContainsNoNull(decoders);

            this.datumDscrs = new DatumDescriptorSet();

            // Starts from all decoders and subtracts the null SMU decoders. For example, four
            // decoders that include one NullSmuIm give a 12-byte record.
            int count = decoders.Length;

            for (int n = 0; n < this.decoders.Length; ++n)
            {
                if (this.decoders[n] is NullChannelDataDecoder)
                {
                    continue;
                }

                if ((this.decoders[n] is NullSmuImDataDecoder) ||
                    (this.decoders[n] is NullSmuVmDataDecoder))
                {
                    count--;
                }
                else
                {
                    DatumDescriptor datumDscr = this.decoders[n].DatumDscr;

                    try
                    {
                        this.datumDscrs.Add(datumDscr);
                    }
                    catch (ArgumentException)
                    {
                        throw new DuplicateDataNameException(datumDscr.Name);
                    }
                }
            }

            this.blockSize = 4 * count;
            this.dataEnded = false;
        }

        #region LorreTor.Models.IChannelDataReader
        public IDatumDescriptorSet DatumDscrs
        {
            get { return this.datumDscrs; }
        }

        public bool DataEnded
        {
            get { return this.dataEnded; }
        }
        /// <summary>
        /// Does nothing. The flag is cleared only by the next full read.
        /// </summary>
        public void ClearDataEnded() { }

        public DatumDescriptorSet CloneDatumDscrs()
        {
            return this.datumDscrs.Clone();
        }

        /// <summary>
        /// A short byte array sets the end flag and returns -1. A full array clears the flag.
        /// </summary>
        public int Read(int timeout, IQualifiedDouble[] buffer, int offset)
        {
            byte[] block = this.reader.ReadAsByteArray(this.blockSize, timeout);
            if (block.Length < this.blockSize)
            {
                this.dataEnded = true;
                return -1;
            }
            else
            {
                this.dataEnded = false;
            }

            for (int n = 0, j = 0; n < this.decoders.Length; n++)
            {
                if (this.decoders[n] is NullSmuImDataDecoder)
                { continue; }
                if (this.decoders[n] is NullSmuVmDataDecoder)
                { continue; }
                // The byte offset comes from j, a count of the decoders that take a value from the
                // block, so null SMU decoders do not shift the later values.
                var v = this.decoders[n].Decode(new Intrinsics.DataFmtXBin4B(block, 4 * j++));
                if (v == null)
                {
                    if (this.decoders[n] is IConvertableDataDecoder)
                    {
                        var cddc = (IConvertableDataDecoder)this.decoders[n];
                        var conv = cddc.Converter;
                        var arr = conv.Convert();
                        if (arr != null)
                        {
                            for (int k = 0; k < arr.Length; k++)
                            { buffer[offset++] = arr[k]; }
                        }
                    }
                }
                else
                { buffer[offset++] = v; }
            }

            return datumDscrs.Count;
        }

        /// <summary>
        /// Reads one record per row through the single-record Read, each into its row at the same
        /// offset. The first failure returns -1 and leaves earlier rows already written. An empty
        /// buffer returns 0.
        /// </summary>
        public int Read(int timeout, IQualifiedDouble[][] buffer, int offset)
        {
            int count = 0;
            for (int n = 0; n < buffer.Length; ++n)
            {
                int cnt;
                if ((cnt = count = this.Read(timeout, buffer[n], offset)) == -1)
                {
                    return -1;
                }
            }
            return count;
        }
        #endregion LorreTor.Models.IChannelDataReader

        #region Privates
        private readonly IResponseReader reader;
        private readonly ChannelDataDecoder[] decoders;
        private readonly DatumDescriptorSet datumDscrs;
        private readonly int blockSize;

        private volatile bool dataEnded;
        #endregion Privates
    }
    #endregion DataFmtXBin4BReader

    #region DoParameterList
    /// <summary>
    /// Holds up to MaxPrograms Int32 program numbers, one per ordinal from 0 to 7.
    /// </summary>
    public class DoParameterList : Generic.Intrinsics.ParameterList
    {
        private const int MaxPrograms = 8;

        public DoParameterList() { }

        public DoParameterList(DoParameterList x) : base(x) { }

        public override object Clone()
        {
            return new DoParameterList(this);
        }

        protected override ParameterType GetType(int ordinal)
        {
            return ordinal < MaxPrograms ? ParameterType.Int32 : ParameterType.None;
        }

        /// <summary>
        /// Each value at a typed ordinal must lie in the user-area program number range. The
        /// exception reports the fixed bounds 1 and 1000 together with the rejected value.
        /// </summary>
        protected override void Verify(int value, int ordinal)
        {
            if (ordinal < MaxPrograms && (Intrinsics.ProgramMemoryTraits.ProgramNumber.UserArea.InRange(value) == false))
            {
                throw new ProgramNumberOutOfRangeException(1, 1000, value);
            }
        }
    }
    #endregion DoParameterList

    #region IDualHcSmu
    /// <summary>
    /// An SMU that takes the master slot given to the base class and also a slave slot. The
    /// parameterless form leaves the slave slot as ModuleSlot.Null.
    /// </summary>
    [XmlRoot("DualHcSmu", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class DualHcSmu : Smu, IDualHcSmu
    {
        public DualHcSmu()
        {
            this.slave = Intrinsics.ModuleSlot.Null;
        }

        public DualHcSmu(Intrinsics.ModuleSlot master, Intrinsics.ModuleSlot slave)
            : this(master, slave, null)
        { }

        /// <summary>
        /// The slave slot is checked for null. The master slot and the revision go to the base
        /// class.
        /// </summary>
        public DualHcSmu(Intrinsics.ModuleSlot master, Intrinsics.ModuleSlot slave, string revision)
            : base(master, revision)
        {
            this.slave = Verify.NotNull(slave);
        }

        /// <summary>
        /// One traits instance is shared by every DualHcSmu.
        /// </summary>
        private static readonly DualHcSmuTraits traits = new DualHcSmuTraits();
        public override SmuTraits Traits
        {
            get { return traits; }
        }

        private Intrinsics.ModuleSlot slave;
        public Intrinsics.ModuleSlot Slave
        {
            get { return this.slave; }
        }

        public override SmuMonitorDataDecoder CreateImDataDecoder(DatumDescriptor datumDscr)
        {
            return new DualHcSmuImDataDecoder(datumDscr);
        }

        /// <summary>
        /// Uses the adjusted decoder only when QueryIOffsetInfo returns offset information for this
        /// ranging and ait. Otherwise it falls back to the plain current decoder.
        /// </summary>
        public override SmuMonitorDataDecoder CreateImDataDecoder(DatumDescriptor datumDscr, Intrinsics.SmuImRanging ranging, Intrinsics.Ait ait)
        {
            var siof = QueryIOffsetInfo(ranging, ait);
            if (siof != null)
            {
                return new DualHcSmuImAdjustedDataDecoder(datumDscr, siof);
            }
            else
            {
                return new DualHcSmuImDataDecoder(datumDscr);
            }
        }

        public override SmuMonitorDataDecoder CreateVmDataDecoder(DatumDescriptor datumDscr)
        {
            return new DualHcSmuVmDataDecoder(datumDscr);
        }

        public override SmuDescriptor CreateDescriptor(int number)
        {
            return SmuDescriptor.CreateDualHc(number);
        }

        /// <summary>
        /// Returns a fixed model string.
        /// </summary>
        protected override String GetModel()
        {
            return "B1512A";
        }

        /// <summary>
        /// The limited auto-ranging equivalent is always the 10 uA variant.
        /// </summary>
        protected override Intrinsics.SmuImLimitedAutoRanging GetImAutoRangingEquivalent()
        {
            return new Intrinsics.SmuIm10uALimitedAutoRanging();
        }
    }
    #endregion IDualHcSmu

    #region IDualHcSmCollection
    /// <summary>
    /// Holds a private core of DualHcSmu units. The constructors and ToCore copy the core, but the
    /// indexers and ToArray items are the live units.
    /// </summary>
    public class DualHcSmuCollection : ChannelUnitCollection, IChannelUnitCollectable, IDualHcSmuCollection
    {
        private DualHcSmuCollectionCore core;

        public DualHcSmuCollection()
        {
            this.core = new DualHcSmuCollectionCore();
        }

        /// <summary>
        /// The given core is cloned, so the caller keeps no handle on the collection's contents.
        /// </summary>
        public DualHcSmuCollection(DualHcSmuCollectionCore core)
        {
            this.core = (DualHcSmuCollectionCore)Verify.NotNull(core).Clone();
        }

        protected DualHcSmuCollection(DualHcSmuCollection x) : base(x)
        {
            this.core = (DualHcSmuCollectionCore)x.core.Clone();
        }

        IDualHcSmu IDualHcSmuCollection.this[int index]
        {
            get { return this.core[index]; }
        }

        public DualHcSmu this[int index]
        {
            get { return this.core[index]; }
        }

        public override object Clone()
        {
            return new DualHcSmuCollection(this);
        }

        public DualHcSmuCollectionCore ToCore()
        {
            return (DualHcSmuCollectionCore)this.core.Clone();
        }

        ChannelUnit[] IChannelUnitCollectable.ToArray()
        {
            return this.ToArray();
        }
        public DualHcSmu[] ToArray()
        {
            return this.core.ToArray();
        }

        public bool Collect(Intrinsics.ModuleSlot slot, Intrinsics.UntQR untQR)
        {
            return false;
        }

        /// <summary>
        /// Removes every existing unit whose master or slave slot matches the new unit's master or
        /// slave slot, then appends the new unit. For example, registering slots (2,3) removes a
        /// unit at (1,2).
        /// </summary>
        public void Register(DualHcSmu smu)
        {
            Throw.ForNull(smu);

            Intrinsics.ModuleSlot[] slots = new Intrinsics.ModuleSlot[] { smu.Slot, smu.Slave };

            int i = this.core.Count;
            // Walks backward so that RemoveAt does not shift entries that have not yet been
            // checked.
            while (i > 0)
            {
                var unit = this.core[--i];

                if ((Array.IndexOf(slots, unit.Slot) >= 0) ||
                    (Array.IndexOf(slots, unit.Slave) >= 0))
                {
                    this.core.RemoveAt(i);
                }
            }

            this.core.Add(smu);
        }

        /// <summary>
        /// Returns the live core, not a copy, so base-class operations act on this collection's
        /// units.
        /// </summary>
        protected override ChannelUnitCollectionCore GetCore()
        {
            return this.core;
        }
    }
    #endregion IDualHcSmCollection

    #region IDualHcSmuCollectionCore
    /// <summary>
    /// A ChannelUnitCollectionCore typed for DualHcSmu. DualHcSmus is the property that is
    /// serialized.
    /// </summary>
    [XmlRoot("DualHcSmuCollectionCore", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class DualHcSmuCollectionCore : ChannelUnitCollectionCore
    {
        public DualHcSmuCollectionCore() { }
        protected DualHcSmuCollectionCore(DualHcSmuCollectionCore x) : base(x) { }

        public DualHcSmu[] DualHcSmus
        {
            get { return this.ToArray(); }
            // The new array is checked before Clear, so if VerifyNoNullNoDup throws, the existing
            // units stay in place.
            set
            {
                VerifyNoNullNoDup(value);
                this.Clear();
                this.AddRange(value);
            }
        }

        /// <summary>
        /// The cast throws if the item at this index is not a DualHcSmu.
        /// </summary>
        public DualHcSmu this[int index]
        {
            get { return (DualHcSmu)base[index]; }
        }

        public override object Clone()
        {
            return new DualHcSmuCollectionCore(this);
        }

        public DualHcSmu[] ToArray()
        {
            return (DualHcSmu[])this.ToArray(typeof(DualHcSmu));
        }

        public void Add(DualHcSmu unit)
        {
            base.Add(unit);
        }
    }
    #endregion IDualHcSmuCollectionCore
}
