/*
 * A collection of PfSmu units stored in a PfSmuCollectionCore, which the base collection reaches
 * through GetCore. Collect adds a unit only when no unit already occupies its slot. The overload
 * that builds a unit from a UntQR also requires the model string B1514A. Both overloads rethrow a
 * NullReferenceException as ArgumentNullException.
 */
using System;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class PfSmuCollection : ChannelUnitCollection, IChannelUnitCollectable, IPfSmuCollection
	{
		#region Initialization

		public PfSmuCollection()
		{
			this.core = new PfSmuCollectionCore();
		}

		public PfSmuCollection(PfSmuCollectionCore core)
		{
			// The given core is cloned, and ToCore also returns a clone. So neither a caller's
			// core nor a returned core is the object this collection edits.
			this.core = (PfSmuCollectionCore) Verify.NotNull(core).Clone();
		}

		protected PfSmuCollection(PfSmuCollection x) : base(x)
		{
			this.core = (PfSmuCollectionCore) x.core.Clone();
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// The interface indexer and the public indexer read the same core entry.
		/// </summary>
		IPfSmu IPfSmuCollection.this[int index]
		{
			get
			{
				return this.core[index];
			}
		}

		public PfSmu this[int index]
		{
			get
			{
				return this.core[index];
			}
		}
		#endregion

		#region Public Methods

		public override object Clone()
		{
			return new PfSmuCollection(this);
		}
		public PfSmuCollectionCore ToCore()
		{
			return (PfSmuCollectionCore) this.core.Clone();
		}
		ChannelUnit[] IChannelUnitCollectable.ToArray()
		{
			return this.ToArray();
		}

		public PfSmu[] ToArray()
		{
			return this.core.ToArray();
		}

		public bool Collect(ModuleSlot slot, UntQR untQR)
		{
			try
			{
				// For any other model or an occupied slot, this returns false and leaves the core
				// unchanged. For example, a second B1514A report for a slot already held is
				// ignored.
				if (untQR.Model != "B1514A"
					|| this.core.IndexOf(slot) >= 0)
				{
					return false;
				}
				this.core.Add(new PfSmu(slot, untQR.Revision));
				return true;
			}
			catch (NullReferenceException ex)
			{
				// A null untQR or pfSmu fails at member access. The rethrown exception drops the
				// original one.
				throw new ArgumentNullException();
			}
		}

		public bool Collect(PfSmu pfSmu)
		{
			try
			{
				if (this.core.IndexOf(pfSmu.Slot) >= 0)
				{
					return false;
				}
				this.core.Add(pfSmu);
				return true;
			}
			catch (NullReferenceException ex)
			{
				throw new ArgumentNullException();
			}
		}
		protected override ChannelUnitCollectionCore GetCore()
		{
			return this.core;
		}

		#endregion

		#region Private Fields

		private PfSmuCollectionCore core;

		#endregion
	}
}
