/*
 * Shared collection and analysis for the energy tests: each subclass supplies a suffix and a
 * report object, and this class does the rest. Collect loops over the report's scan count, taking
 * a background scan and then a sample scan on each pass and naming both with the suffix and a
 * 1-based index. Calculate looks those spectra up again by the same names, so the naming in the
 * two methods must stay in step. The first pair also feeds the shape, drift and interferogram
 * figures, every pair adds RMS and peak-to-peak noise, and CalculateReportResults then asks the
 * report for pass/fail.
 */
using System;
using System.Text;
using System.Threading;
using Peltetec.FTIR.Arithmetic;
using Peltetec.FTIR.PerformanceValidationTest.Properties;
using Peltetec.FTIR.TalkToResPro;
using WinIRPro;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    /// <summary>
    /// collect the data for Energy tests
    /// </summary>
    public abstract class EnergyMeasurement : PerformanceValidationMeasurement
    {

        /// <summary>
        /// The suffix is added to spectrum names, the method file name and the results file name;
        /// for example, suffix "Short" and scan 1 give spectrum names ending in "Short1".
        /// </summary>
        protected string mShortOrLong;
        /// <summary>
        /// When this is true, DelayBeforeRun pauses before every background scan and every sample
        /// scan.
        /// </summary>
        protected bool IsDelayBeforeRun;

        /// <summary>
        /// ctor
        /// </summary>
        public EnergyMeasurement(string shortOrLong, EnergyTestReport mainReport)
            : base()
        {
            mShortOrLong = shortOrLong;
            // The report passed in becomes the base report that the Report property casts back;
            // the subclasses' ClearReport methods replace it with a new instance.
            mBaseReport = mainReport;
        }

         /// <summary>
        /// we need a delay before scans on a motorized system, e.g., IRMicroscope
        /// </summary>
        protected void DelayBeforeRun()
        {
            if (IsDelayBeforeRun)
            {
                // The delay length, in seconds, is read from the application settings.
                Thread.Sleep(TimeSpan.FromSeconds(Settings.Default.Microscope_Delay_Before_Scan));
            }
        }

        /// <summary>
        /// return the specialized report object
        /// </summary>
        public EnergyTestReport Report { get { return (EnergyTestReport)mBaseReport; } }

        #region base methods

        protected override string GetMethodName()
        {
            // The name is built as test name + model file-name form + suffix + method extension,
            // so each suffix gets its own method file.
            StringBuilder methodName = new StringBuilder(TestName);
            methodName.Append(ModelAsFileName());
            methodName.Append(mShortOrLong);
            methodName.Append(METHOD_EXT);
            return methodName.ToString();
        }

        /// <summary>
        /// Stores the interferogram points on the report together with the voltage derived from
        /// them; any failure is logged and rethrown.
        /// </summary>
        internal static void GetIgram(ISpectrum spectrum, EnergyTestReport shortOrLong)
        {
            try
            {
                IYData igram = (IYData)spectrum.IGram();
                shortOrLong.IgramSpectArray = WrappedBCStdDoc.GetArrayFromYData(igram);
                shortOrLong.IGramVoltage = FTIRMath.IgramVoltage(shortOrLong.IgramSpectArray);
            }
            catch (Exception exp)
            {
                logger.ErrorException("GetIgram", exp);
                throw;
            }
        }

        public override string ResultsFileName()
        {
            // For example, test name "EnergyTest" with suffix "Long" gives "EnergyTestLong"
            // followed by the results extension.
            return TestName + mShortOrLong + BSP_FILE_EXT;
        }

        protected override void Collect()
        {
            try
            {
                // Scans are numbered from 1 so that the names match the 1-based index that
                // Calculate rebuilds from i + 1.
                for (int i = 1; i <= Report.NumberOfScans; i++)
                {
                    // After a stop request the loop keeps counting to the end, but each remaining
                    // pass does no scanning.
                    if (!mStopTest)
                    {
                        DelayBeforeRun();
                        // get the background
                        mStdDoc.Background(mScan, "CURRENT", WrappedBCStdDoc.Synchronous.Yes);
                        ISpectrum spec;
                        // This is checked after the background scan because a stop during that
                        // scan leaves the document's current spectrum unnamed.
                        if (!mStopTest)
                        {
                            spec = mStdDoc.Spectrum;
                            spec.Name = Resources.Background + " " + mShortOrLong + i;
                        }
                        // get the spectrum
                        if (!mStopTest)
                        {
                            // delay before getting the spectrum
                            DelayBeforeRun();
                            mStdDoc.Scan(mScan, WrappedBCStdDoc.Synchronous.Yes);
                            if (!mStopTest)
                            {
                                spec = mStdDoc.Spectrum;
                                spec.Name = Resources.OneHundredPercentLine + " " + mShortOrLong + i;
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                logger.ErrorException("DoCollect", exp);
                throw;
            }
        }

        protected override void PostCollect()
        {
            Calculate();
        }

        protected override void Calculate()
        {
            // The first sample scan's name serves as a marker; if it is missing, for example after
            // loading a file with no spectra, the report is dropped, and CalculateReportResults
            // handles that by checking for null.
            if (!mStdDoc.HasSpectra(Resources.OneHundredPercentLine + " " + mShortOrLong + 1))
            {
                mBaseReport = null;
                logger.Error("Loaded a file with no spectra - report will fail to show " + mShortOrLong + " test");
                return;
            }
            // i is the 0-based slot in RMS and PeakToPeak, while j is the 1-based suffix used in
            // the spectrum names.
            for (int i = 0; i < Report.NumberOfScans; i++)
            {
                string j = (i + 1).ToString();
                string transmissionScanName = Resources.OneHundredPercentLine + " " + mShortOrLong + j;
                ISpectrum transmissionSpectrum = mStdDoc.GetSpectra(transmissionScanName);
                ISpectrum background = mStdDoc.GetSpectra(Resources.Background + " " + mShortOrLong + j);
                if (i == 0)
                {
                    // do shape on the first set
                    CalcShape(background, Report);
                    // Drift and the interferogram are taken from the sample scan, whereas the
                    // shape above is taken from the background.
                    CalcDrift(transmissionSpectrum, Report);
                    GetIgram(transmissionSpectrum, Report);
                }
                // Noise is measured only between the specification's SNR window limits.
                double[] spectArray = GetArrayFromSpectrum(transmissionSpectrum, Report.Specification.SnrWindowMin, Report.Specification.SnrWindowMax);
                Report.RMS[i].Result = FTIRMath.RMSPercent(spectArray);
                Report.RMS[i].Title = transmissionScanName;
                Report.PeakToPeak[i].Result = FTIRMath.PeakToPeakPercent(spectArray);
                Report.PeakToPeak[i].Title = transmissionScanName;
            }
        }

        public override void CalculateReportResults()
        {
            try
            {
                if (Report != null)
                {
                    Report.CalcPassFail();
                }
            }
            catch (Exception exp)
            {
                logger.ErrorException("Report", exp);
                throw;
            }
        }

        private static void CalcDrift(ISpectrum spectrum, EnergyTestReport shortOrLong)
        {
            try
            {
                IYData spectrumY = (IYData)spectrum.Spectrum;
                // The x start is StartPt times PtSep; for example, start point 100 with a spacing
                // of 2 gives 200. That value and the spacing are passed to the drift calculation.
                shortOrLong.DriftOneMin = FTIRMath.Drift(WrappedBCStdDoc.GetArrayFromYData(spectrumY), spectrumY.StartPt * spectrumY.PtSep, spectrumY.PtSep, 4000.0, 50);
            }
            catch (Exception exp)
            {
                logger.ErrorException("CalcDrift", exp);
                throw;
            }
        }

        /// <summary>
        /// Supplies the x positions that CalcShape uses; subclasses can override them for another
        /// spectral range, as the NIR variant does.
        /// </summary>
        protected virtual void GetShapeParameters(out double first, out double second, out double third, out double fourth, out double fifth)
        {
            first = 4000.00;
            second = 2000.00;
            third = 2000.00;
            fourth = 1000.00;
            fifth = 150.00;
        }

        private void CalcShape(ISpectrum spectrum, EnergyTestReport shortOrLong)
        {
            try
            {
                IYData spectrumY = (IYData)spectrum.Spectrum;

                double firstPoint, secondPoint, thirdPoint, fourthPoint, fifthPoint;
                GetShapeParameters(out firstPoint, out secondPoint, out thirdPoint, out fourthPoint, out fifthPoint);

                // With the default parameters this takes the ratio of the values at 4000 and 2000.
                shortOrLong.EnergyShape6000_4000 = FTIRMath.RatioTwoPointsInSpectrum(GetArrayFromSpectrum(spectrum), spectrumY.StartPt * spectrumY.PtSep, spectrumY.PtSep, firstPoint, secondPoint);
                // With the default parameters this takes the ratio of the values at 1000 and 150.
                shortOrLong.EnergyShape4000_1000 = FTIRMath.RatioTwoPointsInSpectrum(GetArrayFromSpectrum(spectrum), spectrumY.StartPt * spectrumY.PtSep, spectrumY.PtSep, fourthPoint, fifthPoint);
                // Relates the value at the fifth position to the maximum of the background
                // spectrum.
                shortOrLong.EnergyShape150_Max = FTIRMath.RatioPointToMaxInSpectrum(GetArrayFromSpectrum(spectrum), spectrumY.StartPt * spectrumY.PtSep, spectrumY.PtSep, fifthPoint);
            }
            catch (Exception exp)
            {
                logger.ErrorException("CalcShape", exp);
                throw;
            }
        }

        public override string GetReportText(string reportType)
        {
            // Every energy variant uses the "EnergyTest" report text key, whatever its suffix.
            return mBaseReport.GetReportText("EnergyTest", reportType);
        }

        #endregion base methods

    }
}
