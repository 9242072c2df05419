using System;

namespace DalriVio.CalibrationFits
{
	/// <summary>
	/// Represents the ways by which a calibration function can fail.
	/// </summary>
	public enum CalibrationFunctionStatus
	{
		/// <summary>
		/// Default state before any fit is tried.
		/// </summary>
		NotAttempted,
		Successful,
		NotEnoughPoints,
		NonPositiveSlope,
		NotEnoughDifferentConcentrations,
		CurveTypeUnsuitable
	}
	

	/// <summary>
	/// Interface to allow experimentation with different calibration fit functions.
	/// </summary>
	public interface ICalibrationFunctionFit
	{
		/// <summary>
		/// Signal and concentration conversions assume a successful fit.
		/// </summary>
		bool IsFitted {
			get;
		}
		
		CalibrationFunctionStatus Status {
			get;
		}

		int MinimumPointCount {
			get;
		}
		
		void AddBlankPoint (double intensity, double intensitySD);
		
		void AddCalibrationPoint (double concentration, double intensity, double intensitySD);

		void Fit();

		double[] GetCoefficients ();

		double ConvertToConcentration (double intensity);

		double ConvertToIntensity (double concentration);

		
		double MinConcentration {
			get;
		}
		
		double MaxConcentration {
			get;
		}

		double MinFittedIntensity {
			get;
		}
		
		double MaxFittedIntensity {
			get;
		}
		
		/// <summary>
		/// Gets the first derivative at the specified concentration.
		/// </summary>
		/// <returns>
		/// The gradient at concentration.
		/// </returns>
		/// <param name='concentration'>
		/// Concentration from which to determine first derivative.
		/// </param>
		double GetGradientAtConcentration(double concentration);
		
		string GetEquationString (IFormatProvider fmtProvider);
	}


	/// <summary>
	/// Interface to allow experimentation with reslopes of other fits with new information.
	/// </summary>
	public interface ICalibrationResloper
	{
		/// <summary>
		/// Adds a reslope point.
		/// </summary>
		/// <param name='intensity'>
		/// Blank intensity.
		/// </param>
		void AddReslopeBlankPoint (double intensity);
		
		/// <summary>
		/// Adds a reslope point.
		/// </summary>
		/// <param name='concentration'>
		/// Concentration of reslope point.
		/// </param>
		/// <param name='intensity'>
		/// Blank-subtracted intensity.
		/// </param>
		void AddReslopeCalibrationPoint (double concentration, double intensity);

		ReslopeStatus Status {
			get;
		}
		
		/// <summary>
		/// Percentage limit, e.g. 5 allows a correction of up to 5% of the original rise.
		/// </summary>
		void FitReslope (ICalibrationFunctionFit originalFit, double allowedPercentageSlopeChange);

		bool IsResloped {
			get;
		}
		
		/// <summary>
		/// Gets the reslope corrected intensity.
		/// </summary>
		/// <returns>The reslope corrected intensity.</returns>
		/// <param name="concentration">
		/// Calibrated concentration.
		/// </param>
		/// <param name="originalIntensity">
		/// Original uncorrected intensity.
		/// </param>
		double GetReslopedIntensity (double concentration, double originalIntensity);
		
		double PercentSlopeDifference
		{
			get;
		}
	}
	
	
	/// <summary>
	/// Represents the ways by which a calibration reslope can fail.
	/// </summary>
	public enum ReslopeStatus
	{
		/// <summary>
		/// Returned to by every added point, until the next fit.
		/// </summary>
		NotAttempted,
		Successful,
		NotEnoughPoints,
		CalibrationNotProvided,
		ReslopeSlopeTooDifferent
	}
}
