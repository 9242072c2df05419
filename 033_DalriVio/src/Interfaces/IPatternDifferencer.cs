/*
 * Scores how different two arrays are. DriftEstimator treats lower scores as closer alignment.
 */
namespace DalriVio.Interfaces
{
	public interface IPatternDifferencer
	{
		double PatternDifference(double[] x1, double[] x2);
	}
}
