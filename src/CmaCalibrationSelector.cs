/*
 * Loads CMA correction data into the instrument for one channel. The route comes either from the
 * instrument's current state or from the caller's values. Entries for that route are looked up in
 * the table and sent as commands through the context's Cuio. A positive frequency queries only the
 * entries adjacent to it, while zero or less queries every entry for the route. Writes follow a
 * fixed order: clear correction, reference standards, per-frequency data, then the on/off state of
 * each standard taken from the states map.
 */
using System;
using System.Collections.Generic;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public sealed class CmaCalibrationSelector
    {
        private readonly ISetupContext context;
        private readonly CmaCalibrationLookupTable table;
        /// <summary>
        /// The constructor copies this map, so later changes to the caller's dictionary have no
        /// effect here. Every reference type in the table must be a key, or the indexer in Apply
        /// throws KeyNotFoundException.
        /// </summary>
        private readonly IDictionary<CmaCalibrationReferenceType, Boolean> states;

        public CmaCalibrationSelector(ISetupContext context, CmaCalibrationLookupTable table)
            : this(context, table, CmaCalibrationReferenceEntry.DefaultStates)
        { }

        public CmaCalibrationSelector(ISetupContext context, CmaCalibrationLookupTable table, IDictionary<CmaCalibrationReferenceType, Boolean> states)
        {
            this.context = Verify.NotNull(context);
            this.table = Verify.NotNull(table);
            this.states = new Dictionary<CmaCalibrationReferenceType, Boolean>(Verify.NotNull(states));
        }

        private ISetupContext Context { get { return this.context; } }

        /// <summary>
        /// Two query and read pairs fetch the route and then the guard. Each read must follow its
        /// own write, so the order of these four calls matters.
        /// </summary>
        public Boolean ApplyCorrection(Channel channel, Double frequency = 0.0D)
        {
            this.Context.Cuio.Write(new ErcmaioQ());
            ErcmaioQR route = ErcmaioQR.Parse(this.Context.Cuio.ReadAsString());

            this.Context.Cuio.Write(new ErcmagrdQ());
            ErcmagrdQR guard = ErcmagrdQR.Parse(this.Context.Cuio.ReadAsString());

            return this.ApplyCorrection(channel, route, guard, frequency);
        }

        public Boolean ApplyCorrection(Channel channel, ErcmaioQR route, ErcmagrdQR guard, Double frequency = 0.0D)
        {
            return this.ApplyRouteCorrection(channel, new RouteEntry(route.Cmhl, route.Acgs, route.Bias, guard.Mode), frequency);
        }

        public Boolean ApplyCorrection(Channel channel, Ercmaio route, Ercmagrd guard, Double frequency = 0.0D)
        {
            return this.ApplyRouteCorrection(channel, new RouteEntry(route.CmhlCode, route.AcgsCode, route.BiasCode, guard.GuardCode), frequency);
        }

        public Boolean ApplyCorrection(Channel channel, RouteEntry route, Double frequency = 0.0D)
        {
            return this.ApplyRouteCorrection(channel, route, frequency);
        }

        private Boolean ApplyRouteCorrection(Channel channel, RouteEntry route, Double frequency)
        {
            // Example: frequency 1e6 queries the entries adjacent to 1e6, while the default 0.0
            // (or any negative value) queries all entries for the route.
            if (frequency > 0.0D)
            {
                return this.ApplyAdjacentCorrection(channel, frequency, route);
            }
            else
            {
                return this.ApplyAllCorrection(channel, route);
            }
        }

        private Boolean ApplyAdjacentCorrection(Channel channel, Double frequency, RouteEntry route)
        {
            return this.Apply(channel, this.table.QueryAdjacents(route, frequency));
        }

        private Boolean ApplyAllCorrection(Channel channel, RouteEntry route)
        {
            return this.Apply(channel, this.table.Query(route));
        }

        private Boolean Apply(Channel channel, List<DataEntry> data)
        {
            // With no entries for the route, nothing at all is written to the instrument, and
            // false tells the caller that no correction was applied.
            if (data.Count == 0)
            {
                return false;
            }

            // A ClCorr in OneShot mode is written before any reference or data command for the
            // channel.
            this.context.Cuio.Write(new ClCorr(channel, Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ClCorr.Modes.OneShot));

            foreach (CmaCalibrationReference r in this.table.Reference.Items)
            {
                DCorr c;
                switch (r.Type)
                {
                    case CmaCalibrationReferenceType.Open:
                        c = new DCorrOpen();
                        break;

                    case CmaCalibrationReferenceType.Short:
                        c = new DCorrShort();
                        break;

                    case CmaCalibrationReferenceType.Load:
                        c = new DCorrLoad();
                        break;

                    // Any other reference type throws only after ClCorr and earlier reference
                    // commands have already been written, leaving the sequence part way done.
                    default:
                        throw new ApplicationException(String.Format("Unknown ReferenceType {0}", r.Type));
                }

                c.Channel = channel;
                c.Model = CmaCalibrationReference.ConvertToModel(r.Type);
                // Primary takes the imaginary part and Secondary the real part, whereas the CorrDt
                // commands below pass real before imaginary.
                c.Primary = r.Data.Imaginary;
                c.Secondary = r.Data.Real;

                this.Context.Cuio.Write(c);
            }

            foreach (DataEntry d in data)
            {
                // Each frequency gets a CorrL followed by a CorrDt carrying the open, short and
                // load values as real and imaginary pairs.
                this.context.Cuio.Write(new CorrL(channel, d.Frequency));
                this.context.Cuio.Write(new CorrDt(channel, d.Frequency, d.Open.Real, d.Open.Imaginary, d.Short.Real, d.Short.Imaginary, d.Load.Real, d.Load.Imaginary));
            }

            foreach (CmaCalibrationReference r in this.table.Reference.Items)
            {
                CorrSt s;
                switch (r.Type)
                {
                    case CmaCalibrationReferenceType.Open:
                        s = new CorrStOpen();
                        break;

                    case CmaCalibrationReferenceType.Short:
                        s = new CorrStShort();
                        break;

                    case CmaCalibrationReferenceType.Load:
                        s = new CorrStLoad();
                        break;

                    default:
                        throw new ApplicationException(String.Format("Unknown ReferenceType {0}", r.Type));
                }

                s.Channel = channel;
                s.Mode = this.states[r.Type] ? Switch.On : Switch.Off;

                this.context.Cuio.Write(s);
            }

            // True only means the commands were written; no reply from the instrument is read
            // here.
            return true;
        }
    }
}
