/*
 * Straight-line calibration using the base's through-blank routine with point weights.
 */
using Peltetec.Arithmetic;

namespace DalriVio.CalibrationFits
{
	public class WeightedLinearFitThruBlank : LinearWeightedCalibrationFitBase
	{
		protected override void FitCurve ()
		{
			FitCurveThroughBlank (this.WithWeights);
		}
	}
}
