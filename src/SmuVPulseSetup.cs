/*
 * Links an SMU pulse setup to a voltage-pulse intrinsic, so that the setup reads and writes its
 * pulse base through that intrinsic. No constructor sets the link, and clones do not keep it.
 * Associate attaches the intrinsic and enables the setup, so until then the pulse base reads as an
 * unqualified 0 and any write to it is ignored.
 */
using System;
using System.Xml.Serialization;

using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	[XmlRoot("SmuVPulseSetup", Namespace="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class SmuVPulseSetup: SmuPulseSetup, ISmuVPulseSetup
	{
		// cannot be set on instance
		private ISmuVPulseIntrinsic vPulse;

		public SmuVPulseSetup(): this(new NullSetupContext(), SmuDescriptor.CreateVirtual())
		{}

		public SmuVPulseSetup(
			ISetupContext context,
			SmuDescriptor smuDscr): base(context, smuDscr)
		{
			vPulse = null;
		} // ctor

		protected SmuVPulseSetup(SmuVPulseSetup x): base(x)
		{
			vPulse = null;
		}

		[XmlIgnore]
		public override IQualifiedDouble[] PulseBases
		{
			get
			{
				var smu = GetSmu();

				// The choices come from the SMU's traits, not from the associated intrinsic.
				return smu.Traits.GetTypicalVPulseBases();
			}
		}

		#region ModelObject Members

		/// <remarks>
		///	must be overriden by derived class
		/// </remarks>
		public override Object Clone()
		{
			return new SmuVPulseSetup(this);
		}

		#endregion

		public void Associate(ISmuVPulseIntrinsic vPulse)
		{
			Throw.ForNull(vPulse);

			this.vPulse = vPulse;
			// Associating is the one place that turns the setup on.
			this.enabled = true;
		}

		protected override IQualifiedDouble GetPulseBase()
		{
			return vPulse != null
				? vPulse.PulseBase
				: SetupIntrinsic.CreateQualifiedDouble(0, 0, false);
		}

		protected override void SetPulseBase(IQualifiedDouble value)
		{
			if (vPulse != null)
				vPulse.PulseBase = value;
		}
	}
}
