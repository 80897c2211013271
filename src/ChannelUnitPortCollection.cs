/*
 * Holds a typed list of channel unit ports over CollectionBase, with indexed access, search,
 * insert, removal and array export. The single-item methods go through List, which runs
 * CollectionBase's On* hooks. The array constructor and AddRange write to InnerList directly and
 * skip those hooks.
 */
using System.Collections;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class ChannelUnitPortCollection : CollectionBase
	{
		public ChannelUnitPortCollection() {}
		public ChannelUnitPortCollection(ChannelUnitPort[] items)
		{
			// ArrayList.AddRange throws ArgumentNullException for a null array.
			InnerList.AddRange(items);
		}

		public ChannelUnitPort this[int index]
		{
			get { return (ChannelUnitPort)List[index]; }
			set { List[index] = value; }
		}

		public int IndexOf(ChannelUnitPort item)
		{
			return List.IndexOf(item);
		}

		public bool Contains(ChannelUnitPort item)
		{
			return List.Contains(item);
		}

		public void Add(ChannelUnitPort item)
		{
			List.Add(item);
		}
		public void AddRange(ChannelUnitPort[] items)
		{
			InnerList.AddRange(items);
		}

		public void Insert(int index, ChannelUnitPort item)
		{
			List.Insert(index, item);
		}

		public void Remove(ChannelUnitPort item)
		{
			List.Remove(item);
		}

		public ChannelUnitPort[] ToArray()
		{
			return (ChannelUnitPort[])InnerList.ToArray(typeof(ChannelUnitPort));
		}
	}
}
