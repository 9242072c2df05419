/*
 * Fits a visible image onto an IR image by estimating rotation, separate X and Y scales and an
 * offset, all inside the constructor. A coarse exhaustive search over offsets alone, at zero angle
 * and nominal scale, comes first. The matcher's best and worst differences then decide whether to
 * match against the negated IR image. A downhill simplex search over all five parameters follows,
 * in a window centred on the coarse offsets. Each result is stored with its position inside its
 * search range, and Correlation is one minus the best objective value.
 */
using System;
using DalriVio.Utilities;
namespace Agilent.MolecularSpectroscopy.FtirOpticsCalibration
{
    public class VisIRCalibration
    {
        #region Fields and Properties
        /// <summary>
        /// Rotation in radians, bounded by the ±10 degree range given to the simplex search.
        /// </summary>
        public readonly double Angle;

        public readonly double XScale;
        public readonly double YScale;

        public readonly double XOffset;
        public readonly double YOffset;

        public readonly double Correlation;
        /// <summary>
        /// True when the fit was made against the negated IR image.
        /// </summary>
        public readonly bool IsInverted;

        /// <summary>
        /// Each proportion gives where its result lies in its search range, from 0 at the lower
        /// bound to 1 at the upper; values near either end mean the fit ran into a bound.
        /// </summary>
        public readonly double AngleProportion;

        public readonly double XScaleProportion;
        public readonly double YScaleProportion;

        public readonly double XOffsetProportion;
        public readonly double YOffsetProportion;

        public ExhaustiveSearch RoughOptimizer;

        public DownhillSimplex Optimizer;

        public VisIRImageMatcher Matcher;

        /// <summary>
        /// Half-widths of the coarse offset search, in IR pixels.
        /// </summary>
        public double MaxSearchXOffset;
        public double MaxSearchYOffset;
        #endregion

        public VisIRCalibration(FtirImage visibleImage, FtirImage irImage, double nominalScaleXY)
        {
            Matcher = new VisIRImageMatcher(visibleImage, irImage, nominalScaleXY);

            RoughOptimizer = new ExhaustiveSearch(
                (parameters) =>
                {                   
                    double diff = Matcher.EvaluateParameterEstimate(0, nominalScaleXY, nominalScaleXY, parameters[0], parameters[1]);
                    // Folds the difference around 1, so differences of 0.2 and 1.8 both give 0.2;
                    // a match against a negative-looking IR image, whose difference is near 2,
                    // scores like a good match near 0.
                    return 1 - Math.Abs(1 - diff);
                });

            // Takes 15% of the larger of the IR width and the visible width in IR pixels. With an
            // IR width of 100, a visible width of 800 and a scale of 8, both are 15, so the range
            // is ±15 and the third argument is min(20, 7.5) = 7.5.
            MaxSearchXOffset = Math.Max(.15 * irImage.LengthX, .15 * visibleImage.LengthX / nominalScaleXY);
            RoughOptimizer.AddParameter(-MaxSearchXOffset, MaxSearchXOffset, Math.Min(irImage.LengthX * .2, MaxSearchXOffset/2));

            MaxSearchYOffset = Math.Max(.15 * irImage.LengthY, .15 * visibleImage.LengthY / nominalScaleXY);
            RoughOptimizer.AddParameter(-MaxSearchYOffset, MaxSearchYOffset, Math.Min(irImage.LengthY * .2, MaxSearchYOffset/2));

            double[] bestParameters = RoughOptimizer.Optimize();
            var roughOffsetX = bestParameters[0];
            var roughOffsetY = bestParameters[1];

            // Determine if image is possibly inverted by comparing the most likely diff
            // to 2 less the worst diff. If the diff is more than 2, its not an obvious/simple inverse,
            // but its a pretty good clue.
            if (Matcher.BestEstimatedDifference > 2 - Matcher.WorstEsimatedDifference)
            {
                // A new matcher on the negated IR image also starts with fresh best and worst
                // differences.
                Matcher = new VisIRImageMatcher(visibleImage, -irImage, nominalScaleXY);
                IsInverted = true;
            }
            // The lambda reads the Matcher field on each call, so it uses the replacement matcher
            // when inversion was detected. Parameter order here must match the argument order of
            // EvaluateParameterEstimate.
            Optimizer = new DownhillSimplex(
                (parameters) =>
                {
                    var f = Matcher.EvaluateParameterEstimate(parameters[0], parameters[1], parameters[2], parameters[3], parameters[4]);
                    return f;
                }, true);

            // ±10 degrees, expressed in radians.
            double searchRange = 10 * Math.PI / 180;
            Optimizer.AddParameter(-searchRange, searchRange, 7.8125e-05);

            // Both scales share the same ±15% band around the nominal scale but are fitted
            // independently.
            double minScale = nominalScaleXY * .85;
            double maxScale = nominalScaleXY * 1.15;
            Optimizer.AddParameter(minScale, maxScale, nominalScaleXY * 0.0001);
            Optimizer.AddParameter(minScale, maxScale, nominalScaleXY * 0.0001);

            // The fine offset window extends ±20% of the IR image size around the coarse result.
            double offsetSearchAdjustmentX = irImage.LengthX * 0.2;
            Optimizer.AddParameter(roughOffsetX - offsetSearchAdjustmentX, roughOffsetX + offsetSearchAdjustmentX, 0.01);

            double offsetSearchAdjustmentY = irImage.LengthY * 0.2;
            Optimizer.AddParameter(roughOffsetY - offsetSearchAdjustmentY, roughOffsetY + offsetSearchAdjustmentY, 0.01);

            double[] parameters = Optimizer.Optimize();

            Angle = parameters[0];
            AngleProportion = ParameterProportion(Angle, -searchRange, searchRange);

            XScale = parameters[1];
            XScaleProportion = ParameterProportion(XScale, minScale, maxScale);

            YScale = parameters[2];
            YScaleProportion = ParameterProportion(YScale, minScale, maxScale);

            XOffset = parameters[3];
            XOffsetProportion = ParameterProportion(XOffset, roughOffsetX - offsetSearchAdjustmentX, roughOffsetX + offsetSearchAdjustmentX);

            YOffset = parameters[4];
            YOffsetProportion = ParameterProportion(YOffset, roughOffsetY - offsetSearchAdjustmentY, roughOffsetY + offsetSearchAdjustmentY);

            // The simplex objective is the raw pattern difference, so a lower difference gives a
            // higher Correlation.
            Correlation = 1 - Optimizer.BestObjectiveValueFound;
        }

        #region Helpers
        /// <summary>
        /// Maps a value linearly onto its range: a value of 9.2 in the range 8 to 10 gives 0.6. A
        /// zero-width range divides by zero and gives infinity or NaN.
        /// </summary>
        private static double ParameterProportion(double value, double min, double max)
        {
            return (value - min) / (max - min);
        }
        #endregion
    }
}
