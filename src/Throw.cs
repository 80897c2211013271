/*
 * Argument guards that throw ArgumentNullException for a null object and ArgumentException for a
 * null element inside an array.
 */
using System;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    class Throw
    {
        public static void ForNull (object obj)
        {
            if (obj == null)
                throw new ArgumentNullException ();
        }

        public static void ForNullArgs (params object[] objs)
        {
            // A params array that is itself null passes without error. Only null elements inside
            // it throw.
            if (objs == null)
                return;

            foreach (object obj in objs)
                ForNull (obj);
        }

        public static void ForNullItem (Array array)
        {
            ForNull (array);
            // A null element raises ArgumentException, not ArgumentNullException, which lets
            // callers tell the two cases apart.
            foreach (object obj in array)
                if (obj == null)
                    throw new ArgumentException ();
        }
    }
}
