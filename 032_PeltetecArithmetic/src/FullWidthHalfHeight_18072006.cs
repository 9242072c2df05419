using System;

namespace Peltetec.Arithmetic
{
	public class Geometric
	{
		/// To find linear coefficients for the y = ax + b line that connects two given (x, y) points.
		/// @param x1, y1 given (x, y) point 1
		/// @param x2, y2 given (x, y) point 2
		/// @param slope output parameter of a
		/// @param intercept output parameter of b
		public static void LinearCoefficients(double x1, double y1, double x2, double y2, out double slope, out double intercept)
		{
			// Equal x values give an infinite slope and throw; equal points give NaN, which is not
			// caught here.
			slope = (y2-y1)/(x2-x1);
			if(double.IsInfinity(slope))
			{
				throw new DivideByZeroException();
			}
			intercept = y1 - slope*x1;
		}
		
		/// Find horizontal distance containing data above the halfway line given a baseline, and peak.
		/// @param myArray the (y, x) data
		/// @out the horizontal distance containing data above the halfway line
		public static double FullWidthHalfHeight(double [] myArray, double baselineSlope, double baselineIntercept, double peakX, double peakY)
		{
			// Halfway vertical distance from peak to baseline, in Y units.
			double baselineY = peakX*baselineSlope+baselineIntercept;
			// Midpoint between the peak and the baseline value at peakX, e.g. peak 10 over
			// baseline 2 gives 6.
			double transectionY = peakY - (peakY -baselineY)/2;

			// Use linear interpolation to get the associated X values for the metric halfway height.
			double ascendingTransectionX, descendingTransectionX;
			// Array indices serve as X, so the width returned is in index units.
			TransectionXValues(myArray, transectionY, peakX, peakY, out ascendingTransectionX, out descendingTransectionX);

			// The result is negative if the descending crossing falls left of the ascending one.
			return (descendingTransectionX-ascendingTransectionX);
		}
		
		/// Find X values where a transectionY line intersects a region of data.
		/// @param myArray the (x, y) data
		/// @param transectionY the transection Y value
		/// @param peakX peak data X value, used to know where to begin searching
		/// @param peakY peak data Y value, used to stop searching on the off chance the Y data reaches zero.
		/// @out ascendingTransectionX a transection X value where the ascending Y data reaches transectionY
		/// @out descendingTransectionX a transection X value where the descending Y data reaches transectionY
		public static void TransectionXValues(double [] myArray, double transectionY, double peakX, double peakY, out double ascendingTransectionX, out double descendingTransectionX)
		{
			int myLeft = myArray.GetLowerBound(0);
			int myRight = myArray.GetUpperBound(0);

			// Skip any leading stuff.
			while(myArray[myLeft] <= peakY && myLeft < myRight)
			{
				if(myArray[myLeft] < transectionY && myArray[myLeft+1] >= transectionY)
					break;
				myLeft++;
			}
			// Hitting the last index means no rising crossing was found.
			if(myLeft==myRight)
				throw new HalfHeightException("Never found bisecting points for ascending halfway horizontal line");

			// Find linear coefficients for the y = ax + b line that connect the 2 bisecting points.
			double tangentLineSlopeA, tangentLineInterceptB;
			// Interpolates between the indices on either side of the crossing, e.g. values 4 and 8
			// at indices 3 and 4 with half height 6 give X = 3.5.
			LinearCoefficients(myLeft, myArray[myLeft], myLeft+1, myArray[myLeft+1], out tangentLineSlopeA, out tangentLineInterceptB);
			// Solve x for the y = ax + b line using a y value of middle + 1/2 baseline distance to find where the 3db
			// line intersects with the left edge.
			ascendingTransectionX = (transectionY-tangentLineInterceptB)/tangentLineSlopeA;

			// Skip any trailing stuff.
			int rightIndex = myArray.GetUpperBound(0)-1;
			// Scans right to left for a pair falling from above to at-or-below the half height;
			// rightIndex+1 stays in range because the scan starts one before the end.
			while(rightIndex >= myArray.GetLowerBound(0) && myArray[rightIndex] <= peakY)
			{
				if(myArray[rightIndex] > transectionY && transectionY >= myArray[rightIndex+1])
					break;
				rightIndex = rightIndex-1;
			}
			if(rightIndex < myArray.GetLowerBound(0))
				throw new HalfHeightException("Never found bisecting points for descending halfway horizontal line");

			// Find linear coefficients for the y = ax + b line that connect the 2 bisecting points.
			LinearCoefficients(rightIndex, myArray[rightIndex], rightIndex+1, myArray[rightIndex+1], out tangentLineSlopeA, out tangentLineInterceptB);
			// THIS SHOULD NEVER FAIL
			// Solve x for the y = ax + b line using a middle + 1/2 baseline distance to find where the 3db
			// line intersects with the right edge.
			descendingTransectionX = (transectionY-tangentLineInterceptB)/tangentLineSlopeA;
		}
		/// Find X values where a transectionY line intersects a region of data.
		/// @param myArray the (x, y) data
		/// @param transectionY the transection Y value
		/// @param peakX peak data X value, used to know where to begin searching
		/// @param peakY peak data Y value, used to stop searching on the off chance the Y data reaches zero.
		/// @param myLeft index of the left edge of data
		/// @param myRight index of the right edge of data
		/// @out ascendingTransectionX a transection X value where the ascending Y data reaches transectionY
		/// @out descendingTransectionX a transection X value where the descending Y data reaches transectionY
		public static void TransectionXValues(double [] myArray, double halfwayY, double peakX, double peakY, int iLeft, int iRight, out int ascendingX, out int descendingX)
		{
			// Skip any leading stuff.
			ascendingX = iLeft;
			while(myArray[ascendingX] <= peakY && ascendingX < iRight)
			{
				if(myArray[ascendingX] < halfwayY && myArray[ascendingX+1] >= halfwayY)
					break;
				ascendingX++;
			}

			// Something is wrong, there's no leading data.
			if(ascendingX == iRight)
				throw new HalfHeightException("Never found bisecting points for ascending halfway horizontal line");

			// Skip any trailing stuff.
			descendingX = iRight-1;
			// A descending crossing at iLeft itself is reported as not found because of this loop
			// bound.
			while(myArray[descendingX] <= peakY && descendingX > iLeft)
			{
				if(myArray[descendingX] > halfwayY && halfwayY >= myArray[descendingX+1])
					break;
				descendingX--;
			}

			// Something is wrong, there's no trailing data.
			if(descendingX == iLeft)
				throw new HalfHeightException("Never found bisecting points for descending halfway horizontal line");
		}
		
