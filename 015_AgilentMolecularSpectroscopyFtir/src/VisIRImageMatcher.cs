/*
 * Scores how well a candidate rotation, scale pair and offset lay an IR image over a visible
 * image. The constructor expands the visible image by an integer factor and records both image
 * centres. Each EvaluateParameterEstimate call maps every IR pixel into the expanded visible image
 * and sums a box of visible pixels around that point. The IR and visible values are paired and
 * passed to a Correlator, which gives a pattern difference. Each scored call also widens the
 * lowest and highest difference seen, which a caller reads after a search, and stores the
 * resampled visible image.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.MolecularSpectroscopy.FtirOpticsCalibration;
using DalriVio.Drift;

namespace Agilent.MolecularSpectroscopy.FtirOpticsCalibration
{
    public class VisIRImageMatcher
    {
        #region Private data
        private readonly FtirImage _visibleImage;

        private readonly FtirImage _irImage;

        /// <summary>
        /// Integer expansion factor, ceil(8 / nominal scale): a scale of 2.5 gives 4, and a scale
        /// of 8 gives 1.
        /// </summary>
        private readonly int _upScale;

        private readonly Vector2 _visibleCentre;

        private readonly Vector2 _irCentre;

        /// <summary>
        /// Infinite starting values let the first scored difference set both best and worst.
        /// </summary>
        private double bestEstimatedDifference = double.PositiveInfinity;

        private double worstEsimatedDifference = double.NegativeInfinity;
        #endregion

        #region Public data
        /// <summary>
        /// Receives one image for each call that scores at least 3 pixels; nothing here clears it.
        /// </summary>
        public List<FtirImage> DebugImages = new List<FtirImage>();
        #endregion

        #region Constructor
        public VisIRImageMatcher(FtirImage visibleImage, FtirImage irImage, double nominalScaleXY)
        {
            _upScale = (int)Math.Ceiling(8 / nominalScaleXY);
            _visibleImage = visibleImage.GetExpandedImage(_upScale);
            _irImage = irImage;
            _visibleCentre = _visibleImage.ImageCentre;
            _irCentre = _irImage.ImageCentre;
        }
        #endregion

        #region Properties
        public double BestEstimatedDifference
        {
            get { return bestEstimatedDifference; }
        }

        public double WorstEsimatedDifference
        {
            get { return worstEsimatedDifference; }
        }
        #endregion

        #region Public Methods
        public double EvaluateParameterEstimate(double angle, double scaleX, double scaleY, double offsetX, double offsetY)
        {
            // Scales are passed as reciprocals and the transform is inverted, then multiplied by
            // _upScale so that its output is in expanded visible pixels.
            var t = new Transform2(angle, 1 / scaleX, 1 / scaleY).GetInverse().Scale(_upScale);
            var irOffsetVector = new Vector2(offsetX, offsetY);

            // Get the visible image center in the transformed space
            var transformedVisibleCenter = t.TransformPoint(-_irCentre - irOffsetVector) + _visibleCentre;

            // Figure out how large the window is in the visible image
            var visibleWindowSize = t.TransformPoint(new Vector2(1, 1)) - t.TransformPoint(new Vector2(0, 0));
            // Half the footprint of one IR pixel in the visible image. A footprint of 8.4 gives 4,
            // so the box spans 9 columns.
            var visibleXRange = (int)Math.Round(visibleWindowSize.X / 2);
            var visibleYRange = (int)Math.Round(visibleWindowSize.Y / 2);

            // Only pixels whose box fits inside the visible image are written here.
            var pixelByPixelVisibleData = new FtirImage(_irImage.LengthX, _irImage.LengthY);
            var irPixels = new List<double>();
            var visPixels = new List<double>();
            for (int irRow = 0; irRow < _irImage.LengthY; ++irRow)
            {
                for (int irColumn = 0; irColumn < _irImage.LengthX; ++irColumn)
                {
                    var irX = irColumn;
                    var irY = irRow;

                    // Maps this IR pixel index into the visible image, relative to the shifted
                    // visible centre.
                    var visibleCenter = t.TransformPoint(new Vector2(irX, irY)) + transformedVisibleCenter;

                    var visibleCenterX = (int)Math.Round(visibleCenter.X);
                    var visibleCenterY = (int)Math.Round(visibleCenter.Y);

                    // Pixels whose box would cross a visible-image edge are skipped in both lists,
                    // which keeps irPixels and visPixels paired index by index.
                    if (visibleCenterX - visibleXRange >= 0
                        && visibleCenterX + visibleXRange < _visibleImage.LengthX
                        && visibleCenterY - visibleYRange >= 0
                        && visibleCenterY + visibleYRange < _visibleImage.LengthY)
                    {
                        irPixels.Add(_irImage.Data[irRow, irColumn]);
                        // A box sum, not a mean; the box is the same size for every pixel within
                        // one call.
                        var averagedPixel = 0.0;
                        for (int visibleRow = visibleCenterY - visibleYRange; visibleRow <= visibleCenterY + visibleYRange; ++visibleRow)
                        {
                            for (int visibleColumn = visibleCenterX - visibleXRange; visibleColumn <= visibleCenterX + visibleXRange; ++visibleColumn)
                            {
                                averagedPixel += _visibleImage.Data[visibleRow, visibleColumn];
                            }
                        }

                        visPixels.Add(averagedPixel);
                        pixelByPixelVisibleData.Data[irRow, irColumn] = averagedPixel;
                    }
                }
            }

            // With fewer than 3 overlapping pixels the call returns 2 and leaves best, worst and
            // DebugImages unchanged.
            if (irPixels.Count < 3) return 2;
            DebugImages.Add(pixelByPixelVisibleData);
            var correlator = new Correlator(new UniformWindowFunction());
            var difference = correlator.PatternDifference(irPixels.ToArray(), visPixels.ToArray());
            // These track the extremes over every scored call on this instance, not just the
            // current search.
            bestEstimatedDifference = Math.Min(BestEstimatedDifference, difference);
            worstEsimatedDifference = Math.Max(WorstEsimatedDifference, difference);

            return difference;
        }
        #endregion
    }
}
