/*
 * Acts as the dominant selector port for one Paths route. The route given at construction is
 * released through an Erhpp command when the inherited IdleByRoute runs. A failed semaphore
 * acquisition in ActivateChannel or AquireRouteSemaphore surfaces as
 * MineZoSelectorInputPortNotExclusiveException.
 */
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Paths = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Erhpp.Paths;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	/// <summary>
	///     N1258A Dominant ポート。
	/// </summary>
	public class MineZoSelectorDominantPort : SelectorDominantPort {
		#region Extend

		/// <summary>
		///     N1258A配線パスを解放する。
		/// </summary>
		protected override void IdleChannelByRoute(IControlUnitIO cuio) {
			// This is written at once rather than enqueued, using the route stored by the
			// constructor.
			cuio.Write(new Erhpp(route));
		}

		/// <summary>
		///     出力のセマフォが取れない場合の例外処理。
		/// </summary>
		protected override void ThrowSelectorInputPortNotExclusiveException() {
			// The base class calls this when semaphore.Acquire returns false, before the target is
			// activated.
			throw new MineZoSelectorInputPortNotExclusiveException();
		}

		#endregion

		#region Construction

		/// <summary>
		///     Initializes a new instance of the MineZoSelectorDominantPort class.
		/// </summary>
		public MineZoSelectorDominantPort(
			ChannelUnitPort target, SelectorOutputSemaphore semaphore, Paths route)
			: base(target, semaphore) {
			this.route = route;
		}
		#endregion

		#region Member

		private Paths route;

		#endregion
	}
}
