using System;
using System.Collections;
using System.Collections.Generic;

namespace Peltetec.Arithmetic
{
	public static class Arrays
	{
		/// <summary>
		/// An empty sequence gives 0/0, which is NaN.
		/// </summary>
		public static double Mean(IEnumerable<double> data)
		{
			double N = 0;
			double Sx = 0;
			foreach(double datum in data)
			{
				N++;
				Sx += datum;
			}
			return Sx/N;
		}

		public static double Stdevp(IEnumerable<double> data)
		{
			double N = 0;
			double Sx = 0;
			double Sy = 0;
			foreach(double datum in data)
			{
				N++;
				Sx += datum;
				Sy += datum*datum;
			}
			double mean = Sx/N;
			// Population deviation from sums; rounding can make Sy-Sx*mean slightly negative for
			// near-constant data, so it is clamped at zero.
			double stdev = Math.Sqrt(Math.Max(0.0, Sy-Sx*mean)/N);
			return stdev;
		}

		/// <summary>
		/// Gets the minimum data point in an array.
		/// </summary>
		/// <param name="myCollection">array of numbers</param>
		/// <returns>smallest number in the list</returns>
		public static T MinInArray<T>(this IEnumerable<T> myCollection) where T : IComparable
		{
			// An empty collection leaves Current undefined, so callers must pass at least one
			// element.
			IEnumerator<T> myEnumerator = myCollection.GetEnumerator();
			myEnumerator.MoveNext();
			T minimum = myEnumerator.Current;
			foreach(T element in myCollection)
			{
				if(element.CompareTo(minimum) < 0)
					minimum = element;
			}
			return minimum;
		}

		/// <summary>
		/// Gets the maximum data point in an array.
		/// </summary>
		/// <param name="myCollection">array of numbers</param>
		/// <returns>largest number in the list</returns>
		public static T MaxInArray<T>(this IEnumerable<T> myCollection) where T : IComparable
		{
			IEnumerator<T> myEnumerator = myCollection.GetEnumerator();
			myEnumerator.MoveNext();
			T maximum = myEnumerator.Current;
			foreach(T element in myCollection)
			{
				if(element.CompareTo(maximum) > 0)
					maximum = element;
			}
			return maximum;
		}		
		
		/// <summary>
		/// Gets the index of the maximum data point in an array.
		/// </summary>
		/// <param name="myCollection">array of numbers</param>
		/// <returns>index of the first largest number in the list</returns>
		public static int IndexOfMax<T>(IEnumerable<T> myCollection) where T : IComparable
		{
			IEnumerator<T> myEnumerator = myCollection.GetEnumerator();
			myEnumerator.MoveNext();
			T maximum = myEnumerator.Current;
			int i = 0;
			int index = 0;
			foreach(T element in myCollection)
			{
				// Strict greater-than keeps the first index among equal maxima.
				if(element.CompareTo(maximum) > 0)
				{
					maximum = element;
					index = i;
				}
				i++;
			}
			return index;
		}	
	}
}
