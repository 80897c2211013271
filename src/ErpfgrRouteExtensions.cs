/*
 * Picks an Erpfgr.Route from a number by checking thresholds from highest to lowest, and the
 * double overload rounds first; a negative value returns the receiver unchanged.
 */
using System;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// ErpfgrRouteExtensions
    /// </summary>
    public static class ErpfgrRouteExtensions
    {
        public static Erpfgr.Route Map(this Erpfgr.Route x, double value)
        {
            // Math.Round rounds halves to even, so 4.5 becomes 4 and maps to Tflg10000, while 5.5
            // becomes 6 and maps to Tflg1000.
            return x.Map((int)Math.Round(value));
        }

        public static Erpfgr.Route Map(this Erpfgr.Route x, int value)
        {
            if (value >= 500)
            {
                return Erpfgr.Route.Tflg10;
            }

            if (value >= 50)
            {
                return Erpfgr.Route.Tflg100;
            }

            if (value >= 5)
            {
                return Erpfgr.Route.Tflg1000;
            }

            if (value >= 0)
            {
                return Erpfgr.Route.Tflg10000;
            }

            return x;
        }
    }
}
