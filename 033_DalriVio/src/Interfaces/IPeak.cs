namespace DalriVio.Interfaces
{
	/// <summary>
	/// Represents an object that stores a peak's shape.
	/// </summary>
	public interface IPeak
	{
		/// <summary>
		/// Gets the position of maximum.
		/// </summary>
		double MaxPosition {
			get;
		}
		
		/// <summary>
		/// Gets the position of minimum
		/// </summary>
		double MinPosition {
			get;
		}
		
		bool HasPeak {
			get;
		}
		
		/// <summary>
		/// The threshold is a percentage of peak height.
		/// </summary>
		double GetLeftSidePosition (double thresholdPercentage);
		
		double GetRightSidePosition (double thresholdPercentage);

		double GetInterpolatedFwhm ();

		double GetInterpolatedPeakPosition ();

		double GetInterpolatedPeakMaximum ();
		
		double GetInterpolatedPeakMaximum (int filterWidth);

		/// <summary>
		/// Fits within the minPeakX to maxPeakX window.
		/// </summary>
		void GaussianFit (double minPeakX, double maxPeakX, double maxPeakXWidth,
		                  out double peakPosition, out double peakHeight, out double background,
		                  out double fwhm);
	}
}
