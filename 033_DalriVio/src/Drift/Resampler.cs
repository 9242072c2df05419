/*
 * Shifts a sampled series by a possibly fractional offset and reads values at the shifted
 * positions through the injected interpolator, trimming the length so that positions stay within
 * the array.
 */
using System;
using DalriVio.Interfaces;

namespace DalriVio.Drift
{
    public class Resampler : IResampler
    {
        private readonly IArrayInterpolator interpolator;

        public Resampler(IArrayInterpolator interpolator)
        {
            this.interpolator = interpolator;
        }

        public double[] Resample(double[] xValues, double startOffset)
        {
            // Example: 10 values with offset 2.5 give intOffset 2 and fraction 0.5, so 10 − 2 − 1
            // = 7 outputs at positions 2.5 through 8.5. An offset of −2 gives 8 outputs at
            // positions 0 through 7.
            var intOffset = (int) Math.Floor(startOffset);
            double offset = startOffset - intOffset;
            var outputLength = xValues.Length - Math.Abs(intOffset);
            if (intOffset >= 0 && offset > 0)
                outputLength--;
            var result = new double[outputLength];
            var end = Math.Max(intOffset, 0);

            for (var i = 0; i < outputLength; i++)
            {
                result[i] = interpolator.Interpolate(end + i + offset, xValues);
            }

            return result;
        }
    }
}
