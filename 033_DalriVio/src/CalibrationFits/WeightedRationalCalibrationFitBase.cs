/*
 * Fits the rational curve I = (k0 + k1·c) / (1 + k2·c). Multiplying out gives I = k0 + k1·c −
 * k2·c·I, which is linear in k0, k1 and k2, so a linear regression on the regressors [c, −c·I]
 * estimates all three. A first unweighted fit supplies k2 to rescale the weights for a second,
 * weighted fit. After each pass, a check rejects curves with a pole in range or with a falling
 * shape. Coefficients are stored as {k0, k1, k2}. Conversions outside the calibrated range
 * extrapolate along the end tangents.
 */
using System;
using Peltetec.Arithmetic;
using DalriVio.Dodo.Shared;

namespace DalriVio.CalibrationFits
{
    public abstract class WeightedRationalCalibrationFitBase : CalibrationFunctionFit
    {
        /// <summary>
        /// Two passes: an unweighted LinearFit gives a first k2 (beta), then a WeightedLinearFit is
        /// run with each weight divided by (1 + beta·c). The linearized residual equals the
        /// residual of the rational form multiplied by (1 + k2·c). Either pass failing leaves
        /// Status set by FitAndCheck or by the pole and slope check.
        /// </summary>
        protected void FitRationalCurveWithOffset(Func<double[]> getWeights)
        {
            ILinearFit fit = new LinearFit(2, true);
            for (var i = 0; i < concentrations.Count; i++)
                fit.AddPoint(intensities[i], new[] {concentrations[i], -concentrations[i]*intensities[i]});

            if (!FitAndCheck(fit))
                return;

            double beta = fit.GetCoefficient(1);
            if (FitHasPoleOrNonPositiveSlope(fit.GetIntercept(), fit.GetCoefficient(0), beta))
                return;

            // The reweighting relies on 1 + beta·c staying positive, which the preceding pole
            // check guarantees for the largest concentration.
            fit = new Peltetec.Arithmetic.WeightedLinearFit(2, true);
            Double[] weights = getWeights();
            for (var i = 0; i < concentrations.Count; i++)
                fit.AddPoint(intensities[i], new[] {concentrations[i], -concentrations[i] *intensities[i]},
                             weights[i] / (1.0 + beta * concentrations[i]));
            if (!FitAndCheck(fit))
                return;
            
            if (FitHasPoleOrNonPositiveSlope(fit.GetIntercept(), fit.GetCoefficient(0), fit.GetCoefficient(1)))
                return;

            Status = CalibrationFunctionStatus.Successful;
            coefficients = new[] {fit.GetIntercept(), fit.GetCoefficient(0), fit.GetCoefficient(1)};
        }

        protected void FitRationalCurveThroughBlank(Func<double[]> getWeights)
        {
            var blankIntensity = GetBlankIntensity();
            ILinearFit fit = new LinearFit(2, false);
            for (var i = 0; i < concentrations.Count; i++)
                fit.AddPoint(intensities[i] - blankIntensity, new[] {concentrations[i], -concentrations[i]*intensities[i]});

            if (!FitAndCheck(fit))
            {
                // When every intensity is the same, the response is flat; the status is changed
                // from the one FitAndCheck set to NonPositiveSlope.
                if (intensities.MinInArray() == intensities.MaxInArray())
                    Status = CalibrationFunctionStatus.NonPositiveSlope;
                return;
            }

            var beta = fit.GetCoefficient(1);
            if (FitHasPoleOrNonPositiveSlope(fit.GetIntercept(), fit.GetCoefficient(0), beta))
                return;

            var weights = getWeights();
            fit = new Peltetec.Arithmetic.WeightedLinearFit(2, false);
            for (var i = 0; i < concentrations.Count; i++)
            {
                var weight = weights[i]/(1.0 + beta*concentrations[i]);
                fit.AddPoint(intensities[i] - blankIntensity, new[] {concentrations[i], -concentrations[i] *intensities[i]},
                             weight);
            }

            if (!FitAndCheck(fit))
                return;

            // The blank intensity is passed as k0, since this fit has no intercept of its own.
            if (FitHasPoleOrNonPositiveSlope(blankIntensity, fit.GetCoefficient(0), fit.GetCoefficient(1)))
                return;

            Status = CalibrationFunctionStatus.Successful;
            coefficients = new[] {blankIntensity, fit.GetCoefficient(0), fit.GetCoefficient(1)};
        }

