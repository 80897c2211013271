/*
 * Models an HvSmu channel unit. It hands out one shared static traits object and picks the current
 * and voltage monitor decoders for its data. It also derives a model string from the revision
 * given at construction. The current-decoder factory that takes ranging and ait first asks for
 * current-offset information, and returns an offset-adjusting decoder only when some is found.
 */
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using ServiceInterface = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	[XmlRoot(Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class HvSmu : Smu, ServiceInterface::IHvSmu {
		public HvSmu() {}
		public HvSmu(ModuleSlot slot) : this(slot, null) {}
		public HvSmu(ModuleSlot slot, string revision) : base(slot, revision) {}

		public override SmuTraits Traits {
			get {
				return traits;
			}
		}

		public override SmuMonitorDataDecoder CreateImDataDecoder(DatumDescriptor datumDscr) {
			return new HvSmuImDataDecoder(datumDscr);
		}

		public override SmuMonitorDataDecoder
		CreateImDataDecoder(DatumDescriptor datumDscr, SmuImRanging ranging, Ait ait) {
			// A null result means no offset information is available, so the plain current decoder
			// is used instead.
			var offsetInfo = QueryIOffsetInfo(ranging, ait);
			if (offsetInfo != null) return new HvSmuImAdjustedDataDecoder(datumDscr, offsetInfo);
			return new HvSmuImDataDecoder(datumDscr);
		}

		public override SmuMonitorDataDecoder CreateVmDataDecoder(DatumDescriptor datumDscr) {
			return new HvSmuVmDataDecoder(datumDscr);
		}

		public override ServiceInterface::SmuDescriptor CreateDescriptor(int number) {
			return ServiceInterface::SmuDescriptor.CreateHv(number);
		}

		protected override string GetModel() {
			try {
				// Revision 1 gives B1513B and revision 2 gives B1513C. Any other number falls back
				// to B1513A, and so does a null or non-numeric revision, whose parse exception the
				// empty catch swallows.
				switch (int.Parse(Revision)) {
				case 1:  return "B1513B";
				case 2:  return "B1513C";
				default: return "B1513A";
				}
			} catch {}
			return "B1513A";
		}

		protected override SmuImLimitedAutoRanging
		GetImAutoRangingEquivalent() {
			return new SmuIm1nALimitedAutoRanging();
		}

		/// <summary>
		/// This field is static, so every HvSmu instance returns this same traits object from
		/// Traits.
		/// </summary>
		private static readonly HvSmuTraits traits = new HvSmuTraits();
	}
}
