/*
 * Orders channel units by channel, then by model, with null units placed before non-null ones.
 * CompareChannel turns a null dereference into ArgumentNullException. The typed Compare catches it
 * and returns 0, -1 or 1 by the same null arithmetic as the setup comparers.
 */
using System;
using System.Collections;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class ChannelUnitComparer : IComparer
	{
		#region IComparer メンバ

		public int Compare(object x, object y)
		{
			try {
				return Compare((ChannelUnit)x, (ChannelUnit)y);
			} catch (InvalidCastException) {
				throw new System.ArgumentException();
			}
		}

		public int Compare(ChannelUnit lhs, ChannelUnit rhs)
		{
			try {
				return CompareChannel(lhs, rhs);
			} catch (System.ArgumentNullException) {
				return ((null == lhs) ? 0 : 1) - ((null == rhs) ? 0 : 1);
			}
		}

		#endregion

		public static int CompareChannel(ChannelUnit lhs, ChannelUnit rhs)
		{
			try {
				int diff = lhs.Channel.CompareTo(rhs.Channel);
				return (0 == diff) ? lhs.Model.CompareTo(rhs.Model) : diff;
			} catch (NullReferenceException) {
				throw new System.ArgumentNullException();
			}
		}
	}
}
