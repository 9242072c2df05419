namespace DalriVio.Utilities
{
	/// <summary>
	/// Interface to a model suitable for evaluation by a <see cref="IMinimizationSearch" />.
	/// </summary>
	public interface IMinimizationSearchInfo
	{
		/// <summary>
		/// The search minimises this value.
		/// </summary>
		double ObjectiveFunction (double[] parameterArray);
	}
}
