using System.Collections.Generic;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Represents a Capacitance Meter Assistant routing group.
    /// </summary>
    public static class CmaPath
    {
        /// <summary>
        /// Represents a group of route.
        /// </summary>
        public struct Route
        {
            public readonly CMhl CMhl;
            public readonly ACgs ACgs;
            public readonly Bias Bias;

            public Route(CMhl cmhl, ACgs acgs, Bias bias)
            {
                this.CMhl = cmhl;
                this.ACgs = acgs;
                this.Bias = bias;
            }
        }

        /// <summary>
        /// Represents the CMu path options.
        /// </summary>
        public enum CMhl
        {
            /// <summary>
            /// Each value is read as decimal digits for the D, G and S positions. For example 212
            /// is D=2, G=1, S=2. The letter after each node in the name matches its digit.
            /// </summary>
            D_G_S_ = 00,
            D_GhSl = 021,
            DlGhSl = 121,
            DhG_Sl = 201,
            DhGlS_ = 210,
            DhGlSl = 211,
            DhGlSh = 212,
        }

        /// <summary>
        /// Represents the highest-voltage source path options.
        /// </summary>
        public enum ACgs
        {
            D_G_S_ = 00,
            D_G_Sm = 001,
            D_GmS_ = 010,
            D_GfS_ = 020,
            DmG_S_ = 100,
            DfG_S_ = 200,
            /// <summary>
            /// 909 appears to mark a shared connection on both D and S. Code that reads the digits
            /// must treat 9 as its own case.
            /// </summary>
            DsG_Ss = 909,
        }

        /// <summary>
        /// Represents the bias path options.
        /// </summary>
        public enum Bias
        {
            /// <summary>
            /// The tens digit encodes the gate (guard) connection and the hundreds digit the drain
            /// connection. The extension methods below rely on this.
            /// </summary>
            D_G_S_ = 000,
            D_GcSm = 021,       //guard unit false
            D_GsSm = 031,       //guard unit false

            DmGcSm = 121,       //guard unit false
            DmGsSm = 131,       //guard unit false

            DcG_Sm = 201,
            DcGmS_ = 210,
            DcGmSm = 211,
            DcGmSc = 212,
            DcGsSm = 231,

            DsG_Sm = 301,
            DsGmS_ = 310,
            DsGmSm = 311,
            DsGcSm = 321,       //guard unit false
            DsGsS_ = 330,
            DsGsSm = 331
        }

        /// <summary>
        /// Represents a guard node options.
        /// </summary>
        public enum Guard
        {
            Common = 1,
            Floating = 2
        }

        /// <summary>
        /// This is the whitelist of allowed path combinations. QueryOptions offers only
        /// combinations listed here, in listed order, and the list order decides the order of the
        /// options.
        /// </summary>
        public static readonly Route[] Routables = new[]
        {
            // Two terminal
            // 1
            new Route(CMhl.D_GhSl, ACgs.DsG_Ss, Bias.DsGcSm),

            // Three terminal
            // 1-3-5-7-9
            new Route(CMhl.D_GhSl, ACgs.DsG_Ss, Bias.DsGsSm),
            // 2-4-6-8-10
            new Route(CMhl.D_GhSl, ACgs.DfG_S_, Bias.DsGcSm),
            // 1-3-5-7-9
            new Route(CMhl.D_GhSl, ACgs.DfG_S_, Bias.DsGsSm),
            // 2-4-6-8-10
            new Route(CMhl.D_GhSl, ACgs.DfG_S_, Bias.D_GcSm),
            // 1-3-5-7-9
            new Route(CMhl.D_GhSl, ACgs.DfG_S_, Bias.D_GsSm),
            // 2-4-6-8-10
            new Route(CMhl.D_GhSl, ACgs.DmG_S_, Bias.DmGcSm),
            // 1-3-5-7-9
            new Route(CMhl.D_GhSl, ACgs.DmG_S_, Bias.DmGsSm),
            // 2-4-6-8-10
            new Route(CMhl.D_GhSl, ACgs.D_G_S_, Bias.D_GcSm),
            // 1-3-5-7-9
            new Route(CMhl.D_GhSl, ACgs.D_G_S_, Bias.D_GsSm),

            // Four terminal
            // 1-3-5-7-10
            new Route(CMhl.DlGhSl, ACgs.D_G_S_, Bias.DmGcSm),
            // 2-4-6-8-9
            new Route(CMhl.DlGhSl, ACgs.D_G_S_, Bias.DmGsSm),
            // 1-3-5-7-10
            new Route(CMhl.DhGlSl, ACgs.D_G_S_, Bias.DcGmSm),
            // 2-4-6-8-9
            new Route(CMhl.DhGlSl, ACgs.D_G_S_, Bias.DcGsSm),
            // 1-3-5-7-9
            new Route(CMhl.DhGlSl, ACgs.D_G_S_, Bias.DsGmSm),
            // 2-4-6-8-10
            new Route(CMhl.DhGlSl, ACgs.D_G_S_, Bias.DsGsSm),
            // 1-3-5-7-10
            new Route(CMhl.DhGlS_, ACgs.D_G_Sm, Bias.DcGmSm),
            // 2-4-6-8-9
            new Route(CMhl.DhGlS_, ACgs.D_G_Sm, Bias.DcGsSm),
            // 1-3-5-7-10
            new Route(CMhl.DhGlS_, ACgs.D_G_Sm, Bias.DsGmSm),
            // 2-4-6-8-9
            new Route(CMhl.DhGlS_, ACgs.D_G_Sm, Bias.DsGsSm),
            // 1-3-5-7
            new Route(CMhl.DhGlS_, ACgs.D_G_S_, Bias.DcGmS_),
            // 2-4-6-8
            new Route(CMhl.DhG_Sl, ACgs.D_GmS_, Bias.DcGmSm),
            // 1-3-5-7-10
            new Route(CMhl.DhG_Sl, ACgs.D_GmS_, Bias.DsGmSm),
            // 2-4-6-8-9
            new Route(CMhl.DhG_Sl, ACgs.D_GfS_, Bias.DcGsSm),
            // 1-3-5-7-9
            new Route(CMhl.DhG_Sl, ACgs.D_GfS_, Bias.DsGsSm),
            // 2-4-6-8-10
            new Route(CMhl.DhG_Sl, ACgs.D_GfS_, Bias.DcG_Sm),
            // 2-4-6-8-10
            new Route(CMhl.DhG_Sl, ACgs.D_G_S_, Bias.DcG_Sm),

            // Five terminal
            // 1-3-5-7-10
            new Route(CMhl.DhGlSh, ACgs.D_G_S_, Bias.DcGmSc),
            

            // Three terminal
            // 1-3-5-7-9
            new Route(CMhl.D_G_S_, ACgs.D_G_S_, Bias.D_GsSm),
            // 1-3-5-7-9
            new Route(CMhl.D_G_S_, ACgs.D_G_S_, Bias.DsGsSm),
            // 1-3-5-7
            new Route(CMhl.D_G_S_, ACgs.D_G_S_, Bias.D_G_S_)
        };

        #region Utility Methods
        #region Query Methods
        /// <summary>
        /// Query the option of routable CMu path.
        /// </summary>
        public static IList<CMhl> QueryOptions()
        {
            // Options keep their first-appearance order in Routables, with duplicates removed.
            var buffer = new List<CMhl>();
            for (var i = 0; i < Routables.Length; i++)
            {
                var route = Routables[i];

                if (!buffer.Contains(route.CMhl))
                    buffer.Add(route.CMhl);
            }

            return buffer;
        }

        /// <summary>
        /// Query the option of supported highest-voltage source path.
        /// </summary>
        /// <param name="cmhl">The current setting.</param>
        public static IList<ACgs> QueryOptions(CMhl cmhl)
        {
            // Only ACgs values paired with the given CMhl in at least one route are returned. An
            // unlisted cmhl gives an empty list.
            var buffer = new List<ACgs>();
            for (var i = 0; i < Routables.Length; i++)
            {
                var route = Routables[i];

                if (route.CMhl == cmhl && !buffer.Contains(route.ACgs))
                    buffer.Add(route.ACgs);
            }

            return buffer;
        }

        /// <summary>
        /// Query the option of supported bias path.
        /// </summary>
        /// <param name="cmhl">The current setting.</param>
        /// <param name="acgs">The current setting.</param>
        public static IList<Bias> QueryOptions(CMhl cmhl, ACgs acgs)
        {
            // This narrows by both earlier selections. For example, D_GhSl with DfG_S_ gives
            // DsGcSm, DsGsSm, D_GcSm and D_GsSm.
            var buffer = new List<Bias>();
            for (var i = 0; i < Routables.Length; i++)
            {
                var route = Routables[i];

                if (route.CMhl == cmhl && route.ACgs == acgs && !buffer.Contains(route.Bias))
                    buffer.Add(route.Bias);
            }

            return buffer;
        }
        #endregion

        #region Convert Methods
        /// <summary>
        /// Gets a value indicating whether the SMU connected on the guard.
        /// </summary>
        public static bool GateSmuRouted(this Bias bias)
        {
            // A tens digit of 3 means the gate has an SMU. For example 131 gives 13 % 10 = 3, so
            // the result is true.
            return (int)bias / 10 % 10 == 3;
        }

        /// <summary>
        /// Gets a value indicating whether the CMU connected on the guard.
        /// </summary>
        public static bool GateCmuRouted(this Bias bias)
        {
            // A tens digit of 2 means the gate has a CMU. For example 121 gives 12 % 10 = 2.
            return (int)bias / 10 % 10 == 2;
        }

        /// <summary>
        /// Gets a value indicating whether the SMU connected on the source.
        /// </summary>
        public static bool DrainSmuRouted(this Bias bias)
        {
            // The hundreds digit is the drain position. For example 331 gives 3, so the result is
            // true.
            return (int)bias / 100 % 10 == 3;
        }

        /// <summary>
        /// Gets a value indicating whether the CMU connected on the source.
        /// </summary>
        public static bool DrainCmuRouted(this Bias bias)
        {
            // A hundreds digit of 2 means a CMU on the drain. For example 211 gives 2.
            return (int)bias / 100 % 10 == 2;
        }
        #endregion
        #endregion
    }
}
