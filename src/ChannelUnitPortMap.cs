/*
 * Keeps channel unit ports keyed by their channel, so each channel maps to at most one port.
 * ItemsIO exposes the ports to XML serialization as a flat array. On load, that array is rebuilt
 * into a fresh Hashtable, which replaces the old map only after every item has been added.
 */
using System.Collections;
using System.Xml.Serialization;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	[XmlRoot("ChannelUnitPortMap", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class ChannelUnitPortMap
	{
		private Hashtable map;

		public ChannelUnitPortMap()
		{
			map = new Hashtable();
		}

		[XmlArrayItem(typeof(AuxBasedAsuPort))]
		[XmlArrayItem(typeof(ChannelUnitPort))]
		[XmlArrayItem(typeof(SmuPort))]
		[XmlArrayItem(typeof(SmuFixedAsuPort))]
		[XmlArrayItem(typeof(ScuuMfCmuPort))]
		public ChannelUnitPort[] ItemsIO
		{
			get { return ToArray(); }
			set
			{
				Throw.ForNullItem(value);
				// Building into tmp first means a duplicate channel, which makes Hashtable.Add
				// throw ArgumentException, leaves the current map untouched.
				Hashtable tmp = new Hashtable();
				foreach (ChannelUnitPort port in value) {
					tmp.Add(port.Channel, port);
				}
				map = tmp;
			}
		}

		public int Count
		{
			get { return map.Count; }
		}

		[XmlIgnore]
		public ChannelUnitPort this[Channel channel]
		{
			// Returns null for a channel that has no port.
			get { return (ChannelUnitPort)map[channel]; }
			set
			{
				Throw.ForNullArgs(channel, value);
				// Unlike Add, the setter replaces any port already stored for the channel.
				map[channel] = value;
			}
		}

		public void Add(ChannelUnitPort port)
		{
			Throw.ForNull(port);
			if (map.ContainsKey(port.Channel)) {
				throw new System.ArgumentException();
			}
			map.Add(port.Channel, port);
		}

		public void Clear()
		{
			map.Clear();
		}

		public ChannelUnitPort[] ToArray()
		{
			ChannelUnitPort[] ports = new ChannelUnitPort[map.Values.Count];
			map.Values.CopyTo(ports, 0);
			return ports;
		}
	}
}
