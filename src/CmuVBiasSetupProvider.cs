namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	using Generic.Primitives.ServiceInterface;
	using ServiceInterface;
	using Spa.Primitives;


	/// <summary>
	/// Represents a concrete factory to create instances of CmuVBiasSetup.
	/// </summary>
	public class CmuVBiasSetupProvider : ChannelUnitBiasSetupProvider
	{
		/// <summary>
		/// Evaluates whether creating instance corresponding to the specified resource descriptor is supported.
		/// </summary>
		/// <param name="dscr">Resource descriptor to be tested.</param>
		/// <returns>True if creating instance corresponding to the specified resource descriptor is supported.</returns>
		public override bool Test(ResourceDescriptor dscr)
		{
			// Acts as the filter for Create, which returns null for any other descriptor type.
			return dscr is CmuDescriptor;
		}

		/// <summary>
		/// Creates a new instance of instance corresponding to the specified resource descriptor.
		/// </summary>
		/// <param name="context">Context in which the new instance operates.</param>
		/// <param name="resDscr">Resource descriptor that represents the unit associated with the new instance.</param>
		/// <returns>New instance of CmuVBiasSetup corresponding to the specified descriptor, or null if the descriptor is not a Cmu descriptor.</returns>
		public override ChannelUnitBiasSetup Create(ISetupContext context, IResourceDescriptor resDscr)
		{
            var cmuDscr = resDscr as CmuDescriptor;

            if (cmuDscr != null)
			{
                // Delegates to the virtual overload so subclasses can return their own setup type.
                return Create(context, cmuDscr);
			}

			return null;
		}

		/// <summary>
		/// Creates a new instance corresponding to the specified Cmu descriptor.
		/// </summary>
		/// <param name="context">Context in which the new instance operates, or null for setup-context-free instance.</param>
		/// <param name="cmuDscr">Cmu descriptor object that represents the Cmu associated with the new instance.</param>
		/// <returns>New instance corresponding to the specified Cmu descriptor.</returns>
		protected virtual ChannelUnitBiasSetup Create(ISetupContext context, CmuDescriptor cmuDscr)
		{
			return new CmuVBiasSetup(context, cmuDscr);
		}
	}
}
