/*
 * Publishes four shared series objects, one linear and three decadal, plus three sets that group
 * them: all four, the linear one alone, and the three decadal ones. FindInSet looks a series up by
 * its text form in the order Linear, Log10, Log25, Log50. It returns the first match, or null when
 * none matches.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class SweepScale
    {
        public static readonly Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.Series Linear = new Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.LinearSeries ();
        public static readonly Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.Series Log10 = new Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.Decadal10Series ();
        public static readonly Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.Series Log25 = new Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.Decadal25Series ();
        public static readonly Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.Series Log50 = new Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.Decadal50Series ();

        public static readonly Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.SeriesSet Set;
        public static readonly Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.SeriesSet LinearSet;
        public static readonly Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.SeriesSet LogSet;

        /// <summary>
        /// Static field initializers run before this body, so the four series are already created
        /// when the sets are built from them.
        /// </summary>
        static SweepScale()
        {
            Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.Series[] set = new Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.Series[4] { Linear, Log10, Log25, Log50 };
            Set = new Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.SeriesSet (set);
            LinearSet = new Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.SeriesSet (new Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.Series[1] { Linear });
            LogSet = new Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.SeriesSet (new Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.Series[3] { Log10, Log25, Log50 });
        }

        public static Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.Series FindInSet (string value)
        {
            // The comparison is an exact, case-sensitive string equality against each series'
            // ToString. For example, a string that matches none of the four texts returns null.
            for (int index = 0; index < Set.Count; ++index) {
                if (Set [index].ToString () == value) {
                    return Set [index];
                }
            }
            return null;
        }
    }
}
