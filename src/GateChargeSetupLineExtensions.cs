/*
 * Geometry helpers for lines stored as coefficients of A·x + B·y + C = 0, used to build lines,
 * solve for a coordinate and intersect them.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	using System;

	public static class GateChargeSetupLineExtensions {
		public static GateChargeSetup.Line<double> Create(this GateChargeSetup.Line<double> line, GateChargeSetup.Point<double> p, GateChargeSetup.Point<double> q) {
			return new GateChargeSetup.Line<double>(q.Y-p.Y, p.X-q.X, q.X*p.Y-p.X*q.Y);
		}

		public static GateChargeSetup.Line<double> Create(this GateChargeSetup.Line<double> line, GateChargeSetup.Point<double> p, double dx, double dy) {
			return new GateChargeSetup.Line<double>(dy, -dx, p.Y*dx-p.X*dy);
		}

		public static GateChargeSetup.Line<double> Parallel(this GateChargeSetup.Line<double> line, GateChargeSetup.Point<double> p) {
			return new GateChargeSetup.Line<double>(line.A, line.B, -(line.A*p.X+line.B*p.Y));
		}

		public static double X(this GateChargeSetup.Line<double> line, double y) {
			// Solves the line equation for x; a horizontal line, where A is zero, yields an
			// infinity or NaN.
			return -(line.B*y+line.C)/line.A;
		}

		public static double Y(this GateChargeSetup.Line<double> line, double x) {
			return -(line.A*x+line.C)/line.B;
		}

		public static GateChargeSetup.Point<double> CrossPoint(this GateChargeSetup.Line<double> line1, GateChargeSetup.Line<double> line2) {
			// Cramer's rule; a zero determinant means parallel lines and gives a NaN point, which
			// IsNaN on the point detects.
			var d = line1.A*line2.B-line2.A*line1.B;
			return d == 0? new GateChargeSetup.Point<double>(double.NaN, double.NaN) : new GateChargeSetup.Point<double>((line1.B*line2.C-line2.B*line1.C)/d, (line2.A*line1.C-line1.A*line2.C)/d);
		}

		public static double Offset(this GateChargeSetup.Line<double> line, double x, double y) {
			// Zero for points on the line; the sign tells which side a point lies on.
			return line.A*x+line.B*y+line.C;
		}

		public static double Angle(this GateChargeSetup.Line<double> a, GateChargeSetup.Line<double> b) {
			return Math.Atan2(a.A, a.B)-Math.Atan2(b.A, b.B);
		}

		public static bool IsNaN(this GateChargeSetup.Line<double> line) {
			return double.IsNaN(line.A) || double.IsNaN(line.B) || double.IsNaN(line.C);
		}
	}
}
