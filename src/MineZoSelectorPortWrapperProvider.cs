namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Each call to Create returns a new wrapper, and therefore a new semaphore, over the same
    /// selector.
    /// </summary>
    public class MineZoSelectorPortWrapperProvider : ISelectorPortWrapperProvider
    {
        private MineZoSelector selector;

        /// <summary>
        /// Initializes a new instance of the <see cref="MineZoSelectorPortWrapperProvider"/> class.
        /// </summary>
        /// <param name="selector">The associated selector object.</param>
        public MineZoSelectorPortWrapperProvider(MineZoSelector selector)
        {
            Throw.ForNull(selector);

            this.selector = selector;
        }

        public bool IsNull
        {
            get
            {
                // This provider always refers to a real selector, so IsNull is constant.
                return false;
            }
        }

        public ISelectorPortWrapper Create()
        {
            return new MineZoSelectorPortWrapper(selector);
        }
    }
}
