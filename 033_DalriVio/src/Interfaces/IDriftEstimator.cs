namespace DalriVio.Interfaces
{
	/// <summary>
	/// Estimator for drift between two (patterns of) data points.
	/// </summary>
	public interface IDriftEstimator
	{
		/// <summary>
		/// Estimates the drift.
		/// </summary>
		/// <param name="y1">First sequence of points.</param>
		/// <param name="y2">Second sequence of points.</param>
		/// <returns>
		/// Returns the estimated drift of sequence y2 vs. y1.  
		/// Unit of the return value is number of data points.
		/// </returns>
		double EstimateDrift(double[] y1, double[] y2);
	}
}
