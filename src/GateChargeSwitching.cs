/*
 * Holds four switching parameters, VdsOff, IdOn, VgsOff and VgsOn, defaulting to 0, 10, 0 and 15.
 * Each is a qualified value created once in the constructor; a setter passes the value through
 * Verify.NotNull and copies only its Value into the existing object, so the held instance stays
 * the same for the object's lifetime.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	using Agilent.B1500.DataModels;

	public sealed class GateChargeSwitching : IGateChargeSwitching {
		#region Fields

		private readonly IQualifiedDouble vdsOff;
		private readonly IQualifiedDouble idOn;
		private readonly IQualifiedDouble vgsOff;
		private readonly IQualifiedDouble vgsOn;

		#endregion

		#region Constructors

		public GateChargeSwitching(double vdsOff = 0, double idOn = 10, double vgsOff = 0, double vgsOn = 15) {
			this.vdsOff = new FullScaleQualifiedDouble(vdsOff);
			this.idOn = new FullScaleQualifiedDouble(idOn);
			this.vgsOff = new FullScaleQualifiedDouble(vgsOff);
			this.vgsOn = new FullScaleQualifiedDouble(vgsOn);
		}

		#endregion

		#region Properties

		public IQualifiedDouble VdsOff {
			get {
				return Verify.Clone(vdsOff);
			}
			set {
				vdsOff.Value = Verify.NotNull(value).Value;
			}
		}

		public IQualifiedDouble IdOn {
			get {
				return Verify.Clone(idOn);
			}
			set {
				idOn.Value = Verify.NotNull(value).Value;
			}
		}

		public IQualifiedDouble VgsOff {
			get {
				return Verify.Clone(vgsOff);
			}
			set {
				vgsOff.Value = Verify.NotNull(value).Value;
			}
		}

		public IQualifiedDouble VgsOn {
			get {
				return Verify.Clone(vgsOn);
			}
			set {
				vgsOn.Value = Verify.NotNull(value).Value;
			}
		}

		#endregion
	}
}
