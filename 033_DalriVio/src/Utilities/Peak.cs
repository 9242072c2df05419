using System;
using System.Linq;
using Peltetec.Arithmetic;
using DalriVio.Drift;
using DalriVio.Interfaces;

namespace DalriVio.Utilities
{
	/// <summary>
	/// The Peak class provides support for performing basic Gaussian-type spectral analysis
	/// on one spectral line. The peak must sit on a flat baseline. Peak is immutable.
	/// </summary>
    public class Peak: IPeak
	{
		private const int DefaultInterpolationFilterWidth = 5;
		private const int InterpolationFactor = 10; // This many points per original data point

		/// <summary>
		/// Cloned on construction so a caller changing its array cannot alter the peak, which keeps
		/// the Peak immutable.
		/// </summary>
		private readonly double[] yValues;
		private readonly double xStart;
		private readonly double xIncrement;
		private int indexMax;
		private int indexMin;

		public Peak(double[] yValues, double xStart, double xIncrement)
		{
			this.yValues = (double[])yValues.Clone();
			this.xStart = xStart;
			this.xIncrement = xIncrement;
			FindMaxMin();
		}

		public double MaxPosition { get { return MapIndexToX(indexMax); } }
		public double MinPosition { get { return MapIndexToX(indexMin); } }
		/// <summary>
		/// False only when the maximum and minimum sit at the same index, such as a single sample
		/// or a flat signal where every value is equal.
		/// </summary>
		public bool HasPeak { get { return indexMax != indexMin; } }

		/// <summary>
		/// Gets the X position where the signal on the left side rises above the threshold level,
		/// with the X scale being the sample values on the X array passed in to the constructor.
		/// </summary>
		public double GetLeftSidePosition(double thresholdPercentage)
		{
			double offsetThreshold = GetThreshold(thresholdPercentage);

			int xTest = indexMax;
			int arraylow = 0;
			double indexPosition = 0;
			// Walks left from the maximum to the first sample at or below the threshold, stopping
			// at index 0.
			while (yValues[xTest] > offsetThreshold && xTest > arraylow)
				xTest--;

			// If no crossing is found, indexPosition stays 0 and the result is xStart.
			if (yValues[indexMax] > offsetThreshold && yValues[xTest] <= offsetThreshold)
				indexPosition = GetIntersection(xTest, offsetThreshold);

			return MapIndexToX(indexPosition);
		}

		/// <summary>
		/// Gets the X position where the signal on the right side falls below the threshold level,
		/// with the X scale being the sample values on the X array passed in to the constructor.
		/// </summary>
		public double GetRightSidePosition(double thresholdPercentage)
		{
			double offsetThreshold = GetThreshold(thresholdPercentage);

			int xTest = indexMax;
			int maxindex = yValues.Length - 1;
			// The default is the last index when no crossing exists on the right.
			double indexPosition = maxindex;
			while (yValues[xTest] > offsetThreshold && xTest < maxindex)
				xTest++;

			if (yValues[indexMax] > offsetThreshold && yValues[xTest] <= offsetThreshold)
				indexPosition = GetIntersection(xTest - 1, offsetThreshold);

			return MapIndexToX(indexPosition);
		}

		private double GetThreshold(double thresholdPercentage)
		{
			// A percentage between the minimum and the maximum. Example: min 10, max 110, 50%
			// gives 60.
			return ((yValues[indexMax] * thresholdPercentage) + (yValues[indexMin] * (100 - thresholdPercentage))) / 100;
		}

		private double GetIntersection(int index, double threshold)
		{
			// Linear interpolation of the fractional index where the line from index to index+1
			// meets the threshold. The two samples must differ, or the division is by zero.
			return (((yValues[index + 1] - threshold) * (index)) + ((threshold - yValues[index]) * ((index) + 1))) / ((yValues[index + 1] - yValues[index]));
		}

		private void FindMaxMin()
		{
			indexMax = 0;
			indexMin = 0;
			for (int i = 1; i < yValues.Length; i++)
			{
				// Strict comparisons keep the first index among equal extremes.
				if (yValues[i] > yValues[indexMax])
					indexMax = i;
				if (yValues[i] < yValues[indexMin])
					indexMin = i;
			}
		}

