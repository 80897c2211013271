/*
 * A SMU channel unit with model string B1514A. It supplies decoders for its current and voltage
 * monitor data. When offset information exists for a given ranging and Ait, it picks an
 * offset-adjusted current decoder instead. It also creates a PF-type descriptor by number. It
 * names a 10 uA limited auto-ranging as its current auto-ranging equivalent.
 */
using System.Diagnostics.CodeAnalysis;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Intrinsics.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	[System.Xml.Serialization.XmlRoot("PfSmu", Namespace="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class PfSmu : Smu, IPfSmu, ISmu, IChannelUnit
	{
		#region Initialization

		public PfSmu()
		{
		}

		/// <summary>
		/// The revision is left null when only the slot is known.
		/// </summary>
		public PfSmu(ModuleSlot slot)
			: base(slot, null)
		{
		}

		public PfSmu(ModuleSlot slot, string revision)
			: base(slot, revision)
		{
		}

		#endregion

		#region Public Properties

		public override SmuTraits Traits
		{
			get
			{
				return PfSmu.traits;
			}
		}

		#endregion

		#region Public Methods

		public override SmuMonitorDataDecoder CreateImDataDecoder(DatumDescriptor datum)
		{
			return new PfSmuImDataDecoder(datum);
		}

		public override SmuMonitorDataDecoder CreateImDataDecoder(DatumDescriptor datum, SmuImRanging ranging, Ait ait)
		{
			// A null result means no offset data applies, so the plain current decoder is
			// returned.
			SmuIOffsetInfo offsetInfo = this.QueryIOffsetInfo(ranging, ait);
			if (offsetInfo != null)
			{
				return new PfSmuImAdjustedDataDecoder(datum, offsetInfo);
			}
			return new PfSmuImDataDecoder(datum);
		}

		public override SmuMonitorDataDecoder CreateVmDataDecoder(DatumDescriptor datum)
		{
			return new PfSmuVmDataDecoder(datum);
		}

		public override SmuDescriptor CreateDescriptor(int number)
		{
			return SmuDescriptor.CreatePf(number);
		}

		#endregion

		#region Protected Methods

		protected override string GetModel()
		{
			return "B1514A";
		}
		protected override SmuImLimitedAutoRanging GetImAutoRangingEquivalent()
		{
			return new SmuIm10uALimitedAutoRanging();
		}

		#endregion

		#region Private Fields

		/// <summary>
		/// Static and readonly, so every PfSmu returns the same traits instance from Traits.
		/// </summary>
		private static readonly PfSmuTraits traits = new PfSmuTraits();

		#endregion
	}
}
