/*
 * Combines the high-current and high-voltage gate charge results of one device into a derived
 * result. The constructor builds a first SyntheticJesd24_2 from both results and installs null
 * placeholders for the charge domain and the extraction. ExtractJesd24_2 rebuilds the synthetic
 * result, throws if it is Nullified, and only then replaces both placeholders. CreateChargeDomain
 * merges the Qg samples of both curves and the synthetic segments into one sorted axis without
 * repeats, then resamples every curve onto that axis. Every public member reads or writes under
 * one lock.
 */
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.ObjectModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public sealed class DerivedGateCharge : IDerivedGateCharge
	{
		/// <summary>
		/// Guards jesd24_2, chargeDomain and jesd24_2Extraction, so no getter reads a field while
		/// ExtractJesd24_2 is replacing it.
		/// </summary>
		readonly private object sync = new object();
		private readonly IGateChargeDut dut;
		private readonly HighCurrentGateCharge highCurrent;
		private readonly HighVoltageGateCharge highVoltage;
		private SyntheticJesd24_2 jesd24_2;
		private IChargeDomainDerivedGateCharge chargeDomain;
		private IGateChargeJesd24_2Extraction jesd24_2Extraction;

		public DerivedGateCharge(IGateChargeDut dut, HighCurrentGateCharge highCurrent, HighVoltageGateCharge highVoltage)
		{
			this.dut = Verify.NotNull(dut);
			this.highCurrent = Verify.NotNull(highCurrent);
			this.highVoltage = Verify.NotNull(highVoltage);

			this.jesd24_2 = new SyntheticJesd24_2(this.dut, this.highCurrent.Jesd24_2, this.highVoltage.Jesd24_2);
			this.chargeDomain = new NullChargeDomainDerivedGateCharge();
			this.jesd24_2Extraction = new NullGateChargeJesd24_2Extraction();
		}

		public IQualifiedDouble VdsOff
		{
			get { lock (sync) { return new FullScaleQualifiedDouble(highVoltage.Jesd24_2.VdsOff); } }
		}

		public IQualifiedDouble IdOn
		{
			get { lock (sync) { return new FullScaleQualifiedDouble(highCurrent.Jesd24_2.IdOn); } }
		}

		public IChargeDomainDerivedGateCharge ChargeDomain { get { lock (sync) { return chargeDomain; } } }

		public IGateChargeJesd24_2Extraction Jesd24_2Extraction { get { lock (sync) { return jesd24_2Extraction; } } }

		public bool ExtractJesd24_2()
		{
			lock (sync)
			{
				// Rebuilt on every call so it reflects the current results of both measurements.
				// If it is Nullified, the throw leaves the previous charge domain and extraction
				// in place.
				jesd24_2 = new SyntheticJesd24_2(dut, highCurrent.Jesd24_2, highVoltage.Jesd24_2);
				if (jesd24_2.Nullified)
				{
					throw new GateChargeDerivedJesd24_2ExtractionFailedException();
				}
				chargeDomain = CreateChargeDomain();
				jesd24_2Extraction = new GateChargeJesd24_2Extraction(jesd24_2);
				return true;
			}
		}

		private ChargeDomainDerivedGateCharge CreateChargeDomain()
		{
			// +1 when Vgs rises from off to on, -1 when it falls. Multiplying both sides of a
			// comparison by gain lets the same code walk either direction.
			var gain = Math.Sign(jesd24_2.VgsOn - jesd24_2.VgsOff);

			// Each list pairs Qg with one quantity, by index.
			var hcVgsOnto = List(highCurrent.ChargeDomain.Qg, highCurrent.ChargeDomain.Vgs);
			var hcVdsOnto = List(highCurrent.ChargeDomain.Qg, highCurrent.ChargeDomain.Vds);
			var hcIdOnto = List(highCurrent.ChargeDomain.Qg, highCurrent.ChargeDomain.Id);
			var hvVgsOnto = List(highVoltage.ChargeDomain.Qg, highVoltage.ChargeDomain.Vgs);
			var hvVdsOnto = List(highVoltage.ChargeDomain.Qg, highVoltage.ChargeDomain.Vds);
			var hvIdOnto = List(highVoltage.ChargeDomain.Qg, highVoltage.ChargeDomain.Id);
			var smgsOnto = new List<GateChargeSetup.Point<double>>(jesd24_2.Segments);

			var qgDomain = new List<double>(hcVgsOnto.Count + hvVgsOnto.Count + smgsOnto.Count);

			// A curve with fewer than two points adds no Qg values, and the synthetic segments are
			// added only when QgOn is a number.
			if (hcVgsOnto.Count > 1)
			{
				qgDomain.AddRange(Domain(hcVgsOnto));
			}
			if (hvVgsOnto.Count > 1)
			{
				qgDomain.AddRange(Domain(hvVgsOnto));
			}
			if (!double.IsNaN(jesd24_2.QgOn))
			{
				qgDomain.AddRange(Domain(smgsOnto));
			}
			// Sorts ascending for gain +1 and descending for -1. Math.Sign throws on NaN, so a NaN
			// difference is treated as equal instead.
			qgDomain.Sort(gain < 0 ? new Comparison<double>((a, b) => double.IsNaN(b - a) ? 0 : Math.Sign(b - a)) : new Comparison<double>((a, b) => double.IsNaN(a - b) ? 0 : Math.Sign(a - b)));
			// Sorting first brings equal values next to each other, which EliminateDuplication
			// depends on.
			EliminateDuplication(qgDomain);

			// The Vgs window from VgsOff to VgsOn is mapped to a Qg window per curve. Resampled
			// points outside that window become NaN.
			var vgsDomainRange = new GateChargeSetup.Range<double>(jesd24_2.VgsOff, jesd24_2.VgsOn);
			var smVgsDomainRange = GetXRangeForYRange(smgsOnto, vgsDomainRange, gain);
			// When Interpolate returns false, the list is left as built, so its output array can
			// be shorter than the Qg axis.
			Interpolate(qgDomain, smVgsDomainRange, ref smgsOnto, gain);
			var hcVgsDomainRange = GetXRangeForYRange(hcVgsOnto, vgsDomainRange, gain);
			Interpolate(qgDomain, hcVgsDomainRange, ref hcVgsOnto, gain);
			Interpolate(qgDomain, hcVgsDomainRange, ref hcVdsOnto, gain);
			Interpolate(qgDomain, hcVgsDomainRange, ref hcIdOnto, gain);
			var hvVgsDomainRange = GetXRangeForYRange(hvVgsOnto, vgsDomainRange, gain);
			Interpolate(qgDomain, hvVgsDomainRange, ref hvVgsOnto, gain);
			Interpolate(qgDomain, hvVgsDomainRange, ref hvVdsOnto, gain);
			Interpolate(qgDomain, hvVgsDomainRange, ref hvIdOnto, gain);

			return new ChargeDomainDerivedGateCharge(Qualify(qgDomain), QualifyY(smgsOnto), QualifyY(hcVgsOnto), QualifyY(hcVdsOnto), QualifyY(hcIdOnto), QualifyY(hvVgsOnto), QualifyY(hvVdsOnto), QualifyY(hvIdOnto));
		}

		/// <summary>
		/// Stops at the shorter array, so 5 Qg values and 4 Vgs values give 4 points.
		/// </summary>
		private List<GateChargeSetup.Point<double>> List(IQualifiedDouble[] x, IQualifiedDouble[] y)
		{
			var count = Math.Min(x.Length, y.Length);
			var list = new List<GateChargeSetup.Point<double>>(count);

			for ( var i = 0; i < count; i++ )
			{
				list.Add(new GateChargeSetup.Point<double>(x[i].Value, y[i].Value));
			}
			return list;
		}

		private List<double> Domain(List<GateChargeSetup.Point<double>> points)
		{
			var domain = new List<double>(points.Count);
			for ( var i = 0; i < points.Count; i++ )
			{
				domain.Add(points[i].X);
			}
			return domain;
		}

		/// <summary>
		/// Walks the domain in order with a segment between two neighbouring points, starting at
		/// points 0 and 1. The segment moves one point forward when x passes its end in the gain
		/// direction. Example with gain +1, points at Qg 0, 1, 2 and domain 0, 0.5, 1, 1.5, 2: at
		/// x=1.5 the segment becomes (1, 2). After the last point the final segment keeps being
		/// used.
		/// </summary>
		static private bool Interpolate(List<double> domain, GateChargeSetup.Range<double> domainRange, ref List<GateChargeSetup.Point<double>> points, int gain)
		{
			if (points.Count < 2 || domain.Count < points.Count)
			{
				return false;
			}

			var interpolated = new List<GateChargeSetup.Point<double>>(domain.Count);
			var range = new GateChargeSetup.Range<GateChargeSetup.Point<double>>(points[0], points[1]);
			for ( int i = 0, j = 1; i < domain.Count; i++ )
			{
				var x = domain[i];
				if (gain*x > gain*range.B.X && j < points.Count-1)
				{
					range = new GateChargeSetup.Range<GateChargeSetup.Point<double>>(range.B, points[++j]);
				}
				interpolated.Add(new GateChargeSetup.Point<double>(x, domainRange.Contains(x) ? range.InterpolateY(x) : double.NaN));
			}
			points = interpolated;
			return true;
		}

		/// <summary>
		/// Returns the X of the first point whose Y reaches yRange.A, and the X of the first point
		/// whose Y reaches yRange.B, both in the gain direction. Example with gain +1, Y values -5,
		/// 0, 5, 10 at X 0, 1, 2, 3, and yRange -3..8: the result is 1..3. When no point reaches a
		/// bound, that side stays at the far double limit for the gain direction.
		/// </summary>
		static private GateChargeSetup.Range<double> GetXRangeForYRange(IList<GateChargeSetup.Point<double>> points, GateChargeSetup.Range<double> yRange, int gain)
		{
			var startX = double.MinValue*gain;
			var stopX = double.MaxValue*gain;
			for (var i = 0; i < points.Count; i++)
			{
				var pointA = points[i];
				if (gain*pointA.Y >= gain*yRange.A )
				{
					startX = pointA.X;
					break;
				}
			}

			for (var i = 0; i < points.Count; i++)
			{
				var pointA = points[i];
				if (gain * pointA.Y >= gain * yRange.B)
				{
					stopX = pointA.X;
					break;
				}
			}

			return new GateChargeSetup.Range<double>(startX, stopX);
		}

		/// <summary>
		/// Drops only values equal to the last value kept. NaN never equals anything, so every NaN
		/// entry stays.
		/// </summary>
		static private void EliminateDuplication(IList<double> domain)
		{
			var previous = double.NaN;
			var i = 0;
			while (i < domain.Count)
			{
				if(domain[i] == previous)
				{
					domain.RemoveAt(i);
				}
				else
				{
					previous = domain[i++];
				}
			}
		}

		/// <summary>
		/// Wraps each value in its own FullScaleQualifiedDouble, keeping the order.
		/// </summary>
		static private IQualifiedDouble[] Qualify(List<double> values)
		{
			var resut = new IQualifiedDouble[values.Count];
			for (var i = 0; i < values.Count; i++)
			{
				resut[i] = new FullScaleQualifiedDouble(values[i]);
			}
			return resut;
		}

		static private IQualifiedDouble[] QualifyY(List<GateChargeSetup.Point<double>> points)
		{
			var resut = new IQualifiedDouble[points.Count];
			for (var i = 0; i < points.Count; i++)
			{
				resut[i] = new FullScaleQualifiedDouble(points[i].Y);
			}
			return resut;
		}
	}
}
