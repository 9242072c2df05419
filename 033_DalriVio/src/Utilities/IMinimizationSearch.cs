/*
 * Internal contract for searches: register parameter ranges, call Optimize, then read
 * BestObjectiveValueFound.
 */
namespace DalriVio.Utilities
{
	internal interface IMinimizationSearch
	{
		void AddParameter(double minValue, double maxValue, double tolerance);
		
		double BestObjectiveValueFound { get; }
		
		double[] Optimize();
	}
}