        public override int MinimumPointCount
        {
            get { return 3; }
        }

        public override string GetEquationString(IFormatProvider fmtProvider)
        {
            return coefficients != null
                       ? string.Format(fmtProvider, "{0} = ({1} * {2} {3} {4}) / (1 {5} {6} * {7})",
                                       eCalibrationFitLexicon.Intensity, coefficients[1],
                                       eCalibrationFitLexicon.Concentration, coefficients[0] >= 0 ? "+" : "-",
                                       Math.Abs(coefficients[0]), coefficients[2] >= 0 ? "+" : "-",
                                       Math.Abs(coefficients[2]), eCalibrationFitLexicon.Concentration)
                       : string.Format(fmtProvider, "{0}", eCalibrationFitLexicon.Uncalibrated);
        }

        /// <summary>
        /// A negative k2 puts a pole at c = −1/k2; if k2·max ≤ −1, that pole is at or below the
        /// largest concentration. Example: k2 = −0.25 with a largest concentration of 4 puts the
        /// pole at 4, so the curve is CurveTypeUnsuitable.
        /// </summary>
        private bool FitHasPoleOrNonPositiveSlope(double k0, double k1, double k2)
        {
            if (k2 < 0 && k2*concentrations.MaxInArray() <= -1)
            {
                Status = CalibrationFunctionStatus.CurveTypeUnsuitable;
                return true;
            }
            // The derivative is (k1 − k0·k2)/(1 + k2·c)². Its denominator is never negative, so
            // the sign at the smallest concentration is the sign across the whole range.
            var minSlope = (k1 - k0*k2)/(Math.Pow(1 + k2*concentrations.MinInArray(), 2));
            if (minSlope <= 0)
            {
                Status = CalibrationFunctionStatus.NonPositiveSlope;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Inside the range, the rational form is solved for c: c = (I − k0)/(k1 − k2·I). Example:
        /// {1, 3, 0.5} and I = 3.5 give 2.5/1.25 = 2, and indeed (1 + 6)/(1 + 1) = 3.5. Outside the
        /// range, the result is extrapolated along the end tangent, consistent with ToIntensity.
        /// </summary>
        protected override double ToConcentration(double intensity)
        {
            if (intensity > maxFittedIntensity)
                return maxConcentration + (intensity - maxFittedIntensity)/slope(maxConcentration);
            if (intensity < minFittedIntensity)
                return minConcentration + (intensity - minFittedIntensity)/slope(minConcentration);
            return (intensity - coefficients[0])/(coefficients[1] - coefficients[2]*intensity);
        }

        protected override double ToIntensity(double concentration)
        {
            if (concentration > maxConcentration)
                return maxFittedIntensity + (concentration - maxConcentration)*slope(maxConcentration);
            if (concentration < minConcentration)
                return minFittedIntensity + (concentration - minConcentration)*slope(minConcentration);
            return (coefficients[0] + concentration*coefficients[1])/(1 + concentration*coefficients[2]);
        }

        /// <summary>
        /// Analytic derivative of the rational curve at a concentration, used as the tangent slope
        /// for extrapolation.
        /// </summary>
        private double slope(double conc)
        {
            return (coefficients[1] - coefficients[0]*coefficients[2])/(Math.Pow(1 + coefficients[2]*conc, 2));
        }
    }
}
