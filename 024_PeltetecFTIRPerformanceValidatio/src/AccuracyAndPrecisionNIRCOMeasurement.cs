/*
 * Measures near-infrared wavenumber accuracy, precision and resolution from water bands, reusing
 * the CO test's structure but replacing its collection and calculation. Collect takes a background
 * scan and a sample scan with the compartment empty. For each scan, Calculate locates peak maxima
 * inside the configured ranges, sets shared baseline windows and measures full width at half
 * height. It then registers the peaks on the spectrum through the WinIRPro peak interfaces and
 * keeps the refined centers. Finally it averages the widths into the resolution report and writes
 * each band's mean center and spread across scans into the band results.
 */
namespace Peltetec.FTIR.PerformanceValidationTest
{
    using System;
    using System.Text;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections.Generic;

    using Peltetec.Arithmetic;
    using Peltetec.FTIR.TalkToResPro;

    using WinIRPro;
    using VerifyUserWrapper;

    public class AccuracyAndPrecisionNIRCOMeasurement : AccuracyAndPrecisionCOMeasurement
    {
        public AccuracyAndPrecisionNIRCOMeasurement()
        {
            mTestName = "AccuracyAndPrecisionTestNIR";
            mTreeNodeText = Peltetec.FTIR.PerformanceValidationTest.Properties.Resources.WaveNumerandPrecisionNIRCOTest;
        }

        public override void ClearReport()
        {
            // Uses a different report type and spec node from the MIR CO test; the resolution
            // report gets its own node and subtitle.
            mBaseReport = new AccuracyAndPrecisionNIRTestReport( new AccuracyAndPrecisionNIRCOSpecification(),
                Peltetec.FTIR.PerformanceValidationTest.Properties.Resources.ReportNameAccyPrecisionNIRCO );

            mResolutionReport = new ResolutionTestReport("AccuracyAndPrecisionCONIR", "Accuracy And Precision (NIR)");
        }

        protected override void Collect()
        {
            try
            {
                // Only an empty-compartment prompt comes before the background and sample scans,
                // which run back to back. Failures are logged and rethrown so the caller still
                // sees them.
                DoPrompt(EmptySampleCompartmentMessage());

                DoBackgroundScan();
                DoSampleScan();
            }
            catch (System.Exception e)
            {
                logger.ErrorException("DoCollect", e);
                throw;
            }
        }

        protected override string NameCell(int groupnumber)
        {
            // VB6 string indexes start at 1
            groupnumber++;
            return "H2O " + groupnumber;
        }

        protected override void PostCollect()
        {
            try
            {
                // Errors are logged at debug level and rethrown; no prompt follows the calculation
                // here.
                Calculate();
            }
            catch (Exception e)
            {
                logger.Debug("AccuracyAndPrecisionNIRCOMeasurement.PostCollect()", e);
                throw;
            }
        }

        protected override void Calculate()
        {
            // Does not call base.Calculate; all accuracy and precision numbers come from the band
            // loop at the end of this method.
            foreach (ResolutionResult rr in mResolutionReport.ReportList)
            {
                rr.mResult = (TestDouble)0;
            }

            List<peakData[]> accumulatePeakPositions = new List<peakData[]>();

            for (int i = 0; i < mNumberofScans; i++)
            {
                // One peakData array per scan, sized from the nominal peak count. The list keeps a
                // reference to the array, so values written into it later in this iteration are
                // what the statistics read.
                peakData[] peaks = new peakData[mResolutionReport.Resolution.NominalPeaks.Length];
                accumulatePeakPositions.Add(peaks);

                // Spectra in the document are numbered from 1, hence i + 1.
                ISpectrum spectrum = (ISpectrum)mStdDoc.GetSpectra(i + 1);

                IYData iy = (IYData)spectrum.Spectrum;

                SetPeakPositions(peaks, iy);

                SetBaseLinePositions(peaks);

                // Order matters here. Baselines must be set before CalculateResolution, which
                // fills leftEdge and rightEdge. AddPeaksToSpectrum needs those edges and then
                // overwrites each center with the position read back from the spectrum.
                double[] resultArray = CalculateResolution(spectrum, peaks);

                AddPeaksToSpectrum(spectrum, peaks);

                // The loop bound is ReportList.Count, so resultArray, which has one slot per
                // configured range, must have at least that many entries.
                for (int rrIndex = 0; rrIndex < mResolutionReport.ReportList.Count; rrIndex++)
                {
                    mResolutionReport.ReportList[rrIndex].mResult = mResolutionReport.ReportList[rrIndex].mResult.Value + resultArray[rrIndex];
                }
            }

            foreach (ResolutionResult rr in mResolutionReport.ReportList)
            {
                rr.mResult = (rr.mResult.Value / mNumberofScans);
            }

            // For each band, the centers from all scans form one sample. For example, centers of
            // 7306.2, 7306.4 and 7306.3 give an actual wavenumber of 7306.3. The first scan's
            // array length sets the band count, so COBandResults must have at least that many
            // entries.
            for (int band = 0; band < accumulatePeakPositions[0].Length; band++)
            {
                double[] centers = new double[mNumberofScans];
                for (int scan = 0; scan < mNumberofScans; scan++)
                {
                    centers[scan] = accumulatePeakPositions[scan][band].center;
                }
                Statistical peakStats = new Statistical(centers);
                Report.COBandResults[band].ActualWavenumber = peakStats.Average;
                Report.COBandResults[band].StdDevPeakPositions = peakStats.StandardDeviation;
            }
        }

