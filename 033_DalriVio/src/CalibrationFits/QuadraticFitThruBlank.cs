/*
 * Quadratic calibration using the base's through-blank routine without point weights.
 */
using Peltetec.Arithmetic;

namespace DalriVio.CalibrationFits
{
	public class QuadraticFitThruBlank : QuadraticWeightedCalibrationFitBase
	{
		protected override void FitCurve ()
		{
			FitCurveThruBlank(WithNoWeights);
		}
	}
}
