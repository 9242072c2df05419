/*
 * Adjusts an already fitted calibration using fresh check measurements. An optional blank and any
 * concentration/intensity points are stored. FitReslope then measures them against the original
 * fit's predicted intensities. The resulting offset and slope correction is added to intensities
 * by GetReslopedIntensity. Adding any point resets Status, so FitReslope must run again before
 * corrected intensities can be read.
 */
using System;
using Peltetec.Arithmetic;
using DalriVio.Interfaces;

namespace DalriVio.CalibrationFits
{
	public class CalibrationResloper : ICalibrationResloper
	{

		public ReslopeStatus Status
		{
			get; private set;
		}


		/// <summary>
		/// Correction terms once fitted: [0] is the intensity offset and [1] is the extra slope per
		/// unit concentration.
		/// </summary>
		double[] coefficients;
		
		/// <summary>
		/// Parallel lists: index i of concentrations pairs with index i of intensities.
		/// </summary>
		readonly System.Collections.Generic.List<double> concentrations = new System.Collections.Generic.List<double>();
		readonly System.Collections.Generic.List<double> intensities = new System.Collections.Generic.List<double>();
		/// <summary>
		/// NaN means no blank has been supplied.
		/// </summary>
		double blankIntensity = double.NaN;

		public double PercentSlopeDifference
		{
			get; private set;
		}

		#region ICalibrationResloper implementation

		public CalibrationResloper()
		{
			Status = ReslopeStatus.NotAttempted;
		}


		public void AddReslopeBlankPoint(double intensity)
		{
			Status = ReslopeStatus.NotAttempted;
			blankIntensity = intensity;
		}

		public void AddReslopeCalibrationPoint(double concentration, double intensity)
		{
			Status = ReslopeStatus.NotAttempted;
			concentrations.Add(concentration);
			intensities.Add(intensity);
		}

		public void FitReslope(ICalibrationFunctionFit originalFit, double allowedPercentageSlopeChange)
		{
			if (originalFit.Status != CalibrationFunctionStatus.Successful)
			{
				Status = ReslopeStatus.CalibrationNotProvided;
				return;
			}
			if (concentrations.Count == 0 && double.IsNaN(blankIntensity))
			{
				Status = ReslopeStatus.NotEnoughPoints;
				return;
			}

			double offset = 0;
			if (!double.IsNaN(blankIntensity))
			{
				// Example: a blank of 12 against a predicted zero-concentration intensity of 10
				// gives an offset of 2.
				offset = blankIntensity - originalFit.ConvertToIntensity(0);
			}
			
			coefficients = new double[2];
			coefficients[0] = offset;
			coefficients[1] = 0;
			if (concentrations.Count > 0)
			{
				var linearFit = new LinearFit(1, false);
				for (int pointIndex = 0; pointIndex < concentrations.Count; pointIndex++)
				{
					// Each point contributes only what the offset does not already explain, so the
					// fitted coefficient is the slope of the remaining difference.
					linearFit.AddPoint(
						intensities[pointIndex] - originalFit.ConvertToIntensity(concentrations[pointIndex]) - offset,
						new double [] { concentrations[pointIndex] }
					);
				}
				if (!linearFit.CalculateFit())
				{
					Status = ReslopeStatus.NotEnoughPoints;
					return;
				}
				
				coefficients[1] = linearFit.GetCoefficient(0);
			}

			double maxError = 0;
			foreach (double conc in concentrations)
			{
				double x = conc;
				double lhs = Math.Abs(coefficients[0] + coefficients[1]*x);
				double rhs = originalFit.ConvertToIntensity(x) - originalFit.ConvertToIntensity(0);
				// This is the ratio of the correction to the original rise above zero. Points with
				// no positive rise, such as concentration 0, are skipped. Example: offset 2, slope
				// 0.5, x 10 and a rise of 100 give 7/100, so 7 percent. With only a blank the loop
				// is empty and the difference is 0.
				if (rhs > 0 && lhs / rhs > maxError)
					maxError = lhs / rhs;
			}
			PercentSlopeDifference = 100 * maxError;
			if (PercentSlopeDifference > allowedPercentageSlopeChange)
			{
				Status = ReslopeStatus.ReslopeSlopeTooDifferent;
				return;
			}
			Status = ReslopeStatus.Successful;
		}

		public bool IsResloped {
			get {
				return Status == ReslopeStatus.Successful;
			}
		}

		public double GetReslopedIntensity(double concentration, double originalIntensity)
		{
			// A too-different reslope still has its coefficients set, so it may be applied. Every
			// other status throws.
			if (!IsResloped && Status != ReslopeStatus.ReslopeSlopeTooDifferent)
				throw new ResearchInvalidOperationException("Reslope coefficients have not yet been fitted.");

			return originalIntensity + coefficients[0] + coefficients[1] * concentration;
		}

		#endregion
	}
}
