using System;
using System.Xml.Serialization;

using Agilent.B1500.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// XML form of an SMU collection. Only the SMU types listed on Smus can be written and read
	/// back.
	/// </summary>
	[XmlRoot("SmuCollectionCore", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class SmuCollectionCore : ChannelUnitCollectionCore
	{
		public SmuCollectionCore()
		{
		}

		protected SmuCollectionCore(SmuCollectionCore x)
			: base(x)
		{
		}

		/// <exception cref="ArgumentNullException">value is null.</exception>
		/// <exception cref="ArgumentException">If value has more than one element with the same channel.</exception>
		[XmlArrayItem(typeof(MpSmu))]
		[XmlArrayItem(typeof(AsHrSmu))]
		[XmlArrayItem(typeof(HrSmu))]
		[XmlArrayItem(typeof(HpSmu))]
		[XmlArrayItem(typeof(VirtualSmu))]
		public Smu[] Smus
		{
			// Serialized through this array. A new SMU type must be added as an XmlArrayItem, or
			// it cannot be saved or loaded.
			get { return ToArray(); }
			set
			{
				// The input is validated before Clear, so an invalid array with a null or
				// duplicate channel leaves the current contents intact.
				ChannelUnitCollectionCore.VerifyNoNullNoDup(value);

				Clear();
				base.AddRange(value);
			}
		}

		public Smu this[int index]
		{
			get { return (Smu) base[index]; }
		}

		public override object Clone()
		{
			return new SmuCollectionCore(this);
		}

		public Smu[] ToArray()
		{
			return (Smu[]) ToArray(typeof(Smu));
		}

		/// <exception cref="ArgumentNullException">unit is null.</exception>
		/// <exception cref="ArgumentException">channel of unit is equal to channel of an element of this collection.</exception>
		public void Add(Smu unit)
		{
			base.Add(unit);
		}

		/// <exception cref="ArgumentNullException">units is null or one of elements of units is null.</exception>
		/// <exception cref="ArgumentException">channel of an element of units is equal to channel of an element of this collection.</exception>
		public void AddRange(Smu[] units)
		{
			base.AddRange(units);
		}
	}
}
