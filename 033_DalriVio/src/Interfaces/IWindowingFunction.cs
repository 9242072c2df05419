/*
 * Maps a possibly fractional index within pointCount points to a window weight.
 */
namespace DalriVio.Interfaces
{
	public interface IWindowingFunction
	{
		double Window(int pointCount, double index);
	}
}