        /// <summary>
        /// Peak i is searched only inside range i. The range's X is the start of the extracted
        /// sub-array, so the index chosen by Arrays.IndexOfMax converts to a wavenumber by stepping
        /// PtSep from X. For example, X = 7300, PtSep = 0.5 and index 6 give a center of 7303.
        /// </summary>
        private void SetPeakPositions(peakData[] peaks, IYData iy)
        {
            for (int peakIndex = 0; peakIndex < peaks.Length; peakIndex++)
            {
                PointF range = mResolutionReport.Resolution.Ranges[peakIndex];

                double[] subArray = PerformanceValidationMeasurement.GetArrayFromYData(iy, range.X, range.Y);

                int whichElement = Arrays.IndexOfMax(subArray);

                peaks[peakIndex].center = range.X + whichElement * iy.PtSep;
            }
        }

        /// <summary>
        /// Needs at least two peaks. Each window is the middle third between two neighbouring
        /// centers: first peaks at 100 and 106 give a window from 102 to 104. The window from the
        /// first pair goes into every peak's right-baseline fields and the window from the last
        /// pair into every peak's left-baseline fields, so all peaks share the same two windows.
        /// </summary>
        private void SetBaseLinePositions(peakData[] peaks)
        {
            double peakSpacing = peaks[1].center - peaks[0].center;
            double baseLineSpacing = peaks[peaks.Length - 1].center - peaks[peaks.Length - 2].center;

            // left baseline section
            double llower = peaks[0].center + peakSpacing * 1.0 / 3.0;
            double lupper = peaks[0].center + peakSpacing * 2.0 / 3.0;

            double rlower = peaks[peaks.Length - 2].center + baseLineSpacing * 1.0 / 3.0;
            double rupper = peaks[peaks.Length - 2].center + baseLineSpacing * 2.0 / 3.0;

            for (int peakIndex = 0; peakIndex < peaks.Length; peakIndex++)
            {
                peaks[peakIndex].rightBaselineLower = llower;
                peaks[peakIndex].rightBaselineUpper = lupper;
                peaks[peakIndex].leftBaselineLower = rlower;
                peaks[peakIndex].leftBaselineUpper = rupper;
            }
        }

        /// <summary>
        /// Being a struct, its fields change in place only when written through peaks[index];
        /// editing a copied element leaves the array unchanged. center comes from SetPeakPositions
        /// and is later refined, the baseline fields come from SetBaseLinePositions, and the edges
        /// come from CalculateResolution.
        /// </summary>
        private struct peakData
        {
            public double center;
            public double leftBaselineLower;
            public double leftBaselineUpper;
            public double rightBaselineLower;
            public double rightBaselineUpper;
            public double leftEdge;
            public double rightEdge;
        }

