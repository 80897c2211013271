/*
 * Provides the abstract base for per-channel bias setups, a comparer that orders them by channel
 * unit, and a provider set that builds a concrete setup from a resource descriptor. Subclasses
 * supply the channel unit and resource descriptor through protected abstract accessors. Both the
 * public and the explicit interface properties route to those accessors, and all of them are kept
 * out of XML. The provider set asks each registered provider in fixed array order and returns the
 * first non-null setup, or null when none accepts the descriptor.
 */
using System;
using System.Xml.Serialization;

using Agilent.B1500.Instrumentation.Bus;
using Agilent.B1500.Instrumentation.Bus.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

using N = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	[XmlRoot("ChannelUnitBiasSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public abstract class ChannelUnitBiasSetup : Setup, IChannelUnitBiasSetup
	{
		protected ChannelUnitBiasSetup(ISetupContext context) : base(context)
		{
		}

		protected ChannelUnitBiasSetup(ChannelUnitBiasSetup x) : base(x)
		{
		}

		#region ChannelUnitSource

		[XmlIgnore]
		IChannelUnit IChannelUnitBiasSetup.ChannelUnit
		{
			get { return GetChannelUnit(); }
		}

		[XmlIgnore]
		public ChannelUnit ChannelUnit
		{
			get { return GetChannelUnit(); }
		}

		protected abstract ChannelUnit GetChannelUnit();

		#endregion
		#region ResDscrSource

		[XmlIgnore]
		Generic.Primitives.ServiceInterface.IResourceDescriptor IChannelUnitBiasSetup.ResDscr
		{
			get { return GetResDscr(); }
		}

		[XmlIgnore]
		public Generic.Primitives.ServiceInterface.ResourceDescriptor ResDscr
		{
			get { return GetResDscr(); }
			set { SetResDscr(value); }
		}

		protected abstract Generic.Primitives.ServiceInterface.ResourceDescriptor GetResDscr();
		protected abstract void SetResDscr(Generic.Primitives.ServiceInterface.ResourceDescriptor value);

		#endregion

		#region IChannelUnitBiasSetup メンバ

		/// <summary>
		/// The membership result is assigned to Dependent before it is returned, so calling this
		/// also changes Dependent. The set passes through Verify.NotNull before Contains is called.
		/// </summary>
		public bool Subordinate(Generic.Primitives.ServiceInterface.ResourceDescriptorSet dscrs)
		{
			return Dependent = Verify.NotNull(dscrs).Contains(GetResDscr());
		}

		public abstract bool Dependent { get; set; }
		public virtual void ConfineSourceRange() {}
		public abstract void CollectData(DataModels.DatumDescriptorSet data);
		public abstract ChannelDataGenerator SelectDatum(DataModels.DatumDescriptorSet data);

		/// <summary>
		/// The default wrap-up only reruns the base SetUp. An override decides whether to keep that
		/// call.
		/// </summary>
		public virtual void WrapUp()
		{
			SetUp();
		}

		public abstract bool Mutable { get; }
		public abstract void Inspect();

		#endregion
	}

	// ===============================================================================================================

	public class ChannelUnitBiasSetupComparer : System.Collections.IComparer
	{
		private static readonly ChannelUnitComparer channelUnitComparer = new ChannelUnitComparer();

		#region IComparer メンバ

		public int Compare(object x, object y)
		{
			try {
				ChannelUnitBiasSetup lhs = (ChannelUnitBiasSetup)x;
				ChannelUnitBiasSetup rhs = (ChannelUnitBiasSetup)y;
				// A null reference casts without error, so nulls reach this line and order first.
				// Both null gives 0 - 0 = 0, lhs null alone gives 0 - 1 = -1, and rhs null alone
				// gives 1 - 0 = 1.
				if ((null == lhs) || (null == rhs)) return ((null == lhs) ? 0 : 1) - ((null == rhs) ? 0 : 1);
				return Compare(lhs, rhs);
			} catch (InvalidCastException) {
				// An argument that is not a ChannelUnitBiasSetup surfaces as ArgumentException
				// instead of InvalidCastException.
				throw new System.ArgumentException();
			}
		}

		private static int Compare(ChannelUnitBiasSetup lhs, ChannelUnitBiasSetup rhs)
		{
			// Ordering depends only on the channel units, so two setups on the same channel and
			// model compare equal.
			return channelUnitComparer.Compare(lhs.ChannelUnit, rhs.ChannelUnit);
		}

		#endregion
	}

	// ===============================================================================================================

	public abstract class ChannelUnitBiasSetupProvider
	{
		public abstract bool Test(Generic.Primitives.ServiceInterface.ResourceDescriptor dscr);

		public abstract ChannelUnitBiasSetup Create(
			ISetupContext context,
			Generic.Primitives.ServiceInterface.IResourceDescriptor dscr);
	}

	// ===============================================================================================================

	public class ChannelUnitBiasSetupProviderSet
	{
		private static readonly ChannelUnitBiasSetupProvider[] setupProviders =
			new ChannelUnitBiasSetupProvider[] {
				new N.SmuIvBiasSetupProvider(),
				new N.CmuVBiasSetupProvider(),
				new N.SpguBiasSetupProvider()
			};

		public ChannelUnitBiasSetup Create(
			ISetupContext context,
			Generic.Primitives.ServiceInterface.IResourceDescriptor dscr)
		{
			ChannelUnitBiasSetupProvider[] providers = GetProviders();
			foreach (ChannelUnitBiasSetupProvider provider in providers) {
				// A provider declines by returning null. The first non-null result wins, so when
				// several providers could accept the descriptor, array order sets priority.
				ChannelUnitBiasSetup setup = provider.Create(context, dscr);
				if (null != setup) return setup;
			}
			return null;
		}

		/// <summary>
		/// An override can supply a different provider list. The default returns the shared static
		/// array itself, not a copy.
		/// </summary>
		protected virtual ChannelUnitBiasSetupProvider[] GetProviders()
		{
			return setupProviders;
		}
	}
}
