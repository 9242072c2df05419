namespace DalriVio.Interfaces
{
	/// <summary>
	/// Interface for methods of resampling @double [] patterns.
	/// </summary>
	public interface IResampler
	{
		/// <summary>
		/// The result may be shorter than the input; callers compare with an array of its length.
		/// </summary>
		double[] Resample(double[] xValues, double startOffset);
	}
}
