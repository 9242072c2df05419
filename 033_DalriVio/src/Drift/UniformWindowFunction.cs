/*
 * Weights every point 1.0, so windowing leaves data unchanged.
 */
using DalriVio.Interfaces;

namespace DalriVio.Drift
{
    public class UniformWindowFunction : IWindowingFunction
    {
        public double Window(int pointCount, double index)
        {
            return 1.0;
        }
    }
}