        private void AddPeaksToSpectrum(ISpectrum spectrum, peakData[] peaks)
        {
            // Adds a measure-mode peak at each stored center, named after the spectrum and the
            // peak index.
            IPeaks spectrumPeaks = (IPeaks)spectrum.Peaks(null);

            for (int peakIndex = 0; peakIndex < peaks.Length; peakIndex++)
            {
                IPeak peak = (IPeak)spectrumPeaks.Add(peaks[peakIndex].center);
                peak.Name = spectrum.Name + " - " + peakIndex;
                peak.Mode = (int)WinIRPro.IR_PEAK_MODE.IR_PEAK_MODE_MEASURE;

                IPeakPoint peakPoint = (IPeakPoint)peak.get_GetPoint(WinIRPro.PeakGetPoint.PeakPointCenter);
                peakPoint.DefiningMethod = (int)WinIRPro.PEAK_POINT_DEFINING_METHOD.PEAK_POINT_DEFINING_METHOD_PICKED;

                // The feet use the shared baseline windows as user ranges. The left and right
                // points are pinned to the half-height edge wavenumbers by giving them equal lower
                // and upper bounds.
                IPeakPoint loPeakPoint = (IPeakPoint)peak.get_GetPoint(WinIRPro.PeakGetPoint.PeakPointLeftFoot);
                loPeakPoint.DefiningMethod = (int)WinIRPro.PEAK_POINT_DEFINING_METHOD.PEAK_POINT_DEFINING_METHOD_USER_RANGE;
                loPeakPoint.LowerBound = peaks[peakIndex].leftBaselineLower;
                loPeakPoint.UpperBound = peaks[peakIndex].leftBaselineUpper;

                IPeakPoint roPeakPoint = (IPeakPoint)peak.get_GetPoint(WinIRPro.PeakGetPoint.PeakPointRightFoot);
                roPeakPoint.DefiningMethod = (int)WinIRPro.PEAK_POINT_DEFINING_METHOD.PEAK_POINT_DEFINING_METHOD_USER_RANGE;
                roPeakPoint.LowerBound = peaks[peakIndex].rightBaselineLower;
                roPeakPoint.UpperBound = peaks[peakIndex].rightBaselineUpper;

                IPeakPoint leftFoot = (IPeakPoint)peak.get_GetPoint(WinIRPro.PeakGetPoint.PeakPointLeft);
                leftFoot.DefiningMethod = (int)WinIRPro.PEAK_POINT_DEFINING_METHOD.PEAK_POINT_DEFINING_METHOD_USER_WAVELENGTH;
                leftFoot.LowerBound = peaks[peakIndex].leftEdge;
                leftFoot.UpperBound = peaks[peakIndex].leftEdge;

                IPeakPoint rightFoot = (IPeakPoint)peak.get_GetPoint(WinIRPro.PeakGetPoint.PeakPointRight);
                rightFoot.DefiningMethod = (int)WinIRPro.PEAK_POINT_DEFINING_METHOD.PEAK_POINT_DEFINING_METHOD_USER_WAVELENGTH;
                rightFoot.LowerBound = peaks[peakIndex].rightEdge;
                rightFoot.UpperBound = peaks[peakIndex].rightEdge;

                // The center point is read again after every point is configured, and its X
                // replaces the stored center. The statistics therefore use this value rather than
                // the raw maximum.
                peakPoint = (IPeakPoint)peak.get_GetPoint(WinIRPro.PeakGetPoint.PeakPointCenter);
                peaks[peakIndex].center = peakPoint.X;
            }
        }

