/*
 * Emulates the instrument control link in memory so the layers above can run without hardware.
 * Written ASCII commands are inspected by mnemonic instead of being sent. Queries leave a canned
 * reply that the ReadAsString and Read*Array members return. Sweep, spot and MM commands record
 * source ranges, start and step values, and the channel list. Read then builds binary data words
 * from that state, mirroring double sweeps, scaling by the SetStep index and adding random noise
 * set by environment variables. Calls follow the instrument order: source setup, then MM, then XE
 * to rewind counters and seed the noise generator, then Read.
 */
using System;
using System.Diagnostics;


namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// overwrite for MMI offline emulation
    /// </summary>
    public class NullControlUnitIO : IControlUnitIO
    {
        /// <summary>
        /// WaitSrqOnSampling
        /// </summary>
        public bool WaitSrqOnSampling
        {
            // The setter discards the value and the getter always returns false, so turning SRQ
            // waiting on has no effect here.
            set { }
            get { return false; }
        }

        /// <summary>
        /// UhvMaxQuerySupported
        /// </summary>
        public bool UhvMaxQuerySupported
        {
            // Same pattern: the assigned value is dropped and false is always reported.
            set { }
            get { return false; }
        }

        /// <summary>
        /// LineFrequency
        /// </summary>
        public TalroBex.Intrinsics.XxLfq.Frequencies LineFrequency
        {
            // Unlike the two flags above, the line frequency is stored, so a value set here is
            // read back unchanged.
            set { lineFrequency = value; }
            get { return lineFrequency; }
        }

        TalroBex.Intrinsics.XxLfq.Frequencies lineFrequency;

        /// <summary>
        /// Noise amplitude as a percentage of the active range, used by addNoise; taken from
        /// EE_SMU_NOISE_LEVEL in the constructor.
        /// </summary>
        double dNoiseLevel;

        /// <summary>
        /// Multiplier applied per SetStep index in buildTargetValue; 0 when EE_VAR2_FACTOR is unset
        /// or unparsable, which leaves every value unscaled.
        /// </summary>
        double dVar2Factor;

        /// <summary>
        /// Created only when XE is written; addNoise calls rnd.Next, so with noise on an XE must
        /// precede the first Read that builds values.
        /// </summary>
        Random rnd = null;

        string sModelName;

        /// <summary>
        /// Index of the next point to emit, shared by Read and ReadAsDataFmt1XBin8B and reset to 0
        /// by XE.
        /// </summary>
        int iReaded;

        /// <summary>
        /// Together with the next two counters, this decides in MeasurementSweep mode whether a
        /// Read call returns sweep points or sampling-buffer fill; the cycle is traced in Read.
        /// </summary>
        int iReadCount;

        int iSamplingBufferReadCount;

        int iSamplingBufferChannelCount;

        bool bTimeStamp;

        /// <summary>
        /// Counts the timestamp words emitted while TSC has time stamps on; reset by XE.
        /// </summary>
        ulong ulTimeStamp;

        /// <summary>
        /// Points per sweep direction, set by the sweep commands or forced to 1 by a spot MM;
        /// numberOfPoints doubles it for double sweeps.
        /// </summary>
        int iTargetPoints;

        /// <summary>
        /// Channels named by the last MM command; Read emits words per channel in this order, so MM
        /// must be written before Read.
        /// </summary>
        TalroBex.Intrinsics.ChannelCollection cc;

        /// <summary>
        /// Base word and range chosen by buildV; buildTargetValue ORs the shifted tick count into
        /// this base.
        /// </summary>
        ulong ulVBase;

        double dVRange;

        double dVStart;

        double dVStep;

        double dVTick;

        /// <summary>
        /// Current counterpart of the voltage fields above, chosen by buildI.
        /// </summary>
        ulong ulIBase;

        double dIRange;

        double dIStart;

        double dIStep;

        double dITick;

        TalroBex.Intrinsics.Mm.Modes mmMode;

        /// <summary>
        /// Set by each sweep command from its locus; doubles numberOfPoints and makes
        /// buildTargetValue mirror the second half.
        /// </summary>
        bool bDoubleSweep;

        int iVar2;

        /// <summary>
        /// Cleared by the constructor when the noise level is zero or unreadable; addNoise runs
        /// only while this is true.
        /// </summary>
        bool bNoiseControl = true;

        double dDummyR = 1000000;

        /// <summary>
        /// Indexed by channel number, so channel numbers must lie in 0..10; buildIsVm sets true and
        /// buildVsIm sets false, and Read uses it to pick and order words.
        /// </summary>
        bool[] bCurrentSource = new bool[11];

        /// <summary>
        /// Reply to the last query; every non-query command clears it, so a read returns the answer
        /// only if no other command came between.
        /// </summary>
        string sBufferSimulation = "";

        /// <summary>
        /// Per-channel mode from CMM, using the same 0..10 index range as bCurrentSource; Read's
        /// pulsed, sweep and default branches switch on it.
        /// </summary>
        TalroBex.Intrinsics.Cmm.Modes[] cmmMode = new TalroBex.Intrinsics.Cmm.Modes[11];

        /// <summary>
        /// constructor
        /// </summary>
        public NullControlUnitIO()
        {
            // factory default
            lineFrequency = TalroBex.Intrinsics.XxLfq.Frequencies._50Hz;
            // A missing variable makes Double.Parse throw ArgumentNullException and bad text
            // throws FormatException; both go to the catch, which turns noise off.
            try
            {
                dNoiseLevel = Double.Parse(System.Environment.GetEnvironmentVariable("EE_SMU_NOISE_LEVEL"));
                // Example: EE_SMU_NOISE_LEVEL=5 keeps noise on at 5 percent of range, while 0
                // switches it off here.
                if (Math.Abs(dNoiseLevel) < double.Epsilon)
                {
                    dNoiseLevel = 0;
                    bNoiseControl = false;
                }
                else
                {
                    bNoiseControl = true;
                }
            }
            catch
            {
                dNoiseLevel = 0;
                bNoiseControl = false;
            }

            try
            {
                // Resistance linking forced and derived values in buildIsVm and buildVsIm; stays
                // 1000000 when the variable is unset or unparsable.
                dDummyR = Double.Parse(System.Environment.GetEnvironmentVariable("EE_SMU_DUMMY_R"));
            }
            catch
            {
                dDummyR = 1000000.0;
            }

            try
            {
                dVar2Factor = Double.Parse(System.Environment.GetEnvironmentVariable("EE_VAR2_FACTOR"));
            }
            catch
            {
                dVar2Factor = 0;
            }
        }

        #region IControlUnitIO メンバ

        /// <summary>
        /// Interlock Vth voltage
        /// </summary>
        public double InterlockVth
        {
            // Fixed value; no interlock is measured offline.
            get { return 42; }
        }

        /// <summary>
        /// InterlockOpened event
        /// </summary>
        public event EventHandler InterlockOpened
        {
            // Handlers are discarded instead of stored, so subscribers to this event are never
            // called.
            add { }
            remove { }
        }

        /// <summary>
        /// ErrorOccurred event
        /// </summary>
        public event EventHandler ErrorOccurred
        {
            add { }
            remove { }
        }

        /// <summary>
        /// ErrorUnhandled event
        /// </summary>
        public event EventHandler ErrorUnhandled
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Dual HCSMU supported
        /// </summary>
        public bool DualHcSmuSupported
        {
            // Reported as true whatever ModelName holds.
            get { return true; }
        }

        /// <summary>
        /// FixtureModelDescriptor
        /// </summary>
        public bool FixtureModelDescriptor
        {
            get { return true; }
        }

        /// <summary>
        /// 制御ブロックを解放します。
        /// </summary>
        public void Close()
        {
        }

        /// <summary>
        /// 制御ブロックが使用中かチェックします。
        /// </summary>
        public void AssertOnline()
        {
        }

        /// <summary>
        /// due to syncro command 
        /// </summary>
        public void Clear()
        {
        }

        /// <summary>
        /// device clear response
        /// </summary>
        public void Reset()
        {
        }

        /// <summary>
        /// device clear response
        /// </summary>
        public void ClearBuffer()
        {
        }

        /// <summary>
        /// device clear response
        /// </summary>
        public void ClearError()
        {
        }

        /// <summary>
        /// preceding command finish check
        /// </summary>
        public bool WaitForIssue(TimeSpan timeout)
        {
            // Returns true at once for any timeout, since there is no pending command offline.
            return true;
        }

        /// <summary>
        /// check DC power Vterm to down
        /// </summary>
        public bool WaitForDischarge()
        {
            // Like the other wait members, this succeeds immediately.
            return true;
        }

        /// <summary>
        /// check HVSMU current level to zero
        /// </summary>
        public bool WaitForZero(TimeSpan timeout)
        {
            return true;
        }

        /// <summary>
        /// WaitForZero
        /// </summary>
        public bool WaitForZero()
        {
            return true;
        }

        /// <summary>
        /// 拡張コマンドモードに入ります。
        /// </summary>
        public void EnterExtendedCommandMode()
        {
        }

        /// <summary>
        /// 拡張コマンドモードを抜けます。
        /// </summary>
        public void ExitExtendedCommandMode()
        {
        }

        /// <summary>
        /// 0発行
        /// </summary>
        public void WriteAb()
        {
        }

        /// <summary>
        /// modelname
        /// </summary>
        public string ModelName
        {
            set { sModelName = value; }
            get
            {
                // Default used when no model was assigned; the *IDN? and ERPFMODEL? replies in
                // simulation depend on this value.
                if (sModelName == null)
                {
                    return "B1500A";
                }
                return sModelName;
            }
        } 
        #endregion
        // コマンド処理
        void simulation(TalroBex.Intrinsics.ICommand command)
        {
            // Every command must implement IAsciiCommand, or this cast throws
            // InvalidCastException. The mnemonic alone picks the branch, and the later casts to
            // concrete command types assume the mnemonic matches the type.
            string mnemonic = ((Generic.Intrinsics.IAsciiCommand)command).PeekMnemonic();
            
            // Any mnemonic containing '?' is treated as a query: it only sets the reply buffer and
            // records no setup state.
            if (mnemonic.Contains("?"))
            {
                switch (mnemonic)
                {
                    case "*CAL?":
                        sBufferSimulation = "0";
                        break;
                    case "ERMOD?":
                        sBufferSimulation = "1";
                        break;
                    case "ERR?":
                        sBufferSimulation = "0";
                        break;
                    case "ERRX?":
                        if (((TalroBex.Intrinsics.ErrxQ)command).Mode == TalroBex.Intrinsics.ErrxQ.Modes.String)
                        {
                            sBufferSimulation = "0,No Error.";
                        }
                        else
                        {
                            sBufferSimulation = "0";
                        }
                        break;
                    case "*IDN?":
                        // For a model name outside the listed cases neither switch assigns
                        // anything, so the reply buffer keeps whatever the previous command left.
                        switch (ModelName)
                        {
                            case "B1500A":
                            case "B1505A":
                            case "B1507A":
                                // Example: with ModelName "B1505A" the reply has B1505A in its
                                // second comma-separated field, so ReadCsvAsStringArray yields
                                // four fields.
                                sBufferSimulation = "Agilent Technologies," + ModelName + ",MY12345678,5.6.0.0";
                                break;
                            case "B1506A-UHC":
                            case "B1506A-HC":
                                // Both B1506A variants report the bare B1506A model here, while
                                // ERPFMODEL? below returns the full stored name with its suffix.
                                sBufferSimulation = "Agilent Technologies,B1506A,MY12345678,5.6.0.0";
                                break;
                            default:
                                break;
                        }
                        break;
                    case "PCH?":
                        sBufferSimulation = "2,0";
                        break;
                    case "*TST?":
                        sBufferSimulation = "0";
                        break;
                    case "XXADJ?":
                        sBufferSimulation = "0";
                        break;
                    case "XXRDSERIAL?":
                        sBufferSimulation = "00000000";
                        break;
                    case "ERPFMODEL?":
                        switch (ModelName)
                        {
                            case "B1500A":
                            case "B1505A":
                            case "B1507A":
                                sBufferSimulation = "N1265A";
                                break;
                            case "B1506A-UHC":
                            case "B1506A-HC":
                                sBufferSimulation = sModelName;
                                break;
                            default:
                                break;
                        }
                        break;
                    default:
                        // Queries not listed above all answer "0".
                        sBufferSimulation = "0";
                        break;
                }
            }
            else
            {
                switch (mnemonic)
                {
                    case "CMM":
                        // The channel number indexes an 11-element array, so it must be 0..10.
                        cmmMode[((TalroBex.Intrinsics.Cmm)command).Channel.Number] = ((TalroBex.Intrinsics.Cmm)command).Mode;
                        break;
                    case "MCWS":
                        // MCWS only stores the point count and direction; the following MCPWNX
                        // reads iTargetPoints, so MCWS must come first.
                        iTargetPoints = ((TalroBex.Intrinsics.Mcws)command).NumOfStep;
                        bDoubleSweep = ((TalroBex.Intrinsics.Mcws)command).Mode.Locus == TalroBex.Intrinsics.SweepMode.DoubleLocus;
                        break;
                    case "MCPWNX":
                        // Source output mode treats Start and Stop as voltages through buildVsIm;
                        // any other mode treats them as currents through buildIsVm.
                        if (((TalroBex.Intrinsics.Mcpwnx)command).OutputMode == TalroBex.Intrinsics.Mcpwnx.OutputModes.Source)
                        {
                            buildVsIm(((TalroBex.Intrinsics.Mcpwnx)command).Channel,
                                ((TalroBex.Intrinsics.Mcpwnx)command).Start,
                                ((TalroBex.Intrinsics.Mcpwnx)command).Stop,
                                iTargetPoints);
                        }
                        else
                        {
                            buildIsVm(((TalroBex.Intrinsics.Mcpwnx)command).Channel,
                                 ((TalroBex.Intrinsics.Mcpwnx)command).Start,
                                 ((TalroBex.Intrinsics.Mcpwnx)command).Stop,
                                iTargetPoints);
                        }
                        break;
                    case "MCPWS":
                        iTargetPoints = ((TalroBex.Intrinsics.Mcpws)command).NumOfStep;
                        bDoubleSweep = ((TalroBex.Intrinsics.Mcpws)command).Mode.Locus == TalroBex.Intrinsics.SweepMode.DoubleLocus;
                        break;
                    case "MM":
                        mmMode = ((TalroBex.Intrinsics.Mm)command).Mode;
                        cc = ((TalroBex.Intrinsics.Mm)command).Channels;
                        // Spot fixes one point. Other modes keep the count from the latest sweep
                        // command, so that command may come before or after MM as long as it
                        // precedes Read.
                        if (mmMode == TalroBex.Intrinsics.Mm.Modes.Spot)
                        {
                            iTargetPoints = 1;
                        }
                        break;
                    case "PWI":
                        // Records the point count and direction, then derives source parameters
                        // from the pulse peak start and stop currents.
                        iTargetPoints = ((TalroBex.Intrinsics.Pwi)command).Step;
                        bDoubleSweep = ((TalroBex.Intrinsics.Pwi)command).Mode.Locus == TalroBex.Intrinsics.SweepMode.DoubleLocus;
                        buildIsVm(((TalroBex.Intrinsics.Pwi)command).Channel,
                            ((TalroBex.Intrinsics.Pwi)command).PulsePeakStart,
                            ((TalroBex.Intrinsics.Pwi)command).PulsePeakStop,
                            iTargetPoints);
                        break;
                    case "PWV":
                        iTargetPoints = ((TalroBex.Intrinsics.Pwv)command).Step;
                        bDoubleSweep = ((TalroBex.Intrinsics.Pwv)command).Mode.Locus == TalroBex.Intrinsics.SweepMode.DoubleLocus;
                        buildVsIm(((TalroBex.Intrinsics.Pwv)command).Channel,
                            ((TalroBex.Intrinsics.Pwv)command).PulsePeakStart,
                            ((TalroBex.Intrinsics.Pwv)command).PulsePeakStop,
                            iTargetPoints);
                        break;
                    case "WI":
                        iTargetPoints = ((TalroBex.Intrinsics.Wi)command).Step;
                        bDoubleSweep = ((TalroBex.Intrinsics.Wi)command).Mode.Locus == TalroBex.Intrinsics.SweepMode.DoubleLocus;
                        buildIsVm(((TalroBex.Intrinsics.Wi)command).Channel,
                            ((TalroBex.Intrinsics.Wi)command).Start,
                            ((TalroBex.Intrinsics.Wi)command).Stop,
                            iTargetPoints);
                        break;
                    case "WV":
                        iTargetPoints = ((TalroBex.Intrinsics.Wv)command).Step;
                        bDoubleSweep = ((TalroBex.Intrinsics.Wv)command).Mode.Locus == TalroBex.Intrinsics.SweepMode.DoubleLocus;
                        buildVsIm(((TalroBex.Intrinsics.Wv)command).Channel,
                            ((TalroBex.Intrinsics.Wv)command).Start,
                            ((TalroBex.Intrinsics.Wv)command).Stop,
                            iTargetPoints);
                        break;
                    case "TSC":
                        bTimeStamp = ((TalroBex.Intrinsics.Tsc)command).TimeStamp == TalroBex.Intrinsics.Switch.On;
                        break;
                    case "XE":
                        // Starts a measurement by seeding the noise generator from the tick count
                        // and rewinding every read counter. Ranges, steps, channels, per-channel
                        // modes and the Var2 index from earlier commands are kept.
                        rnd = new Random(Environment.TickCount);
                        iReaded = 0;
                        iReadCount = iSamplingBufferReadCount = iSamplingBufferChannelCount = 0;
                        ulTimeStamp = 0;
                        break;
                    case "WDCV":
                        // Only the point count is stored; no source parameters are derived here,
                        // so buildV and buildI values from earlier commands stay in use.
                        iTargetPoints = ((TalroBex.Intrinsics.Wdcv)command).Step;
                        break;
                    case "WNX":
                        if (((TalroBex.Intrinsics.Wnx)command).OutputMode == TalroBex.Intrinsics.Wnx.OutputModes.Source)
                        {
                            buildVsIm(((TalroBex.Intrinsics.Wnx)command).Channel,
                                ((TalroBex.Intrinsics.Wnx)command).Start,
                                ((TalroBex.Intrinsics.Wnx)command).Stop,
                                iTargetPoints);
                        }
                        else
                        {
                            buildIsVm(((TalroBex.Intrinsics.Wnx)command).Channel,
                                ((TalroBex.Intrinsics.Wnx)command).Start,
                                ((TalroBex.Intrinsics.Wnx)command).Stop,
                                iTargetPoints);
                        }
                        break;
                    default:
                        break;
                }
                // Clearing the reply makes a read after a non-query return an empty string instead
                // of an older answer.
                sBufferSimulation = "";
            }
        }

        /// <summary>
        /// 電圧発生波形パラメータを生成します。
        /// </summary>
        void buildV(double start, double stop, int steps)
        {
            // The larger magnitude of the two ends picks the smallest range that holds both.
            // Example: start 0 and stop 5 give abs 5, which selects the 20.0 branch.
            double abs = Math.Max(Math.Abs(start), Math.Abs(stop));
            if (abs <= 2.0)
            {
                ulVBase = 0x800B00000000001F;
                dVRange = 2.0;
            }
            else if (abs <= 20.0)
            {
                ulVBase = 0x800C00000000001F;
                dVRange = 20.0;
            }
            else if (abs <= 100.0)
            {
                ulVBase = 0x800E00000000001F;
                dVRange = 100.0;
            }
            else
            {
                ulVBase = 0x800F00000000001F;
                dVRange = 200.0;
            }

            // Continuing the example with 6 steps: dVTick = 20 / 1e6 = 2e-5 and dVStep = (5 - 0) /
            // 5 = 1.0, since steps counts both end points.
            dVTick = dVRange / 1000000;
            dVStart = start;
            dVStep = (stop - start) / (steps - 1);
        }

        /// <summary>
        /// 電流発生波形パラメータを生成します。
        /// </summary>
        void buildI(double start, double stop, int steps)
        {
            // Same scheme for current. Example: start 0, stop 0.005 selects the 0.01 branch,
            // giving dITick 1e-8 and, with 11 steps, dIStep 0.0005.
            double abs = Math.Max(Math.Abs(start), Math.Abs(stop));

            if (abs <= 0.00001)
            {
                ulIBase = 0x810F00000000001F;
                dIRange = 0.00001;
            }
            else if (abs <= 0.0001)
            {
                ulIBase = 0x811000000000001F;
                dIRange = 0.0001;
            }
            else if (abs <= 0.001)
            {
                ulIBase = 0x811100000000001F;
                dIRange = 0.001;
            }
            else if (abs <= 0.01)
            {
                ulIBase = 0x811200000000001F;
                dIRange = 0.01;
            }
            else
            {
                ulIBase = 0x811300000000001F;
                dIRange = 0.1;
            }

            dITick = dIRange / 1000000;
            dIStart = start;
            dIStep = (stop - start) / (steps - 1);
        }

        /// <summary>
        /// 電圧測定/電流発生の波形パラメータを生成します。
        /// </summary>
        void buildIsVm(TalroBex.Intrinsics.Channel ch, double start, double stop, int steps)
        {
            // Equal ends are pushed 1e-12 apart, so the span passed to buildV and buildI is never
            // zero.
            if (start == stop)
            {
                stop = start + 0.000000000001;
            }
            // 電流値
            double curStart = start;
            double curStop = stop;

            // 電圧値
            double volStart = dDummyR * curStart;
            double volStop = dDummyR * curStop;

            // 電圧発生
            buildV(volStart, volStop, steps);
            // 電流発生
            buildI(curStart, curStop, steps);
            // Marks the channel as current-forcing, so Read emits or puts first the voltage word
            // for it.
            bCurrentSource[ch.Number] = true;
        }

        /// <summary>
        /// 電流測定/電圧発生の波形パラメータを生成します。
        /// </summary>
        void buildVsIm(TalroBex.Intrinsics.Channel ch, double start, double stop, int steps)
        {
            if (start == stop)
            {
                // Equal ends are pushed 1e-6 apart here, so the voltage span is never zero.
                stop = start + 0.000001;
            }
            // 電圧値
            double volStart = start;
            double volStop = stop;

            // 電流値
            double curStart = start / dDummyR;
            // Currents are the voltages divided by dDummyR. For example, 5 V over 1e6 gives 5e-6,
            // which buildI places in the 0.00001 range.
            double curStop = stop / dDummyR;

            // 電圧発生
            buildV(volStart, volStop, steps);
            // 電流発生
            buildI(curStart, curStop, steps);
            // False makes Read emit the current word for this channel in its default case and put
            // it first for VoltageAndCurrent.
            bCurrentSource[ch.Number] = false;
        }

        int numberOfPoints
        {
            get
            {
                // Total points per measurement; iTargetPoints 5 with a double sweep gives 10.
                return iTargetPoints * (bDoubleSweep ? 2 : 1);
            }
        }

        #region ICommandWriter メンバ

        /// <summary>
        /// コマンドを書き出します。
        /// </summary>
        /// <param name="command">コマンド。</param>
        public void Write(TalroBex.Intrinsics.ICommand command)
        {
            Verify.NotNull(command);
            // Each written ASCII command is simulated at once and nothing is sent.
            simulation(command);
        }

        /// <summary>
        /// コマンドを書き出します。
        /// </summary>
        /// <param name="command">コマンド。</param>
        /// <param name="timeout">書き出しタイムアウト (msec.)。</param>
        public void Write(TalroBex.Intrinsics.ICommand command, int timeout)
        {
            Verify.NotNull(command);
            // The timeout is ignored, since simulation returns without waiting.
            simulation(command);
        }

        /// <summary>
        /// コマンドを書き出します。
        /// </summary>
        /// <param name="command">コマンド。</param>
        public void Write(TalroBex.Intrinsics.IBinaryCommand command)
        {
            // Binary commands go only to Verify.NotNull; they change no simulated state and leave
            // the reply buffer as it was.
            Verify.NotNull(command);
        }

        /// <summary>
        /// コマンドを書き出します。
        /// </summary>
        /// <param name="command">コマンド。</param>
        /// <param name="timeout">書き出しタイムアウト (msec.)。</param>
        public void Write(TalroBex.Intrinsics.IBinaryCommand command, int timeout)
        {
            Verify.NotNull(command);
        }

        /// <summary>
        /// リセットキューイング
        /// </summary>
        public void ResetQueue()
        {
        }

        /// <summary>
        /// オープンキューイング
        /// </summary>
        public void OpenQueue()
        {
        }

        /// <summary>
        /// クローズキューイング
        /// </summary>
        public void CloseQueue()
        {
        }

        /// <summary>
        /// フラッシュキューイング
        /// </summary>
        public void FlushQueue()
        {
        }

        /// <summary>
        /// キューコマンド
        /// </summary>
        public bool Enqueue(TalroBex.Intrinsics.ICommand command)
        {
            Verify.NotNull(command);
            this.simulation(command);
            // The command is simulated immediately instead of being held, so FlushQueue has
            // nothing to send; the result is always false.
            return false;
        }

        /// <summary>
        /// キューコマンド
        /// </summary>
        public bool Enqueue(TalroBex.Intrinsics.ICommand[] commands)
        {
            // Commands are simulated in array order, so a later query's reply replaces an earlier
            // one in the buffer.
            for (int i = 0; i < commands.Length; i++)
            {
                Verify.NotNull(commands[i]);
                this.simulation(commands[i]);
            }
            return false;
        }

        #endregion

        #region IResponseReader メンバ

        /// <summary>
        /// reader to int
        /// </summary>
        public int ReadAsInt()
        {
            // ThrowForNotSupported always throws OfflineOperationException, so callers never
            // receive the 0.
            ThrowForNotSupported();
            return 0;
        }

        /// <summary>
        /// reader to int
        /// </summary>
        public int ReadAsInt(int timeout)
        {
            ThrowForNotSupported();
            return 0;
        }

        /// <summary>
        /// reader to string
        /// </summary>
        public string ReadAsString()
        {
            // The buffer is returned without being cleared, so repeated reads give the same reply
            // until the next command.
            return sBufferSimulation;
        }

        /// <summary>
        /// reader to string
        /// </summary>
        public string ReadAsString(int timeout)
        {
            return sBufferSimulation;
        }

        public string[] ReadCsvAsStringArray()
        {
            // Splits the stored reply on commas; for example, "0,No Error." from ERRX? gives "0"
            // and "No Error.".
            return sBufferSimulation.Split(',');
        }

        public string[] ReadCsvAsStringArray(int timeout)
        {
            return sBufferSimulation.Split(',');
        }

        public string[] ReadSsvAsStringArray()
        {
            // Splits on spaces instead; "0,No Error." gives "0,No" and "Error.".
            return sBufferSimulation.Split(' ');
        }

        public string[] ReadSsvAsStringArray(int timeout)
        {
            return sBufferSimulation.Split(' ');
        }

        /// <summary>
        /// reader to byte array
        /// </summary>
        public byte[] ReadAsByteArray(int count)
        {
            // A negative count is rejected first; any other count reaches ThrowForNotSupported and
            // ends in OfflineOperationException.
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            ThrowForNotSupported();
            return new byte[count];
        }

        /// <summary>
        /// reader to byte array
        /// </summary>
        public byte[] ReadAsByteArray(int count, int timeout)
        {
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            ThrowForNotSupported();
            return new byte[count];
        }

        /// <summary>
        /// ?TI
        /// </summary>
        public TalroBex.Intrinsics.DataFmt1XBin8B ReadAsDataFmt1XBin8B()
        {
            // iReaded is bumped once in the shift, so each call uses one index starting at 0.
            // Once it reaches numberOfPoints, Empty is
            // returned.
            if (iReaded >= numberOfPoints)
            {
                return TalroBex.Intrinsics.DataFmt1XBin8B.Empty;
            }
            else
            {
                // Shares iReaded with Read, so mixing the two after one XE advances the same point
                // index. For example, the third call (iReaded 2) adds 2000 << 16 to the base word.
                ulong ul = 0x811300000000001F;
                return new TalroBex.Intrinsics.DataFmt1XBin8B(ul + ((ulong)iReaded++ * 1000UL << 16));
            }
        }

        /// <summary>
        /// ?TI
        /// </summary>
        public TalroBex.Intrinsics.DataFmt1XBin8B ReadAsDataFmt1XBin8B(int timeout)
        {
            // Delegates to the overload above and ignores the timeout.
            return this.ReadAsDataFmt1XBin8B();
        }

        /// <summary>
        /// ?TI
        /// </summary>
        public int Read(TalroBex.Intrinsics.DataFmt1XBin8BCollection buffer, int count)
        {
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            // This overload fills nothing and always reports 0 words; only the timeout overload
            // below produces data.
            return 0;
        }

        /// <summary>
        /// ?TI
        /// </summary>
        public int Read(TalroBex.Intrinsics.DataFmt1XBin8BCollection buffer, int count, int timeout)
        {
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            // In MeasurementSweep mode, the first call after XE finds all counters at 0, bumps
            // iReadCount to 1 and returns sweep points. Later calls bump
            // iSamplingBufferChannelCount and return fill until it reaches cc.Count, when the
            // method's end resets it. With two channels, calls 1, 4 and 7 return sweep points, and
            // calls 2–3 and 5–6 return fill.
            if (mmMode == TalroBex.Intrinsics.Mm.Modes.MeasurementSweep)
            {
                if (iReadCount == iSamplingBufferReadCount)
                {
                    ++iReadCount;
                }
                else
                {
                    ++iSamplingBufferChannelCount;
                }
            }

            int n = 0;
            // n grows only through the ++n after each Add, and count is tested only before each
            // pass. One pass can add several words, so the returned n can exceed count, and a
            // count of 0 returns 0.
            for (n = 0; n < count; n += 0)
            {
                // With time stamps on, each pass starts with a timestamp word even if the pass
                // then breaks because all points are out, so the last call can end with a lone
                // timestamp. The third timestamp adds 2000000 << 8 to its base.
                if (bTimeStamp)
                {
                    ulong ul = 0x030000000000011F;
                    buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(ul + (ulTimeStamp++ * 1000000UL << 8)));
                    ++n;
                }
                // Emits two words per channel from the fixed bases v and i2 with the point index
                // scaled in; buildTargetValue is skipped, so no noise, Var2 scaling or mirroring
                // applies.
                if (mmMode == TalroBex.Intrinsics.Mm.Modes.SamplingSpot)
                {
                    // The pass stops once every point is out; iReaded advances by one per pass,
                    // after all channels.
                    if (iReaded >= numberOfPoints)
                    {
                        break;
                    }
                    int i;
                    for (i = 0; i < cc.Count; ++i)
                    {
                        ulong v = 0x8C0400000000001F;
                        ulong i2 = 0x8D0400000000001F;
                        buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(v + ((ulong)iReaded * 1000UL << 16)));
                        ++n;
                        buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(i2 + ((ulong)iReaded * 1000UL << 16)));
                        ++n;
                    }
                    ++iReaded;
                }
                else if (mmMode == TalroBex.Intrinsics.Mm.Modes.PulsedSpot)
                {
                    if (iReaded >= numberOfPoints)
                    {
                        break;
                    }
                    // v2 is built with bVoltage false and i3 with bVoltage true; every channel in
                    // this pass shares the same point index.
                    ulong v2 = buildTargetValue(false, iReaded);
                    ulong i3 = buildTargetValue(true, iReaded);
                    int i;
                    for (i = 0; i < cc.Count; ++i)
                    {
                        // VoltageOnly adds i3 and CurrentOnly adds v2. VoltageAndCurrent adds
                        // both, starting with the quantity the channel does not force. Any other
                        // mode adds only that non-forced quantity, judged by bCurrentSource.
                        switch (cmmMode[cc[i].Number])
                        {
                            case TalroBex.Intrinsics.Cmm.Modes.VoltageOnly:
                                buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(i3));
                                ++n;
                                break;
                            case TalroBex.Intrinsics.Cmm.Modes.CurrentOnly:
                                buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(v2));
                                ++n;
                                break;
                            case TalroBex.Intrinsics.Cmm.Modes.VoltageAndCurrent:
                                if (bCurrentSource[cc[i].Number])
                                {
                                    buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(i3));
                                    ++n;
                                    buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(v2));
                                    ++n;
                                }
                                else
                                {
                                    buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(v2));
                                    ++n;
                                    buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(i3));
                                    ++n;
                                }
                                break;
                            default:
                                if (bCurrentSource[cc[i].Number])
                                {
                                    buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(i3));
                                    ++n;
                                }
                                else
                                {
                                    buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(v2));
                                    ++n;
                                }
                                break;
                        }
                    }
                    ++iReaded;
                }
                else if (mmMode == TalroBex.Intrinsics.Mm.Modes.MeasurementSweep)
                {
                    // Sweep points come only on the call that just moved iReadCount past
                    // iSamplingBufferReadCount while no fill channel is pending.
                    if (iReadCount > iSamplingBufferReadCount && iSamplingBufferChannelCount == 0)
                    {
                        if (iReaded >= numberOfPoints)
                        {
                            break;
                        }
                        ulong v2 = buildTargetValue(false, iReaded);
                        ulong i3 = buildTargetValue(true, iReaded);
                        int i;
                        for (i = 0; i < cc.Count; ++i)
                        {
                            switch (cmmMode[cc[i].Number])
                            {
                                case TalroBex.Intrinsics.Cmm.Modes.VoltageOnly:
                                    buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(i3));
                                    ++n;
                                    break;
                                case TalroBex.Intrinsics.Cmm.Modes.CurrentOnly:
                                    buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(v2));
                                    ++n;
                                    break;
                                case TalroBex.Intrinsics.Cmm.Modes.VoltageAndCurrent:
                                    if (bCurrentSource[cc[i].Number])
                                    {
                                        buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(i3));
                                        ++n;
                                        buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(v2));
                                        ++n;
                                    }
                                    else
                                    {
                                        buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(v2));
                                        ++n;
                                        buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(i3));
                                        ++n;
                                    }
                                    break;
                                default:
                                    if (bCurrentSource[cc[i].Number])
                                    {
                                        buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(i3));
                                        ++n;
                                    }
                                    else
                                    {
                                        buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(v2));
                                        ++n;
                                    }
                                    break;
                            }
                        }
                        ++iReaded;
                    }
                    else
                    {
                        // Fill pairs never check numberOfPoints or advance iReaded, so they repeat
                        // until n reaches count. Current uses index 0 below 70% of count and
                        // voltage below 60%. With count 100 and no time stamps, pairs at n 60 to
                        // 68 carry voltage at iReaded while current is still at index 0.
                        ulong ul1 = buildTargetValue(false, n < count * 7 / 10 ? 0 : this.iReaded);
                        ulong ul2 = buildTargetValue(true, n < count * 6 / 10 ? 0 : this.iReaded);
                        // Only the first MM channel decides the order: a current-forcing channel
                        // gets the voltage word (ul2) first.
                        if (bCurrentSource[cc[0].Number])
                        {
                            buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(ul2));
                            ++n;
                            buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(ul1));
                            ++n;
                        }
                        else
                        {
                            buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(ul1));
                            ++n;
                            buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(ul2));
                            ++n;
                        }
                    }
                }
                else
                {
                    // Any other MM mode uses the same per-channel rules as PulsedSpot.
                    if (iReaded >= numberOfPoints)
                    {
                        break;
                    }
                    ulong v2 = buildTargetValue(false, iReaded);
                    ulong i3 = buildTargetValue(true, iReaded);
                    int i;
                    for (i = 0; i < cc.Count; ++i)
                    {
                        switch (cmmMode[cc[i].Number])
                        {
                            case TalroBex.Intrinsics.Cmm.Modes.VoltageOnly:
                                buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(i3));
                                ++n;
                                break;
                            case TalroBex.Intrinsics.Cmm.Modes.CurrentOnly:
                                buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(v2));
                                ++n;
                                break;
                            case TalroBex.Intrinsics.Cmm.Modes.VoltageAndCurrent:
                                if (bCurrentSource[cc[i].Number])
                                {
                                    buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(i3));
                                    ++n;
                                    buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(v2));
                                    ++n;
                                }
                                else
                                {
                                    buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(v2));
                                    ++n;
                                    buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(i3));
                                    ++n;
                                }
                                break;
                            default:
                                if (bCurrentSource[cc[i].Number])
                                {
                                    buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(i3));
                                    ++n;
                                }
                                else
                                {
                                    buffer.Add(new TalroBex.Intrinsics.DataFmt1XBin8B(v2));
                                    ++n;
                                }
                                break;
                        }
                    }
                    ++iReaded;
                }
            }
            if (mmMode == TalroBex.Intrinsics.Mm.Modes.MeasurementSweep)
            {
                // Closes the cycle traced above: after cc.Count fill calls, the fill counter
                // returns to 0 and the two read counters match again.
                if (iSamplingBufferChannelCount >= cc.Count)
                {
                    iSamplingBufferChannelCount = 0;
                    ++iSamplingBufferReadCount;
                }
            }
            return n;
        }

        /// <summary>
        /// builds the raw data word of the given point
        /// </summary>
        /// <param name="bVoltage"></param>
        /// <param name="count"></param>
        private ulong buildTargetValue(bool bVoltage, int count)
        {
            ulong ret = 0;
            // Points past the first direction mirror back. With iTargetPoints 5, count 5 maps to 4
            // and count 9 to 0, so the second half of a double sweep retraces the first; counts of
            // 10 or more clamp to 0.
            if (count >= iTargetPoints)
            {
                count = iTargetPoints * 2 - count - 1;
                if (count < 0)
                {
                    count = 0;
                }
            }

            if (bVoltage)
            {
                // 電圧値
                ret = ulVBase;
                double d = dVStart + dVStep * count;
                // For Var2 scaling, dVar2Factor 0.1 with SetStep(2) multiplies the value by 1.2.
                d = d * (1.0 + dVar2Factor * iVar2);
                // noize
                if (bNoiseControl)
                {
                    // Noise is added before the tick conversion, so it moves the stored count too.
                    d = addNoise(dVRange, d);
                }
                // The value is stored as a count of ticks, each one millionth of the range. On the
                // 20 V range, 1.5 V gives 1.5 / 0.00002 = 75000 ticks. A negative value is cast to
                // long then ulong before masking, so only its low 32 bits are kept.
                ulong ul = (ulong)(long)(d / dVTick);
                ul &= 0xffffffff;
                ret |= ul << 16;
            }
            else
            {
                // 電流値
                ret = ulIBase;
                double d = dIStart + dIStep * count;
                d = d * (1.0 + dVar2Factor * iVar2);
                if (bNoiseControl)
                {
                    d = addNoise(dIRange, d);
                }
                // Uses the same tick conversion on the current range: 0.0005 on the 0.01 range
                // (tick 1e-8) gives 50000 ticks.
                ulong ul = (ulong)(long)(d / dITick);
                ul &= 0xffffffff;
                ret |= ul << 16;
            }
            return ret;
        }

        /// <summary>
        /// adds random noise to the value
        /// </summary>
        /// <param name="dRange"></param>
        /// <param name="d"></param>
        private double addNoise(double dRange, double d)
        {
            // rnd.Next(200) yields 0..199, so the offset is range × level × 1e-4 × (−100..99).
            // With level 5 on the 20 V range, that is −1.0 V to +0.99 V.
            return d + dRange * (dNoiseLevel * 0.01 * 0.01 * (rnd.Next(200) - 100));
        }

        #endregion

        #region IQuery メンバ

        /// <summary>
        /// コマンドを書き出して、応答値を文字列で受け取ります。
        /// </summary>
        /// <param name="command">コマンド。</param>
        /// <returns>応答値 (文字列)。</returns>
        public string QueryAsString(TalroBex.Intrinsics.ICommand command)
        {
            // The reply comes from the buffer the simulated write just set, so non-query commands
            // return an empty string.
            this.Write(command);
            return this.ReadAsString();
        }

        /// <summary>
        /// コマンドを書き出して、応答値を文字列で受け取ります。
        /// </summary>
        /// <param name="command">コマンド。</param>
        /// <param name="timeout">応答値受け取りタイムアウト (msec.)。</param>
        /// <returns>応答値 (文字列)。</returns>
        public string QueryAsString(TalroBex.Intrinsics.ICommand command, int timeout)
        {
            // The timeout is ignored, as in the other overload.
            this.Write(command);
            return this.ReadAsString();
        }

        #endregion

        #region ISubsystem メンバ

        public IDisposable LockContext(TimeSpan timeout)
        {
            // Each call gets a fresh context whose Dispose does nothing, so using blocks around it
            // run without taking any lock.
            return new NullContext();
        }

        public IDisposable LockContext()
        {
            return new NullContext();
        }

        #endregion

        sealed class NullContext : IDisposable
        {
            #region IDisposable メンバ

            /// <summary>
            /// Explicit interface implementation with nothing to release.
            /// </summary>
            void System.IDisposable.Dispose()
            {
            }

            #endregion
        }

        /// <summary>
        /// are not supported in the simulation environment
        /// </summary>
        void ThrowForNotSupported()
        {
            // Called by the int and byte-array read members, which have no offline data to return.
            throw new Spa.Primitives.ServiceInterface.OfflineOperationException();
        }
        /// <summary>
        /// 繰り返しパラメータを外部からセット
        /// </summary>
        /// <param name="i"></param>
        public void SetStep(int i)
        {
            // Sets the Var2 index used by buildTargetValue's scaling; XE does not reset it, so it
            // persists across measurements until set again.
            iVar2 = i;
        }
    }
}
