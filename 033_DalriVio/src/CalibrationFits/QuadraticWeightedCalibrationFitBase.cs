/*
 * Fits intensity = c0 + c1·x + c2·x² by weighted least squares, with the concentration and its
 * square as the two regressors. The curve is accepted only if it rises over the whole calibrated
 * concentration range. Within that range, conversions use the polynomial and its positive root.
 * Outside it, they extrapolate along the tangent at the nearest end, using the min and max
 * concentrations and fitted intensities that the base Fit stores after FitCurve succeeds.
 */
using System;
using Peltetec.Arithmetic;
using DalriVio.Dodo.Shared;

namespace DalriVio.CalibrationFits
{
    public abstract class QuadraticWeightedCalibrationFitBase : CalibrationFunctionFit
    {
        /// <summary>
        /// Free intercept: each point contributes the regressors [x, x²] with its weight.
        /// </summary>
        protected void FitCurveWithOffset(Func<double[]> getWeights)
        {
            var fit = new Peltetec.Arithmetic.WeightedLinearFit(2, true);
            var weights = getWeights();
            for (var i = 0; i < concentrations.Count; i++)
                fit.AddPoint(intensities[i], new[] {concentrations[i], Math.Pow(concentrations[i], 2)}, weights[i]);
            Fit(fit);
        }

        /// <summary>
        /// Blank-subtracted intensities are fitted with no intercept, so the curve passes through
        /// the blank. The intercept slot is then replaced by the blank intensity.
        /// </summary>
        protected void FitCurveThruBlank(Func<double[]> getWeights)
        {
            var fit = new Peltetec.Arithmetic.WeightedLinearFit(2, false);
            var weights = getWeights();
            var blankIntensity = GetBlankIntensity();
            for (var i = 0; i < concentrations.Count; i++)
                fit.AddPoint(intensities[i] - blankIntensity, new[] {concentrations[i], Math.Pow(concentrations[i], 2)}, weights[i]);
            if(Fit(fit))
                coefficients[0] = blankIntensity;
        }

        /// <summary>
        /// Coefficients are stored as {intercept, linear, quadratic}, the order that
        /// GetGradientAtConcentration, ToIntensity and ToConcentration expect.
        /// </summary>
        private bool Fit(ILinearFit fit)
        {
            if(!FitAndCheck(fit))
                return false;
            if(IsNotPositiveMonotonic(fit.GetCoefficient(0), fit.GetCoefficient(1)))
                return false;
            Status = CalibrationFunctionStatus.Successful;
            coefficients = new[] {fit.GetIntercept(), fit.GetCoefficient(0), fit.GetCoefficient(1)};
            return true;
        }

        /// <summary>
        /// The derivative c1 + 2·c2·x is linear in x and is zero only at the vertex. If it is
        /// positive at the smallest concentration and the vertex lies outside [min, max], the curve
        /// rises throughout the range. A vertex inside the range means the curve turns back, which
        /// gives CurveTypeUnsuitable.
        /// </summary>
        private bool IsNotPositiveMonotonic(double slope, double curvature)
        {
            var minSlope = slope + concentrations.MinInArray()*curvature*2;
            if (minSlope <= 0)
            {
                Status = CalibrationFunctionStatus.NonPositiveSlope;
                return true;
            }
            if (curvature == 0)
                return false;
            // Vertex of the parabola, where the derivative is zero; it is skipped above when c2 is
            // 0, because the parabola is then a line.
            var extreme = -slope/(2*curvature);
            if(extreme >= concentrations.MinInArray() && extreme <= concentrations.MaxInArray())
            {
                Status = CalibrationFunctionStatus.CurveTypeUnsuitable;
                return true;
            }
            return false;
        }

        public override int MinimumPointCount
        {
            get { return 3; }
        }

        /// <summary>
        /// Prints the intercept as is and the two higher terms with their signs separated from
        /// their magnitudes.
        /// </summary>
        public override string GetEquationString(IFormatProvider fmtProvider)
        {
            return coefficients != null
                       ? string.Format(fmtProvider, "{0} = {1} {2} {3} * {4} {5} {6} * {4}²",
                                       eCalibrationFitLexicon.Intensity, coefficients[0],
                                       coefficients[1] >= 0 ? "+" : "-", Math.Abs(coefficients[1]),
                                       eCalibrationFitLexicon.Concentration, coefficients[2] >= 0 ? "+" : "-",
                                       Math.Abs(coefficients[2]))
                       : string.Format(fmtProvider, "{0}", eCalibrationFitLexicon.Uncalibrated);
        }

        /// <summary>
        /// Above maxFittedIntensity or below minFittedIntensity, the result is extrapolated
        /// linearly using the derivative at that end concentration, which matches ToIntensity so
        /// the two stay inverse.
        /// </summary>
        protected override double ToConcentration(double intensity)
        {
            if (intensity > maxFittedIntensity)
                return maxConcentration + (intensity - maxFittedIntensity)/(coefficients[1] + maxConcentration*coefficients[2]*2);
            if (intensity < minFittedIntensity)
                return minConcentration + (intensity - minFittedIntensity)/(coefficients[1] + minConcentration*coefficients[2]*2); // extrapolates linearly
            // Solves c2·x² + c1·x + (c0 − I) = 0 and takes the root with +√. Example: coefficients
            // {1, 2, 0.5} and I = 7 give √(4 + 12) = 4 and (−2 + 4)/1 = 2, and indeed 1 + 4 + 2 =
            // 7. When c2 is 0, the straight-line inverse below is used instead.
            if (coefficients[2] != 0)
            {
                var disc = Math.Sqrt(Math.Pow(coefficients[1], 2) - 4*coefficients[2]*(coefficients[0] - intensity));
                return (-coefficients[1] + disc)/(2*coefficients[2]);
            }
            return (intensity - coefficients[0])/(coefficients[1]);
        }

        /// <summary>
        /// Outside the calibrated range, the curve continues as a straight line with the slope from
        /// the nearest end. Inside it, the polynomial is evaluated in Horner form.
        /// </summary>
        protected override double ToIntensity(double concentration)
        {
            if (concentration > maxConcentration)
                return maxFittedIntensity + (concentration - maxConcentration)*(coefficients[1] + maxConcentration * coefficients[2]*2);
            if (concentration < minConcentration)
                return minFittedIntensity + (concentration - minConcentration)*(coefficients[1] + minConcentration * coefficients[2]*2); // extrapolates linearly
            return coefficients[0] + concentration*(coefficients[1] + concentration*coefficients[2]);
        }
    }
}
