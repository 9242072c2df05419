/*
 * Hann-style taper that is 0 at both ends and 1 at the center; pointCount 5 gives 0, 0.5, 1, 0.5,
 * 0, and out-of-range indices give 0.
 */
using System;
using DalriVio.Interfaces;

namespace DalriVio.Drift
{
    public class RaisedCosineWindowFunction : IWindowingFunction
    {
        public double Window(int pointCount, double index)
        {
            if (index < 0 || index >= pointCount)
                return 0.0;
            return 0.5 * (1 - Math.Cos(2 * Math.PI * index / (pointCount - 1)));
        }
    }
}
