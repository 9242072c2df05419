/*
 * Stores a 2x2 linear map row by row, built either from four entries or from an angle in radians
 * and two scales. It provides point mapping, inversion, composition and uniform scaling. Hs, Ho,
 * Vs and Vo expose its entries as stage alignment values.
 */
using System;

namespace Agilent.MolecularSpectroscopy.FtirOpticsCalibration {
	public class Transform2 {
		double[,] xform = new double[,] { { 1, 0 }, { 0, 1 } };

		public Transform2(double x11, double x12, double x21, double x22) {
			xform[0, 0] = x11;
			xform[0, 1] = x12;
			xform[1, 0] = x21;
			xform[1, 1] = x22;
		}

		/// <summary>
		/// Rotates first and then scales the output rows: row 0 by xScale and row 1 by yScale. For
		/// example, angle 0 with scales 2 and 3 gives diag(2, 3).
		/// </summary>
		public Transform2(double angle, double xScale, double yScale) : this(Math.Cos(angle) * xScale, -Math.Sin(angle) * xScale, Math.Sin(angle) * yScale, Math.Cos(angle) * yScale) { }

		/// <summary>
		/// Multiplies the matrix by the point taken as a column vector.
		/// </summary>
		public Vector2 TransformPoint(Vector2 point) {
			var newX = point[0] * xform[0, 0] + point[1] * xform[0, 1];
			var newY = point[0] * xform[1, 0] + point[1] * xform[1, 1];
			return new Vector2(newX, newY);
		}

		public double this[int row, int col] { get { return xform[row, col]; } }
		public double Hs { get { return xform[0, 0]; } }
		public double Ho { get { return xform[1, 0]; } }
		public double Vs { get { return xform[1, 1]; } }
		/// <summary>
		/// Vo is the negated top-right entry, matching how FtirStageCalibrator packs its estimate.
		/// </summary>
		public double Vo { get { return -xform[0, 1]; } }

		public Transform2 GetInverse() {
			// A zero determinant makes the divisions give infinite or NaN entries rather than an
			// exception.
			var determinant = xform[0, 0] * xform[1, 1] - xform[0, 1] * xform[1, 0];
			return new Transform2(xform[1, 1] / determinant, -xform[0, 1] / determinant, -xform[1, 0] / determinant, xform[0, 0] / determinant);
		}

		/// <summary>
		/// This is a transform composition. I.E. this * m
		/// </summary>
		public Transform2 Multiply(Transform2 m) {
			// Applying the product to a point is the same as applying m first and then this
			// transform.
			return new Transform2(xform[0, 0] * m[0, 0] + xform[0, 1] * m[1, 0], xform[0, 0] * m[0, 1] + xform[0, 1] * m[1, 1],
				xform[1, 0] * m[0, 0] + xform[1, 1] * m[1, 0], xform[1, 0] * m[0, 1] + xform[1, 1] * m[1, 1]);
		}

		public Transform2 Scale(double factor) {
			return new Transform2(xform[0, 0] * factor, xform[0, 1] * factor, xform[1, 0] * factor, xform[1, 1] * factor);
		}

		public override string ToString() {
			return string.Format("Hs {0:G4} Ho {1:G4} Vs {2:G4} Vo {3:G4}", Hs, Ho, Vs, Vo);
		}
	}
}
