/*
 * Gaussian of the given height at position, whose full width at half maximum equals width.
 */
using System;

namespace DalriVio.Utilities
{
	public static class PeakFunctions
	{
		public static double Gaussian(double height, double width, double position, double x)
		{
			return height * Math.Exp(-4.0 * Math.Log(2.0) * Math.Pow((x - position) / width, 2.0));
		}
	}
}
