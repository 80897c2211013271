/*
 * Holds three module slots so that XmlSerializer can round-trip them. The ModuleSlot properties
 * are marked XmlIgnore and are read-only. Each slot is therefore serialized through its int code
 * property, which reads the slot's Number and rebuilds the slot with ModuleSlot.Decode when set.
 */
using System.Xml.Serialization;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	[XmlRoot(Namespace="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class Cma
	{
		private ModuleSlot mfCmu;
		private ModuleSlot hvSmu;
		private ModuleSlot smu;

		/// <summary>
		/// XmlSerializer needs this parameterless constructor. Every slot starts as
		/// ModuleSlot.Null, so each code getter has a slot to read before deserialization assigns
		/// one.
		/// </summary>
		public Cma()
		{
			mfCmu = ModuleSlot.Null;
			hvSmu = ModuleSlot.Null;
			smu = ModuleSlot.Null;
		}

		public Cma(ModuleSlot mfCmu, ModuleSlot hvSmu, ModuleSlot smu)
		{
			this.mfCmu = Verify.NotNull(mfCmu);
			this.hvSmu = Verify.NotNull(hvSmu);
			this.smu = Verify.NotNull(smu);
		}

		[XmlIgnore]
		public ModuleSlot MfCmu
		{
			get { return mfCmu; }
		}

		public int MfCmuCode
		{
			get { return mfCmu.Number; }
			set { mfCmu = ModuleSlot.Decode(value); }
		}

		[XmlIgnore]
		public ModuleSlot HvSmu
		{
			get { return hvSmu; }
		}

		public int HvSmuCode
		{
			get { return hvSmu.Number; }
			set { hvSmu = ModuleSlot.Decode(value); }
		}

		[XmlIgnore]
		public ModuleSlot Smu
		{
			get { return smu; }
		}

		public int SmuCode
		{
			get { return smu.Number; }
			set { smu = ModuleSlot.Decode(value); }
		}
	}
}
