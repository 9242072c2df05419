using System;
using Peltetec.Arithmetic;
using DalriVio.Interfaces;

namespace DalriVio.Utilities
{
	/// <summary>
	/// Methods for calculating and manipulating noise.
	/// </summary>
	public static class Noise
	{
		static readonly Random r = new Random();

		/// <summary>
		/// Return a normally distributed noise with a standard deviation of 1.
		/// </summary>
		public static double RandNormal()
		{
			// Box-Muller transform: one uniform value sets the radius, a second sets the angle.
			double x = r.NextDouble();
			
			// get another random if log(0) would be needed
			// since that's not defined and would overflow
			while (x == 0)
				x = r.NextDouble();
			
			return Math.Sqrt(-2*Math.Log (x)) * Math.Cos(2*Math.PI*r.NextDouble());
		}


		/// <summary>
		/// Return the short-term noise over one second.
		/// </summary>
		/// <param name="yValues">Signal intensity values.</param>
		/// <param name="timeInterval">Time interval between points.</param>
		/// <returns>
		/// The short-term noise.
		/// </returns>
		/// <remarks>
		/// Currently simply subtracts a floating mean from the 
		/// collection and returns the standard deviation of the result.
		/// </remarks>
		public static double ShortTermNoise(double[] yValues, TimeSpan timeInterval)
		{
			// Fewer than three points cannot give a meaningful residual spread.
			if (yValues.Length < 3)
				throw new ResearchArgumentOutOfRangeException("Not enough points.");

			// since measuring over a one second interval, use
			// number of points in the middle of a symmetric
			// pair of seconds.
			int pointsPerSecond = 
				(int)Math.Round(2.0 / timeInterval.TotalSeconds);

			double[] residuals = new double[yValues.Length];
			for (int i=0;i<yValues.Length;i++)
			{
				int start = i - pointsPerSecond/2;
				int end = start + pointsPerSecond - 1;
				// Windows are clipped at the ends, so edge means use fewer points.
				start = Math.Max(start, 0);
				end = Math.Min(end, yValues.Length - 1);
				
				double mean = 0;
				for (int j=start;j<=end; j++)
					mean += yValues[j];
				// The window always holds at least one point, so this never divides by zero.
				mean /= end - start + 1;

				residuals[i] = yValues[i] - mean;
			}
			var stats = new Statistical(residuals);
			return stats.StandardDeviation;
		}
	}
}
