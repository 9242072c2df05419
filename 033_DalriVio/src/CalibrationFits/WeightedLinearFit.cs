/*
 * Straight-line calibration using the base's free-offset routine with point weights.
 */
using Peltetec.Arithmetic;

namespace DalriVio.CalibrationFits
{
	public class WeightedLinearFit : LinearWeightedCalibrationFitBase
	{
		protected override void FitCurve ()
		{
			FitCurveWithOffset(this.WithWeights);
		}
	}
}
