using System;

// ReSharper disable once CheckNamespace
namespace DalriVio.Utilities
{
	public static class FilterHelper
	{
		/// <summary>
		/// Applies a FIR filter to a double array. The 
		/// length of the output array is 1 + Length - filter.Length.
		/// </summary>
		public static double[] ApplyFirFilter(this double[] samples, double[] filter)
		{
			// Example: 10 samples with a 3-tap filter give 8 outputs.
			int outputLength = 1 + samples.Length - filter.Length;
			double[] output = new double[outputLength];
			for (int outIndex = 0; outIndex < outputLength; outIndex++)
			{
				for (int filtIndex = 0; filtIndex < filter.Length; filtIndex++)
					output[outIndex] += samples[outIndex + filtIndex] * filter[filtIndex];
			}
			return output;
		}
		
		/// <summary>
		/// Apply filter to high-pass a double array.
		/// </summary>
		public static double [] HighPass (this double[] samples)
		{
			// The taps sum to zero, so a constant signal filters to zero.
			return ApplyFirFilter (samples, new double[3] { -0.25, 0.5, -0.25 });
		}
		
		
		/// <summary>
		/// DeNoises with ordersOfMagnitude truncated to 3.
		/// </summary>
		public static double [] Compress (this double[] samples, int ordersOfMagnitude=3)
		{
			// Example: with 3, a value of 1000 becomes 10 and -8 becomes -2.
			double fract = 1.0 / ordersOfMagnitude;
			var denoised = new double[samples.Length];
			for (int index=0; index<samples.Length; index++)
			{
				// Sign is handled separately because Math.Pow of a negative base with a fractional
				// power gives NaN.
				if (samples[index] < 0.0)
					denoised[index] = -Math.Pow (-samples [index], fract);
				else
					denoised[index] = Math.Pow (samples [index], fract);
			}
			return denoised;
		}
	}
}
