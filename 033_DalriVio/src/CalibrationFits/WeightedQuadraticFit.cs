namespace DalriVio.CalibrationFits
{
    /// <summary>
	/// Calibration fit of routed uncalibrated to amount,  not forced through the blank and with two
	/// parameters per cal point  - one for error in the source signal value and the other for
	/// error in the target independent concentration. We take both the independent and dependent 
	/// variable errors into account when we weighted fit.
	/// </summary>
	public class WeightedQuadraticFit : QuadraticWeightedCalibrationFitBase
	{
        protected override void FitCurve()
        {
            // Fits with an offset, as opposed to fitting through the blank.
            FitCurveWithOffset(WithWeights);
        }
	}
}
