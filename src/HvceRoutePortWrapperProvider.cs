using System;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Represents HVCE full-line output channel selector port wrapper provider.
    /// </summary>
    public class HvceRoutePortWrapperProvider : ISelectorPortWrapperProvider
    {
        /// <summary>
        /// Initializes a new instance with the given parameters.
        /// </summary>
        /// <param name="selector">The selector instance to be constructed</param>
        /// <exception cref="ArgumentNullException"><paramref name="selector"/> is <c>null</c></exception>
        /// <remarks>keeps selector reference</remarks>
        public HvceRoutePortWrapperProvider(IHvceRouteSelector selector)
        {
            // A null selector is rejected here, so Create can build wrappers without checking
            // again.
            this.selector = Typesafe.ThrowForNull(selector);
        }

        /// <summary>
        /// See <see cref="ISelectorPortWrapperProvider"/>.
        /// </summary>
        public bool IsNull
        {
            // Always false, because this provider always holds a real selector.
            get
            {
                return false;
            }
        }

        /// <summary>
        /// See <see cref="ISelectorPortWrapperProvider"/>.
        /// </summary>
        public ISelectorPortWrapper Create()
        {
            // Each call builds a new wrapper with its own semaphore; wrappers from separate calls
            // do not share output state.
            return new HvceRoutePortWrapper(selector);
        }

        private IHvceRouteSelector selector;
    }
}
