/*
 * A channel unit collection core typed for PfSmu, with the XML root name PfSmuCollectionCore. The
 * PfSmus property exposes the units as an array. The indexer and ToArray cast the base results to
 * PfSmu.
 */
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	[System.Xml.Serialization.XmlRoot("PfSmuCollectionCore", Namespace="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class PfSmuCollectionCore : ChannelUnitCollectionCore
	{
		#region Initialization
		public PfSmuCollectionCore()
		{
		}
		protected PfSmuCollectionCore(PfSmuCollectionCore x) : base(x)
		{
		}
		#endregion

		#region Public Properties
		public PfSmu[] PfSmus
		{
			get
			{
				return this.ToArray();
			}
			set
			{
				ChannelUnitCollectionCore.VerifyNoNullNoDup(value);
				// Verification runs before Clear, so if VerifyNoNullNoDup throws, the current
				// units stay in place.
				this.Clear();
				this.AddRange(value);
			}
		}
		public new PfSmu this[int index]
		{
			get
			{
				return (PfSmu) base[index];
			}
		}
		#endregion

		#region Public Methods
		public override object Clone()
		{
			return new PfSmuCollectionCore(this);
		}
		public new PfSmu[] ToArray()
		{
			return (PfSmu[]) this.ToArray(typeof(PfSmu));
		}
		public void Add(PfSmu unit)
		{
			base.Add(unit);
		}
		#endregion
	}
}
