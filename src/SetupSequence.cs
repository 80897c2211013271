using System;
using System.Collections;

using Agilent.B1500.InterOpModels;


namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// Setup sequence.
	/// </summary>
	public abstract class SetupSequence : AutoMarshalByRefObject, ICloneable
	{
		/// <summary>
		/// Predicate to be tested on certain setup.
		/// </summary>
		public interface IPredicate
		{
			/// <summary>
			/// Tests given predicate.
			/// </summary>
			/// <returns><c>true</c> if test certain predicate, <c>false</c> otherwise.</returns>
			bool Test(Setup x);
		}


		//================
		//	Data members
		//================

		private ArrayList setups;


		/// <summary>
		/// Never null: the constructors set a placeholder context, and Preset rejects null.
		/// </summary>
		private ISetupContext context;


		/// <summary>
		/// Clones this.
		/// </summary>
		/// <returns>Identical setup sequence of this.</returns>
		public abstract object Clone();


		//========================
		//	Construction method
		//========================

		/// <summary>
		/// This is an abstract class. Invoke this by overriden constructors in its derived class as
		/// <c>base()</c> function call.
		/// </summary>
		protected SetupSequence()
		{
			// A new sequence starts empty and uses a placeholder context until Preset supplies a
			// real one.
			setups = new ArrayList();

			context = new NullSetupContext();
		}


		/// <summary>
		/// This is an abstract class. Invoke this by overriden constructors in its derived class as
		/// <c>base(setups)</c> function call.
		/// </summary>
		/// <param name="setups">Setups to be added to this.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="setups"/> is <c>null</c>.</exception>
		protected SetupSequence(Setup[] setups)
		{
			// Copies the references of the given setups without cloning them, and throws when the
			// array is null.
			this.setups = new ArrayList(setups);
			context = new NullSetupContext();
		}


		/// <summary>
		/// This is an abstract class. Invoke this by overriden constructors in its derived class as
		/// <c>base(x)</c> function call.<br/>
		/// This is a copy constructor. It has been defined explicitly to ensure to copy the entries but not the
		/// references.
		/// </summary>
		/// <param name="x">Setup sequence to be referred.</param>
		protected SetupSequence(SetupSequence x)
		{
			// Entries are deep-cloned so the two sequences do not share setups, but the context is
			// shared.
			setups = new ArrayList(x.CloneSetups());
			context = x.context;
		}


		//==================
		//	Custom methods
		//==================

		/// <summary>
		/// Gets number of entries in this.
		/// </summary>
		public int Count
		{
			get	{return setups.Count;}
		}


		/// <summary>
		/// Gets setup context this is in.
		/// </summary>
		protected ISetupContext Context
		{
			get	{return context;}
		}


		/// <summary>
		/// Gets <paramref name="index"/>th entry in this.
		/// </summary>
		/// <param name="index">Entry index in this.</param>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is out of range.</exception>
		public Setup this[int index]
		{
			get	{return (Setup)setups[index];}
		}


		/// <summary>
		/// Presets every setup in this under given <paramref name="context"/>.
		/// </summary>
		/// <param name="context">Setup context to be used.</param>
		public void Preset(ISetupContext context)
		{
			// The context is stored before presetting, so setups added later are created under the
			// same context.
			this.context = Verify.NotNull(context);

			foreach (Setup setup in setups)
			{
				setup.Preset(this.context);
			}
		}


		/// <summary>
		/// Gets index of given <paramref name="setup"/> in this.
		/// </summary>
		/// <param name="setup">Setup to be paid attention to.</param>
		/// <returns>Index of given <paramref name="setup"/>.</returns>
		public int IndexOf(Setup setup)
		{
			return setups.IndexOf(setup);
		}


		/// <summary>
		/// Gets index of fist setup found by <paramref name="predicate"/>.
		/// </summary>
		/// <param name="predicate">Predicate to be tested.</param>
		/// <returns>
		/// Index of setup found by <paramref name="predicate"/>.
		/// </returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="predicate"/> is <c>null</c>.</exception>
		/// <remarks>This method is modeled on the <c>Array.IndexOf()</c> method.</remarks>
		public int IndexOf(IPredicate predicate)
		{
			Throw.ForNull(predicate);

			for (int i = 0; i < setups.Count; ++i)
			{
				if (predicate.Test((Setup)setups[i]))
				{
					return i;
				}
			}

			// Returns -1 when nothing matches, the same as Array.IndexOf.
			return -1;
		}


		/// <summary>
		/// Sorts elements in this.
		/// </summary>
		/// <param name="comparer">Comparison implementation to use.</param>
		/// <remarks>If <paramref name="comparer"/> is <c>null</c> then the default comparison implementation for T
		/// is used.</remarks>
		public void Sort(IComparer comparer)
		{
			// With a null comparer, ArrayList.Sort uses each entry's IComparable implementation.
			setups.Sort(comparer);
		}


		/// <summary>
		/// Moves an entry from its current position to another.
		/// </summary>
		/// <param name="setup">Setup to be moved.</param>
		/// <param name="step">Positive to move it forward, negative to move it backward.</param>
		/// <returns>New index of <paramref name="setup"/>.</returns>
		/// <exception cref="System.ArgumentException"><paramref name="setup"/> not found.</exception>
		public int Move(Setup setup, int step)
		{
			int idx = setups.IndexOf(setup);

			// Throws when the setup is not in the list, which also covers null.
			if (idx < 0) {throw new ArgumentException();}

			// The target index wraps around. With 4 entries, moving index 3 by +1 gives 0, and
			// moving index 0 by -1 gives 3.
			int newIdx = CirculateIndex(idx + step);

			object temp = setups[idx];

			setups.RemoveAt(idx);
			// The removal already shifts later entries down, so the wrapped index is used against
			// the shortened list.
			setups.Insert(newIdx, temp);

			return newIdx;
		}


		/// <summary>
		/// Moves an entry from its current position to another.
		/// </summary>
		/// <param name="from">The position <c>setup</c> should be moved from.</param>
		/// <param name="to">The position <c>setup</c> should be moved to.</param>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// <paramref name="from"/> and/or <paramref name="to"/> is out of range.
		/// </exception>
		public void Move(int from, int to)
		{
			// Both indexes must lie within the current count; unlike the step move, there is no
			// wrap-around here.
			if (from < 0 || from >= setups.Count || to < 0 || to >= setups.Count)
			{
				throw new ArgumentOutOfRangeException();
			}

			object temp = setups[from];

			setups.RemoveAt(from);
			setups.Insert(to, temp);
		}


		/// <summary>
		/// Removes the first entry equal to <paramref name="setup"/> in this.
		/// </summary>
		/// <param name="setup">Setup to be removed.</param>
		public void Remove(Setup setup)
		{
			// Does nothing when the setup is not present.
			setups.Remove(setup);
		}


		/// <summary>
		/// Removes an entry at given <paramref name="index"/>.
		/// </summary>
		/// <param name="index">Entry index to be removed.</param>
		public void RemoveAt(int index)
		{
			 setups.RemoveAt(index);
		}


		/// <summary>
		/// Removes <paramref name="count"/> amount of successive entries starting at given
		/// <paramref name="index"/>.
		/// </summary>
		/// <param name="index">Starting entry index to be removed.</param>
		/// <param name="count">Number of entries to be removed.</param>
		public void RemoveRange(int index, int count)
		{
			setups.RemoveRange(index, count);
		}


		/// <summary>
		/// Removes all entries in this.
		/// </summary>
		public void Clear()
		{
			setups.Clear();
		}

		
		//==============
		//	Protected
		//==============

		/// <summary>
		/// Inserts given <paramref name="setup"/> at given <paramref name="index"/> in this.
		/// </summary>
		/// <param name="index">Position in this to insert <paramref name="setup"/>.</param>
		/// <param name="setup">Setup to be inserted.</param>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> out of range.</exception>
		/// <exception cref="System.ArgumentNullException"><paramref name="setup"/> is <c>null</c>.</exception>
		/// <remarks>If index is equal to Count, <paramref name="setup"/> is inserted at the end in this.</remarks>
		protected void Insert(int index, Setup setup)
		{
			Throw.ForNull(setup);

			setups.Insert(index, setup);
		}


		/// <summary>
		/// Adds given <paramref name="setup"/> at the end of this.
		/// </summary>
		/// <param name="setup">Setup to be added.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="setup"/> is <c>null</c>.</exception>
		protected void Add(Setup setup)
		{
			Throw.ForNull(setup);

			setups.Add(setup);
		}


		/// <summary>
		/// Adds setups in <paramref name="array"/> at the end of this.
		/// </summary>
		/// <param name="array">Setups to be added.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="array"/> is <c>null</c>.</exception>
		protected void AddRange(Setup[] array)
		{
			// Throws when the array itself or any item in it is null, so no null entry ever enters
			// the list.
			Throw.ForNullItem(array);

			setups.AddRange(array);
		}


		/// <summary>
		/// Copies entries in this to a new array.
		/// </summary>
		/// <returns>
		/// A new array containing the elements copied from this.
		/// </returns>
		protected Array ToArray(Type type)
		{
			return setups.ToArray(type);
		}


		//==============
		//	Private
		//==============

		private Setup[] CloneSetups()
		{
			Setup[] array = new Setup[setups.Count];

			for (int i = 0; i < array.Length; ++i)
			{
				// Every entry is assumed to be a Setup whose Clone returns a Setup; any other
				// result leaves a null slot.
				array[i] = (setups[i] as Setup).Clone() as Setup;
			}

			return array;
		}


		/// <summary>
		/// Only called from Move after a successful IndexOf, so the count is at least 1 and the
		/// modulo never divides by zero.
		/// </summary>
		private int CirculateIndex(int index)
		{
			index %= setups.Count;

			// The C# remainder keeps the sign of the dividend, so a negative result is shifted up
			// by Count. With Count 4, -5 % 4 is -1, which gives 3.
			return index >= 0 ? index : setups.Count + index;
		}
	}
}
