using System;
using DalriVio.Interfaces;
using DalriVio.Utilities;

namespace DalriVio.Drift
{
    /// <summary>
    /// Interpolates evenly spaced samples whose x values are their array indices, using a Lagrange
    /// polynomial of the given order.
    /// </summary>
    public class ArrayLagrangeInterpolator : IArrayInterpolator
    {
        private readonly int _numPoints;
        private readonly LagrangeInterpolator _interpolator = new LagrangeInterpolator();

        public ArrayLagrangeInterpolator(int order)
        {
            // Order n needs n+1 points. For example, order 4 uses 5 points.
            _numPoints = order + 1;
        }

        public double Interpolate(double xIndex, double[] yValues)
        {
            // Which is the lowest array index we want to use to find the
            // xIndex value we are interested in.  This might be not be the closest array index
            // to xIndex, depending on the interpolation order.
            // {-1, 0, 1} for linear interpolation, {-2, -1, 0, 1, 2} for Lagrange-4...
            int lowestArrayIndexToInterpolateFrom = (int)Math.Floor(xIndex);
            int halfWidth = (_numPoints - 1) / 2;
            lowestArrayIndexToInterpolateFrom = Math.Max(lowestArrayIndexToInterpolateFrom - halfWidth, 0);
            // The window is clamped inside the array, so near the edges the point is interpolated
            // off-centre, or extrapolated. The array must hold at least _numPoints values.
            lowestArrayIndexToInterpolateFrom = Math.Min(lowestArrayIndexToInterpolateFrom, yValues.Length - _numPoints);

            var interpolatingXValues = new double[_numPoints];
            var interpolatingValues = new double[_numPoints];

            for (var i = 0; i < _numPoints; i++)
            {
                interpolatingXValues[i] = lowestArrayIndexToInterpolateFrom + i;
                interpolatingValues[i] = yValues[lowestArrayIndexToInterpolateFrom + i];
            }

            return _interpolator.Interpolate(xIndex, interpolatingXValues, interpolatingValues);
        }

        /// <summary>
        /// Interpolates at xFirstIndex, xFirstIndex+1, and so on. The fractional offset is the same
        /// at every step, so one precomputed filter serves every window that is not clamped.
        /// </summary>
        public double[] Interpolate(double xFirstIndex, int numberOfInterpolations, double[] yValues)
        {
            if (yValues.Length < _numPoints)
                throw new ResearchArgumentOutOfRangeException("Invalid array length.");

            int halfWidth = (_numPoints - 1) / 2;
            var interpolatedValues = new double[numberOfInterpolations];

            bool gotFirstFilterCoeffs = false;
            for (int n = 0; n < numberOfInterpolations; n++)
            {
                // Which is the lowest array index we want to use to find the
                // xIndex value we are interested in.  This might be not be the closest array index
                // to xIndex, depending on the interpolation width.  For instance the value yValues[100]
                // might be closest to 101.23456, but if we want to use Lagrange-4 interpolation,
                // the "center" bit of our points would be in the middle of array entries 100 and 101,
                // and hence  - lowArrayElement = 99.
                var testArrayElement = (int)Math.Floor(xFirstIndex + n) - halfWidth;
                var lowestArrayElement = Math.Max(testArrayElement, 0);
                lowestArrayElement = Math.Min(lowestArrayElement, yValues.Length - _numPoints);

                // A clamped window moves the point relative to the window, so the shared filter
                // does not apply and the full interpolation is used instead.
                if (lowestArrayElement != testArrayElement)
                {
                    // For points [0...(_numPoints-1)] in the interpolation filter, we use values at yValues[lowestArrayElement + [0...(_numPoints-1)]]

                    var interpolatingXValues = new double[_numPoints];
                    var interpolatingValues = new double[_numPoints];
                    for (int i = 0; i < _numPoints; i++)
                    {
                        interpolatingXValues[i] = lowestArrayElement + i;
                        interpolatingValues[i] = yValues[lowestArrayElement + i];
                    }

                    interpolatedValues[n] = _interpolator.Interpolate(xFirstIndex + n, interpolatingXValues, interpolatingValues);
                }
                else
                {
                    // If on the first pass through, need to pre-compute the interpolation filter coefficients
                    if (!gotFirstFilterCoeffs)
                    {
                        // The filter depends only on where x sits relative to the window. It is
                        // built on the first unclamped step and reused from then on.
                        _interpolator.PrepareInterpolationFilter(xFirstIndex + n, lowestArrayElement, 1.0, _numPoints);
                        gotFirstFilterCoeffs = true;
                    }

                    // For points [0...(_numPoints-1)] in the interpolation filter, we use values at yValues[lowestArrayElement + [0...(_numPoints-1)]]
                    var interpolatingValues = new double[_numPoints];
                    Array.Copy(yValues, lowestArrayElement, interpolatingValues, 0, _numPoints);
                    interpolatedValues[n] = _interpolator.InterpolateUsingFilter(interpolatingValues);
                }
            }

            return interpolatedValues;
        }

        public int Order
        {
            get { return _numPoints-1; }
        }
    }
}
