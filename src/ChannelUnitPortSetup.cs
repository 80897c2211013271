/*
 * Provides the abstract base for per-channel port setups, the provider contract that creates them,
 * and a provider set that picks one for a resource descriptor. Subclasses supply the resource
 * descriptor through a protected accessor, which both the public and the explicit interface
 * properties use. Both properties are excluded from XML. Mutable is true for every port setup
 * unless a subclass overrides it. The provider set tries its three providers in order and returns
 * the first non-null setup, or null.
 */
using System.Xml.Serialization;
using Agilent.B1500.Instrumentation.Bus;
using Agilent.B1500.Instrumentation.Bus.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives;

using N = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	[XmlRoot("ChannelUnitPortSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public abstract class ChannelUnitPortSetup : Setup, IChannelUnitPortSetup
	{
		protected ChannelUnitPortSetup(ISetupContext context) : base(context)
		{
		}

		protected ChannelUnitPortSetup(ChannelUnitPortSetup x) : base(x)
		{
		}

		#region ResDscrSource

		[XmlIgnore]
		Generic.Primitives.ServiceInterface.IResourceDescriptor IChannelUnitPortSetup.ResDscr
		{
			get { return GetResDscr(); }
		}

		[XmlIgnore]
		public Generic.Primitives.ServiceInterface.ResourceDescriptor ResDscr
		{
			get { return GetResDscr(); }
		}

		protected abstract Generic.Primitives.ServiceInterface.ResourceDescriptor GetResDscr();

		#endregion

		[XmlIgnore]
		public virtual bool Mutable
		{
			get { return true; }
		}
	}

	// ===============================================================================================================

	public abstract class ChannelUnitPortSetupProvider
	{
		/// <summary>
		/// Here Test takes the interface descriptor type, while the bias provider's Test takes the
		/// concrete ResourceDescriptor.
		/// </summary>
		public abstract bool Test(Generic.Primitives.ServiceInterface.IResourceDescriptor dscr);

		public abstract ChannelUnitPortSetup Create(
			ISetupContext context,
			Generic.Primitives.ServiceInterface.IResourceDescriptor dscr);
	}

	// ===============================================================================================================

	public class ChannelUnitPortSetupProviderSet
	{
		private static readonly ChannelUnitPortSetupProvider[] setupProviders =
			new ChannelUnitPortSetupProvider[] {
				new N.SmuPortSetupProvider(),
				new N.CmuPortSetupProvider(),
				new N.SpguPortSetupProvider()
			};

		public ChannelUnitPortSetup Create(
			ISetupContext context,
			Generic.Primitives.ServiceInterface.IResourceDescriptor dscr)
		{
			ChannelUnitPortSetupProvider[] providers = GetProviders();
			foreach (ChannelUnitPortSetupProvider provider in providers) {
				ChannelUnitPortSetup setup = provider.Create(context, dscr);
				// A null from Create means the provider declines, and the loop moves to the next
				// one.
				if (null != setup) return setup;
			}
			return null;
		}

		protected virtual ChannelUnitPortSetupProvider[] GetProviders()
		{
			return setupProviders;
		}
	}
}
