/*
 * Quadratic calibration using the base's free-offset routine without point weights.
 */
using Peltetec.Arithmetic;

namespace DalriVio.CalibrationFits
{
	public class QuadraticFit : QuadraticWeightedCalibrationFitBase
	{
		protected override void FitCurve ()
		{
			FitCurveWithOffset(WithNoWeights);
		}
	}
}
