/*
 * Holds a list of AsHrSmu units, exposing them as a typed array property, a typed indexer, a typed
 * Add and a Clone that copies through the base class.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	using System.Xml.Serialization;
	
	[XmlRoot(Namespace="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class AsHrSmuCollectionCore : ChannelUnitCollectionCore {
		public AsHrSmuCollectionCore() {
		}
		
		protected AsHrSmuCollectionCore(AsHrSmuCollectionCore x) : base(x) {
		}
		
		public AsHrSmu [] AsHrSmus {
			get { return ToArray(); }
			set {
				// The check runs before Clear, so if it throws, the existing contents stay as they
				// were.
				VerifyNoNullNoDup(value);
				Clear();
				AddRange(value);
			}
		}
		
		/// <summary>
		/// The cast assumes every stored element is an AsHrSmu; an element of another type would
		/// raise InvalidCastException here.
		/// </summary>
		public new AsHrSmu this [ int index ] {
			get { return (AsHrSmu)base[index]; }
		}
		
		public override object Clone() {
			return new AsHrSmuCollectionCore(this);
		}
		
		public AsHrSmu [] ToArray() {
			return (AsHrSmu [])ToArray(typeof(AsHrSmu));
		}
		
		public void Add(AsHrSmu unit) {
			base.Add(unit);
		}
	}
}
