/*
 * Rational calibration curve using the base's through-blank routine without point weights.
 */
using Peltetec.Arithmetic;

namespace DalriVio.CalibrationFits
{
	public class RationalFitThruBlank : WeightedRationalCalibrationFitBase
	{
		protected override void FitCurve ()
		{
			FitRationalCurveThroughBlank(WithNoWeights);
		}
	}
}
