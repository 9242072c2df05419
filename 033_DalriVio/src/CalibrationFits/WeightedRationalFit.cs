namespace DalriVio.CalibrationFits
{
    /// <summary>
	/// Calibration fit of routed uncalibrated to amount,  not forced through the blank and with two
	/// parameters per cal point  - one for error in the source signal value and the other for
	/// error in the target independent concentration. We take both the independent and dependent 
	/// variable errors into account when we weighted fit.
	/// </summary>
	public class WeightedRationalFit : WeightedRationalCalibrationFitBase
	{
		protected override void FitCurve()
		{
			// Fits with an offset term rather than forcing the curve through the blank.
			FitRationalCurveWithOffset(WithWeights);
		}
	}
}
