/*
 * Holds two device parameters, VgsTh and Rg, each in a qualified value created once in the
 * constructor; a setter copies only the incoming Value into that existing object, so the held
 * instance never changes.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	using Agilent.B1500.DataModels;

	public sealed class GateChargeDut : IGateChargeDut {
		#region Fields

		private readonly IQualifiedDouble vgsTh;
		private readonly IQualifiedDouble rg;

		#endregion

		#region Constructors

		public GateChargeDut(double vgsTh = 3, double rg = 0) {
			this.vgsTh = new FullScaleQualifiedDouble(vgsTh);
			this.rg = new FullScaleQualifiedDouble(rg);
		}

		#endregion

		#region Properties

		public IQualifiedDouble VgsTh {
			get {
				return Verify.Clone(vgsTh);
			}
			set {
				vgsTh.Value = Verify.NotNull(value).Value;
			}
		}

		public IQualifiedDouble Rg {
			get {
				return Verify.Clone(rg);
			}
			set {
				rg.Value = Verify.NotNull(value).Value;
			}
		}

		#endregion
	}
}
