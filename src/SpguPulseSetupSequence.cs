/*
 * Keeps an ordered list of SpguPulseSetup entries on top of SetupSequence, adding typed indexers
 * and lookups that accept the service-interface types. New entries are built from a descriptor
 * through the overridable Create, using the sequence's Context, and are then inserted or appended
 * through the base list. Lookup by descriptor wraps the descriptor in a ResourceEquality
 * predicate, so the base IndexOf scans the entries for one whose SpguDscr matches.
 */
using System;
using System.Collections.Generic;
using Agilent.B1500.DataModels;
using ServiceModels = Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using PrimitiveServices = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class SpguPulseSetupSequence : SetupSequence, ServiceModels.ISpguPulseSetupSequence
	{
		public SpguPulseSetupSequence()
		{
		}

		public SpguPulseSetupSequence(SpguPulseSetup[] setups)
			: base(setups)
		{
		}

		protected SpguPulseSetupSequence(SpguPulseSetupSequence x)
			: base(x)
		{
		}

		/// <summary>
		/// The explicit interface indexer forwards to the typed indexer below, so both views return
		/// the same element.
		/// </summary>
		ServiceModels.ISpguPulseSetup ServiceModels.ISpguPulseSetupSequence.this[int index] {
			get { return this[index]; }
		}

		public new SpguPulseSetup this[int index] {
			// The cast throws InvalidCastException if the base list holds an entry that is not an
			// SpguPulseSetup.
			get { return (SpguPulseSetup)base[index]; }
		}

		public override object Clone()
		{
			return new SpguPulseSetupSequence(this);
		}

		public int IndexOf(ServiceModels.ISpguPulseSetup setup)
		{
			// A setup whose runtime type is not a Setup becomes null through the as cast before
			// the base search.
			return base.IndexOf(setup as Setup);
		}

		public int IndexOf(PrimitiveServices.ISpguDescriptor spguDscr)
		{
			return base.IndexOf(new ResourceEquality(spguDscr));
		}

		/// <summary>
		/// This predicate matches an entry whose SpguDscr equals the stored key. Entries of any
		/// other setup type never match.
		/// </summary>
		public class ResourceEquality : IPredicate
		{
			private readonly PrimitiveServices.ISpguDescriptor key;

			public ResourceEquality(PrimitiveServices.ISpguDescriptor key)
			{
				this.key = key;
			}

			#region IPredicate Members

			public bool Test(Setup x)
			{
				var setup = x as SpguPulseSetup;
				return setup is not null && setup.SpguDscr.Equals(key);
			}

			#endregion
		}

		public SpguPulseSetup Insert(int index, PrimitiveServices.ISpguDescriptor spguDscr)
		{
			Throw.ForNull(spguDscr);
			// Only the concrete SpguDescriptor is accepted. Any other ISpguDescriptor
			// implementation fails the as cast and raises ArgumentException.
			var dscr = spguDscr as PrimitiveServices.SpguDescriptor;
			if (dscr is null)
				throw new ArgumentException();
			var result = Create(Context, dscr);
			base.Insert(index, result);
			return result;
		}

		public SpguPulseSetup Add(PrimitiveServices.ISpguDescriptor spguDscr)
		{
			Throw.ForNull(spguDscr);
			var dscr = spguDscr as PrimitiveServices.SpguDescriptor;
			if (dscr is null)
				throw new ArgumentException();
			var result = Create(Context, dscr);
			base.Add(result);
			return result;
		}

		public int Move(ServiceModels.ISpguPulseSetup setup, int step)
		{
			return base.Move(setup as Setup, step);
		}

		public void Remove(ServiceModels.ISpguPulseSetup setup)
		{
			base.Remove(setup as Setup);
		}

		public new SpguPulseSetup[] ToArray()
		{
			// The base builds an array of the requested element type, and this cast depends on
			// that runtime type.
			return (SpguPulseSetup[])ToArray(typeof(SpguPulseSetup));
		}

		/// <summary>
		/// Insert and Add build every new entry here, so a subclass can override this to supply a
		/// derived setup type.
		/// </summary>
		protected virtual SpguPulseSetup Create(ISetupContext context, PrimitiveServices.SpguDescriptor spguDscr)
		{
			return new SpguPulseSetup(context, spguDscr);
		}
	}
}
