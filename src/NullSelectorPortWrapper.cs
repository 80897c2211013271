/*
 * A selector port wrapper that reports no port as subordinate and returns the given port passed
 * through Typesafe.ThrowForNull. It ignores any selector list.
 */
using System.Collections.Generic;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class NullSelectorPortWrapper : ISelectorPortWrapper
	{
		public bool IsSubordinate(ChannelUnitPort port)
		{
			return false;
		}
		public SelectorChannelUnitPort Wrap(SelectorChannelUnitPort port)
		{
			return Typesafe.ThrowForNull(port);
		}
		public SelectorChannelUnitPort Wrap(SelectorChannelUnitPort port, IList<ISelectorPortWrapper> selectors)
		{
			return Wrap(port);
		}
		public IList<Channel> QueryInputs(Channel ch)
		{
			// A new empty list is built on each call, so no channel ever has inputs here.
			return new List<Channel>();
		}
	}
}
