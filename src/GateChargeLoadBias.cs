/*
 * Finds the load bias at which the measured load current reaches IdOn and stores it as the drive's
 * BiasVds. Each pass scans the bias range in equal steps until two readings bracket the target,
 * then narrows the bracket by recursive linear interpolation. AdjustLoadGating runs a
 * normal-current pass and, if that ends short of the target, a maximum-current pass, all under the
 * sync lock.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	using Agilent.B1500.Instrumentation.Bus.ServiceInterface;
	using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
	using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
	using System;
	using System.Linq;

	public sealed class GateChargeLoadBias : GateChargeLoadAdjustment {
		#region Fields

		private readonly IGateChargeSwitching switching;
		private readonly IGateChargeDrive drive;
		private readonly UnitSet units;

		#endregion

		#region Constructors

		public GateChargeLoadBias(ISetupContext context, IGateChargeSwitching switching, IGateChargeDrive drive, UnitSet units)
			: base(context) {
			this.switching = Verify.NotNull(switching);
			this.drive = Verify.NotNull(drive);
			this.units = units;
		}

		#endregion

		#region Methods

		public override void SetUp() {
			bool maxCurrent = false;
			AdjustLoadGating(ref maxCurrent);
		}

		/// <summary>
		/// maxCurrent is reset to false and becomes true only when the first pass fails with
		/// lessCurrent set, so on return it tells whether the maximum-current pass ran.
		/// </summary>
		public bool AdjustLoadGating(ref bool maxCurrent) {
			lock (sync) {
				bool lessCurrent = false;
				return InterpolateLoadBias(maxCurrent = false, ref lessCurrent)
					|| lessCurrent && InterpolateLoadBias(maxCurrent = true, ref lessCurrent);
			}
		}

		private bool InterpolateLoadBias(bool maxCurrent, ref bool lessCurrent) {
			if(aborting()) {
				return false;
			}
			PrepareForLoadCurrentMeasurement();
			var setIdOn = switching.IdOn.Value;
			var error = setIdOn*idOnErrorRatio;
			var bias = GetBiasRange();
			var previousVds = bias.A;
			var previousId = MeasureLoadCurrent(previousVds, maxCurrent);
			for(var division = 1; division <= gatingDivision && !aborting(); division++) {
				var nextVds = (bias.A*(gatingDivision-division)+bias.B*division)/gatingDivision;
				var nextId = MeasureLoadCurrent(nextVds, maxCurrent);
				// Readings must bracket the target widened by error: with error 0.1, readings 8
				// then 12 give the range 7.9 to 12.1, which holds a target of 10.
				if(new Range<double>(previousId-error, nextId+error).Contains(setIdOn)) {
					return InterpolateLoadBias(0, setIdOn, maxCurrent, new Range<Point<double>>(new Point<double>(previousVds, previousId-error), new Point<double>(nextVds, nextId+error)));
				}
				previousVds = nextVds;
				previousId = nextId;
			}
			// Set when the scan ends without a bracket, telling the caller whether the last
			// reading still fell short in magnitude.
			lessCurrent = Math.Abs(previousId) < Math.Abs(setIdOn);
			return false;
		}

		private void PrepareForLoadCurrentMeasurement() {
			Issue(new Wncc());
			Issue(GetCmm(units.HighCurrent.Channel, Cmm.Modes.ChargePump));
			Issue(GetRi(units.HighCurrent.Channel));
			Issue(GetMcpnx(2, units.Gate.Channel, switching.VgsOn.Value, switching.VgsOn.Value, drive.Ig.Value));
			Issue(GetMcpnt(units.Gate.Channel, GetVgsPeakDelay(units.Gate, drive), GetVgsPeakWidth(units.Gate, drive)));
			Issue(GetMcpt(0, 0, 0, 1));
			Issue(GetAit(drive.OnPeriod.Value*apertureRatio));
			Issue(GetTsc(false));
			Issue(GetFmt(Fmt.Formats.DataWithSourceRepeater, Fmt.Modes.Asc));
			Issue(GetMm27(units.HighCurrent.Channel));
			ThrowOnError();
		}

		private double MeasureLoadCurrent(double bias, bool maxCurrent) {
			var id = double.NaN;
			// id is assigned inside the call so the same current setting also sizes the pulse
			// width on the next line.
			Issue(GetMcpnx(1, units.HighCurrent.Channel, 0, GetHighCurrentVds(units.HighCurrent, bias), id = (maxCurrent ? GetHighCurrentMaxId(units.HighCurrent) : GetHighCurrentId(units.HighCurrent, switching.IdOn.Value))));
			Issue(GetMcpnt(units.HighCurrent.Channel, 0, GetVdsPeakWidth(units.HighCurrent, id, drive)));
			Issue(GetDv(units.Gate.Channel, switching.VgsOn.Value, GetCurrentBase(units.Gate, GetVgsBase(switching, drive), GetVgsPeak(switching, drive), drive.Ig.Value)));
			Cuio.EnterExtendedCommandMode();
			ThrowOnError();
			// Clearing before Xe keeps the reader to data that follows it; exactly one value must
			// arrive within 5000 ms.
			Cuio.ClearBuffer();
			Issue(new Xe());
			try {
				var values = new Agilent.B1500.DataModels.IQualifiedDouble[1];
				if(new DataFmt1XBin8BReader(Cuio, new[] { units.HighCurrent.CreateImDataDecoder() }).Read((int)TimeSpan.FromSeconds(5).TotalMilliseconds, values, 0) != 1) {
					throw new GenericSetupException(-1, string.Format("{0}: invalid response for current measurement", this));
				}
				return values[0].Value;
			} catch(Agilent.B1500.Instrumentation.Bus.ServiceInterface.TimeoutException thrown) {
				// ThrowOnError runs before the timeout is rethrown, so any error it raises takes
				// precedence.
				ThrowOnError();
				throw thrown;
			}
		}

		private Range<double> GetBiasRange() {
			// The range end takes the sign of IdOn, so a target of -10 scans toward a negative
			// bias.
			return new Range<double>(0, Math.Sign(switching.IdOn.Value)*GetHighCurrentVds(units.HighCurrent, switching.VdsOff.Value));
		}

		private void SetLoadBias(double bias) {
			drive.BiasVds = new Agilent.B1500.DataModels.FullScaleQualifiedDouble(bias);
		}

		/// <summary>
		/// Example: bracket (0, 0) to (40, 20) with idOn 10 gives a trial bias of 20. The bias is
		/// stored either way; the search gives up past maxRecursion or when the reading leaves the
		/// bracket with less magnitude than idOn, and succeeds when the relative error is under
		/// idOnErrorRatio or the bracket is narrower than gatingResolution.
		/// </summary>
		private bool InterpolateLoadBias(int recursion, double idOn, bool maxCurrent, Range<Point<double>> driving) {
			var resolvedVds = driving.InterpolateX(idOn);
			var resolvedId = MeasureLoadCurrent(resolvedVds, maxCurrent);
			if(recursion > maxRecursion || (!new Range<double>(driving.A.Y, driving.B.Y).Contains(resolvedId) && Math.Abs(resolvedId) < Math.Abs(idOn))) {
				SetLoadBias(resolvedVds);
				return false;
			}
			if(Math.Abs((resolvedId-idOn)/idOn) < idOnErrorRatio || Math.Abs(driving.B.X-driving.A.X) < gatingResolution) {
				SetLoadBias(resolvedVds);
				return true;
			}
			// Keeps the half whose current span still holds idOn, replacing the other end with the
			// new reading.
			return InterpolateLoadBias(++recursion, idOn, maxCurrent, new Range<double>(driving.A.Y, resolvedId).Contains(idOn)? new Range<Point<double>>(driving.A, new Point<double>(resolvedVds, resolvedId)) : new Range<Point<double>>(new Point<double>(resolvedVds, resolvedId), driving.B));
		}

		#endregion
	}
}
