/*
 * Locates peaks in wavenumber ranges of a spectrum, attaches peak objects to that spectrum, and
 * measures resolution as peak width at half height. WorkoutPeaks finds the highest point in each
 * range and places a peak there with symmetric bounds. PutPeakOnTheSpectrum places a peak with
 * explicit bounds and baseline ends. CalculateResolution combines these with a straight baseline
 * drawn through averaged levels between the first two and the last two peaks, and it needs
 * mResolutionReport set, with at least two ranges, before it is called.
 */
using System;
using System.Drawing;
using Peltetec.Arithmetic;
using WinIRPro;
using Peltetec.FTIR.TalkToResPro;
using Peltetec.FTIR.PerformanceValidationTest.Properties;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    public abstract class NominalPeaks : PerformanceValidationMeasurement
    {
        public const int cResolutionSpread = 1; // The result is in WaveNumbers, not number of indices

        /// <summary>
        /// A derived test must assign this before CalculateResolution, which reads its ranges and
        /// writes the spectrum data into it.
        /// </summary>
        protected ResolutionTestReport mResolutionReport = null;

        /// <summary>
        /// Creates a peak at the designated position and spread value, without baseline edge points.
        /// </summary>
        /// <param name="spectrum">Spectrum in which peaks are to be created</param>
        /// <param name="peakXinWavenumbers">X value where the Peaks are to be synthesized</param>
        /// <param name="strPeakName">Name of the peak</param>
        /// <param name="definingPeakMethod">Defining method of the signal point</param>
        /// <param name="spread">Distance ( in wavenumbers ) of the bounds from the peak center</param>
        /// <returns>Resultant peak created for the spectrum at given location</returns>
        protected IPeakPoint PutPeakOnTheSpectrumNoEdgePoints( ISpectrum spectrum, double peakXinWavenumbers, string strPeakName, int definingPeakMethod, double spread )
        {
            IPeaks peaks = (IPeaks)spectrum.Peaks( null );
            IPeak peak = (IPeak)peaks.Add( peakXinWavenumbers );
            peak.Name = strPeakName;
            peak.Mode = (int)PeakMode.Gaussian;
            peak.BaselineType = (int)PeakBaselineType.Linear;

            // The bounds are symmetric about the peak's center; for example, center 1601 with
            // spread 1 gives 1600 to 1602.
            IPeakPoint signalPoint = (IPeakPoint)peak.get_GetPoint( (object)PeakGetPoint.Signal );
            signalPoint.DefiningMethod = definingPeakMethod;
            signalPoint.UpperBound = peak.Center + spread;
            signalPoint.LowerBound = peak.Center - spread;

            return signalPoint;
        }

        protected IPeakPoint PutPeakOnTheSpectrum( ISpectrum spectrum, double peakXinWavenumbers, string strName, PeakPointDefiningMethod pointDefinitionMethod, double lowerBound, double upperBound )
        {
            IPeaks peaks = (IPeaks)spectrum.Peaks( null );
            IPeak peak = (IPeak)peaks.Add( peakXinWavenumbers );
            // A null name keeps whatever name the new peak already has.
            if ( strName != null )
            {
                peak.Name = strName;
            }
            peak.BaselineType = (int)PeakBaselineType.Straight;

            IPeakPoint signalPoint = (IPeakPoint)peak.get_GetPoint( (object)PeakGetPoint.Signal );
            signalPoint.DefiningMethod = (int)pointDefinitionMethod;
            signalPoint.UpperBound = upperBound;
            signalPoint.LowerBound = lowerBound;

            // Both baseline ends are pinned to single wavenumbers, with lower bound equal to
            // upper, at the signal bounds, so the straight baseline runs between the same two
            // points that bound the peak.
            IPeakPoint baselineEnd = (IPeakPoint)peak.get_GetPoint( (object)PeakGetPoint.BaselineRight );
            baselineEnd.LowerBound = upperBound;
            baselineEnd.UpperBound = upperBound;
            baselineEnd.DefiningMethod = (int)PeakPointDefiningMethod.Wavenumber;

            IPeakPoint baselineStart = (IPeakPoint)peak.get_GetPoint( (object)PeakGetPoint.BaselineLeft );
            baselineStart.LowerBound = lowerBound;
            baselineStart.UpperBound = lowerBound;
            baselineStart.DefiningMethod = (int)PeakPointDefiningMethod.Wavenumber;

            return signalPoint;
        }

        protected IPeakPoint[] WorkoutPeaks( string strSampleName, double dblTruncateMax, double dblTruncateMin,
            PointF[] rangesList, ISpectrum spectrum, int definingPeakMethod, double spread )
        {
            IPeakPoint[] retArray = new IPeakPoint[rangesList.Length];

            IYData iyData = (IYData)spectrum.Spectrum;

            int index = 0;

            foreach ( PointF points in rangesList )
            {
                double[] yValues = GetArrayFromYData( iyData, points.X, points.Y );
                // The search starts from the first point, and only a strictly higher value
                // replaces it, so on a tie the point nearest the range start wins.
                double maxY = yValues[0];
                double maxX = points.X;
                int i;

                for ( i = yValues.GetLowerBound( 0 ); i <= yValues.GetUpperBound( 0 ); ++i )
                {
                    if ( yValues[i] > maxY )
                    {
                        maxY = yValues[i];
                        // Index i is turned back into a wavenumber from the range start; for
                        // example, start 1580, PtSep 0.5 and i 6 give 1583.
                        maxX = points.X + i * iyData.PtSep;
                    }
                }

                // The index is incremented before the name is built, so peaks are numbered from 1,
                // giving names such as "name 1" and "name 2".
                retArray[index++] = PutPeakOnTheSpectrumNoEdgePoints( spectrum, maxX, strSampleName + " " + index,
                    definingPeakMethod, spread );
            }

            return retArray;
        }

        protected void AverageYInMiddleThirdOfRegion( double wavenumber1, double wavenumber2, IYData iy, out double midX, out double midY )
        {
            double[] yvalues = GetArrayFromYData( iy, wavenumber1, wavenumber2 );
            // Averages the middle third of the region. With 61 points, offset is 10 and midIndex
            // is 30, so the 20 values at indices 20 to 39 are averaged. With fewer than six points
            // nothing is summed and midY becomes NaN from 0/0.
            int offset = yvalues.Length / 6;
            int midIndex = yvalues.Length / 2;
            midY = 0;
            int count = 0;

            for ( int repeat = midIndex - offset; repeat < midIndex + offset; ++repeat )
            {
                ++count;
                midY += yvalues[repeat];
            }

            midY /= count;

            double likelyMid = ( wavenumber1 + wavenumber2 ) / 2;
            // midX is the midpoint snapped to the nearest multiple of PtSep; for example, 1000 and
            // 1003 with PtSep 2 give 1001.5, then 500.75, which rounds to 501, giving 1002.
            int placeInArray = (int)Math.Round( likelyMid / iy.PtSep );
            midX = placeInArray * iy.PtSep;
        }

        protected double[] CalculateResolution( string strSampleName )
        {
            double[] retValues = new double[mResolutionReport.Resolution.Ranges.Length];
            ISpectrum currentSpect = mStdDoc.GetSpectra( strSampleName );
            IYData yData = (IYData)currentSpect.Spectrum;
            IPeakPoint[] peakPts = WorkoutPeaks( strSampleName, mResolutionReport.Resolution.RangeMaximum, mResolutionReport.Resolution.RangeMinimum,
                mResolutionReport.Resolution.Ranges, currentSpect, 1, cResolutionSpread );

            double minX, minY, maxX, maxY;

            // Baseline anchors come from the first pair and the last pair of peaks, so Ranges
            // needs at least two entries.
            AverageYInMiddleThirdOfRegion( peakPts[0].X, peakPts[1].X, yData, out minX, out minY );
            AverageYInMiddleThirdOfRegion( peakPts[peakPts.Length - 2].X, peakPts[peakPts.Length - 1].X, yData, out maxX, out maxY );

            mResolutionReport.SpectArray = WrappedBCStdDoc.GetArrayFromYData( yData );
            mResolutionReport.PointSeparation = yData.PtSep;
            mResolutionReport.StartWavenumber = yData.StartPt;
            double m, b;

            // Line through the two anchors, passed to FullWidthHalfHeight as the baseline under
            // every peak.
            Geometric.LinearCoefficients( minX, minY, maxX, maxY, out m, out b );

            int count = 0;

            try
            {
                foreach ( PointF p in mResolutionReport.Resolution.Ranges )
                {
                    double[] destinationArray = GetArrayFromYData( yData, p.X, p.Y );
                    // The width comes back in array points; for example, a width of 3 points at
                    // PtSep 0.5 becomes 1.5 wavenumbers.
                    double halfWidth = Geometric.FullWidthHalfHeight( destinationArray, m, b, peakPts[count].X, yData.get_Value( peakPts[count].X ) );
                    // convert x2-x1 from index to pt seperation so that Peakvalue 0 and 1 dont correspond to their indices
                    retValues[count] = halfWidth * yData.PtSep;
                    ++count;
                }
            }
            catch ( Exception ex )
            {
                logger.ErrorException( "Resolution:CalcResolution()", ex );
                throw;
            }
            return retValues;
        }
    }
}
