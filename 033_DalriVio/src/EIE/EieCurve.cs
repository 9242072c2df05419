using System.Collections.Generic;
using Peltetec.Arithmetic;
using DalriVio.CalibrationFits;

namespace DalriVio.EIE
{
	/// <summary>
	/// This class is a helper class for EieModel, if you wanted to do some detailed examination
	/// of how a rational linear function like the one we use in EieModel is used for a 
	/// single interferent and a single target element. Useful in telling you how the model
	/// works and what you should expect it to be likely to predict (and therefore what options
	/// are more accurate).
	/// </summary>
	public class EieCurve
	{
		private readonly List<CalibrationPoint> calibrationPoints = new List<CalibrationPoint>();
		private LinearRational curve = null;
        

        public double PredictEnhancement(double interferentConc)
		{
			// Fitted lazily, and refitted only after a new measurement clears the curve.
			if (curve == null) FitCurve();
			return curve.Function(interferentConc);
        }

		public double ConcFromEnhancement(double enhancement)
		{
			if (curve == null) FitCurve();
			return curve.InverseFunction(enhancement);
		}

		public bool AddEnhancementMeasurement(double enhancement, double interferentConc)
		{
			// Rejected points do not invalidate the existing fit.
			if (enhancement <= 0 || interferentConc < 0)
				return false;

			curve = null;
			calibrationPoints.Add(new CalibrationPoint(interferentConc, enhancement));
			return true;
		}

		private void FitCurve()
		{
			double a;
            double b;
			// With no data, a = b = 0, so the curve predicts no enhancement (1.0) everywhere.
			if (calibrationPoints.Count == 0)
			{
				a = 0.0;
				b = 0.0;
			}
			else if (calibrationPoints.Count == 1)
			{
				FitSingleParameterCurve(out a, out b);
			}
			else
			{
				FitLinearRational(out a, out b);
				// A negative coefficient could make the denominator zero or reverse the curve, so
				// the fit falls back to one parameter.
				if (a < 0 || b < 0)
				{
					FitSingleParameterCurve(out a, out b);
				}
			}

			curve = new LinearRational(a, b);
		}

		private void FitSingleParameterCurve(out double a, out double b)
		{
			// Used when a two-parameter fit is not possible or not sensible: try a linear
			// curve first, and fall back to a reciprocal one if the linear slope is negative
			FitLinear(out a, out b);
			if (a < 0)
			{
				double rec_a;
                double rec_b;
				FitReciprocal(out rec_a, out rec_b);
				// Keeps the linear result when the reciprocal fit also gives a negative slope.
				if (rec_b >= 0)
				{
					a = rec_a;
					b = rec_b;
				}
			}
		}

		private void FitLinear(out double a, out double b)
		{
			b = 0;
			// One unknown parameter (x), non-interlocked
			var fit = new LinearFit(1, false);
			foreach (var cp in calibrationPoints)
			{
				// E - 1 = a * c
				fit.AddPoint(cp.Enhancement - 1.0, new[] { cp.Conc });
			}
			fit.CalculateFit();

			a = fit.GetCoefficient(0);
		}

		private void FitReciprocal(out double a, out double b)
		{
			a = 0;
			// One unknown parameter, non-interlocked
			var fit = new LinearFit(1, false);
			foreach (var cp in calibrationPoints)
			{
				// E - 1 = -b * c * E
				fit.AddPoint(cp.Enhancement - 1.0, new[] { -cp.Conc * cp.Enhancement });
			}
			fit.CalculateFit();

			b = fit.GetCoefficient(0);
		}

		private void FitLinearRational(out double a, out double b)
		{
			// E = (1 + a c) / (1 + b c) is rearranged to the linear form E - 1 = a c - b c E

			// 2 unknown parameters, EIE non-interlocking
			var fit = new LinearFit(2, false);
			foreach (var cp in calibrationPoints)
			{
				// E - 1 = a * c + b * (-c * E)
				fit.AddPoint(cp.Enhancement - 1.0, new[] { cp.Conc, -cp.Conc * cp.Enhancement });
			}
			fit.CalculateFit();

			// Use b from the first pass to weight each point of the second fit
			double bx = fit.GetCoefficient(1);

			// 2 unknown parameters, EIE non-interlocking
			var linrat = new LinearFit(2, false);
			foreach (var cp in calibrationPoints)
			{
				// Weight each point by the reciprocal of the first-pass denominator
				double denominator = 1.0 / (1.0 + (bx * cp.Conc));

				// (E - 1) / (1 + bx c) = (a * c + b * (-c * E)) / (1 + bx c)
				linrat.AddPoint((cp.Enhancement - 1.0) * denominator, new[] { cp.Conc * denominator, -cp.Conc * cp.Enhancement * denominator });
			}

			linrat.CalculateFit();
			a = linrat.GetCoefficient(0);
			b = linrat.GetCoefficient(1);
		}

		private struct CalibrationPoint
		{
			public readonly double Conc;
			public readonly double Enhancement;
			public CalibrationPoint(double conc, double enhancement)
			{
				Conc = conc;
				Enhancement = enhancement;
			}
		}
	}
}
