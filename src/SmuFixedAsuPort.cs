using System;
using System.Xml.Serialization;

using Agilent.B1500.Primitives;
using Agilent.B1500.Platform.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	[XmlRoot("SmuFixedAsuPort", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class SmuFixedAsuPort : ChannelUnitPort
	{
		public SmuFixedAsuPort()
		{
		}

		/// <exception cref="ArgumentNullException">unit is null.</exception>
		public SmuFixedAsuPort(AsHrSmu unit)
			: base(Verify.NotNull(unit).Channel)
		{
		}

		/// <summary>
		/// This method will be invoked when the object is disposed, and the unit will be set to the idle state.
		/// </summary>
		protected override void IdleChannel(IControlUnitIO cuio)
		{
			// The order matters: the channel is disconnected first, then set to idle, then its
			// filter is turned off.
			cuio.Write(new Cnx(new Channel[] {this.channel}));	// When this fixed ASU is CNXed.
			cuio.Write(new In(new Channel[] {this.channel}));	// ASU (when switched to INT). Correct SMU.
			cuio.Write(new Fl(Switch.Off, new Channel[] {this.channel}));	//filter off
		}

		/// <summary>
		/// Always reports zero bias for this port.
		/// </summary>
		protected override bool PredicateZeroBias()
		{
			return true;
		}
	}

}
