namespace DalriVio.CalibrationFits
{
	/// <summary>
	/// Calibration fit of routed uncalibrated to amount, forced through the blank and with one
	/// output error parameter per cal point. We take both the independent and dependent 
	/// variable errors into account when we weighted fit.
	/// </summary>
	public class WeightedRationalFitThruBlank: WeightedRationalCalibrationFitBase
	{
		protected override void FitCurve()
		{
			// Fits through the blank, with no offset term.
			FitRationalCurveThroughBlank(WithWeights);
		}
	}
}
