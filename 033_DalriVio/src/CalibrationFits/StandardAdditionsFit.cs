/*
 * Standard-additions calibration. Intensities are taken relative to the point at concentration
 * zero, and a single slope is fitted through them. The line is then anchored at the separately
 * supplied blank intensity. FitCurve fills coefficients as [blank, slope], which ToIntensity,
 * ToConcentration and GetEquationString read.
 */
using System;
using Peltetec.Arithmetic;

namespace DalriVio.CalibrationFits
{
	public class StandardAdditionsFit : CalibrationFunctionFit
	{
		protected double blankIntensity;

		public override int MinimumPointCount {
			get {
				return 2;
			}
		}


		/// <summary>
		/// Only the intensity is kept and the SD is ignored. If this is never called, the blank
		/// stays 0.
		/// </summary>
		public override void AddBlankPoint (double intensity, double intensitySD)
		{
			blankIntensity = intensity;
		}


		public override string GetEquationString (IFormatProvider fmtProvider)
		{
			if (coefficients != null)
			{
				// Example: coefficients [-3, 2] produce "Intensity = 2 * Concentration - 3", with
				// the numbers formatted by fmtProvider.
				if (coefficients[0] == 0)
					return string.Format(fmtProvider, "{0} = {1} * {2}",
					                     eCalibrationFitLexicon.Intensity,
					                     coefficients[1],
					                     eCalibrationFitLexicon.Concentration);
				else
					return string.Format(fmtProvider, "{0} = {1} * {2} {3} {4}",
					                     eCalibrationFitLexicon.Intensity,
					                     coefficients[1],
					                     eCalibrationFitLexicon.Concentration,
					                     coefficients[0] >= 0 ? "+" : "-",
					                     Math.Abs(coefficients[0]));
			}
			else
				return string.Format (fmtProvider, "{0}", eCalibrationFitLexicon.Uncalibrated);
		}


		protected override void FitCurve ()
		{
			// standard additions must include zero point
			int zeroIndex = concentrations.IndexOf (0);
			// IndexOf matches an exact 0.0 and takes the first such point. Without one, the fit is
			// refused.
			if (zeroIndex == -1)
			{
				Status = CalibrationFunctionStatus.NotEnoughPoints;
				return;
			}
			double zeroIntensity = intensities [zeroIndex];
			var linearFit = new LinearFit (1, false);
			for (int pointIndex = 0; pointIndex < concentrations.Count; pointIndex++)
			{
				// Shifting every point by the zero-point intensity makes the fitted slope describe
				// the added signal only.
				linearFit.AddPoint (intensities [pointIndex] - zeroIntensity, new double [] { concentrations [pointIndex] });
			}
			// When FitAndCheck reports failure, the method returns before Status or coefficients
			// are set here.
			if (!FitAndCheck (linearFit))
				return;
			if (IsNotPositiveSlope (linearFit.GetCoefficient (0)))
				return;

			Status = CalibrationFunctionStatus.Successful;
			coefficients = new double[2];
			coefficients[0] = blankIntensity;
			coefficients[1] = linearFit.GetCoefficient (0);
		}


		/// <summary>
		/// A slope of exactly zero also counts as non-positive. The status is set here as a side
		/// effect.
		/// </summary>
		protected bool IsNotPositiveSlope(double slope)
		{
			if (slope <= 0)
			{
				Status = CalibrationFunctionStatus.NonPositiveSlope;
				return true;
			}
			return false;
		}
		
		protected override double ToConcentration (double intensity)
		{
			// Example: blank 5 and slope 2 map intensity 25 to concentration 10.
			return (intensity - coefficients[0]) / coefficients[1];
		}


		protected override double ToIntensity (double concentration)
		{
			return coefficients[0] + concentration * coefficients[1] ;
		}
	}
}