		/// <summary>
		/// Fits a parabola through peak-1, peak and peak+1 and returns the fractional index of its
		/// vertex; peak must have neighbours on both sides.
		/// </summary>
		public static double QuadraticPeakFit(System.Collections.Generic.IEnumerable<double> data, int peak)
		{
			System.Collections.Generic.List<double> arr = new System.Collections.Generic.List<double>(data); // make a copy so it can be modified.
			double a = arr[peak-1] - arr[peak];
			double b = arr[peak+1] - arr[peak];
			// Differences of opposite sign mean one neighbour is above and one below, so the point
			// is a slope rather than an extremum.
			if(System.Math.Sign(a) == -System.Math.Sign(b))
				throw new System.ArithmeticException("data does not have a peak at point " + peak.ToString());
			// Vertex offset, e.g. a = -2, b = -4 gives peak + 2/(-12) = peak - 1/6, shifted toward
			// the higher neighbour.
			double newPeak = peak + (a-b)/(2*(a+b));
			return newPeak;
		}

		/// <summary>
		/// Orders by magnitude so that sorting puts the largest absolute values last.
		/// </summary>
		private static int CompareDoublesByAbs(double x, double y)
		{
			double difference = System.Math.Abs(x)-System.Math.Abs(y);
			if (difference < 0)
				return -1;
			else if (difference > 0)
				return 1;
			return 0;
		}

		private static double SavitskyGolay( System.Collections.Generic.List<double> unfiltered,  int point)
		{
			// Fixed five-point smoothing window; it needs two points on each side of point.
			double[] coeff = {-0.086, 0.343, 0.486, 0.343, -0.086};
			double result = unfiltered[point-2]*coeff[0] + unfiltered[point-1]*coeff[1] + unfiltered[point]*coeff[2] + unfiltered[point+1]*coeff[3] + unfiltered[point+2]*coeff[4];
			return result;
		}
		
