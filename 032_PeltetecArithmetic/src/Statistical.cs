/*
 * Copies the given values once, then works out their mean and sample standard deviation lazily,
 * each on first read of its property, and caches it behind a flag so later reads reuse it; the
 * deviation reads Average, so it computes the mean first if needed.
 */
using System;
using System.Collections;

namespace Peltetec.Arithmetic
{
	public class Statistical
	{
		bool mfAverageCalculated = false;
		bool mfStandardDeviationCalculated = false;
		double mAverage = 0.0;
		double mStandardDeviation = 0.0;
		System.Collections.ArrayList mValues = new ArrayList();

		/// <summary>
		/// Construceter for the Statistical object.
		/// Stores the values; average and standard deviation are
		/// computed on first access.
		/// </summary>
		/// <param name="values">An array of values should be supplied</param>
		public Statistical(double[] values)
		{
			foreach(double z in values)
			{
				double element = (double) z;
				mValues.Add( element );
			}
		}

		private void CalculateAverage()
		{
			// With no values neither result is computed, so both properties return 0.0 while the
			// flags still mark them done.
			if(mValues.Count > 0)
			{
				double sum = 0.0;
				foreach(double y in mValues)
				{
					double val = (double) y;
					sum += val;
				}
				mAverage = sum / mValues.Count;
			}
			mfAverageCalculated = true;
		}

		private void CalculateStandardDeviation()
		{
			if(mValues.Count > 0)
			{
				double sum = 0.0;
				double average = Average;
				foreach(double o in mValues)
				{
					double val = (double) o;
					sum += Math.Pow((average-val), (2));
				}
				// Divides by count minus one: for 2, 4, 6 the squared distances from 4 sum to 8,
				// 8/2 = 4, giving 2.
				double temp = (sum/(mValues.Count-1));
				mStandardDeviation = Math.Sqrt(temp);
			}
			mfStandardDeviationCalculated = true;
		}

		public double Average
		{
			get
			{
				if(!mfAverageCalculated)
					CalculateAverage();
				return mAverage;
			}
		}
		public double StandardDeviation
		{
			get
			{
				if(!mfStandardDeviationCalculated)
					CalculateStandardDeviation();
				return mStandardDeviation;
			}
		}
	}
}
