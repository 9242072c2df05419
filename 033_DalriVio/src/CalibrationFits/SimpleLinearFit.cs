/*
 * Straight-line calibration using the base's free-offset routine without point weights.
 */
using Peltetec.Arithmetic;

namespace DalriVio.CalibrationFits
{
	public class SimpleLinearFit : LinearWeightedCalibrationFitBase
	{
		protected override void FitCurve ()
		{
			FitCurveWithOffset(this.WithNoWeights);
		}
	}
}