		/// <summary>
		/// Smooths the data, takes a central-difference derivative and looks for a run of
		/// derivative values standing out from the noise; returns the fractional peak position in
		/// original indices.
		/// </summary>
		public static bool PhilsPeakFindingAlgorithm(System.Collections.Generic.IEnumerable<double> data, double topPercentile, double stdevs, int peakDistanceFromEdge, int minWidth, out double peakIndex)
		{
			peakIndex = -1;

			if(peakDistanceFromEdge < 4)
				peakDistanceFromEdge = 4;

			System.Collections.Generic.List<double> dataList = new System.Collections.Generic.List<double>(data);
			// At least 10 points keep the 5-point window and the following derivative well inside
			// the list.
			if(dataList.Count < 10) // crash proof the smoothing function, no maximas here.
				return false;

			System.Collections.Generic.List<double> filtered = new System.Collections.Generic.List<double>();
			int p;
			for(p=2; p<dataList.Count-2; p++)
				filtered.Add( SavitskyGolay( dataList, p) );

			System.Collections.Generic.List<double> d1 = new System.Collections.Generic.List<double>();
			int i;
			for(i=1; i<filtered.Count-1; i++)
				d1.Add( 0.5*filtered[i-1] - 0.5*filtered[i+1] );

			System.Collections.Generic.List<double> sorted = new System.Collections.Generic.List<double>(d1); // make a copy
			// Trims the top topPercentile of values by magnitude, e.g. 10 percent of 50 removes 5,
			// so the peak itself does not widen the noise threshold.
			sorted.Sort(CompareDoublesByAbs);
			int topValues = (int) (topPercentile/100*sorted.Count);
			int j;
			for(j=0; j<topValues; j++)
				sorted.RemoveAt(sorted.Count-1);

			double average = Arrays.Mean(sorted);
			double population_stdev = Arrays.Stdevp(sorted);
			// The threshold is mean plus stdevs population standard deviations of the trimmed
			// derivative.
			double filter = average + population_stdev*stdevs;

			System.Collections.Generic.List<double> dxCopy = new System.Collections.Generic.List<double>(d1); // make a copy
			int maxIndex = Arrays.IndexOfMax(dxCopy);
			double max = Arrays.MaxInArray(dxCopy);

			// Each pass zeroes the contiguous run around the current maximum, so the next pass
			// sees the next candidate.
			while(max > filter)
			{
				int width = 0;
				
				// Zero out to the left
				int j2;
				// Counts the width of the run above the threshold on both sides of the maximum.
				for(j2=maxIndex; j2>=0; j2--)
				{
					if(dxCopy[j2] <= filter)
						break;
					dxCopy[j2] = System.Math.Min(0, filter);
					width++;
				}
				// Zero out to the right
				for(j2=maxIndex+1; j2<dxCopy.Count; j2++)
				{
					if(dxCopy[j2] <= filter)
						break;
					dxCopy[j2] = System.Math.Min(0, filter);
					width++;
				}

				// Runs narrower than minWidth are discarded as noise spikes.
				if(width >= minWidth)
				{
					// d1[k] corresponds to data index k + 3: 2 lost to the smoothing window and 1
					// to the central difference.
					peakIndex = maxIndex + 2 + 1; // +2 for Savitsky filter. +1 for Prediff
					// Peaks within peakDistanceFromEdge (at least 4) of either end are rejected
					// rather than returned.
					if(peakIndex < peakDistanceFromEdge || peakIndex > dataList.Count - peakDistanceFromEdge || maxIndex >= d1.Count - 1)
					{
						peakIndex = -1; // mark it so the caller ignores us ... fail safe flag.
						return false;
					}

					// Refines on the unmodified d1, since dxCopy has been zeroed.
					peakIndex = QuadraticPeakFit(d1, maxIndex);
					peakIndex += 2 + 1; // +2 for Savitsky filter. +1 for Prediff
							
					return true;
				}

				// Find next candidate.
				maxIndex = Arrays.IndexOfMax(dxCopy);
				max = Arrays.MaxInArray(dxCopy);
			}

			return false;
		}
	}

	/// We couldn't find teo points where the 3db line crossed the peak of the data.
	/// Throw an exception since maybe we can still find a nearby peak.
	public class HalfHeightException : System.Exception
	{
		public HalfHeightException(string strMessage) : base(strMessage)
		{
		}
	}
}
