/*
 * Base for instrument setup objects that hold an ISetupContext and use its control-unit I/O (Cuio)
 * to wait for operation completion, read the instrument error queue and turn error codes into
 * typed exceptions. A static global context, which starts as a NullSetupContext, is the default
 * for new instances; Preset swaps the context of one instance. Derived setups implement SetUp and
 * reach channel units through the context's configuration map, or build fresh units from
 * qualifiers when the map has no entry. Error handling drains the queue with repeated error
 * queries until code 0, then folds the results into one exception.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;

using Agilent.B1500.ObjectModels;
using Agilent.B1500.Nls;

using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

using static Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.FOperations;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// The XML root name and namespace govern how derived setups are serialized, so changing them
    /// affects existing serialized data.
    /// </summary>
    [XmlRoot("Setup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public abstract class Setup : VolatileObject, ISetup
    {
        #region Constructors

        /// <summary>
        /// Runs before any instance exists, so the parameterless constructor never sees a null
        /// global context.
        /// </summary>
        static Setup()
        {
            globalContext = new NullSetupContext();
        }

        /// <summary>
        /// Captures the global context current at construction; a later PresetGlobal call does not
        /// change instances that already exist.
        /// </summary>
        protected Setup()
            : this(globalContext)
        {
        }

        protected Setup(ISetupContext context)
        {
            this.context = Verify.NotNull(context);
            // This error query is kept per instance and reused by QueryErrorNotes, so it is not
            // rebuilt on every loop pass.
            this.errxQ = new ErrxQ(ErrxQ.Modes.Plain);
        }

        protected Setup(Setup x)
            : base(x)
        {
            // The copy shares the same context object with the source, but gets its own cloned
            // error query.
            this.context = x.context;
            this.errxQ = (ErrxQ)x.errxQ.Clone();
        }

        #endregion

        #region GlobalInstanceControll

        /// <summary>
        /// Excluded from XML so the shared context is not written out with each setup.
        /// </summary>
        [XmlIgnore]
        public static ISetupContext GlobalContext
        {
            get { return globalContext; }
        }

        /// <summary>
        /// Replaces the context used by setups created later with the parameterless constructor,
        /// and also the one that error 202 reads its interlock threshold from; returns the same
        /// context so the call can be chained.
        /// </summary>
        public static ISetupContext PresetGlobal(ISetupContext context)
        {
            return globalContext = Verify.NotNull(context);
        }

        #endregion

        #region Internals

        /// <summary>
        /// Implemented by each concrete setup to apply its settings through Context.
        /// </summary>
        public abstract void SetUp();

        protected ISetupContext Context
        {
            get { return context; }
        }

        /// <summary>
        /// These accessors read through the current context on every call, so after Preset they
        /// reflect the new configuration.
        /// </summary>
        protected IResourceDescriptorSet ResDscrsInCtxt
        {
            get { return context.Configuration.Map.ResourceDescriptors; }
        }

        protected ISmuDescriptorSet SmuDscrsInCtxt
        {
            get { return context.Configuration.Map.SmuDescriptors; }
        }

        protected ICmuDescriptorSet CmuDscrsInCtxt
        {
            get { return context.Configuration.Map.CmuDescriptors; }
        }

        protected ISpguDescriptorSet SpguDscrInCtxt
        {
            get { return context.Configuration.Map.SpguDescriptors; }
        }

        /// <summary>
        /// Rebinds only this instance; the global context and other setups are untouched.
        /// </summary>
        public virtual void Preset(ISetupContext context)
        {
            this.context = Verify.NotNull(context);
        }

        public delegate void ExecFunc();
        /// <summary>
        /// The Cuio lock is held for the whole call and released by the using block even when func
        /// throws.
        /// </summary>
        public void ExecWithCuioLockContext(ExecFunc func)
        {
            using (this.context.Cuio.LockContext())
                func.Invoke();
        }

        public const int DefaultOpcQueryTimeout = 10000;

        public virtual void WaitForCompletion()
        {
            this.WaitForCompletion(DefaultOpcQueryTimeout);
        }

        public void WaitForCompletion(int timeout)
        {
            // Clearing the buffer first keeps a stale response from an earlier query from being
            // parsed as the completion reply.
            this.context.Cuio.ClearBuffer();
            OpcQR.Parse(this.context.Cuio.QueryAsString(new OpcQ(), timeout));
        }

        public virtual void ThrowOnError()
        {
            this.ThrowOnError(DefaultErrorQueryTimeout);
        }

        public const int DefaultErrorQueryTimeout = 10000;

        /// <summary>
        /// Unlike the static overloads, this clears the buffer before querying and always calls
        /// ClearError afterwards, whether or not an exception is thrown.
        /// </summary>
        public void ThrowOnError(int timeout)
        {
            this.context.Cuio.ClearBuffer();
            var errxQRs = QueryErrors(this.context, timeout);
            try
            {
                ThrowSetupException(errxQRs);
            }
            finally
            {
                this.context.Cuio.ClearError();
            }
        }

        /// <summary>
        /// Despite reading the queue, no ClearError is sent; the errors read are still removed from
        /// the queue by the query loop itself.
        /// </summary>
        public void ThrowOnErrorNoClear()
        {
            ThrowOnError(this.context);
        }

        public static void ThrowOnError(ISetupContext context)
        {
            // A null mask turns masking off, so any queued error is thrown.
            ThrowOnError(context, null);
        }

        public static void ThrowOnError(ISetupContext context, params ErrorCode[] mask)
        {
            ThrowOnError(context, DefaultErrorQueryTimeout, mask);
        }

        /// <summary>
        /// Only the first queued error is compared with the mask; if it matches, the method returns
        /// and every error read in this call, including later ones, is discarded without throwing.
        /// </summary>
        public static void ThrowOnError(ISetupContext context, int timeout, ErrorCode[] mask)
        {
            Throw.ForNull(context);
            var errxQRs = QueryErrors(context, timeout);
            if (errxQRs.Count == 0) return;

            if (mask != null)
            {
                foreach (var item in mask)
                {
                    // Null entries in the mask are skipped rather than dereferenced.
                    if (item != null && item.Number == errxQRs[0].ErrorCode.Number)
                    {
                        return;
                    }
                }
            }

            ThrowSetupException(errxQRs);
        }

        /// <summary>
        /// These index lookups go straight to the configuration map of the current context, so an
        /// index outside the map fails there.
        /// </summary>
        protected ResourceDescriptor GetResDscrInCtxt(int index)
        {
            return context.Configuration.Map.GetResourceDescriptor(index);
        }

        protected SmuDescriptor GetSmuDscrInCtxt(int index)
        {
            return context.Configuration.Map.GetSmuDescriptor(index);
        }

        protected CmuDescriptor GetCmuDscrInCtxt(int index)
        {
            return context.Configuration.Map.GetCmuDescriptor(index);
        }

        protected SpguDescriptor GetSpguDscrInCtxt(int index)
        {
            return context.Configuration.Map.GetSpguDescriptor(index);
        }

        protected ChannelUnit MapInCtxt(IResourceDescriptor descriptor)
        {
            return context.Configuration.Map[descriptor];
        }

        protected Smu MapInCtxt(ISmuDescriptor descriptor)
        {
            return context.Configuration.Map[descriptor];
        }

        /// <summary>
        /// Checks run in order and the first matching type wins; both UHCU qualifier kinds give a
        /// Uhcu and both UHVU kinds give a Uhvu. A qualifier not listed throws an ArgumentException
        /// without a message.
        /// </summary>
        protected static Smu CreateSmu(ISmuQualifier qualifier)
        {
            if (qualifier is HpSmuQualifier) return new HpSmu();
            if (qualifier is MpSmuQualifier) return new MpSmu();
            if (qualifier is HrSmuQualifier) return new HrSmu();
            if (qualifier is AsHrSmuQualifier) return new AsHrSmu();
            if (qualifier is HcSmuQualifier) return new HcSmu();
            if (qualifier is DualHcSmuQualifier) return new DualHcSmu();
            if (qualifier is PfSmuQualifier) return new PfSmu();
            if (qualifier is HvSmuQualifier) return new HvSmu();
            if (qualifier is Uhcu500AQualifier) return new Uhcu();
            if (qualifier is UhcuQualifier) return new Uhcu();
            if (qualifier is HvcuQualifier) return new Hvcu();
            if (qualifier is UhvuQualifier) return new Uhvu();
            if (qualifier is Uhvu20kVQualifier) return new Uhvu();
            if (qualifier is VirtualSmuQualifier) return new VirtualSmu();
            if (qualifier is GnduQualifier) return new GnduSmu();
            if (qualifier is NullSmuQualifier) return new NullSmu();
            throw new ArgumentException();
        }

        /// <summary>
        /// Returns the mapped unit when the descriptor is in the current configuration; only
        /// ArgumentOutOfRangeException falls back to a new unit built from the qualifier, which is
        /// not added to the map. Any other exception from the map propagates.
        /// </summary>
        protected Smu SecureSmu(ISmuDescriptor descriptor)
        {
            try { return this.MapInCtxt(descriptor); }
            catch (ArgumentOutOfRangeException) { return CreateSmu(descriptor.Qualifier); }
        }

        protected Cmu MapInCtxt(ICmuDescriptor descriptor)
        {
            return context.Configuration.Map[descriptor];
        }

        /// <summary>
        /// Same first-match rule as CreateSmu: unknown CMU qualifiers throw ArgumentException.
        /// </summary>
        protected Cmu CreateCmu(ICmuQualifier qualifier)
        {
            if (qualifier is ScuuMfCmuQualifier) return new ScuuMfCmu();
            if (qualifier is MfCmuQualifier) return new MfCmu();
            if (qualifier is VirtualCmuQualifier) return new VirtualCmu();
            throw new ArgumentException();
        }

        protected Cmu SecureCmu(ICmuDescriptor descriptor)
        {
            try { return this.MapInCtxt(descriptor); }
            catch (ArgumentOutOfRangeException) { return CreateCmu(descriptor.Qualifier); }
        }

        protected Spgu MapInCtxt(ISpguDescriptor descriptor)
        {
            return context.Configuration.Map[descriptor];
        }

        /// <summary>
        /// Only the two SPGU qualifier kinds listed are known; anything else throws
        /// ArgumentException.
        /// </summary>
        protected Spgu CreateSpgu(ISpguQualifier qualifier)
        {
            if (qualifier is HvSpguQualifier) return new HvSpgu();
            if (qualifier is VirtualSpguQualifier) return new VirtualSpgu();
            throw new ArgumentException();
        }

        protected Spgu SecureSpgu(ISpguDescriptor descriptor)
        {
            try { return this.MapInCtxt(descriptor); }
            catch (ArgumentOutOfRangeException) { return CreateSpgu(descriptor.Qualifier); }
        }

        /// <summary>
        /// Drains the queue into one string instead of throwing, so callers can attach the notes to
        /// their own message; an empty queue yields an empty string.
        /// </summary>
        protected string QueryErrorNotes()
        {
            string notes = string.Empty;
            while (true)
            {
                var err = ErrxQR.Parse(this.context.Cuio.QueryAsString(errxQ));
                if (err.ErrorCode.Number == 0) break;
                // Each note is formatted by ComposeErrorNote and appended in queue order.
                notes += ComposeErrorNote(err.ErrorCode, err.ErrorMessage);
            }
            return notes;
        }

        /// <summary>
        /// Sends a fresh plain-mode error query per pass and stops at the first reply whose number
        /// is 0; that terminating entry is not added, so an empty list means no errors.
        /// </summary>
        private static List<ErrxQR> QueryErrors(ISetupContext context, int timeout)
        {
            var errs = new List<ErrxQR>();
            while (true)
            {
                var err = ErrxQR.Parse(context.Cuio.QueryAsString(new ErrxQ(ErrxQ.Modes.Plain), timeout));
                if (err.ErrorCode.Number == 0) break;
                errs.Add(err);
            }
            return errs;
        }

        #region ThrowSetupException

        /// <summary>
        /// Turns each queued error into its exception by throwing and catching it, then picks one
        /// to throw. Exceptions caught as ExternalResourceCommunicationException are inserted at
        /// the front, so inners[0] is always the newest, and that newest one becomes the inner of
        /// the next error's exception.
        /// </summary>
        private static void ThrowSetupException(List<ErrxQR> errxQRs)
        {
            var inners = new List<ExternalResourceCommunicationException>();
            var outers = new List<SetupException>();

            for (var i = 0; i < errxQRs.Count; i++)
            {
                ErrxQR errxQR = errxQRs[i];
                try
                {
                    // Exceptions of any type other than the two caught below are not caught here
                    // and leave the loop at once, skipping the remaining errors.
                    if (inners.Count > 0)
                        ThrowSetupException(errxQR.ErrorCode.Number, errxQR.ErrorMessage, inners[0]);
                    else
                        ThrowSetupException(errxQR.ErrorCode.Number, errxQR.ErrorMessage);
                }
                catch (ExternalResourceCommunicationException innerSetupException)
                {
                    inners.Insert(0, innerSetupException);
                }
                catch (SetupException outerSetupException)
                {
                    outers.Add(outerSetupException);
                }
            }

            // One communication exception is thrown as is; with none, the first other setup
            // exception is thrown, or nothing when there were none; with two or more, the newest
            // is wrapped. For example, if two errors in a row are caught as communication
            // exceptions, the second is built with the first as inner, ends up at inners[0], and
            // the count of 2 selects the chained wrapper.
            switch (inners.Count)
            {
                case 1:
                    throw inners[0];
                case 0:
                    switch (outers.Count)
                    {
                        case 0:
                            break;
                        default:
                            throw outers[0];
                    }
                    break;
                default:
                    throw new ChainedExternalResourceCommunicationException(inners[0]);
            }
        }

        /// <summary>
        /// Only the codes listed here keep the inner exception; every other code falls through to
        /// the overload without one, so the inner is dropped for them.
        /// </summary>
        private static void ThrowSetupException(int code, string message, ExternalResourceCommunicationException inner)
        {
            switch (code)
            {
                case 628: throw new MineZoSelectorConnectionLostException(inner);
                case 629: throw new MineZoSelectorNotActiveException(inner);
                case 692: throw new PowerFixtureConnectionLostException(inner);
                case 693: throw new PowerFixtureNotActiveException(inner);
                case 696: throw new HvceConnectionLostException(inner);
                case 697: throw new HvceNotActiveException(inner);
                case 942: throw new UhveConnectionLostException(inner);
                case 943: throw new UhveNotActiveException(inner);
                case 952: throw new DeviceCapacitanceSelectorConnectionLostException(inner);
                case 953: throw new DeviceCapacitanceSelectorNotActiveException(inner);

                case 5318: throw new PowerFixtureUhcFComOvervoltageException(inner);
                case 5319: throw new PowerFixtureUhcHighSenseOvervoltageException(inner);
                case 5320: throw new PowerFixtureUhcPulseWidthOverrunException(inner);
                case 5330: throw new PowerFixtureFanFailureException(inner);
            }
            ThrowSetupException(code, message);
        }

        /// <summary>
        /// Several codes share one exception type, and most types carry a GenericSetupException
        /// holding the raw code and message; unlisted codes become a GenericSetupException
        /// directly.
        /// </summary>
        private static void ThrowSetupException(int code, string message)
        {
            switch (code)
            {
                // Code 0 means no error, so nothing is thrown and the caller treats it as success.
                case 0:                          break;
                case 152: throw new FailedUnitSetupException(new GenericSetupException(code, message));
                // The threshold comes from the global context, not from the context whose queue
                // was read.
                case 202: throw new InterlockOpenException(globalContext.Cuio.InterlockVth);
                case 303:
                case 4401:
                case 5401:
                case 5402:
                case 5403:
                case 5404:
                case 5405:
                case 6401:
                case 6402:
                case 6403:
                case 6404: throw new OvervoltageException(new GenericSetupException(code, message));
                case 305:
                case 4402:
                case 5408:
                case 5409:
                case 5410:
                case 6410: throw new OvercurrentException(new GenericSetupException(code, message));
                case 309: throw new GenericEmergencyResetException(code, message);
                case 310: throw new MainFrameResetException(new GenericSetupException(code, message));
                case 627: throw new MineZoSelectorNotFoundException();
                case 628: throw new MineZoSelectorConnectionLostException();
                case 629: throw new MineZoSelectorNotActiveException();
                case 656: throw new SmuSeriesResistorIn1ARangeException(new GenericSetupException(code, message));
                case 691: throw new PowerFixtureNotFoundException();
                case 692: throw new PowerFixtureConnectionLostException();
                case 693: throw new PowerFixtureNotActiveException();
                case 695: throw new HvceNotFoundException();
                case 696: throw new HvceConnectionLostException();
                case 697: throw new HvceNotActiveException();
                case 941: throw new UhveNotFoundException();
                case 942: throw new UhveConnectionLostException();
                case 943: throw new UhveNotActiveException();
                case 951: throw new DeviceCapacitanceSelectorNotFoundException();
                case 952: throw new DeviceCapacitanceSelectorConnectionLostException();
                case 953: throw new DeviceCapacitanceSelectorNotActiveException();
                case 1009: throw new SmuOutputSettingOutOfLimitsException();
                case 1013: throw new DualSmuConfigurationChangeForMineZoSelectorInputException();
                case 1018: throw new TotalCurrentSettingOutOfLimitsException();
                case 2107: throw new SpguEffectiveVoltageOutOfRangeException(new GenericSetupException(code, message));
                case 5407: throw new HcSmuSenseOpenException();
                case 5413: throw new HcSmuLowCurrentForceOvervoltageException();
                case 6413: throw new PfSmuLowCurrentForceOvervoltageException();
                case 5318: throw new PowerFixtureUhcFComOvervoltageException();
                case 5319: throw new PowerFixtureUhcHighSenseOvervoltageException();
                case 5320: throw new PowerFixtureUhcPulseWidthOverrunException();
                case 5330: throw new PowerFixtureFanFailureException();
                case 5302: throw new IdenticalUhcuControlSmuException();
                case 5307:
                case 5308:
                case 5309:
                case 5310: throw new AgN1265AEepromCrcException(new GenericSetupException(code, message));
                case 5312: throw new IdenticalHvcuControlSmuException();
                case 5316:
                case 5317: throw new AgN1266AEepromCrcException(new GenericSetupException(code, message));
                case 5322: throw new IdenticalUhvuControlSmuException();
                case 4403:
                case 4404:
                case 4405:
                case 4406:
                case 4407:
                case 4408:
                case 5406:
                case 5411:
                case 6411: throw new GenericEmergencyResetException(code, message);
                case 5341:
                case 5342:
                case 5343:
                case 5344:
                case 5345:
                case 5346:
                case 5347: throw new PowerFixtureUhcuSelfTestFailedException(code, message);
                case 5351:
                case 5352: throw new PowerFixtureUhcuSelfCalibrationFailedException(code, message);
                case 5355: throw new HvceHvcuRoutingViaSeriesResistorException(code, message);
                case 5356: throw new HvceHvcuRoutingViaSeriesResistorException(code, message);
                case 5361: throw new HvceHvcuSelfTestFailedException(code, message);
                case 5381: throw new PowerFixtureDiagFailedException(code, message);
                case 5385: throw new UhveDiagFailedException(code, message);
                case 5395: throw new DeviceCapacitanceSelectorDiagFailedException(code, message);
                default: throw new GenericSetupException(code, message);
            }
        }

        /// <summary>
        /// For code 152 with message "x" the note is "(152) x; ", so consecutive notes join with a
        /// trailing separator.
        /// </summary>
        private static string ComposeErrorNote(ErrorCode code, string message)
        {
            return "(" + code.Number.ToString() + ") " + message + "; ";
        }

        /// <summary>
        /// Enters extended command mode when constructed and leaves it on Dispose; Dispose is an
        /// explicit interface member, so it is reached through a using block or a cast to
        /// IDisposable.
        /// </summary>
        public sealed class ExtendedCommandMode : IDisposable
        {
            private IControlUnitIO cuio;

            public ExtendedCommandMode(IControlUnitIO cuio)
            {
                this.cuio = cuio.ThrowForNull();
                this.cuio.EnterExtendedCommandMode();
            }

            void IDisposable.Dispose()
            {
                this.cuio.ExitExtendedCommandMode();
            }
        }

        #endregion

        #endregion

        #region Data

        /// <summary>
        /// Shared by all Setup instances in the process, and read by the parameterless constructor
        /// and by the error-202 mapping.
        /// </summary>
        private static ISetupContext globalContext;

        private ISetupContext context;
        /// <summary>
        /// Created in plain mode by the context constructor and cloned by the copy constructor.
        /// </summary>
        private ErrxQ errxQ;

        #endregion
    }
}
