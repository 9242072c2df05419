/*
 * A two-component double vector with arithmetic operators, a dot product through *, a length and
 * normalisation, and conversion to a two-element array. Default marks an unset vector with NaN
 * components, and both IsDefault checks look only at X.
 */
using System;
using System.Collections.Generic;

namespace Agilent.MolecularSpectroscopy.FtirOpticsCalibration {
	public struct Vector2 {
		public double X;
		public double Y;

		#region Constructors
		public Vector2(double value) {
			X = value;
			Y = value;
		}

		/// <summary>
		/// Reads only the first two elements, and a shorter list throws.
		/// </summary>
		public Vector2(IList<double> initial) {
			X = initial[0];
			Y = initial[1];
		}

		public Vector2(double x, double y) {
			X = x;
			Y = y;
		}
		#endregion

		public static Vector2 Default { get { return new Vector2(double.NaN, double.NaN); } }
		public static bool IsDefault(Vector2 v) { return double.IsNaN(v.X); }
		public bool IsDefault() { return double.IsNaN(X); }

		/// <summary>
		/// Goes through the implicit array conversion, so 0 gives X and 1 gives Y. Any other index
		/// throws, and each access allocates an array.
		/// </summary>
		public double this[int index] { get { return ((double[])this)[index]; } }

		#region Operators
		public static Vector2 operator +(Vector2 v1, Vector2 v2) {
			return new Vector2(v1.X + v2.X, v1.Y + v2.Y);
		}

		public static Vector2 operator -(Vector2 v1, Vector2 v2) {
			return new Vector2(v1.X - v2.X, v1.Y - v2.Y);
		}

		public static Vector2 operator -(Vector2 v) {
			return new Vector2(-v.X, -v.Y);
		}

		public static Vector2 operator *(Vector2 v1, double scale) {
			return new Vector2(v1.X * scale, v1.Y * scale);
		}

		public static Vector2 operator *(double scale, Vector2 v1) {
			return v1 * scale;
		}

		/// <summary>
		/// Vector times vector is the dot product, so (3, 4) * (3, 4) = 25 and Norm gives 5.
		/// </summary>
		public static double operator *(Vector2 v1, Vector2 v2) {
			return v1.X * v2.X + v1.Y * v2.Y;
		}

		public static Vector2 operator /(Vector2 v1, double divisor) {
			return new Vector2(v1.X / divisor, v1.Y / divisor);
		}
		#endregion

		#region Methods
		public double Norm() {
			return Math.Sqrt(this * this);
		}

		/// <summary>
		/// Retruns a normalized version of this Vector2
		/// </summary>
		public Vector2 Normalize() {
			// A zero vector gives NaN components, which IsDefault then treats as unset.
			return this/Norm();
		}
		#endregion

		public static implicit operator double[](Vector2 v) {
			return new double[] { v.X, v.Y };
		}

		public double[] ToArray() {
			return new double[] { X, Y };
		}

		public override string ToString() {
			return string.Format("({0:G4}, {1:G4})", X, Y);
		}
	}
}
