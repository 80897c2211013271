/*
 * Holds the settings of a gate charge drive that adds a load stage (load gate voltages off and on,
 * load gate current, load gate voltage and a drain-source delay) on top of the base drive settings
 * passed through to GateChargeDrive. Each setting lives in a private qualified double that is
 * created once in the constructor and never replaced. Getters return Verify.Clone of that field,
 * and setters copy only the Value of the argument into the existing field object.
 */
using Agilent.B1500.DataModels;
using Agilent.B1500.ObjectModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// <para type="description">
	/// Gate charge measurement drive.
	/// </para>
	/// </summary>
	public sealed class CurrentLoadGateChargeDrive : GateChargeDrive, ICurrentLoadGateChargeDrive
	{
		/// <summary>
		/// Default for loadVgs and the marker that AutoLoadVgs compares against.
		/// </summary>
		private const double autoLoadVgs = -30;
		private readonly IQualifiedDouble loadVgsOff;
		private readonly IQualifiedDouble loadVgsOn;
		private readonly IQualifiedDouble loadIg;
		private readonly IQualifiedDouble loadVgs;
		private readonly IQualifiedDouble vdsDelay;

		public CurrentLoadGateChargeDrive(double ig = 5e-3, double rgExt = 0, double vgsStartOffset = -3, double vgsStopOffset = 0.5, double loadVgsOff = 0, double loadVgsOn = 15, double loadIg = 1, double loadVgs = autoLoadVgs, double vdsDelay = 50e-6, double vgsDelay = 50e-6, double onPeriod = 400e-6)
			: base(ig, rgExt, vgsStartOffset, vgsStopOffset, vgsDelay, onPeriod, 0)
		{
			this.loadVgsOff = new FullScaleQualifiedDouble(loadVgsOff);
			this.loadVgsOn = new FullScaleQualifiedDouble(loadVgsOn);
			this.loadIg = new FullScaleQualifiedDouble(loadIg);
			this.loadVgs = new FullScaleQualifiedDouble(loadVgs);
			this.vdsDelay = new FullScaleQualifiedDouble(vdsDelay);
		}

		public IQualifiedDouble LoadVgsOff
		{
			get { return Verify.Clone(loadVgsOff); }
			// Verify.NotNull rejects a null argument, and only its Value is taken, so the caller's
			// object is never stored here.
			set { loadVgsOff.Value = Verify.NotNull<IQualifiedDouble>(value).Value; }
		}

		public IQualifiedDouble LoadVgsOn
		{
			get { return Verify.Clone(loadVgsOn); }
			set { loadVgsOn.Value = Verify.NotNull<IQualifiedDouble>(value).Value; }
		}

		public IQualifiedDouble LoadIg
		{
			get { return Verify.Clone(loadIg); }
			set { loadIg.Value = Verify.NotNull<IQualifiedDouble>(value).Value; }
		}

		public IQualifiedDouble LoadVgs
		{
			get { return Verify.Clone(loadVgs); }
			set { loadVgs.Value = Verify.NotNull<IQualifiedDouble>(value).Value; }
		}

		/// <summary>
		/// Uses an exact floating-point comparison. Setting LoadVgs to -30 turns this on, while
		/// -29.999 leaves it off.
		/// </summary>
		public bool AutoLoadVgs { get { return loadVgs.Value == autoLoadVgs; } }

		public IQualifiedDouble VdsDelay
		{
			get { return Verify.Clone(vdsDelay); }
			set { vdsDelay.Value = Verify.NotNull<IQualifiedDouble>(value).Value; }
		}
	}
}
