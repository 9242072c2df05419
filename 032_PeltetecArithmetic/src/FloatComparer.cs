using System;
using System.Collections;
namespace Peltetec.Arithmetic
{
	/// <summary>
	/// Wraps the comparers as equality tests with a fixed tolerance of 5 units in the last place,
	/// wider than the 3 used by their own AreEqual.
	/// </summary>
	public class FPCompare
	{
		public static bool Compare( float f1, float f2 )
		{
			int tolerance = 5;
			// Zero means the two bit patterns lie within 5 representable floats of each other.
			int result = FloatComparer.Compare(f1, f2, tolerance);
			if(result == 0)
			{
				return true;
			}

			return false;
		}

		public static bool Compare( double f1, double f2 )
		{
			int tolerance = 5;
			int result = DoubleComparer.Compare(f1, f2, tolerance);
			if(result == 0)
			{
				return true;
			}

			return false;
		}
	}

	/// <summary>
	/// Orders floats by distance in representable steps, so the tolerance scales with the size of
	/// the values instead of being a fixed absolute amount.
	/// </summary>
	public class FloatComparer : IComparer
	{
		int IComparer.Compare(object x, object y)
		{
			// Two nulls compare equal; a single null sorts below a float and throws for any other
			// type.
			if (x == null && y == null)
				return 0;
			else if (x == null)
			{
				if (y is float)
					return -1; // any object is greater than null
				else
					throw new ArgumentException("Object must be of type Single.", "y");
			}
			else if (y == null)
			{
				if (x is float)
					return 1; // any object is greater than null
				else
					throw new ArgumentException("Object must be of type Single.", "x");
			}
			int difference;
			// The non-generic interface path uses 5 steps, not the 3 of Compare(x, y).
			return FloatComparer.Compare((float) x, (float) y, 5, out difference);
		}

		/// <summary>
		/// Compares two floats with a default tolerance of default 3 steps.
		/// </summary>
		/// <param name="x">first float to compare</param>
		/// <param name="y">second float to compare</param>
		/// <returns>true, if x and y are equal within the tolerance</returns>
		public static bool AreEqual(float x, float y) { return (FloatComparer.Compare(x, y) == 0); }

		/// <summary>
		/// Compares two floats with a tolerance of 3 steps.
		/// </summary>
		/// <param name="x">first float to compare</param>
		/// <param name="y">second float to compare</param>
		/// <returns>
		/// <para>+1, if x is greater than y</para>
		/// <para> 0, if x and y are equal within the tolerance</para>
		/// <para>-1, if x is less than y</para>
		/// </returns>
		public static int Compare(float x, float y)
		{
			return FloatComparer.Compare(x, y, 3);
		}
	
		/// <summary>
		/// Compares two floats with a specified <paramref name="tolerance"/>.
		/// </summary>
		/// <param name="x">first float to compare</param>
		/// <param name="y">second float to compare</param>
		/// <param name="tolerance">tolerance in steps</param>
		/// <returns>
		/// <para>+1, if x is greater than y</para>
		/// <para> 0, if x and y are equal within the tolerance</para>
		/// <para>-1, if x is less than y</para>
		/// </returns>
		public static int Compare(float x, float y, int tolerance)
		{
			int difference;
			return FloatComparer.Compare(x, y, tolerance, out difference);
		}

		/// <summary>
		/// extended interface: Compares two floats with a specified <paramref name="tolerance"/>,
		/// and in addition returns the actual <paramref name="difference"/> in steps.
		/// </summary>
		/// <param name="x">first float to compare</param>
		/// <param name="y">second float to compare</param>
		/// <param name="tolerance">tolerance in steps</param>
		/// <param name="difference">difference between x and y in steps</param>
		/// <returns>
		/// <para>+1, if x is greater than y</para>
		/// <para> 0, if x and y are equal within the tolerance</para>
		/// <para>-1, if x is less than y</para>
		/// </returns>
		public static int Compare(float x, float y, int tolerance, out int difference)
		{
			// Reinterprets the float's bits as an int, so adjacent floats differ by exactly 1.
			int inta = BitConverter.ToInt32(BitConverter.GetBytes(x), 0);
			int intb = BitConverter.ToInt32(BitConverter.GetBytes(y), 0);
			// Negative floats have the sign bit set and count upward in magnitude; subtracting
			// from int.MinValue flips them so the integers rise with the float value, and -0.0
			// maps to 0 like +0.0.
			if (inta < 0)
				inta = int.MinValue - inta;
			if (intb < 0)
				intb = int.MinValue - intb;
			// This subtraction can overflow for operands of opposite sign and large magnitude.
			difference = inta - intb;

			// intb + tolerance or intb - tolerance can also overflow near the ends of the int
			// range.
			if (inta > intb + tolerance)
				return 1;
			if (inta < intb - tolerance)
				return -1;
			return 0;
		}
	}
}
