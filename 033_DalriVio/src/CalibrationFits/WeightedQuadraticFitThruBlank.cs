using DalriVio.Utilities;

namespace DalriVio.CalibrationFits
{
	/// <summary>
	/// Calibration fit of routed uncalibrated to amount,  forced through the blank and with two
	/// parameters per cal point  - one for error in the source signal value and the other for
	/// error in the target independent concentration. We take both the independent and dependent 
	/// variable errors into account when we weighted fit.
	/// </summary>
    public class WeightedQuadraticFitThruBlank : QuadraticWeightedCalibrationFitBase
	{
		/// <summary>
		/// Fits through the blank, as opposed to WeightedQuadraticFit, which fits with an offset.
		/// </summary>
		protected override void FitCurve()
		{
			FitCurveThruBlank(WithWeights);
		}
	}
}
