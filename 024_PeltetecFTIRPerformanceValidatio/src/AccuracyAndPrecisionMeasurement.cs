/*
 * Measures where the reference peaks fall in each specified range, and how much that position
 * varies, over several sample scans. Calculate takes the sample spectra from the shared document
 * and places a coarse peak in each range through WorkoutPeaks. It then refines each peak by
 * finding where both flanks cross a level set from the peak value, and bounds the peak at those
 * crossings. The refined positions, one per range per scan, are averaged and their standard
 * deviation is written to the report's band results, so the report and the collected document must
 * both exist before Calculate runs.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

using Peltetec.Arithmetic;
using Peltetec.FTIR.TalkToResPro;

using Peltetec.FTIR.PerformanceValidationTest.Properties;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    public abstract class AccuracyAndPrecisionMeasurement : BackgroundAndPolyCollects
    {
        /// <summary>
        /// Sample spectra for the current Calculate pass; the list is cleared and refilled at the
        /// start of each pass, so nothing carries over between runs.
        /// </summary>
        private readonly List<WinIRPro.ISpectrum> mHPLSpectra = new List<WinIRPro.ISpectrum>();

        public AccuracyAndPrecisionMeasurement()
        {
            // Number of sample scans DoSampleScan takes, and so the number of positions averaged
            // for each range.
            mNumberofScans = 3;
        }

        /// <summary>
        /// Passed to WorkoutPeaks as the spread, so each coarse peak's signal bounds sit this far
        /// on either side of its center.
        /// </summary>
        protected abstract double HalfPeakWidthAtBaseline { get; }

        protected AccuracyAndPrecisionSpecification Specification
        {
            get { return Report.Specification; }
        }

        public AccuracyAndPrecisionTestReport Report
        {
            // The cast succeeds only if the derived test has stored an
            // AccuracyAndPrecisionTestReport in mBaseReport; otherwise it throws
            // InvalidCastException.
            get { return (AccuracyAndPrecisionTestReport)mBaseReport; }
        }

        public ResolutionTestReport theResolutionReport
        {
            get { return mResolutionReport; }
        }

        public List<PointF> MakeXYDataPoints( double[] YPoints, int NPtsOnXAxis, int XStartPt, double XPtSep )
        {
            List<PointF> DataPointList = new List<PointF>();

            try
            {
                for ( int ptNum = 0; ptNum < NPtsOnXAxis; ptNum++ )
                {
                    PointF Point = new PointF();

                    // X values step evenly from XStartPt: with XStartPt 400 and XPtSep 2 the first
                    // three points get X = 400, 402, 404.
                    double XValue = XStartPt + ptNum * XPtSep;
                    Point.X = Convert.ToSingle( XValue );

                    Point.Y = Convert.ToSingle( YPoints[ptNum] );
                    DataPointList.Add( Point );
                }

            }
            catch ( Exception ex )
            {
                // If YPoints holds fewer than NPtsOnXAxis values, indexing fails, the error is
                // logged, and the points built so far are returned.
                logger.ErrorException( "MakeXYDataPoints", ex );
            }
            return DataPointList;
        }

        protected override string NameBackground()
        {
            return Resources.Background;
        }

        protected override void Calculate()
        {
            try
            {
                mHPLSpectra.Clear();
                int i;

                // Takes spectra numbered 1 through Count()-1, which is one fewer spectrum than the
                // document holds.
                for ( i = 0; i < mStdDoc.Count() - 1; ++i )
                {
                    mHPLSpectra.Add( mStdDoc.GetSpectra( i + 1 ) );
                }

                int length = Report.Specification.Ranges.Length;

                // Jagged array indexed [range][scan]; each row later yields one average and one
                // standard deviation.
                double[][] firstFrequencyArray = new double[length][];

                for ( int innerarray = 0; innerarray < length; ++innerarray )
                {
                    firstFrequencyArray[innerarray] = new double[mHPLSpectra.Count];
                }

                for ( int index = 0; index < mHPLSpectra.Count; ++index )
                {
                    // Selects the spectrum being processed, since index+1 is the same number it
                    // was fetched with.
                    mStdDoc.Select( index + 1 );
                    WinIRPro.ISpectrum spectrum = mHPLSpectra[index];

                    WinIRPro.IYData iyData = (WinIRPro.IYData)spectrum.Spectrum;

                    WinIRPro.IPeakPoint[] peakPts = WorkoutPeaks(
                        mHPLSpectra[index].Name, Report.Specification.RangeMaximum,
                        Report.Specification.RangeMinimum, Report.Specification.Ranges, spectrum, 1,
                        HalfPeakWidthAtBaseline );

                    for ( i = 0; i < length; ++i )
                    {
                        try
                        {
                            // Full Y array of the spectrum, which the index-based crossing search
                            // and the interpolation below read.
                            double[] destinationArray = WrappedBCStdDoc.GetArrayFromYData( iyData );

                            int startIndex;
                            int endIndex;

                            // Level at which the peak's flanks are measured. A positive peak value
                            // is multiplied by three quarters, so 0.8 gives 0.6. A zero or
                            // negative value is divided by 0.75, so -0.3 gives -0.4.
                            double halfHeight = iyData.get_Value( peakPts[i].X );
                            if ( halfHeight > 0 )
                            {
                                halfHeight *= 0.75;
                            }
                            else
                            {
                                halfHeight /= 0.75;
                            } 
                            
                            // The range's wavenumber ends become array indices by dividing by
                            // PtSep and subtracting StartPt; the call returns the indices where
                            // the spectrum crosses the level on each side of the peak.
                            Geometric.TransectionXValues( destinationArray, halfHeight,
                              peakPts[i].X, iyData.get_Value( peakPts[i].X ), (int)( Report.Specification.Ranges[i].X / iyData.PtSep - iyData.StartPt ), (int)(Report.Specification.Ranges[i].Y/iyData.PtSep - iyData.StartPt), out startIndex, out endIndex );

                            double m;
                            double b;
                            // Interpolates linearly between the crossing index and the next point,
                            // with x = (index + StartPt) * PtSep, and solves y = m x + b for the
                            // level. For example, points (1000, 0.2) and (1002, 0.6) with level
                            // 0.4 give m = 0.2, b = -199.8 and x = 1001.
                            Geometric.LinearCoefficients( ( startIndex + iyData.StartPt ) * iyData.PtSep, destinationArray[startIndex], ( startIndex + 1 + iyData.StartPt ) * iyData.PtSep, destinationArray[startIndex + 1], out m, out b );
                            double firstHalfOfRange = ( halfHeight - b ) / m;

                            Geometric.LinearCoefficients( ( endIndex + iyData.StartPt ) * iyData.PtSep, destinationArray[endIndex], ( endIndex + 1 + iyData.StartPt ) * iyData.PtSep, destinationArray[endIndex + 1], out m, out b );
                            double secondHalfOfRange = ( halfHeight - b ) / m;

                            // The two interpolated crossings become the peak's bounds, and the
                            // peak's X is the refined position. Its name joins the scan and range
                            // numbers, for example 2-0.
                            WinIRPro.IPeakPoint currentPeak = PutPeakOnTheSpectrum( spectrum, peakPts[i].X, index + "-" + i, WinIRPro.PeakPointDefiningMethod.UpperAndLowerBounds, firstHalfOfRange, secondHalfOfRange );

                            firstFrequencyArray[i][index] = currentPeak.X;
                        }
                        catch ( HalfHeightException ex )
                        {
                            logger.Debug( "Calculate(): There is problem calculating TransectionXValues for: " + peakPts[i].X, ex );
                            // A failed crossing, like any other error, ends the calculation so
                            // that no 0 is averaged in with the other scans.
                            throw;
                        }
                        catch ( Exception e )
                        {
                            logger.Debug( "Calculate:", e );
                            throw;
                        }

                    }
                }

                // One result per range: the mean over scans becomes ActualWavenumber and the
                // standard deviation becomes StdDevPeakPositions. COBandResults needs at least as
                // many entries as Ranges.
                for ( int sampleNumber = 0; sampleNumber < length; sampleNumber++ )
                {
                    Statistical s = new Statistical( firstFrequencyArray[sampleNumber] );
                    Report.COBandResults[sampleNumber].ActualWavenumber = s.Average;
                    Report.COBandResults[sampleNumber].StdDevPeakPositions = s.StandardDeviation;
                }
            }
            catch ( Exception ex )
            {
                // Any failure is logged and rethrown, so no averaged results are written for this
                // pass.
                logger.ErrorException( "MakeXYDataPoints", ex );
                throw;
            }
        }
    }
}
