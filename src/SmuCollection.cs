using System;

using Agilent.B1500.Primitives;
using IData = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// Typed SMU collection that delegates storage to a SmuCollectionCore it owns.
	/// </summary>
	public class SmuCollection : ChannelUnitCollection, IData.ISmuCollection
	{
		protected SmuCollectionCore core;

		public SmuCollection()
		{
			this.core = new SmuCollectionCore();
		}

		/// <exception cref="ArgumentNullException">core is null.</exception>
		public SmuCollection(SmuCollectionCore core)
		{
			// The given core is cloned, so later changes to the caller's core do not reach this
			// collection.
			this.core = (SmuCollectionCore) Verify.NotNull(core).Clone();
		}

		protected SmuCollection(SmuCollection x)
			: base(x)
		{
			this.core = (SmuCollectionCore) x.core.Clone();
		}

		IData.ISmu IData.ISmuCollection.this[int index]
		{
			get { return this.core[index]; }
		}

		public Smu this[int index]
		{
			get { return this.core[index]; }
		}

		public override object Clone()
		{
			return new SmuCollection(this);
		}

		/// <summary>
		/// Returns a copy, so callers cannot change the collection through the returned core.
		/// </summary>
		public SmuCollectionCore ToCore()
		{
			return (SmuCollectionCore) core.Clone();
		}

		/// <exception cref="ArgumentNullException">unit is null.</exception>
		/// <exception cref="ArgumentException">channel of unit is equal to channel of an element of this collection.</exception>
		public void Add(Smu smu)
		{
			this.core.Add(smu);
		}

		/// <exception cref="ArgumentNullException">units is null or one of elements of units is null.</exception>
		/// <exception cref="ArgumentException">channel of an element of units is equal to channel of an element of this collection.</exception>
		public void AddRange(Smu[] smus)
		{
			this.core.AddRange(smus);
		}

		public void Sort()
		{
			this.core.Sort();
		}

		/// <summary>
		/// The base class works on this same core, so base operations and the typed members see the
		/// same elements.
		/// </summary>
		protected override ChannelUnitCollectionCore GetCore()
		{
			return this.core;
		}
	}
}