		/// <summary>
		/// Map a floating-point index into the X-Y array to what that value would be on the
		/// X scale (which can be and usually is different from the original indexing system).
		/// </summary>
		/// <param name="index">Position we are interested in on the X-Y arrays (may be fractional)</param>
		/// <returns>User X-scale position corresponding to that array index</returns>
		private double MapIndexToX(double index)
		{
			return (xStart + index * xIncrement);
		}

		/// <summary>
		/// Map a user X-scale value to where it falls on the underlying X_Y array
		/// </summary>
		/// <param name="x">User X value we are interested in</param>
		/// <returns>Array index on the underlying X-Y array for that X value</returns>
		private double MapXToIndex(double x)
		{
			return ((x - xStart) / xIncrement);
		}

		/// <summary>
		/// Gets a peak measurement based on an interpolated fit to the data. This requires the
		/// signal to be temporarly increased 10X in time, so it is slower than a no-extra-points
		/// calculation.
		/// The data is not modified in this function.
		/// </summary>
		/// <returns>Full-width-half-maximum of the peak by the interpolated method.</returns>
		public double GetInterpolatedFwhm()
		{
			// Make it easier to find the real crossings by making it seem as thought the
			// signal has 10x the data points
			var interpPeak = Get10XInterpPeak(DefaultInterpolationFilterWidth);
			double leftHalfMax = interpPeak.GetLeftSidePosition(50D);
			double rightHalfMax = interpPeak.GetRightSidePosition(50D);

			return (rightHalfMax - leftHalfMax);
		}

		/// <summary>
		/// Gets a peak measurement based on an interpolated fit to the data. This requires the
		/// signal to be temporarly increased 10X in time, so it is slower than a no-extra-points
		/// calculation.
		/// The data is not modified in this function.
		/// </summary>
		/// <returns>Peak center of the peak by the interpolated method.</returns>
		public double GetInterpolatedPeakPosition()
		{
			// Make it easier to find the real crossings by making it seem as thought the
			// signal has 10x the data points
			var interpPeak = Get10XInterpPeak(DefaultInterpolationFilterWidth);

			return interpPeak.MaxPosition;
		}

		/// <summary>
		/// Gets a peak measurement based on an interpolated fit to the data. This requires the
		/// signal to be temporarly increased 10X in time, so it is slower than a no-extra-points
		/// calculation.
		/// The data is not modified in this function.
		/// </summary>
		/// <returns>Peak maximum of the peak by the interpolated method.</returns>
		public double GetInterpolatedPeakMaximum()
		{
			var interpPeak = Get10XInterpPeak(DefaultInterpolationFilterWidth);
			// Returns an amplitude rather than a position.
			return interpPeak.yValues[interpPeak.indexMax];
		}

		/// <summary>
		/// Gets a peak measurement based on an interpolated fit to the data. This requires the
		/// signal to be temporarly increased 10X in time, so it is slower than a no-extra-points
		/// calculation.
		/// The data is not modified in this function.
		/// </summary>
		/// <returns>Peak maximum of the peak by the interpolated method.</returns>
		public double GetInterpolatedPeakMaximum(int filterWidth)
		{
			// Make it easier to find the real crossings by making it seem as thought the
			// signal has 10x the data points
			Peak interpPeak = Get10XInterpPeak(filterWidth);

			// We no longer need the extra data if any present outside of the interpolation
			// filter's offset from data point interpIndex backwards and forward, and only need
			// the 10X data from filter's offset from that data point up to interpIndex + 1.
			// In other words, don't need the interpolated data from outside the range [interpIndex
			// - filterHalfWidth, interpIndex + filterHalfWidth]
			int filterHalfWidth = InterpolationFactor * (filterWidth / 2);
			// Drops filterHalfWidth interpolated points from each end. Example: filterWidth 5
			// gives 10*2 = 20 trimmed per side.
			int cutLength = interpPeak.yValues.Length - (2 * filterHalfWidth);
			var cutPeakData = interpPeak.yValues.Skip(filterHalfWidth).Take(cutLength).ToArray();

			// The x start here is xIncrement*(filterWidth/2) rather than one derived from xStart.
			// Only the amplitude is read from this peak.
			var revisedLengthPeak = new Peak(cutPeakData, xIncrement * (filterWidth / 2), xIncrement / InterpolationFactor);
			
			// Since this function wants to return an amplutide, we have to return this value, not
			// the obvious return MaxPosition property
			return revisedLengthPeak.yValues[revisedLengthPeak.indexMax];
		}
		
