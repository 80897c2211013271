/*
 * Abstract base for setup intrinsics bound to a non-null Spgu, which both the constructor and the
 * setter enforce. Copies share the same Spgu, and XML serialization skips it.
 */
using System.Xml.Serialization;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	[XmlRoot("SpguSetupIntrinsic", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public abstract class SpguSetupIntrinsic : SetupIntrinsic
	{
		protected SpguSetupIntrinsic(Spgu spgu)
			: base()
		{
			Throw.ForNull(spgu);
			this.spgu = spgu;
		}

		protected SpguSetupIntrinsic(SpguSetupIntrinsic x)
			: base(x)
		{
			this.spgu = x.spgu;
		}

		[XmlIgnore]
		public Spgu Spgu {
			get { return spgu; }
			set { spgu = Verify.NotNull(value); }
		}

		protected Spgu GetSpgu()
		{
			return spgu;
		}

		//
		// Implementation.
		//

		private Spgu spgu;
	}
}
