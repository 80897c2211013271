/*
 * Four integer codes that identify a measurement route, used as the key for calibration data and
 * compared by value.
 */
using System;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public sealed class RouteEntry : IEquatable<RouteEntry>
    {
        /// <summary>
        /// All-zero route, which IsIdle reports as idle.
        /// </summary>
        public RouteEntry()
            : this(0, 0, 0, 0)
        { }

        /// <summary>
        /// The enum values are stored as their integer codes, so an enum route and an integer route
        /// with the same codes compare equal.
        /// </summary>
        public RouteEntry(CmaPath.CMhl cmhl, CmaPath.ACgs acgs, CmaPath.Bias bias, CmaPath.Guard guard)
            : this((Int32)cmhl, (Int32)acgs, (Int32)bias, (Int32)guard)
        { }

        public RouteEntry(Int32 cmhl, Int32 acgs, Int32 bias, Int32 guard)
        {
            this.CMhl = cmhl;
            this.ACgs = acgs;
            this.Bias = bias;
            this.Guard = guard;
        }

        public Boolean IsIdle
        {
            get
            {
                // Guard is left out, so a route with zero CMhl, ACgs and Bias is idle whatever its
                // guard code.
                return this.CMhl == 0 && this.ACgs == 0 && this.Bias == 0;
            }
        }

        public Int32 CMhl { get; private set; }

        public Int32 ACgs { get; private set; }

        public Int32 Bias { get; private set; }

        public Int32 Guard { get; private set; }

        #region IEquatable<RouteEntry> Members

        public Boolean Equals(RouteEntry route)
        {
            // All four codes must match, guard included, unlike IsIdle.
            return this.CMhl == route.CMhl
                   && this.ACgs == route.ACgs
                   && this.Bias == route.Bias
                   && this.Guard == route.Guard;
        }

        #endregion

        public override Boolean Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (!(obj is RouteEntry))
            {
                return false;
            }

            return this.Equals((RouteEntry)obj);
        }

        public override int GetHashCode()
        {
            // XOR hash: (1,2,0,0) and (2,1,0,0) both hash to 3, but Equals still tells them apart.
            return this.CMhl
                ^ this.ACgs
                ^ this.Bias
                ^ this.Guard;
        }

        public override String ToString()
        {
            // D3 pads the first three codes to three digits: (5,12,0,1) prints as (005,012,000,1).
            return String.Format("({0:D3},{1:D3},{2:D3},{3})", CMhl, ACgs, Bias, Guard);
        }
    }
}
