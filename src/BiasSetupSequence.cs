using System;

using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;


namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// Bias setup sequence for channel unit.
	/// </summary>
	public class BiasSetupSequence : SetupSequence, IBiasSetupSequence
	{
		//================
		//	Nested class
		//================

		/// <summary>
		/// This class states the equality of bias setups between channel unit and given resource descriptor.
		/// </summary>
		public class ResourceEquality : SetupSequence.IPredicate
		{
			//================
			//	Data member
			//================

			private readonly IResourceDescriptor	key;


			//========================
			//	Construction Method
			//========================

			/// <summary>
			/// <see cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.BiasSetupSequence.ResourceEquality"/>.<see
			/// cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.BiasSetupSequence.ResourceEquality.ResourceEquality(Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface.IResourceDescriptor)"/>
			/// constructor.
			/// </summary>
			/// <param name="key">Resource descriptor to be compared.</param>
			public ResourceEquality(IResourceDescriptor key)
			{
				// The key is not checked for null, so a null key matches no setup.
				this.key = key;
			}


			/// <seealso cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.SetupSequence.IPredicate.Test()"/>
			public bool Test(Setup x)
			{
				ChannelUnitBiasSetup setup = x as ChannelUnitBiasSetup;

				// Entries that are not channel unit bias setups never match.
				return setup != null && setup.ResDscr.Equals(key);
			}
		}


		//================
		//	Data member
		//================

		private ChannelUnitBiasSetupProviderSet	providers;


		//========================
		//	Construction Method
		//========================

		/// <summary>
		/// <see cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.BiasSetupSequence"/>.<see
		/// cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.BiasSetupSequence.BiasSetupSequence()"/>
		/// constructor.
		/// </summary>
		public BiasSetupSequence() : this(new ChannelUnitBiasSetupProviderSet()) {}


		/// <summary>
		/// <see cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.BiasSetupSequence"/>.<see
		/// cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.BiasSetupSequence.BiasSetupSequence(Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ChannelUnitBiasSetup[])"/>
		/// constructor.
		/// </summary>
		/// <param name="setups">Channel unit bias setups to be added to this.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="setups"/> is <c>null</c>.</exception>
		public BiasSetupSequence(ChannelUnitBiasSetup[] setups)
			: this(setups, new ChannelUnitBiasSetupProviderSet()) {}


		/// <summary>
		/// <see cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.BiasSetupSequence"/>.<see
		/// cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.BiasSetupSequence.BiasSetupSequence(Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ChannelUnitBiasSetupProviderSet)"/>
		/// constructor.
		/// </summary>
		protected BiasSetupSequence(ChannelUnitBiasSetupProviderSet providers)
		{
			Throw.ForNull(providers);

			this.providers = providers;
		}


		/// <summary>
		/// <see cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.BiasSetupSequence"/>.<see
		/// cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.BiasSetupSequence.BiasSetupSequence(Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ChannelUnitBiasSetup[],Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ChannelUnitBiasSetupProviderSet)"/>
		/// constructor.
		/// </summary>
		protected BiasSetupSequence(ChannelUnitBiasSetup[] setups, ChannelUnitBiasSetupProviderSet providers)
			: base(setups)
		{
			Throw.ForNull(providers);

			this.providers = providers;
		}


		/// <summary>
		/// <see cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.BiasSetupSequence"/>.<see
		/// cref="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.BiasSetupSequence.BiasSetupSequence(Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.BiasSetupSequence)"/>
		/// constructor.
		/// </summary>
		/// <param name="x">Channel unit bias setup sequence to be referred.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="x"/> is <c>null</c>.</exception>
		protected BiasSetupSequence(BiasSetupSequence x) : base(x)
		{
			// The provider set is shared with the source sequence, while the setups themselves are
			// cloned by the base copy constructor.
			providers = x.providers;
		}


		//==================
		//	Custom methods
		//==================

		/// <seealso cref="Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface.IBiasSetupSequence.this[]"/>
		IChannelUnitBiasSetup IBiasSetupSequence.this[int index]
		{
			get	{return this[index];}
		}


		/// <summary>
		/// Gets <paramref name="index"/>th entry in this.
		/// </summary>
		/// <param name="index">Entry index in this.</param>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is out of range.</exception>
		public new ChannelUnitBiasSetup this[int index]
		{
			// Returns null for an entry that is not a ChannelUnitBiasSetup, rather than throwing.
			get	{return base[index] as ChannelUnitBiasSetup;}
		}


		/// <summary>
		/// Clones this.
		/// </summary>
		/// <returns>Identical bias setup sequence of this.</returns>
		public override object Clone()
		{
			return new BiasSetupSequence(this);
		}


		/// <seealso cref="Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface.IBiasSetupSequence.IndexOf()"/>
		public int IndexOf(IChannelUnitBiasSetup setup)
		{
			// An argument that is not a Setup becomes null, so the search finds nothing and
			// returns -1.
			return base.IndexOf(setup as Setup);
		}


		/// <seealso cref="Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface.IBiasSetupSequence.IndexOf()"/>
		public int IndexOf(IResourceDescriptor resDscr)
		{
			return base.IndexOf(new ResourceEquality(resDscr));
		}


		/// <seealso cref="Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface.IBiasSetupSequence.Insert()"/>
		public ChannelUnitBiasSetup Insert(int index, IResourceDescriptor resDscr)
		{
			Throw.ForNull(resDscr);

			// The provider may return null when the resource is not supported; in that case
			// nothing is inserted and null is returned.
			ChannelUnitBiasSetup temp = providers.Create(Context, resDscr);

			if (temp != null)
			{
				base.Insert(index, temp);
			}

			return temp;
		}


		/// <seealso cref="Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface.IBiasSetupSequence.Add()"/>
		public ChannelUnitBiasSetup Add(IResourceDescriptor resDscr)
		{
			Throw.ForNull(resDscr);

			ChannelUnitBiasSetup temp = providers.Create(Context, resDscr);

			// A null from the provider leaves the sequence unchanged, and the caller still
			// receives that null.
			if (temp != null)
			{
				base.Add(temp);
			}

			return temp;
		}


		/// <seealso cref="Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface.IBiasSetupSequence.AddRange()"/>
		public void AddRange(IResourceDescriptorSet resDscrs)
		{
			Throw.ForNull(resDscrs);

			ChannelUnitBiasSetup[] array = new ChannelUnitBiasSetup[resDscrs.Count];

			for (int i = 0; i < array.Length; ++i)
			{
				array[i] = providers.Create(Context, resDscrs[i]);

				// A single unsupported resource makes the call return without adding anything, so
				// the sequence is never partly filled.
				if (array[i] == null) {return;}
			}

			base.AddRange(array);
		}


		/// <seealso cref="Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface.IBiasSetupSequence.Move()"/>
		public int Move(IChannelUnitBiasSetup setup, int step)
		{
			// An argument that is not a Setup becomes null, and the base Move then throws
			// ArgumentException.
			return base.Move(setup as Setup, step);
		}


		/// <seealso cref="Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface.IBiasSetupSequence.Remove()"/>
		public void Remove(IChannelUnitBiasSetup setup)
		{
			base.Remove(setup as Setup);
		}


		/// <summary>
		/// Copies entries in this to a new array.
		/// </summary>
		/// <returns>A new array containing the elements copied from this.</returns>
		public ChannelUnitBiasSetup[] ToArray()
		{
			// The array is typed as ChannelUnitBiasSetup, so the copy throws if any entry is of
			// another Setup type.
			return ToArray(typeof(ChannelUnitBiasSetup)) as ChannelUnitBiasSetup[];
		}
	}
}
