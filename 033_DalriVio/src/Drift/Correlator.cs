/*
 * Measures how alike two equal-length signals are in shape. Each array is mean-removed and tapered
 * by the injected windowing function, then the Pearson correlation of the windowed values is
 * computed. PatternDifference turns this into 1 minus the correlation, which runs from 0 for
 * matching shapes to 2 for inverted ones.
 */
using System;
using DalriVio.Interfaces;

namespace DalriVio.Drift
{
	public class Correlator : IPatternDifferencer
	{
		private readonly IWindowingFunction windower;

		public Correlator(IWindowingFunction windower)
		{
			this.windower = windower;
		}

		public double CalculateCorrelation(double[] x1, double[] x2)
		{
			if (x1.Length == 0 || x1.Length != x2.Length)
				throw new ResearchArgumentOutOfRangeException("Invalid array length.");

			int elements = x1.Length;

			double x1Mean;
			double[] x1windowed;
			WindowAndMean(x1, out x1windowed, out x1Mean);
			
			double x2Mean;
			double[] x2windowed;
			WindowAndMean(x2, out x2windowed, out x2Mean);

			double x1Denom = 0.0;
			double x2Denom = 0.0;
			double numerator = 0.0;
			for (int i = 0; i < elements; i++)
			{
				x1Denom += (x1windowed[i] - x1Mean) * (x1windowed[i] - x1Mean);
				x2Denom += (x2windowed[i] - x2Mean) * (x2windowed[i] - x2Mean);
				numerator += (x1windowed[i] - x1Mean) * (x2windowed[i] - x2Mean);
			}

			// A constant input, or one the window zeroes entirely, has zero spread; such pairs
			// score 0 instead of dividing by zero.
			if (x1Denom != 0 && x2Denom != 0)
			{
				double correlation = numerator / Math.Sqrt(x1Denom * x2Denom);
				return correlation;
			}
			return 0.0;
		}

		private void WindowAndMean(double[] values, out double[] windowedValues, out double mean)
		{
			windowedValues = (double[]) values.Clone();

			// Find the simple mean
			double simpleMean = 0;
			for (int i = 0; i < values.Length; i++)
			{
				simpleMean += values[i];
			}
			simpleMean /= values.Length;

			// Remove the simple mean, apply the window and find the windowed mean
			double windowedSum = 0;
			for (int i = 0; i < values.Length; i++)
			{
				// The mean is removed before windowing so the taper shapes the deviations rather
				// than the offset; the windowed mean then feeds the correlation sums.
				windowedValues[i] = windower.Window(values.Length, i) * (values[i] - simpleMean);
				windowedSum += windowedValues[i];
			}
			mean = windowedSum / values.Length;
		}

		public double PatternDifference(double[] x1, double[] x2)
		{
			return 1.0 - CalculateCorrelation(x1, x2);
		}
	}
}
