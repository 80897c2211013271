namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
  /// <summary>
  /// Defines a power fixture drain port wrapper provider.
  /// </summary>
  public class PowerFixtureDrainPortWrapperProvider : ISelectorPortWrapperProvider {

    #region ISelectorPortWrapperProvider

    /// <summary>
    /// Returns false for honest object.
    /// </summary>
    public bool IsNull { get { return false; } }

    /// <summary>
    /// Creates power fixture drain port wrapper instance.
    /// </summary>
    /// <returns>The Wrapper instance.</returns>
    public ISelectorPortWrapper Create() {
      // A new wrapper, and with it a new semaphore, is created on each call.
      return new PowerFixtureDrainPortWrapper(this.selector);
    }
    #endregion

    #region Implementation
    public PowerFixtureDrainPortWrapperProvider(IPowerFixtureDrainSelector selector) {
      // Rejected here so a null selector fails when the provider is installed rather than when a
      // wrapper is made.
      Throw.ForNull(selector);
      this.selector = selector;
    }
    #endregion

    #region Trivials

    private IPowerFixtureDrainSelector selector;

    #endregion

  }
}