		/// <summary>
		/// Perform a 10X data point interpolation using Lagrange polynomial interpolation over
		/// filterWidth points.
		/// This has the same effect as if the spectral line were digitized at 10X the speed we
		/// actually did digitize it. This only applies to spectral lines in the spectral direction.
		/// </summary>
		private Peak Get10XInterpPeak(int filterWidth)
		{                                         
			// The last sample only supplies the interpolation window. The output covers xLength
			// intervals, each with InterpolationFactor points.
			int xLength = yValues.Length - 1; // Not including extra point

			// 10x the points as the original
			var newYvals = new double[xLength * InterpolationFactor];

			// An order of filterWidth-1 gives filterWidth points per interpolation.
			var drift = new ArrayLagrangeInterpolator(filterWidth - 1);

			for (int i = 0; i < InterpolationFactor; i++)
			{
				// Each pass fills one fractional phase, i/10, for every interval, and the results
				// are interleaved into newYvals.
				var wXvalue = i / ((double)InterpolationFactor);
				var drifted = drift.Interpolate(wXvalue, xLength, yValues);
				for (int j = 0; j < xLength; j++)
					newYvals[(j * InterpolationFactor) + i] = drifted[j];
			}

			return new Peak(newYvals, xStart, xIncrement / InterpolationFactor);
		}

		/// <summary>
		/// Fit a Gaussian function to the data. This requires the data is somewhat noisy and
		/// has non-zero background. Be careful about how the Gaussian is normalized between
		/// height, width and position.
		/// The data is not modified in this function.
		/// </summary>
		/// <param name="minPeakX">Bound on where the peak must be minimum, defaults to 0</param>
		/// <param name="maxPeakX">Bound on where the peak must be maximum, defaults to end of data</param>
		/// <param name="maxPeakXWidth">Bound on max(.5,FWHM in x) reasonable for a peak width, defaults to the (arrayLength/5 * xIncrement/2)</param>
		public void GaussianFit( double minPeakX, double maxPeakX, double maxPeakXWidth,
			out double peakPosition, out double peakHeight, out double background, out double fwhm)
		{
			double range = yValues[indexMax] - yValues[indexMin];

			// The four parameters, in order, are centre index, height, background and FWHM in
			// samples. EvaluateFit reads them by these same positions.
			DownhillSimplex minimizer = new DownhillSimplex(EvaluateFit, false);
			minimizer.AddParameter(MapXToIndex(minPeakX), MapXToIndex(maxPeakX), 0.001);
			// Height runs from 0 to three times the data range, with a step of range/1000. A flat
			// signal gives a zero range and zero step sizes.
			minimizer.AddParameter(0, range * 3, range / 1000);
			minimizer.AddParameter(yValues[indexMin] - 2*range, yValues[indexMax], range / 1000);
			// The width bound is converted from x units to samples. The lower limit is half a
			// sample.
			minimizer.AddParameter(.5, maxPeakXWidth/xIncrement, 0.001);
			double[] results = minimizer.Optimize();

			peakPosition = MapIndexToX(results[0]);
			peakHeight = results[1];
			background = results[2];
			fwhm = results[3] * xIncrement;
		}

		private double EvaluateFit(double[] parameterArray)
		{
			double squaredErrorSum = 0;
			for (int i = 0; i < yValues.Length; i++)
			{
				double guessedY = parameterArray[2]
					+ PeakFunctions.Gaussian(parameterArray[1], parameterArray[3], parameterArray[0], i);
				squaredErrorSum += Math.Pow(guessedY - yValues[i], 2);
			}
			return squaredErrorSum;
		}
    }
}
