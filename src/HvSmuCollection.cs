/*
 * Gathers HvSmu units found in module slots into a collection whose storage is an
 * HvSmuCollectionCore. The outer class wraps the core and exposes typed indexers and arrays. The
 * core is the XML-serializable form, and its HvSmus property rebuilds the whole contents. Every
 * constructor that receives a core or another collection clones it, and ToCore returns a clone, so
 * callers never hold the live core of this object.
 */
using System;
using System.Xml.Serialization;
using ServiceInterface = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	public class HvSmuCollection : ChannelUnitCollection, IChannelUnitCollectable,
		ServiceInterface::IHvSmuCollection
	{
		public HvSmuCollection() {
			core = new HvSmuCollectionCore();
		}

		public HvSmuCollection(HvSmuCollectionCore core) {
			this.core = (HvSmuCollectionCore)Verify.NotNull(core).Clone();
		}

		protected HvSmuCollection(HvSmuCollection x) : base(x) {
			core = (HvSmuCollectionCore)x.core.Clone();
		}

		ServiceInterface::IHvSmu ServiceInterface::IHvSmuCollection.this[int index] {
			get {return (ServiceInterface::IHvSmu)core[index];}
		}
		
		public HvSmu this[int index] {
			get {return core[index];}
		}
		
		public override object Clone() {return new HvSmuCollection(this);}

		public HvSmuCollectionCore ToCore() {
			return (HvSmuCollectionCore)core.Clone();
		}

		ChannelUnit[] IChannelUnitCollectable.ToArray() {
			// Array covariance lets the HvSmu[] returned by the public ToArray be cast to
			// ChannelUnit[] without copying.
			return (ChannelUnit[])ToArray();
		}

		public HvSmu[] ToArray() {
			return core.ToArray();
		}

		/// <summary>
		/// Adds a unit only when the model is one of the three accepted strings and the slot is not
		/// already in the core, and returns whether a unit was added. A NullReferenceException,
		/// such as from a null untQR, is rethrown as ArgumentNullException.
		/// </summary>
		public bool Collect(ModuleSlot slot, UntQR untQR) {
			try {
				if (untQR.Model != "B1513A" && untQR.Model != "B1513B"
					&& untQR.Model != "B1513C")
				{
					return false;

				} else if (core.IndexOf(slot) >= 0) {
					return false;
				} else {
					core.Add(new HvSmu(slot, untQR.Revision));
					return true;
				}
			} catch (NullReferenceException) {
				throw new ArgumentNullException();
			}
		}

		protected override ChannelUnitCollectionCore GetCore() {return core;}

		private HvSmuCollectionCore core;
	}

	[XmlRoot(Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class HvSmuCollectionCore : ChannelUnitCollectionCore {
		public HvSmuCollectionCore() {}
		protected HvSmuCollectionCore(HvSmuCollectionCore x) : base(x) {}

		public HvSmu[] HvSmus {
			get {return ToArray();}
			set {
				// The array check runs before Clear, so the existing units are discarded only
				// after the check returns; the units are then added in array order.
				VerifyNoNullNoDup(value);
				Clear();
				AddRange(value);
			}
		}

		public HvSmu this[int index] {
			get {return (HvSmu)base[index];}
		}

		public override object Clone() {return new HvSmuCollectionCore(this);}
		new public HvSmu[] ToArray() {return (HvSmu[])ToArray(typeof(HvSmu));}

		public void Add(HvSmu unit) {base.Add(unit);}
	}
}
