namespace DalriVio
{
	/// <summary>
	/// Lexicon of terms commonly used in calibration fit descriptions.
	/// </summary>
	public enum eCalibrationFitLexicon
	{		
		Intensity,
		
		Concentration,
		
		Uncalibrated,
		
		Slope,
		
		Offset,
		
		Error
	}
}
