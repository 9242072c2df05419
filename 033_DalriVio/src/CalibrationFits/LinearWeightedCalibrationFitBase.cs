/*
 * Fits intensity = c0 + c1·concentration by weighted least squares, either with a free intercept
 * or with the line pinned to the blank intensity. Each fit builds a Peltetec WeightedLinearFit
 * from the base class's point lists, with weights from a supplied delegate such as WithNoWeights
 * or WithWeights. It then passes the result through a shared check that sets Status. Coefficients
 * are stored as {intercept, slope}, the layout that ToIntensity, ToConcentration and
 * GetEquationString index into.
 */
using System;
using System.Linq;
using Peltetec.Arithmetic;
using DalriVio.Dodo.Shared;

namespace DalriVio.CalibrationFits
{
    public abstract class LinearWeightedCalibrationFitBase : CalibrationFunctionFit
    {
        /// <summary>
        /// The blank intensity is subtracted from every point and the fit runs with no intercept
        /// term, so the line passes exactly through the blank. With no blank point and no zero
        /// concentration, GetBlankIntensity returns 0 and the line goes through the origin.
        /// </summary>
        protected void FitCurveThroughBlank(Func<double[]> getWeights)
        {
            var fit = new Peltetec.Arithmetic.WeightedLinearFit(1, false);
            var weights = getWeights();
            var blankIntensity = GetBlankIntensity();
            for (var i = 0; i < concentrations.Count; i++)
                fit.AddPoint(intensities[i] - blankIntensity, new[] {concentrations[i]}, weights[i]);

            // Only after a successful fit: the intercept slot is overwritten with the blank
            // intensity, because the fit itself saw blank-subtracted data.
            if(Fit(fit))
                coefficients[0] = blankIntensity;
        }

        /// <summary>
        /// The intercept is left free, so the blank point is treated like any other point.
        /// </summary>
        protected void FitCurveWithOffset(Func<double[]> getWeights)
        {
            var fit = new Peltetec.Arithmetic.WeightedLinearFit(1, true);
            var weights = getWeights();
            for (var i = 0; i < concentrations.Count; i++)
                fit.AddPoint(intensities[i], new[] {concentrations[i]}, weights[i]);
            Fit(fit);
        }

        /// <summary>
        /// Status becomes Successful and coefficients are assigned only after both checks pass; on
        /// failure Status holds the reason and coefficients is not touched.
        /// </summary>
        private bool Fit(ILinearFit fit)
        {
            if(!FitAndCheck(fit))
                return false;
            if(IsNotPositiveSlope(fit.GetCoefficient(0)))
                return false;
            Status = CalibrationFunctionStatus.Successful;
            coefficients = new[] {fit.GetIntercept(), fit.GetCoefficient(0)};
            return true;
        }

        /// <summary>
        /// A zero or negative slope cannot be inverted into a concentration, so it is rejected with
        /// NonPositiveSlope.
        /// </summary>
        private bool IsNotPositiveSlope(double slope)
        {
            if (slope <= 0)
            {
                Status = CalibrationFunctionStatus.NonPositiveSlope;
                return true;
            }
            return false;
        }

        public override int MinimumPointCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Does not require IsFitted, so it can be shown before fitting. For coefficients {-0.5, 2}
        /// the arguments come out as slope 2, sign "-" and 0.5, so the intercept's sign is printed
        /// apart from its magnitude.
        /// </summary>
        public override string GetEquationString(IFormatProvider fmtProvider)
        {
            if (coefficients == null)
            {
                return string.Format(fmtProvider, "{0}", eCalibrationFitLexicon.Uncalibrated);
            }
            return coefficients.Any(coefficient => Double.IsNaN(coefficient))
                       ? string.Format(fmtProvider, "{0} = {1}",
                                       eCalibrationFitLexicon.Intensity, eCalibrationFitLexicon.Error)
                       : string.Format(fmtProvider, "{0} = {1} * {2} {3} {4}",
                                       eCalibrationFitLexicon.Intensity, coefficients[1],
                                       eCalibrationFitLexicon.Concentration, coefficients[0] >= 0 ? "+" : "-",
                                       Math.Abs(coefficients[0]));
        }

        /// <summary>
        /// Inverse of ToIntensity; the slope is positive after a successful fit, so the division is
        /// by a nonzero number.
        /// </summary>
        protected override double ToConcentration(double intensity)
        {
            return (intensity - coefficients[0])/(coefficients[1]);
        }

        protected override double ToIntensity(double concentration)
        {
            return coefficients[0] + concentration*(coefficients[1]);
        }
    }
}
