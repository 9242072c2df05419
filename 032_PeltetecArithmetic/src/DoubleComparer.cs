using System;
using System.Collections;
namespace Peltetec.Arithmetic
{
	/// <summary>
	/// Double version of the step comparer, working on 64-bit patterns.
	/// </summary>
	public class DoubleComparer : IComparer
	{

		int IComparer.Compare(object x, object y)
		{
			if (x == null && y == null)
				return 0;
			else if (x == null)
			{
				if (y is double)
					return -1; // any object is greater than null
				else
					throw new ArgumentException("Object must be of type Double.", "y");
			}
			else if (y == null)
			{
				if (x is double)
					return 1; // any object is greater than null
				else
					throw new ArgumentException("Object must be of type Double.", "x");
			}
			// As with floats, the IComparer path uses a tolerance of 5 steps.
			return DoubleComparer.Compare((double) x, (double) y, 5);
		}

		/// <summary>
		/// Compares two doubles with a default tolerance of default 3 steps.
		/// </summary>
		/// <param name="x">first double to compare</param>
		/// <param name="y">second double to compare</param>
		/// <returns>true, if x and y are equal within the tolerance</returns>
		public static bool AreEqual(double x, double y)  { return (DoubleComparer.Compare(x, y) == 0); }

		/// <summary>
		/// Compares two doubles with a tolerance of 3 steps.
		/// </summary>
		/// <param name="x">first double to compare</param>
		/// <param name="y">second double to compare</param>
		/// <returns>
		/// <para>+1, if x is greater than y</para>
		/// <para> 0, if x and y are equal within the tolerance</para>
		/// <para>-1, if x is less than y</para>
		/// </returns>
		public static int Compare(double x, double y)
		{
			return DoubleComparer.Compare(x, y, 3);
		}

		/// <summary>
		/// Compares two doubles with a specified <paramref name="tolerance"/>.
		/// </summary>
		/// <param name="x">first double to compare</param>
		/// <param name="y">second double to compare</param>
		/// <param name="tolerance">tolerance in steps</param>
		/// <returns>
		/// <para>+1, if x is greater than y</para>
		/// <para> 0, if x and y are equal within the tolerance</para>
		/// <para>-1, if x is less than y</para>
		/// </returns>
		public static int Compare(double x, double y, int tolerance)
		{
			long difference;
			return DoubleComparer.Compare(x, y, tolerance, out difference);
		}

		/// <summary>
		/// extended interface: Compares two doubles with a specified <paramref name="tolerance"/>,
		/// and in addition returns the actual <paramref name="difference"/> in steps.
		/// </summary>
		/// <param name="x">first double to compare</param>
		/// <param name="y">second double to compare</param>
		/// <param name="tolerance">tolerance in steps</param>
		/// <param name="difference">difference between x and y in steps</param>
		/// <returns>
		/// <para>+1, if x is greater than y</para>
		/// <para> 0, if x and y are equal within the tolerance</para>
		/// <para>-1, if x is less than y</para>
		/// </returns>
		public static int Compare(double x, double y, int tolerance, out long difference)
		{
			// Adjacent doubles have bit patterns that differ by 1, so the tolerance counts
			// representable doubles between x and y.
			long inta = BitConverter.DoubleToInt64Bits(x);
			long intb = BitConverter.DoubleToInt64Bits(y);
			// Remaps negative values so that long ordering matches double ordering; -0.0 becomes
			// 0.
			if (inta < 0)
				inta = long.MinValue - inta;
			if (intb < 0)
				intb = long.MinValue - intb;
			difference = inta - intb;

			// Tolerance is widened to long before adding, but intb near long.MaxValue or MinValue
			// can still overflow.
			if (inta > intb + tolerance)
				return 1;
			if (inta < intb - tolerance)
				return -1;
			return 0;
		}
	}

}