        private double[] CalculateResolution(ISpectrum spectrum, peakData[] peaks)
        {
            // Has one slot per configured range, while the loop below fills only peaks.Length of
            // them.
            double[] resolution = new double[mResolutionReport.Resolution.Ranges.Length];

            // this routine measures only a single scanset

            IYData iy = (IYData)spectrum.Spectrum;

            double ll_peakpos = peaks[0].center;
            double lr_peakpos = peaks[1].center;
            double rl_peakpos = peaks[peaks.Length - 2].center;
            double rr_peakpos = peaks[peaks.Length - 1].center;

            double lbaseleft_y;
            double lbaseright_y;
            // Two y-values between the first two peaks and two between the last two feed one
            // straight baseline that spans all peaks.
            AverageYInMiddleThirdOfRegion(ll_peakpos, lr_peakpos, iy, out lbaseleft_y, out lbaseright_y);

            double rbaseleft_y;
            double rbaseright_y;
            AverageYInMiddleThirdOfRegion(rl_peakpos, rr_peakpos, iy, out rbaseleft_y, out rbaseright_y);

            // These are overwritten on each scan, so the graph drawn later shows the last scan's
            // spectrum.
            mResolutionReport.SpectArray = WrappedBCStdDoc.GetArrayFromYData(iy);
            mResolutionReport.PointSeparation = iy.PtSep;
            mResolutionReport.StartWavenumber = iy.StartPt;

            double baselineslope;
            double baselineintercept;
            Geometric.LinearCoefficients(lbaseleft_y, lbaseright_y, rbaseleft_y, rbaseright_y,
                                         out baselineslope, out baselineintercept);

            try
            {
                for (int rangeIndex = 0; rangeIndex < peaks.Length; rangeIndex++)
                {
                    PointF range = mResolutionReport.Resolution.Ranges[rangeIndex];

                    double ascendingHalfwayX;
                    double descendingHalfwayX;

                    double[] subArray = PerformanceValidationMeasurement.GetArrayFromYData(iy, range.X, range.Y);

                    // Crossings come back as indexes into subArray, so they convert to wavenumbers
                    // from range.X just like the peak positions. The ascending crossing is stored
                    // as rightEdge and the descending one as leftEdge, and the width in points
                    // times PtSep gives the resolution.
                    double result = AccuracyAndPrecisionNIRCOMeasurement.FullWidthHalfHeight(subArray, baselineslope, baselineintercept,
                    peaks[rangeIndex].center, iy.get_Value(peaks[rangeIndex].center), out ascendingHalfwayX, out descendingHalfwayX);
                    
                    peaks[rangeIndex].rightEdge = range.X + ( ascendingHalfwayX ) * iy.PtSep;
                    peaks[rangeIndex].leftEdge = range.X + ( descendingHalfwayX ) * iy.PtSep;
                    
                    resolution[rangeIndex] = result * iy.PtSep;
                }
            }
            catch (Exception e)
            {
                logger.ErrorException("Resolution:CalcResolution()", e);
                throw;
            }

            return resolution;
        }

        /// <summary>
        /// The half height is the midpoint between the peak and the baseline evaluated at peakX:
        /// peakY 1.0 with baseline 0.2 gives 0.6. Geometric.TransectionXValues returns where
        /// myArray crosses that level on each side, and the result is their difference. For
        /// example, 13.8 − 10.2 = 3.6 points, which the caller scales by PtSep.
        /// </summary>
        public static double FullWidthHalfHeight(double[] myArray,
            double baselineSlope, double baselineIntercept,
            double peakX, double peakY,
            out double ascendingHalfwayX, out double descendingHalfwayX)
        {
            double baseline = peakX * baselineSlope + baselineIntercept;

            double halfway = peakY - (peakY - baseline) / 2;

            Geometric.TransectionXValues(myArray, halfway, peakX, peakY, out ascendingHalfwayX, out descendingHalfwayX);

            return descendingHalfwayX - ascendingHalfwayX;
        }

        public override string GetReportText(string reportType)
        {
            // Uses the NIR template names in place of the CO ones.
            return mBaseReport.GetReportText("AccuracyAndPrecisionNIR", reportType) +
                mResolutionReport.GetReportText("ResolutionNIR", reportType);
        }

        public override string GetReportSummary()
        {
            StringBuilder sb = new StringBuilder();
            string resultFormat = "<tr><td>%Title%</td><td>%Pass%</td></tr>";

            // Same three-row layout as the CO summary, with NIR titles.
            sb.AppendLine(resultFormat);
            sb.Replace("%Title%", "Wavenumber Resolution (NIR)");
            sb.Replace("%Pass%", mResolutionReport.ReportPassed.ToString());

            sb.AppendLine(resultFormat);
            sb.Replace("%Title%", "Wavenumber Accuracy (NIR)");
            sb.Replace("%Pass%", Report.OverallAccuracyPass().ToString());

            sb.AppendLine(resultFormat);
            sb.Replace("%Title%", "Wavenumber Precision (NIR)");
            sb.Replace("%Pass%", Report.OverallPrecisionPass().ToString());

            return sb.ToString();
        }
    }
}
