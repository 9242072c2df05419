namespace DalriVio.Interfaces
{
	/// <summary>
	/// Interface for methods of interpolating between points in a double [].
	/// </summary>
	public interface IArrayInterpolator
	{
		/// <summary>
		/// xIndex is fractional, measured in array positions.
		/// </summary>
		double Interpolate(double xIndex, double[] yValues);
		
		double[] Interpolate (double xFirstIndex, int numberOfInterpolations, double[] yValues);
	}
}
