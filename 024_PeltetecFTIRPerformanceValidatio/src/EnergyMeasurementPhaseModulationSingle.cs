/*
 * Runs the phase-modulation energy test as one repeat of an aggregated test. ClearReport builds a
 * fresh report whose subtitle comes from the repeat settings. Collect runs a sample scan and a
 * background on each pass and saves the document to the results file. Calculate and
 * CalculateReportResults turn any exception from the base class into a failed report instead of
 * letting it escape. RepeatMethod must be assigned before ResultsFileName is called, and before
 * ClearReport if a subtitle is wanted.
 */
using System;
using System.Collections.Generic;
using Peltetec.FTIR.TalkToResPro;
using Peltetec.FTIR.PerformanceValidationTest.Properties;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    public class EnergyMeasurementPhaseModulationSingle : EnergyMeasurement, IAggregatableTest
    {
        #region Constructor

        public EnergyMeasurementPhaseModulationSingle()
            : base("", new EnergyTestPhaseModulationReport())
        {
            mTestName = "EnergyTestPhaseModulation";
            mTreeNodeText = "Phase Modulation";
            // Stays null until the first Collect pass assigns the document taken from the program.
            mPMStdDoc = null;
        }

        #endregion

        #region ClearReport

        public override void ClearReport()
        {
            // Each call discards the previous report and its results. The subtitle is only filled
            // once repeat settings have been assigned.
            mBaseReport = new EnergyTestPhaseModulationtStepScanReport();

            if (mRepeatMethod != null)
            {
                // All three keys must exist in the repeat settings or a KeyNotFoundException is
                // thrown. For example, a Speed of "5HZ" gives "Scan=5Hz".
                mBaseReport.ReportSubtitle = "Scan=" + mRepeatMethod["Speed"].Replace("HZ", "Hz"); 
                mBaseReport.ReportSubtitle += ", PMFreq=" + mRepeatMethod["Phase Modulation Frequency"].Replace("HZ", "Hz");
                mBaseReport.ReportSubtitle += ", PMAmp=" + mRepeatMethod["Phase Modulation Amplitude"];
            }
        }

        #endregion

        #region Collect

        /// <summary>
        /// Replaced on every Collect pass with the document the program holds after the scan.
        /// </summary>
        private WinIRPro.BCStdDoc mPMStdDoc;
        protected override void Collect()
        {
            try
            {                
                // The counter starts at 1 so spectrum names end in the pass number, e.g. the
                // second pass ends in "2".
                for (int i = 1; i <= Report.NumberOfScans; i++)
                {
                    if (mStopTest == false)
                    {                                              
                        if (!mStopTest)
                        {
                            DelayBeforeRun();
                            mStdDoc.Scan(mScan);
                            // The scanned document is closed, and the program's current document
                            // is loaded back into mStdDoc, so the background and renaming below
                            // act on that loaded document.
                            mStdDoc.CloseDoc(false, null);
                            mPMStdDoc = (WinIRPro.BCStdDoc)TalkToResProFactory.talkToResPro.WirpExe.Document();
                            mStdDoc.LoadDoc(mPMStdDoc);

                            if (!mStopTest)
                            {
                                WinIRPro.ISpectrum spec = mStdDoc.Spectrum;
                                spec.Name = Resources.OneHundredPercentLine + " " + mShortOrLong + i;
                                
                            }
                        }
                        // Runs whenever the pass began, even if a stop was requested during the
                        // sample scan. Only the renaming checks the flag.
                        DelayBeforeRun();
                        mStdDoc.Background(mScan, "CURRENT");

                        if (!mStopTest)
                        {
                            WinIRPro.ISpectrum spec = mStdDoc.Spectrum;
                            spec.Name = Resources.Background + " " + mShortOrLong + i;
                        }

                        // Saved on every pass to the same path built by ResultsFileName, so the
                        // file holds the state after the latest pass.
                        mStdDoc.Save(GetBSPFolder + "\\" + ResultsFileName(), true);
                        
                    }
                }
            }
            catch (Exception e)
            {
                // Logged and rethrown so the caller still sees the collection failure.
                logger.ErrorException("DoCollect", e);
                throw;
            }
        }
        #endregion

        #region PostCollect
        /// <summary>
        /// Left empty so the base post-collect save writes nothing. Collect has already saved the
        /// file.
        /// </summary>
        protected override void PostCollectSaveBSP()
        {
        }

        protected override void PostCollect()
        {
            base.PostCollect();
        }
        #endregion

        #region Calculation
        /// <summary>
        /// ReportPassed becomes true only if base.Calculate returns normally. Any exception marks
        /// the report failed instead of propagating.
        /// </summary>
        protected override void Calculate()
        {    
            try
            {
                base.Calculate();
                
                mBaseReport.ReportPassed = true;
            }
            catch (Exception)
            {   
                mBaseReport.ReportPassed = false;
            }       
        }

        /// <summary>
        /// An exception from the base result calculation fails the report rather than stopping the
        /// run.
        /// </summary>
        public override void CalculateReportResults()
        {                      
            try
            {
                base.CalculateReportResults();                
            }
            catch (Exception)
            {
                mBaseReport.ReportPassed = false;
            }
        }

        protected override void SaveBSP(string strDirectory)
        {
        }

        /// <summary>
        /// Appends every repeat-setting value, in dictionary enumeration order, to the test name.
        /// For example, "EnergyTestPhaseModulation" with values "5HZ" and "1HZ" gives
        /// "EnergyTestPhaseModulation5HZ1HZ" plus the BSP extension. A null mRepeatMethod throws.
        /// </summary>
        public override string ResultsFileName()
        {
            string fileName = TestName;

            foreach (KeyValuePair<string, string> kvp in mRepeatMethod)
            {
                fileName = fileName + kvp.Value;
            }

            fileName = fileName + BSP_FILE_EXT;
            return fileName;
        }
        #endregion

        #region Report
        public EnergyTestPhaseModulationReport Report
        {
            get { return (EnergyTestPhaseModulationReport)mBaseReport; }
        }

        #endregion

        #region RepeatMethod

        public Dictionary<string, string> RepeatMethod
        {
            set { mRepeatMethod = value; }
        }
        #endregion

        #region GetReportText

        /// <summary>
        /// The fixed key selects the phase-modulation report template.
        /// </summary>
        public override string GetReportText(string reportType)
        {
            return mBaseReport.GetReportText("EnergyTestPhaseModulation", reportType);
        }
        #endregion
    }
}
