/*
 * Exposes an ordered sequence of channel units whose contents live in a ChannelUnitSequenceCore.
 * Every sequence operation forwards to that core, and the base collection reaches it through
 * GetCore. The core is cloned when taken from a caller, when a sequence is copied and when handed
 * out by ToCore. So a sequence never shares its core with the caller that supplied it or received
 * it.
 */
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class ChannelUnitSequence : ChannelUnitCollection, IChannelUnitSequence
	{
		private ChannelUnitSequenceCore core;

		public ChannelUnitSequence()
		{
			core = new ChannelUnitSequenceCore();
		}

		public ChannelUnitSequence(params ChannelUnit[] units)
		{
			core = new ChannelUnitSequenceCore(units);
		}

		public ChannelUnitSequence(ChannelUnitSequenceCore core)
		{
			this.core = (ChannelUnitSequenceCore)Verify.NotNull<ChannelUnitSequenceCore>(core).Clone();
		}

		/// <summary>
		/// The copy constructor clones x's core, so later changes to either sequence stay separate.
		/// </summary>
		protected ChannelUnitSequence(ChannelUnitSequence x) : base(x)
		{
			this.core = (ChannelUnitSequenceCore)x.core.Clone();
		}

		public override object Clone()
		{
			return new ChannelUnitSequence(this);
		}

		#region IChannelUnitSequence メンバ

		public void Sort()
		{
			core.Sort();
		}

		public void Move(int from, int to)
		{
			core.Move(from, to);
		}

		public void Add(ChannelUnit unit)
		{
			core.Add(unit);
		}

		public void AddRange(ChannelUnit[] units)
		{
			core.AddRange(units);
		}

		public void Remove(IChannelUnit unit)
		{
			core.Remove(unit);
		}

		public ChannelUnitSequenceCore ToCore()
		{
			return (ChannelUnitSequenceCore)core.Clone();
		}

		public ChannelUnit[] ToArray()
		{
			return core.ToArray();
		}

		#endregion

		/// <summary>
		/// Returns the live core rather than a clone, unlike ToCore.
		/// </summary>
		protected override ChannelUnitCollectionCore GetCore()
		{
			return core;
		}
	}
}
