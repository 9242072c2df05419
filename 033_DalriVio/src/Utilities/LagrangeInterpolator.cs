/*
 * Interpolates with Lagrange polynomials through every point given. It either evaluates from
 * explicit x and y arrays, or precomputes basis weights for evenly spaced x values so that
 * repeated interpolation is a dot product with y.
 */
using DalriVio.Interfaces;

namespace DalriVio.Utilities
{
    public class LagrangeInterpolator
    {
        /// <summary>
        /// Lagrange basis weights for a single x; null until PrepareInterpolationFilter runs, and
        /// replaced by each call to it.
        /// </summary>
        private double[] _coefficients;

        /// <summary>
        /// Sums y_i times the basis polynomial L_i(x). The cost is quadratic in the number of
        /// points. Duplicate x values divide by zero in double arithmetic and yield infinite or NaN
        /// results rather than an exception.
        /// </summary>
        public double Interpolate(double x, double[] xValues, double[] yValues)
        {
            if (xValues.Length == 0 || xValues.Length != yValues.Length)
            {
                throw new ResearchArgumentOutOfRangeException("Invalid array length.");
            }
            double y = 0.0;
            for (var i = 0; i < xValues.Length; i++)
            {
                double k = yValues[i];
                for (var j = 0; j < xValues.Length; j++)
                {
                    if (j != i)
                    {
                        k *= (x - xValues[j]) / (xValues[i] - xValues[j]);
                    }
                }
                y += k;
            }
            return y; // result : the value of y for the given x
        }

        /// <summary>
        /// Prepares a precalculated filter for interpolating using arrays of a predefined length, at a given x value.
        /// </summary>
        public void PrepareInterpolationFilter(double x, double xStart, double xSpacing, int pointCount)
        {
            // The x values are taken as xStart + k·xSpacing. Example: xStart 0, spacing 1, two
            // points, x = 0.25 give weights 0.75 and 0.25. A spacing of 0 divides by zero.
            if (pointCount <= 0)
            {
                throw new ResearchArgumentOutOfRangeException("Can't interpolate with zero point count.");
            }
            _coefficients = new double[pointCount];
            double xCurrent = xStart;
            for (var i = 0; i < pointCount; i++)
            {
                _coefficients[i] = 1.0;
                double xValue = xStart;
                for (var j = 0; j < pointCount; j++)
                {
                    if (j != i)
                    {
                        _coefficients[i] *= (x - xValue) / (xCurrent - xValue);
                    }
                    xValue += xSpacing;
                }
                xCurrent += xSpacing;
            }
        }

        /// <summary>
        /// Interpolates using an array of a predetermined length, using a predefined interpolation filter.
        /// </summary>
        public double InterpolateUsingFilter(double[] yValues)
        {
            // PrepareInterpolationFilter must be called first, and yValues must have the length it
            // was prepared with.
            if (_coefficients == null)
            {
                throw new ResearchInvalidOperationException("Interpolation filter must be prepared before use.");
            }
            if (yValues.Length != _coefficients.Length)
            {
                throw new ResearchArgumentOutOfRangeException("Array length must match prepared filter.");
            }
            var result = 0.0;
            for (var i = 0; i < yValues.Length; i++)
            {
                result += _coefficients[i] * yValues[i];
            }
            return result;
        }
    }
}
