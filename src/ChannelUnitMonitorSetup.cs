/*
 * Provides the abstract base for per-channel monitor setups, with a comparer and a provider set
 * shaped like those of the bias setups. Each setup has an Enabled flag that is false for a newly
 * constructed setup and is copied by the copy constructor. The channel unit and resource
 * descriptor come from subclass accessors. SelectDatumSet wraps the single decoder from
 * SelectDatum in a one-element array unless a subclass overrides it. The provider set tries its
 * two providers in order and returns the first non-null setup, or null.
 */
using System.Xml.Serialization;

using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

using N = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	[XmlRoot("ChannelUnitMonitorSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public abstract class ChannelUnitMonitorSetup : Setup, IChannelUnitMonitorSetup
	{
		protected ChannelUnitMonitorSetup(ISetupContext context) : base(context)
		{
			enabled = false;
		}

		protected ChannelUnitMonitorSetup(ChannelUnitMonitorSetup x) : base(x)
		{
			enabled = x.enabled;
		}

		private bool enabled;

        public bool Enabled
        {
            get { return this.enabled; }
            set { this.enabled = value; }
        }

		#region ChannelUnitSource

		[XmlIgnore]
		IChannelUnit IChannelUnitMonitorSetup.ChannelUnit
		{
			get { return GetChannelUnit(); }
		}

		/// <summary>
		/// Unlike the bias setup's ChannelUnit, this property carries no XmlIgnore. Because it is
		/// get-only, XmlSerializer still does not write it.
		/// </summary>
		public ChannelUnit ChannelUnit
		{
			get { return GetChannelUnit(); }
		}

		protected abstract ChannelUnit GetChannelUnit();

		#endregion
		#region ResDscrSource

		[XmlIgnore]
		Generic.Primitives.ServiceInterface.IResourceDescriptor IChannelUnitMonitorSetup.ResDscr
		{
			get { return GetResDscr(); }
		}

		/// <summary>
		/// Get-only and without XmlIgnore, so XmlSerializer skips it like the ChannelUnit property
		/// above.
		/// </summary>
		public Generic.Primitives.ServiceInterface.ResourceDescriptor ResDscr
		{
			get { return GetResDscr(); }
		}

		protected abstract Generic.Primitives.ServiceInterface.ResourceDescriptor GetResDscr();

		#endregion

		public abstract ChannelDataDecoder SelectDatum(DataModels.DatumDescriptorSet data);
		public virtual ChannelDataDecoder[] SelectDatumSet(DataModels.DatumDescriptorSet data)
		{
			// The base result always has length 1. Its single element is whatever SelectDatum
			// returns, null included.
			return new ChannelDataDecoder[] {SelectDatum(data)};
		}
	}

	// ===============================================================================================================

	public class ChannelUnitMonitorSetupComparer : System.Collections.IComparer
	{
		private static readonly ChannelUnitComparer channelUnitComparer = new ChannelUnitComparer();

		#region IComparer メンバ

		public int Compare(object x, object y)
		{
			try {
				ChannelUnitMonitorSetup lhs = (ChannelUnitMonitorSetup)x;
				ChannelUnitMonitorSetup rhs = (ChannelUnitMonitorSetup)y;
				// Nulls order first by the same arithmetic as the bias comparer: both null gives
				// 0, only lhs null gives -1, and only rhs null gives 1.
				if ((null == lhs) || (null == rhs)) return ((null == lhs) ? 0 : 1) - ((null == rhs) ? 0 : 1);
				return Compare(lhs, rhs);
			} catch (System.InvalidCastException) {
				throw new System.ArgumentException();
			}
		}

		private static int Compare(ChannelUnitMonitorSetup lhs, ChannelUnitMonitorSetup rhs)
		{
			return channelUnitComparer.Compare(lhs.ChannelUnit, rhs.ChannelUnit);
		}

		#endregion
	}

	// ===============================================================================================================

	public abstract class ChannelUnitMonitorSetupProvider
	{
		public abstract bool Test(Generic.Primitives.ServiceInterface.IResourceDescriptor dscr);

		public abstract ChannelUnitMonitorSetup Create(
			ISetupContext context,
			Generic.Primitives.ServiceInterface.IResourceDescriptor dscr);
	}

	// ===============================================================================================================

	public class ChannelUnitMonitorSetupProviderSet
	{
		private static readonly ChannelUnitMonitorSetupProvider[] setupProviders =
			new ChannelUnitMonitorSetupProvider[] {
				new N.SmuIvMonitorSetupProvider(),
				new N.CmuCMonitorSetupProvider()
			};

		public ChannelUnitMonitorSetup Create(
			ISetupContext context,
			Generic.Primitives.ServiceInterface.IResourceDescriptor dscr)
		{
			// Uses the same first-non-null search as the bias provider set. Overriding
			// GetProviders changes both the candidates and their priority.
			ChannelUnitMonitorSetupProvider[] providers = GetProviders();
			foreach (ChannelUnitMonitorSetupProvider provider in providers) {
				ChannelUnitMonitorSetup setup = provider.Create(context, dscr);
				if (null != setup) return setup;
			}
			return null;
		}

		protected virtual ChannelUnitMonitorSetupProvider[] GetProviders()
		{
			return setupProviders;
		}
	}
}
