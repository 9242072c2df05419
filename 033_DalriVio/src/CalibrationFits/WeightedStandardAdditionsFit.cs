/*
 * Performs the same zero-point-relative standard-additions fit as its base, but each point enters
 * the slope fit with a weight taken from WithWeights.
 */
using System;

namespace DalriVio.CalibrationFits
{
	public class WeightedStandardAdditionsFit : StandardAdditionsFit
	{
		protected override void FitCurve ()
		{
			// standard additions must include zero point
			int zeroIndex = concentrations.IndexOf (0);
			if (zeroIndex == -1)
			{
				Status = CalibrationFunctionStatus.NotEnoughPoints;
				return;
			}
			double zeroIntensity = intensities [zeroIndex];
			// Weights are read by point index, so they must line up with the order of the
			// concentrations list.
			double[] weights = WithWeights ();

			// This is fully qualified because a class named WeightedLinearFit also lives in this
			// namespace.
			var linearFit = new Peltetec.Arithmetic.WeightedLinearFit (1, false);
			for (int pointIndex = 0; pointIndex < concentrations.Count; pointIndex++)
			{
				linearFit.AddPoint (
					intensities [pointIndex] - zeroIntensity,
					new double[] { concentrations [pointIndex] },
					weights [pointIndex]
				);
			}
			if (!FitAndCheck (linearFit))
				return;
			if (IsNotPositiveSlope (linearFit.GetCoefficient (0)))
				return;
			
			Status = CalibrationFunctionStatus.Successful;
			coefficients = new double [2];
			coefficients [0] = blankIntensity;
			coefficients [1] = linearFit.GetCoefficient (0);
		}
	}
}
