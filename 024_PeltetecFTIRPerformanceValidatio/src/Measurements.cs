/*
 * Keeps one instance of each measurement type declared below, runs the ones marked for a cycle,
 * and turns their results into the standard report and, in factory mode, a numbered factory data
 * set. A caller sets selections and then calls SetExpectedRuntimeForTests, which also fills the
 * selected list; RunSelectedTests walks that list in construction order, and StopScan can halt a
 * run from outside. After a run, or after TryReprocess of saved data, MakeNewReport hands the
 * selected list to a ReportWriter. For factory reports it switches the selected tests into factory
 * mode, copies their values into fixed numbered slots of FactoryData and builds a second report.
 * TransferReportClasses copies the same slots, plus the report objects of eligible tests, onto a
 * PerformanceValidationReport; a small ICanProcess checker decides which tests are eligible.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NLog;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    public class Measurements
    {
        /// <summary>
        /// Typed handles to the same objects stored in BigBoffoListOfMeasurements. The constructor
        /// assigns each one in the same expression that adds it to the list, so code here reaches a
        /// specific test through its field and reaches all tests through the list.
        /// </summary>
        public SBFringesMeasurement mFringesTest;
        public EnergyMeasurementShort mEnergyTestShort;
        public EnergyMeasurementNIRShort mEnergyTestNIRShort;
        public EnergyMeasurementMCTShort mEnergyTestMCTShort;
        public EnergyMeasurementLong mEnergyTestLong;
        public EnergyMeasurementATR mEnergyTestATR;
        public SpikesMeasurement mSpikesTest;
        public BlockedBeamMeasurement mBlockedBeamTest;
        public ShortTermStabilityMeasurement mShortTermStabilityTest;
        public ShortTermStabilityNIRMeasurement mShortTermStabilityNIRTest;
        public ShortTermStabilityMCTMeasurement mShortTermStabilityMCTTest;
        public LongTermStabilityMeasurements mLongTermStabilityTest;
        public ASTMCollectMeasurement mASTMTest;
        public AccuracyAndPrecisionCOMeasurement mAccuracyAndPrecisionCOTest;
        public AccuracyAndPrecisionNIRCOMeasurement mAccuracyAndPrecisionNIRTest;
        public AccuracyAndPrecisionPolyMeasurement mAccuracyAndPrecisionPolyTest;
        public ASTMReferenceMeasurement mASTMReferenceMeasurement;
        public MicroscopeEnergyMeasurementReflectShort mMicroscopeReflectionShort;
        public MicroscopeEnergyMeasurementReflectLong mMicroscopeReflectionLong;
        public MicroscopeEnergyMeasurementTransShort mMicroscopeTransmissionShort;
        public MicroscopeEnergyMeasurementTransLong mMicroscopeTransmissionLong;
        public ImagingEnergyMeasurementReflLong mImagingEnergyMeasurementReflLong;
        public ImagingEnergyMeasurementReflShort mImagingEnergyMeasurementReflShort;
        public ImagingEnergyMeasurementTransLong mImagingEnergyMeasurementTransLong;
        public ImagingEnergyMeasurementTransShort mImagingEnergyMeasurementTransShort;
        /// <summary>
        /// Shared NLog logger under the PerformanceValidation name. RunSelectedTests logs at fatal
        /// level and swallows the exception; the transfer and reprocess methods log at error level
        /// and then rethrow.
        /// </summary>
        private static readonly Logger logger = LogManager.GetLogger("PerformanceValidation");
        /// <summary>
        /// Exposes the flag StopScan sets. It stays true until the finally block of
        /// RunSelectedTests clears it, so a stop requested outside a run stays visible until the
        /// next run ends. ClearReports resets the per-measurement stop flags but not this one.
        /// </summary>
        public bool Stop
        {
            get { return mStopMeasurement; }
        }

        /// <summary>
        /// Holds the total computed by SetExpectedRuntimeForTests or
        /// SetExpectedRuntimeForReference. The setter lets a caller overwrite it, and nothing in
        /// this class lowers it while a run is in progress.
        /// </summary>
        public TimeSpan RemainingRuntime
        {
            get { return mexpectedRuntime; }
            set { mexpectedRuntime = value; }
        }

        /// <summary>
        /// Measurements chosen for the current cycle, in the same order as
        /// BigBoffoListOfMeasurements. FillSelectedMeasurementsList or TryReprocess fills it, and
        /// RunSelectedTests rebuilds it. The Find methods, ChangeFactoryMode and the ReportWriter
        /// read it, and MakeNewReport hands the writer a reference to this same list object.
        /// </summary>
        private readonly List<PerformanceValidationMeasurement> mSelectedMeasurements = new List<PerformanceValidationMeasurement>();
        /// <summary>
        /// Master list of every measurement created in the constructor. Its insertion order fixes
        /// the order in which tests run and the order in which the Find methods consult them, and
        /// so decides whose serial number or model name wins. The initialize, clear, stop, refresh
        /// and spec-visibility loops cover this whole list whatever is selected.
        /// </summary>
        public readonly List<PerformanceValidationMeasurement> BigBoffoListOfMeasurements = new List<PerformanceValidationMeasurement>();
        // tests which are new and used to test the parallel test each update.
        public TestAggregator<ShortTermStabilityStepMeasurementSingle, ShortTermStabilityReport> mShortTermStabilityStepTest;
        /// <summary>
        /// Aggregators that each hold several single runs. Their Reports arrays are scanned by
        /// ReportSubtitle when factory data is written, and the constructor applies SetRepeats to
        /// them after initialization.
        /// </summary>
        public TestAggregator<EnergyMeasurementStepScanSingle, EnergyTestStepScanReport> mEnergyMeasurementStepScan;
        public TestAggregator<EnergyMeasurementPhaseModulationSingle, EnergyTestPhaseModulationReport> mPhaseModulation;

        /// <summary>
        /// Backing value for RemainingRuntime. It stays a zero TimeSpan until one of the
        /// SetExpectedRuntime methods runs.
        /// </summary>
        private TimeSpan mexpectedRuntime;
        /// <summary>
        /// Set by StopScan and cleared only in the finally block of RunSelectedTests.
        /// </summary>
        private bool mStopMeasurement;
        /// <summary>
        /// Current-task text while RunSelectedTests runs a measurement: the CurrentTask resource
        /// followed by that measurement's StatusText. It is reset to null once the measurement
        /// returns, so if Run throws, the failing task's text stays in place.
        /// </summary>
        public string mStatusText;
        /// <summary>
        /// Read only by UsesSampleHolder here. When true, selecting either the poly accuracy test
        /// or the ASTM collect test counts as needing the sample holder.
        /// </summary>
        public bool NoPolyFlipper;

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this reads as (poly selected and
        /// NoPolyFlipper) or (ASTM selected and NoPolyFlipper) or CO selected or NIR selected.
        /// Example: with only the poly test selected, the result equals NoPolyFlipper. Selecting
        /// the CO or NIR accuracy test makes it true whatever NoPolyFlipper holds.
        /// </summary>
        public bool UsesSampleHolder
        {
            get
            {
                return 
                        mAccuracyAndPrecisionPolyTest.IsSelectedToRun && NoPolyFlipper
                    ||  mASTMTest.IsSelectedToRun && NoPolyFlipper
                    ||  mAccuracyAndPrecisionCOTest.IsSelectedToRun 
                    ||  mAccuracyAndPrecisionNIRTest.IsSelectedToRun
                    ;
            }
        }

        /// <summary>
        /// Factory data sink, set once in the constructor. The factory writers insert numbered
        /// results into it, and WriteGeorgeReport writes it to file.
        /// </summary>
        private readonly FactoryData mfactoryData;

        /// <summary>
        /// Creates every measurement, adds each to BigBoffoListOfMeasurements while assigning its
        /// typed field, then initializes them all. The mode argument goes only to SetRepeats of the
        /// three aggregators, after Initialize has run on every measurement.
        /// </summary>
        public Measurements(FactoryData factoryData, bool mode)
        {
            mfactoryData = factoryData;
            // Reloads the persisted application settings from storage before any measurement is
            // created, discarding unsaved in-memory changes.
            Properties.Settings.Default.Reload();

            // The order of these Add calls is both the run order and the lookup order for serial
            // number and model name. Moving a line changes which test runs first and which one
            // supplies those values.
            BigBoffoListOfMeasurements.Add(mFringesTest = new SBFringesMeasurement());
            BigBoffoListOfMeasurements.Add(mEnergyTestShort = new EnergyMeasurementShort());
            BigBoffoListOfMeasurements.Add(mEnergyTestNIRShort = new EnergyMeasurementNIRShort());
            BigBoffoListOfMeasurements.Add(mEnergyTestMCTShort = new EnergyMeasurementMCTShort());
            BigBoffoListOfMeasurements.Add(mEnergyTestLong = new EnergyMeasurementLong());
            BigBoffoListOfMeasurements.Add(mEnergyTestATR = new EnergyMeasurementATR());
            // The aggregators sit among the plain measurements, so in a cycle they run at these
            // positions, between the ATR energy test and the poly accuracy test.
            BigBoffoListOfMeasurements.Add(mEnergyMeasurementStepScan = new TestAggregator<EnergyMeasurementStepScanSingle, EnergyTestStepScanReport>());
            BigBoffoListOfMeasurements.Add(mPhaseModulation = new TestAggregator<EnergyMeasurementPhaseModulationSingle, EnergyTestPhaseModulationReport>());
            BigBoffoListOfMeasurements.Add(mAccuracyAndPrecisionPolyTest = new AccuracyAndPrecisionPolyMeasurement());
            BigBoffoListOfMeasurements.Add(mAccuracyAndPrecisionCOTest = new AccuracyAndPrecisionCOMeasurement());
            BigBoffoListOfMeasurements.Add(mAccuracyAndPrecisionNIRTest = new AccuracyAndPrecisionNIRCOMeasurement());
            BigBoffoListOfMeasurements.Add(mShortTermStabilityTest = new ShortTermStabilityMeasurement());
            BigBoffoListOfMeasurements.Add(mShortTermStabilityNIRTest = new ShortTermStabilityNIRMeasurement());
            BigBoffoListOfMeasurements.Add(mShortTermStabilityMCTTest = new ShortTermStabilityMCTMeasurement());
            BigBoffoListOfMeasurements.Add(mShortTermStabilityStepTest = new TestAggregator<ShortTermStabilityStepMeasurementSingle, ShortTermStabilityReport>());
            BigBoffoListOfMeasurements.Add(mASTMTest = new ASTMCollectMeasurement());
            BigBoffoListOfMeasurements.Add(mASTMReferenceMeasurement = new ASTMReferenceMeasurement());
            BigBoffoListOfMeasurements.Add(mMicroscopeTransmissionShort = new MicroscopeEnergyMeasurementTransShort());
            BigBoffoListOfMeasurements.Add(mMicroscopeTransmissionLong = new MicroscopeEnergyMeasurementTransLong());
            BigBoffoListOfMeasurements.Add(mMicroscopeReflectionShort = new MicroscopeEnergyMeasurementReflectShort());
            BigBoffoListOfMeasurements.Add(mMicroscopeReflectionLong = new MicroscopeEnergyMeasurementReflectLong());
            BigBoffoListOfMeasurements.Add(mSpikesTest = new SpikesMeasurement());
            BigBoffoListOfMeasurements.Add(mBlockedBeamTest = new BlockedBeamMeasurement());
            BigBoffoListOfMeasurements.Add(mImagingEnergyMeasurementReflLong = new ImagingEnergyMeasurementReflLong());
            BigBoffoListOfMeasurements.Add(mImagingEnergyMeasurementReflShort = new ImagingEnergyMeasurementReflShort());
            BigBoffoListOfMeasurements.Add(mImagingEnergyMeasurementTransLong = new ImagingEnergyMeasurementTransLong());
            BigBoffoListOfMeasurements.Add(mImagingEnergyMeasurementTransShort = new ImagingEnergyMeasurementTransShort());
            BigBoffoListOfMeasurements.Add(mLongTermStabilityTest = new LongTermStabilityMeasurements());

            // Every entry, selected or not, is initialized once here; nothing else in this class
            // calls Initialize.
            foreach (PerformanceValidationMeasurement measurement in BigBoffoListOfMeasurements)
            {
                measurement.Initialize();
            }

            // Only the three aggregators take the mode flag; the plain measurements get no
            // equivalent call here.
            mShortTermStabilityStepTest.SetRepeats(mode);
            mEnergyMeasurementStepScan.SetRepeats(mode);
            mPhaseModulation.SetRepeats(mode);

        }

        /// <summary>
        /// Empties every measurement's report and clears its per-test stop flag, so results and
        /// stop requests from an earlier run or reprocess do not carry into the next one.
        /// RunSelectedTests and TryReprocess call it first. It leaves the class-level stop flag
        /// alone.
        /// </summary>
        private void ClearReports()
        {
            foreach (PerformanceValidationMeasurement measurement in BigBoffoListOfMeasurements)
            {
                measurement.ClearReport();
                //reset all flags for all measurements (not necessarily to be run in this cycle)
                measurement.ResetStopScan();
            }

        }

        /// <summary>
        /// Besides the runtime estimate, this is where mSelectedMeasurements is filled for a new
        /// run. RunSelectedTests sees the current selection only if this has been called after the
        /// latest selection change. Example: a wait of 30 seconds plus selected tests of 5 and 2
        /// minutes gives 7 minutes 30 seconds.
        /// </summary>
        internal void SetExpectedRuntimeForTests(UISelections aTestBackgroundWorker)
        {
            FillSelectedMeasurementsList();
            mexpectedRuntime = TimeSpan.FromSeconds(aTestBackgroundWorker.WaitBeforeRunOfMethod);

            foreach (PerformanceValidationMeasurement measurement in mSelectedMeasurements)
            {
                mexpectedRuntime += measurement.HowLongForTest;
            }
        }

        /// <summary>
        /// Rebuilds mSelectedMeasurements from IsSelectedToRun, keeping the order of
        /// BigBoffoListOfMeasurements. With nothing selected the list ends up empty.
        /// </summary>
        private void FillSelectedMeasurementsList()
        {
            if (mSelectedMeasurements != null)
            {
                // Cleared first so that repeated calls do not pile up duplicate entries.
                mSelectedMeasurements.Clear();

                foreach (PerformanceValidationMeasurement measurement in BigBoffoListOfMeasurements)
                {
                    if (measurement.IsSelectedToRun)
                    {
                        mSelectedMeasurements.Add(measurement);
                    }
                }
            }
        }

        // here is where fortuna rolls over you and grinds you under her ponderous wheel
        public string FindMostLikelySerialNumber()
        {
            // Starts from the NotAvailable resource and asks the selected measurements in list
            // order. lvl is passed by ref, so each HasSerialNumber call can change it. The first
            // call that returns true ends the search with its value. If none does, the method
            // returns whatever lvl holds after the last call, which is NotAvailable when the
            // selection is empty.
            string lvl = Properties.Resources.NotAvailable;
            foreach (PerformanceValidationMeasurement measurement in mSelectedMeasurements)
            {
                if (measurement.HasSerialNumber(ref lvl))
                {
                    return lvl; // first one wins
                }
            }
            return lvl;
        }

        // here is where fortuna rolls over you and grinds you under her ponderous wheel
        public string FindMostLikelyModelName()
        {
            // Same search as the serial number lookup, using HasModelName. The first selected
            // measurement that answers true supplies the model name, and an empty selection
            // returns the NotAvailable resource.
            string lvl = Properties.Resources.NotAvailable;
            foreach (PerformanceValidationMeasurement measurement in mSelectedMeasurements)
            {
                if (measurement.HasModelName(ref lvl))
                {
                    return lvl;  // first one wins
                }
            }
            return lvl;
        }

        /// <summary>
        /// Unlike the serial and model lookups, this checks every selected measurement for
        /// agreement. Entries reporting NotAvailable are skipped, the first real version is kept,
        /// and any later different one returns DifferentDataVersionNumbers at once. Example:
        /// NotAvailable, v1, v1 gives v1; v1, NotAvailable, v2 gives DifferentDataVersionNumbers;
        /// no versions at all gives NotAvailable.
        /// </summary>
        public string FindMostLikelyVerNumber()
        {
            string lvl = Properties.Resources.NotAvailable;
            foreach (PerformanceValidationMeasurement measurement in mSelectedMeasurements)
            {
                var ver = measurement.GetVersionNumberFromBSP();
                if (ver != Properties.Resources.NotAvailable)
                {
                    if (lvl == Properties.Resources.NotAvailable) lvl = ver;
                    else
                    {
                        if (lvl != ver)
                        {
                            return Properties.Resources.DifferentDataVersionNumbers;
                        }
                    }
                }
            }
            return lvl;
        }


        /// <summary>
        /// Used when only the ASTM reference measurement runs. The estimate restarts at zero and,
        /// unlike SetExpectedRuntimeForTests, adds no wait time and leaves mSelectedMeasurements
        /// unchanged.
        /// </summary>
        internal void SetExpectedRuntimeForReference()
        {
            mexpectedRuntime = new TimeSpan();
            if (mASTMReferenceMeasurement != null)
            {
                mexpectedRuntime += mASTMReferenceMeasurement.HowLongForTest;
            }
        }

        /// <summary>
        /// Sends the stop call to every measurement, not only the selected ones, so the test
        /// running at that moment receives it whatever the selection. The class flag stays set
        /// until RunSelectedTests ends. ClearReports resets the per-test flags at the start of the
        /// next run or reprocess.
        /// </summary>
        internal void StopScan()
        {
            mStopMeasurement = true;
            foreach (PerformanceValidationMeasurement measurement in BigBoffoListOfMeasurements)
            {
                measurement.StopScan();
            }
        }

        /// <summary>
        /// Fills a fixed set of reports with fake data and recalculates their results, so the
        /// report path can run on data no scan produced. The CO resolution report only gets fake
        /// data, with no recalculation. When WantASTM is true, the ASTM collect test loads its test
        /// BSP and scan and uses its own CalculateAndReport instead.
        /// </summary>
        internal void DoFakeReports(bool WantASTM)
        {
            mEnergyTestShort.Report.ReportTestWithFakeData();
            mEnergyTestShort.CalculateReportResults();
            mMicroscopeTransmissionShort.Report.ReportTestWithFakeData();
            mMicroscopeTransmissionShort.CalculateReportResults();
            mMicroscopeReflectionShort.Report.ReportTestWithFakeData();
            mMicroscopeReflectionShort.CalculateReportResults();
            mShortTermStabilityTest.Report.ReportTestWithFakeData();
            mShortTermStabilityTest.CalculateReportResults();
            mAccuracyAndPrecisionCOTest.Report.ReportTestWithFakeData();
            mAccuracyAndPrecisionCOTest.CalculateReportResults();
            mAccuracyAndPrecisionCOTest.theResolutionReport.ReportTestWithFakeData();
            mAccuracyAndPrecisionPolyTest.Report.ReportTestWithFakeData();
            mAccuracyAndPrecisionPolyTest.CalculateReportResults();
            mLongTermStabilityTest.Report.ReportTestWithFakeData();
            mLongTermStabilityTest.CalculateReportResults();
            if ( WantASTM )
            {
                mASTMTest.LoadBSPForTestingPurposes();
                mASTMTest.LoadScanForTestingPurposes();
                mASTMTest.CalculateAndReport();
            }
        }

        /// <summary>
        /// Sets spec pass/fail visibility on every measurement, then transfers using the selection
        /// as the eligibility rule. Only tests with IsSelectedToRun set reach the factory data and
        /// theReport.
        /// </summary>
        public void TransferReportClasses(PerformanceValidationReport theReport, bool HideSpecPassFail)
        {
            foreach (PerformanceValidationMeasurement measurement in BigBoffoListOfMeasurements)
            {
                measurement.SpecPassFailHidden = HideSpecPassFail;
            }
            TransferReportClasses(new TestIsSelectedToRun(), theReport);
        }

        /// <summary>
        /// Applies the new mode only to the selected measurements and recalculates each one's
        /// results at once, so report values read afterwards reflect that mode. MakeNewReport
        /// switches to true before writing factory data and back to false afterwards.
        /// </summary>
        public void ChangeFactoryMode(bool newFactoryMode)
        {

            foreach (PerformanceValidationMeasurement measurement in mSelectedMeasurements)
            {
                measurement.ChangeMode(newFactoryMode);
                measurement.CalculateReportResults();
            }
        }

        /// <summary>
        /// ReportWriterData from the last RunSelectedTests or TryReprocess call. SetFpaDescription
        /// reads ReportFolder from it, so one of those calls must have set it before factory data
        /// is written.
        /// </summary>
        private ReportWriterData currentReportWriterData;

        /// <summary>
        /// Runs the selection prepared by SetExpectedRuntimeForTests, in list order. The selection
        /// is copied and the live list cleared; each measurement is added back only after its Run
        /// returns. If a Run throws, the loop ends, the exception is logged and not rethrown, and
        /// mSelectedMeasurements holds only the tests that completed. The finally block then
        /// derives model, serial and version from those tests alone.
        /// </summary>
        internal void RunSelectedTests(string resultsDirectory, ReportWriterData reportWriterData, bool polyFlipperChecked)
        {
            currentReportWriterData = reportWriterData;
            ClearReports();
            try
            {

                // The copy is taken before the Clear below. Adding to a List while a foreach walks
                // it throws InvalidOperationException, so the loop iterates this copy, which keeps
                // the original order.
                var toBeDeleted = new List<PerformanceValidationMeasurement>(mSelectedMeasurements);

                if (mSelectedMeasurements != null)
                {
                    mSelectedMeasurements.Clear();

                    // The poly flipper choice reaches only the ASTM collect test, and it is set
                    // before any measurement runs.
                    mASTMTest.PolyFlipperEnabled = polyFlipperChecked;

                    foreach (PerformanceValidationMeasurement measurement in toBeDeleted)
                    {
                        mStatusText = Properties.Resources.CurrentTask + measurement.StatusText;
                        measurement.Run(resultsDirectory);
                        mSelectedMeasurements.Add(measurement);
                        mStatusText = null;
                    }
                }

            }
            catch (Exception e)
            {
                // Logged at fatal level and swallowed, so the caller returns normally after a
                // failed run; the finally block below still runs.
                logger.FatalException("Measurements.RunSelectedTests(): Run SelectedTests failure", e);
            }
            finally
            {
                // Cleared whether the run finished, was stopped or threw, so the next run starts
                // without a pending stop.
                mStopMeasurement = false;
                // Identity fields are filled even after an exception. With no completed tests,
                // each of the three comes back as NotAvailable.
                reportWriterData.InstrumentModel = FindMostLikelyModelName();
                reportWriterData.SerialNumber = FindMostLikelySerialNumber();
                reportWriterData.DataVersionNumber = FindMostLikelyVerNumber();
            }
        }

        /// <summary>
        /// Appends the eight values that follow an energy test's IGramVoltage: three energy shape
        /// ranges, the one-minute drift, and the average and RSD of both the peak-to-peak and the
        /// RMS statistics. With the voltage that makes nine values per energy block, which is why
        /// starting slots 1, 10, 19, 28 and 37 are nine apart. Callers insert the numbered voltage
        /// first.
        /// </summary>
        private void AddTheRestOfTheEnergyTest(EnergyMeasurement energyTest)
        {
            mfactoryData.InsertResult(energyTest.Report.EnergyShape6000_4000);
            mfactoryData.InsertResult(energyTest.Report.EnergyShape4000_1000);
            mfactoryData.InsertResult(energyTest.Report.EnergyShape150_Max);
            mfactoryData.InsertResult(energyTest.Report.DriftOneMin);
            mfactoryData.InsertResult(energyTest.Report.PeakToPeakStatistics.Average); // eeeew, ugly
            mfactoryData.InsertResult(energyTest.Report.PeakToPeakStatistics.RSD); // eeeew, ugly
            mfactoryData.InsertResult(energyTest.Report.RMSStatistics.Average); // eeeew, ugly
            mfactoryData.InsertResult(energyTest.Report.RMSStatistics.RSD); // eeeew, ugly
        }

        /// <summary>
        /// Reads the tab-separated parameter file from the report folder and puts the second field
        /// of each line into consecutive slots starting at startingValue. Example: lines "A\tx",
        /// "B" and "C\ty\tz" put x in slot 190 and y in slot 191; the line without a tab is skipped
        /// and uses no slot. If the file does not exist, nothing is inserted and no error is
        /// raised.
        /// </summary>
        private void SetFpaDescription(int startingValue)
        {
            // The folder comes from currentReportWriterData, which RunSelectedTests or
            // TryReprocess sets; in TryReprocess it is the directory of the reprocessed path.
            string filename = currentReportWriterData.ReportFolder + @"\" + @"Lancer Params.txt";

            if (File.Exists(filename))
            {
                using (StreamReader reader = new StreamReader(filename))
                {
                    try
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            string[] subs = line.Split('\t');
                            // GetLength(0) is the number of fields, so only lines with at least
                            // one tab count.
                            if (subs.GetLength(0) > 1)
                            {
                                mfactoryData.InsertResult(startingValue, subs[1]);
                                startingValue++;
                            }
                        }
                    }
                    finally
                    {
                        reader.Close();
                    }
                }
            }

        }


        /// <summary>
        /// Writes the factory data set for tests with IsSelectedToRun set, placing each test's
        /// values in a fixed block of numbered slots, then writes the file. The slot layout matches
        /// TransferToFactoryData, which asks an ICanProcess checker instead and does not write the
        /// file; a slot moved in one belongs in the other too. MakeNewReport calls this only after
        /// switching the selected tests into factory mode.
        /// </summary>
        private void WriteGeorgeReport()
        {
            // we are going to do this in a specialized way, don't use CanGenerateReport
            try
            {
                // these need to have the fpa description put in front of the block 
                if (mEnergyTestShort.IsSelectedToRun)
                {
                    // Energy blocks: each puts IGramVoltage in its numbered slot, followed by
                    // eight values from AddTheRestOfTheEnergyTest. So 1, 10, 19, 28 and 37 step by
                    // nine, and the next block starts at 46.
                    mfactoryData.InsertResult(1, mEnergyTestShort.Report.IGramVoltage);
                    AddTheRestOfTheEnergyTest(mEnergyTestShort);
                }
                if (mEnergyTestNIRShort.IsSelectedToRun)
                {
                    mfactoryData.InsertResult(10, mEnergyTestNIRShort.Report.IGramVoltage);
                    AddTheRestOfTheEnergyTest(mEnergyTestNIRShort);

                }
                if (mEnergyTestMCTShort.IsSelectedToRun)
                {
                    mfactoryData.InsertResult(19, mEnergyTestMCTShort.Report.IGramVoltage);
                    AddTheRestOfTheEnergyTest(mEnergyTestMCTShort);
                }
                if (mEnergyTestLong.IsSelectedToRun)
                {
                    mfactoryData.InsertResult(28, mEnergyTestLong.Report.IGramVoltage);
                    AddTheRestOfTheEnergyTest(mEnergyTestLong);
                }
                if (mEnergyTestATR.IsSelectedToRun)
                {
                    mfactoryData.InsertResult(37, mEnergyTestATR.Report.IGramVoltage);
                    AddTheRestOfTheEnergyTest(mEnergyTestATR);
                }
                // don't write spike and blocked beam results to the factory data
                // these belong to the next range
                if (mAccuracyAndPrecisionCOTest.IsSelectedToRun)
                {
                    // CO accuracy block: the resolution report's average band width, then the
                    // accuracy differences of three bands, then their peak-position standard
                    // deviations, seven slots from 46 to 52. COBandResults must hold at least
                    // three entries.
                    mfactoryData.InsertResult(46, mAccuracyAndPrecisionCOTest.theResolutionReport.AverageBandWidth);
                    // one change from 08  this is the Accuracy passfail
                    for (int i = 0; i < 3; i++)
                    {
                        mfactoryData.InsertResult(mAccuracyAndPrecisionCOTest.Report.COBandResults[i].AccuracyDifference);
                    }
                    // this is the peak stability passfail
                    for (int i = 0; i < 3; i++)
                    {
                        mfactoryData.InsertResult(mAccuracyAndPrecisionCOTest.Report.COBandResults[i].StdDevPeakPositions);
                    }
                    

                }
                // jump to next range 0, 25, 50, etc.
                if (mAccuracyAndPrecisionPolyTest.IsSelectedToRun)
                {
                    // Poly block: three accuracy differences then three standard deviations, six
                    // slots from 53 to 58. Unlike the CO block, no band width comes first.
                    mfactoryData.InsertResult(53, mAccuracyAndPrecisionPolyTest.Report.COBandResults[0].AccuracyDifference);
                    mfactoryData.InsertResult(mAccuracyAndPrecisionPolyTest.Report.COBandResults[1].AccuracyDifference);
                    mfactoryData.InsertResult(mAccuracyAndPrecisionPolyTest.Report.COBandResults[2].AccuracyDifference);
                    mfactoryData.InsertResult(mAccuracyAndPrecisionPolyTest.Report.COBandResults[0].StdDevPeakPositions);
                    mfactoryData.InsertResult(mAccuracyAndPrecisionPolyTest.Report.COBandResults[1].StdDevPeakPositions);
                    mfactoryData.InsertResult(mAccuracyAndPrecisionPolyTest.Report.COBandResults[2].StdDevPeakPositions);


                }
                
                // jump to 59
                if (mMicroscopeTransmissionShort.IsSelectedToRun)
                {
                    // Microscope energy blocks reuse the nine-slot energy layout at 59, 68, 77 and
                    // 86, ending at 94.
                    mfactoryData.InsertResult(59, mMicroscopeTransmissionShort.Report.IGramVoltage);
                    AddTheRestOfTheEnergyTest(mMicroscopeTransmissionShort);
                }
                if (mMicroscopeTransmissionLong.IsSelectedToRun)
                {
                    mfactoryData.InsertResult(68, mMicroscopeTransmissionLong.Report.IGramVoltage);
                    AddTheRestOfTheEnergyTest(mMicroscopeTransmissionLong);
                }
                if (mMicroscopeReflectionShort.IsSelectedToRun)
                {
                    mfactoryData.InsertResult(77, mMicroscopeReflectionShort.Report.IGramVoltage);
                    AddTheRestOfTheEnergyTest(mMicroscopeReflectionShort);
                }
                if (mMicroscopeReflectionLong.IsSelectedToRun)
                {
                    mfactoryData.InsertResult(86, mMicroscopeReflectionLong.Report.IGramVoltage);
                    AddTheRestOfTheEnergyTest(mMicroscopeReflectionLong);
                }
                if (mShortTermStabilityTest.IsSelectedToRun)
                {
                    // Stability blocks: three results for the standard test in 95 to 97, two for
                    // NIR in 98 and 99, and two for MCT in 100 and 101. mResults needs at least
                    // that many entries.
                    mfactoryData.InsertResult(95, mShortTermStabilityTest.Report.mResults[0]);
                    mfactoryData.InsertResult(mShortTermStabilityTest.Report.mResults[1]);
                    mfactoryData.InsertResult(mShortTermStabilityTest.Report.mResults[2]);
                }
                if (mShortTermStabilityNIRTest.IsSelectedToRun)
                {
                    mfactoryData.InsertResult(98, mShortTermStabilityNIRTest.Report.mResults[0]);
                    mfactoryData.InsertResult(mShortTermStabilityNIRTest.Report.mResults[1]);
                }
                if (mShortTermStabilityMCTTest.IsSelectedToRun)
                {
                    mfactoryData.InsertResult(100, mShortTermStabilityMCTTest.Report.mResults[0]);
                    mfactoryData.InsertResult(mShortTermStabilityMCTTest.Report.mResults[1]);
                }

                if (mLongTermStabilityTest.IsSelectedToRun)
                {
                    // Long-term stability takes the single slot 102. Here the value is the Result
                    // of OLTStabilityResult, while TransferToFactoryData passes OLTStabilityResult
                    // itself into the same slot.
                    mfactoryData.InsertResult(102, mLongTermStabilityTest.Report.OLTStabilityResult.Result);
                }

                if (mAccuracyAndPrecisionNIRTest.IsSelectedToRun)
                {
                    // The NIR accuracy block uses the CO layout: seven slots from 103 to 109.
                    mfactoryData.InsertResult(103, mAccuracyAndPrecisionNIRTest.theResolutionReport.AverageBandWidth);
                    // one change from 08  this is the Accuracy passfail
                    for (int i = 0; i < 3; i++)
                    {
                        mfactoryData.InsertResult(mAccuracyAndPrecisionNIRTest.Report.COBandResults[i].AccuracyDifference);
                    }
                    // this is the peak stability passfail
                    for (int i = 0; i < 3; i++)
                    {
                        mfactoryData.InsertResult(mAccuracyAndPrecisionNIRTest.Report.COBandResults[i].StdDevPeakPositions);
                    }
                    
                }


                // here is the step scan
                if (mEnergyMeasurementStepScan.IsSelectedToRun)
                {
                    // dude, be careful off by 1 isn't just for kindergarten math
                    for (int i = 0; i < mEnergyMeasurementStepScan.Reports.Length; i++)
                    {
                        // Each aggregated report is matched by its exact ReportSubtitle text. A
                        // report with any other subtitle adds nothing, and two reports with the
                        // same subtitle would write the same slots twice. Each speed block has
                        // seven slots, the voltage plus six values, because only the peak-to-peak
                        // and RMS averages are stored, not their RSDs: 800 Hz at 117, then 124,
                        // 131, 138, 145, 152, and 10 Hz at 159.
                        if (mEnergyMeasurementStepScan.Reports[i].ReportSubtitle == "800 Hz scan speed")
                        {
                            mfactoryData.InsertResult(117, mEnergyMeasurementStepScan.Reports[i].IGramVoltage);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape6000_4000);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape4000_1000);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape150_Max);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].DriftOneMin);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].PeakToPeakStatistics.Average);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].RMSStatistics.Average);
                        }
                        if (mEnergyMeasurementStepScan.Reports[i].ReportSubtitle == "400 Hz scan speed")
                        {
                            mfactoryData.InsertResult(124, mEnergyMeasurementStepScan.Reports[i].IGramVoltage);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape6000_4000);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape4000_1000);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape150_Max);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].DriftOneMin);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].PeakToPeakStatistics.Average);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].RMSStatistics.Average);
                        }
                        if (mEnergyMeasurementStepScan.Reports[i].ReportSubtitle == "200 Hz scan speed")
                        {
                            mfactoryData.InsertResult(131, mEnergyMeasurementStepScan.Reports[i].IGramVoltage);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape6000_4000);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape4000_1000);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape150_Max);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].DriftOneMin);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].PeakToPeakStatistics.Average);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].RMSStatistics.Average);
                        }
                        if (mEnergyMeasurementStepScan.Reports[i].ReportSubtitle == "100 Hz scan speed")
                        {
                            mfactoryData.InsertResult(138, mEnergyMeasurementStepScan.Reports[i].IGramVoltage);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape6000_4000);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape4000_1000);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape150_Max);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].DriftOneMin);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].PeakToPeakStatistics.Average);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].RMSStatistics.Average);
                        }
                        if (mEnergyMeasurementStepScan.Reports[i].ReportSubtitle == "50 Hz scan speed")
                        {
                            mfactoryData.InsertResult(145, mEnergyMeasurementStepScan.Reports[i].IGramVoltage);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape6000_4000);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape4000_1000);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape150_Max);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].DriftOneMin);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].PeakToPeakStatistics.Average);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].RMSStatistics.Average);
                        }
                        if (mEnergyMeasurementStepScan.Reports[i].ReportSubtitle == "25 Hz scan speed")
                        {
                            mfactoryData.InsertResult(152, mEnergyMeasurementStepScan.Reports[i].IGramVoltage);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape6000_4000);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape4000_1000);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape150_Max);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].DriftOneMin);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].PeakToPeakStatistics.Average);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].RMSStatistics.Average);
                        }
                        if (mEnergyMeasurementStepScan.Reports[i].ReportSubtitle == "10 Hz scan speed")
                        {
                            mfactoryData.InsertResult(159, mEnergyMeasurementStepScan.Reports[i].IGramVoltage);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape6000_4000);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape4000_1000);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape150_Max);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].DriftOneMin);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].PeakToPeakStatistics.Average);
                            mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].RMSStatistics.Average);
                        }
                    }
                }
 
                if (mPhaseModulation.IsSelectedToRun)
                {
                    // dude, be careful off by 1 isn't just for kindergarten math
                    for (int i = 0; i < mPhaseModulation.Reports.Length; i++)
                    {
                        // Phase modulation blocks have four slots each, the voltage plus three
                        // energy shape ranges, from 166 through 186 in steps of four. The
                        // subtitles must match the aggregator's report subtitles exactly,
                        // including spacing and decimal format.
                        if (mPhaseModulation.Reports[i].ReportSubtitle == "Scan=10Hz, PMFreq=400Hz, PMAmp=0.5")
                        {
                            mfactoryData.InsertResult(166, mPhaseModulation.Reports[i].IGramVoltage);
                            mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape6000_4000);
                            mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape4000_1000);
                            mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape150_Max);

                        }
                        if (mPhaseModulation.Reports[i].ReportSubtitle == "Scan=10Hz, PMFreq=400Hz, PMAmp=1.0")
                        {
                            mfactoryData.InsertResult(170, mPhaseModulation.Reports[i].IGramVoltage);
                            mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape6000_4000);
                            mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape4000_1000);
                            mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape150_Max);

                        }
                        if (mPhaseModulation.Reports[i].ReportSubtitle == "Scan=10Hz, PMFreq=400Hz, PMAmp=1.5")
                        {
                            mfactoryData.InsertResult(174, mPhaseModulation.Reports[i].IGramVoltage);
                            mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape6000_4000);
                            mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape4000_1000);
                            mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape150_Max);

                        }
                        if (mPhaseModulation.Reports[i].ReportSubtitle == "Scan=10Hz, PMFreq=400Hz, PMAmp=2.0")
                        {
                            mfactoryData.InsertResult(178, mPhaseModulation.Reports[i].IGramVoltage);
                            mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape6000_4000);
                            mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape4000_1000);
                            mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape150_Max);

                        }
                        if (mPhaseModulation.Reports[i].ReportSubtitle == "Scan=1Hz, PMFreq=100Hz, PMAmp=2.0")
                        {
                            mfactoryData.InsertResult(182, mPhaseModulation.Reports[i].IGramVoltage);
                            mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape6000_4000);
                            mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape4000_1000);
                            mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape150_Max);

                        }
                        if (mPhaseModulation.Reports[i].ReportSubtitle == "Scan=4S, PMFreq=100Hz, PMAmp=2.0")
                        {
                            mfactoryData.InsertResult(186, mPhaseModulation.Reports[i].IGramVoltage);
                            mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape6000_4000);
                            mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape4000_1000);
                            mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape150_Max);

                        }

                    }
                }

                //fpa title here
                SetFpaDescription(190);

                // The parameter-file values went in from slot 190 just above, whatever the
                // selection, ahead of the imaging blocks. Each imaging block inserts eighteen
                // values: the voltage, EnergyShape6000_4000 twice, the other two shape ranges,
                // drift, four image SNR and RSD averages, and eight curvature, hotspot and tilt
                // values. So 197, 215, 233 and 251 are eighteen apart, ending at 268.
                if (mImagingEnergyMeasurementReflLong.IsSelectedToRun)
                {
                    mfactoryData.InsertResult(197, mImagingEnergyMeasurementReflLong.Report.IGramVoltage);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.EnergyShape6000_4000); 
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.EnergyShape6000_4000);  
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.EnergyShape4000_1000); 
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.EnergyShape150_Max); 
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.DriftOneMin); 
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.ImageAveragePeakToPeakSNR);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.ImageAveragePeakToPeakRSD);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.ImageAverageRMSSNR);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.ImageAverageRMSRSD);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.HorizontalCurvature);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.HorizontalHotspotOffset);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.HorizontalTiltTop);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.HorizontalTiltBottom);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.VerticalCurvature);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.VerticalHotspotOffset);
                     mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.VerticalTiltLeft);
                     mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.VerticalTiltRight);
                }

                if (mImagingEnergyMeasurementReflShort.IsSelectedToRun)
                {
                    mfactoryData.InsertResult(215, mImagingEnergyMeasurementReflShort.Report.IGramVoltage);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.EnergyShape6000_4000); 
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.EnergyShape6000_4000);  
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.EnergyShape4000_1000); 
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.EnergyShape150_Max); 
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.DriftOneMin);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.ImageAveragePeakToPeakSNR);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.ImageAveragePeakToPeakRSD);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.ImageAverageRMSSNR);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.ImageAverageRMSRSD);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.HorizontalCurvature);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.HorizontalHotspotOffset);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.HorizontalTiltTop);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.HorizontalTiltBottom);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.VerticalCurvature);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.VerticalHotspotOffset);
                     mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.VerticalTiltLeft);
                     mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.VerticalTiltRight);
                }

                if (mImagingEnergyMeasurementTransLong.IsSelectedToRun)
                {
                    mfactoryData.InsertResult(233, mImagingEnergyMeasurementTransLong.Report.IGramVoltage);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.EnergyShape6000_4000);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.EnergyShape6000_4000);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.EnergyShape4000_1000);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.EnergyShape150_Max);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.DriftOneMin);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.ImageAveragePeakToPeakSNR);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.ImageAveragePeakToPeakRSD);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.ImageAverageRMSSNR);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.ImageAverageRMSRSD);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.HorizontalCurvature);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.HorizontalHotspotOffset);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.HorizontalTiltTop);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.HorizontalTiltBottom);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.VerticalCurvature);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.VerticalHotspotOffset);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.VerticalTiltLeft);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.VerticalTiltRight);
                }

                if (mImagingEnergyMeasurementTransShort.IsSelectedToRun)
                {
 
                    mfactoryData.InsertResult(251, mImagingEnergyMeasurementTransShort.Report.IGramVoltage);                
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.EnergyShape6000_4000); 
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.EnergyShape6000_4000);          
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.EnergyShape4000_1000);         
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.EnergyShape150_Max);           
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.DriftOneMin);                 
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.ImageAveragePeakToPeakSNR);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.ImageAveragePeakToPeakRSD);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.ImageAverageRMSSNR);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.ImageAverageRMSRSD);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.HorizontalCurvature);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.HorizontalHotspotOffset);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.HorizontalTiltTop);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.HorizontalTiltBottom);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.VerticalCurvature);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.VerticalHotspotOffset);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.VerticalTiltLeft);
                    mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.VerticalTiltRight);
                }

                // here is the step scan short term
                if (mShortTermStabilityStepTest.IsSelectedToRun)
                {
                    // dude, be careful off by 1 isn't just for kindergarten math
                    for (int i = 0; i < mShortTermStabilityStepTest.Reports.Length; i++)
                    {
                        // Only the 200 Hz report of the short-term stability aggregator is stored,
                        // as three results in 269 to 271. Other speeds do not reach the factory
                        // data.
                        if (mShortTermStabilityStepTest.Reports[i].ReportSubtitle == "200 Hz scan speed")
                        {
                            mfactoryData.InsertResult(269, mShortTermStabilityStepTest.Reports[i].mResults[0]);
                            mfactoryData.InsertResult(mShortTermStabilityStepTest.Reports[i].mResults[1]);
                            mfactoryData.InsertResult(mShortTermStabilityStepTest.Reports[i].mResults[2]);
                        }
                    }
                }

            }
            finally
            {
                // Runs even when an insertion above throws, so the file receives whatever was
                // inserted up to that point. The exception still propagates to MakeNewReport
                // afterwards.
                mfactoryData.WriteDataToFile();
            }

        }

        /// <summary>
        /// Same slot layout as WriteGeorgeReport, but the checker decides eligibility and values
        /// are only inserted into mfactoryData, not written to file. The parameter file is read
        /// into the slots from 190 whatever the checker says.
        /// </summary>
        private void TransferToFactoryData(ICanProcess checker)
        {
            if (checker.CanGenerateReport(mEnergyTestShort))
            {
                mfactoryData.InsertResult(1, mEnergyTestShort.Report.IGramVoltage);
                AddTheRestOfTheEnergyTest(mEnergyTestShort);
            }
            if (checker.CanGenerateReport(mEnergyTestNIRShort))
            {
                mfactoryData.InsertResult(10, mEnergyTestNIRShort.Report.IGramVoltage);
                AddTheRestOfTheEnergyTest(mEnergyTestNIRShort);

            }
            if (checker.CanGenerateReport(mEnergyTestMCTShort))
            {
                mfactoryData.InsertResult(19, mEnergyTestMCTShort.Report.IGramVoltage);
                AddTheRestOfTheEnergyTest(mEnergyTestMCTShort);
            }
            if (checker.CanGenerateReport(mEnergyTestLong))
            {
                mfactoryData.InsertResult(28, mEnergyTestLong.Report.IGramVoltage);
                AddTheRestOfTheEnergyTest(mEnergyTestLong);
            }
            if (checker.CanGenerateReport(mEnergyTestATR))
            {
                mfactoryData.InsertResult(37, mEnergyTestATR.Report.IGramVoltage);
                AddTheRestOfTheEnergyTest(mEnergyTestATR);
            }
            // don't write spike and blocked beam results to the factory data
            // these belong to the next range
            if (checker.CanGenerateReport(mAccuracyAndPrecisionCOTest))
            {
                // Seven-slot CO block, 46 to 52, in the same layout as in WriteGeorgeReport.
                mfactoryData.InsertResult(46, mAccuracyAndPrecisionCOTest.theResolutionReport.AverageBandWidth);
                // one change from 08
                for (int i = 0; i < 3; i++)
                {
                    mfactoryData.InsertResult(mAccuracyAndPrecisionCOTest.Report.COBandResults[i].AccuracyDifference);
                }
                for (int i = 0; i < 3; i++)
                {
                    mfactoryData.InsertResult(mAccuracyAndPrecisionCOTest.Report.COBandResults[i].StdDevPeakPositions);
                }

            }
            // jump to next range 0, 25, 50, etc.
            if (checker.CanGenerateReport(mAccuracyAndPrecisionPolyTest))
            {
                mfactoryData.InsertResult(53, mAccuracyAndPrecisionPolyTest.Report.COBandResults[0].AccuracyDifference);
                mfactoryData.InsertResult(mAccuracyAndPrecisionPolyTest.Report.COBandResults[1].AccuracyDifference);
                mfactoryData.InsertResult(mAccuracyAndPrecisionPolyTest.Report.COBandResults[2].AccuracyDifference);
                mfactoryData.InsertResult(mAccuracyAndPrecisionPolyTest.Report.COBandResults[0].StdDevPeakPositions);
                mfactoryData.InsertResult(mAccuracyAndPrecisionPolyTest.Report.COBandResults[1].StdDevPeakPositions);
                mfactoryData.InsertResult(mAccuracyAndPrecisionPolyTest.Report.COBandResults[2].StdDevPeakPositions);


            }

            // jump to 59
            if (checker.CanGenerateReport(mMicroscopeTransmissionShort))
            {
                mfactoryData.InsertResult(59, mMicroscopeTransmissionShort.Report.IGramVoltage);
                AddTheRestOfTheEnergyTest(mMicroscopeTransmissionShort);
            }
            if (checker.CanGenerateReport(mMicroscopeTransmissionLong))
            {
                mfactoryData.InsertResult(68, mMicroscopeTransmissionLong.Report.IGramVoltage);
                AddTheRestOfTheEnergyTest(mMicroscopeTransmissionLong);
            }
            if (checker.CanGenerateReport(mMicroscopeReflectionShort))
            {
                mfactoryData.InsertResult(77, mMicroscopeReflectionShort.Report.IGramVoltage);
                AddTheRestOfTheEnergyTest(mMicroscopeReflectionShort);
            }
            if (checker.CanGenerateReport(mMicroscopeReflectionLong))
            {
                mfactoryData.InsertResult(86, mMicroscopeReflectionLong.Report.IGramVoltage);
                AddTheRestOfTheEnergyTest(mMicroscopeReflectionLong);
            }
            if (checker.CanGenerateReport(mShortTermStabilityTest))
            {
                mfactoryData.InsertResult(95, mShortTermStabilityTest.Report.mResults[0]);
                mfactoryData.InsertResult(mShortTermStabilityTest.Report.mResults[1]);
                mfactoryData.InsertResult(mShortTermStabilityTest.Report.mResults[2]);
            }
            if (checker.CanGenerateReport(mShortTermStabilityNIRTest))
            {
                mfactoryData.InsertResult(98, mShortTermStabilityNIRTest.Report.mResults[0]);
                mfactoryData.InsertResult(mShortTermStabilityNIRTest.Report.mResults[1]);


            }
            if (checker.CanGenerateReport(mShortTermStabilityMCTTest))
            {
                mfactoryData.InsertResult(100, mShortTermStabilityMCTTest.Report.mResults[0]);
                mfactoryData.InsertResult(mShortTermStabilityMCTTest.Report.mResults[1]);

            }


            if (checker.CanGenerateReport(mLongTermStabilityTest))
            {
                // Slot 102 receives OLTStabilityResult itself here, not its Result as in
                // WriteGeorgeReport.
                mfactoryData.InsertResult(102, mLongTermStabilityTest.Report.OLTStabilityResult);
            }

            if (checker.CanGenerateReport(mAccuracyAndPrecisionNIRTest))
            {
                mfactoryData.InsertResult(103, mAccuracyAndPrecisionNIRTest.theResolutionReport.AverageBandWidth);
                // one change from 08
                for (int i = 0; i < 3; i++)
                {
                    mfactoryData.InsertResult(mAccuracyAndPrecisionNIRTest.Report.COBandResults[i].AccuracyDifference);
                }
                for (int i = 0; i < 3; i++)
                {
                    mfactoryData.InsertResult(mAccuracyAndPrecisionNIRTest.Report.COBandResults[i].StdDevPeakPositions);
                }

            }

            // here is the step scan
            if (checker.CanGenerateReport(mEnergyMeasurementStepScan))
            {
                // dude, be careful off by 1 isn't just for kindergarten math
                for (int i = 0; i < mEnergyMeasurementStepScan.Reports.Length; i++)
                {
                    // Step scan speeds are again matched by subtitle, seven slots each from 117 to
                    // 165.
                    if (mEnergyMeasurementStepScan.Reports[i].ReportSubtitle == "800 Hz scan speed")
                    {
                        mfactoryData.InsertResult(117, mEnergyMeasurementStepScan.Reports[i].IGramVoltage);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape6000_4000);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape4000_1000);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape150_Max);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].DriftOneMin);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].PeakToPeakStatistics.Average);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].RMSStatistics.Average);
                    }
                    if (mEnergyMeasurementStepScan.Reports[i].ReportSubtitle == "400 Hz scan speed")
                    {
                        mfactoryData.InsertResult(124, mEnergyMeasurementStepScan.Reports[i].IGramVoltage);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape6000_4000);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape4000_1000);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape150_Max);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].DriftOneMin);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].PeakToPeakStatistics.Average);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].RMSStatistics.Average);
                    }
                    if (mEnergyMeasurementStepScan.Reports[i].ReportSubtitle == "200 Hz scan speed")
                    {
                        mfactoryData.InsertResult(131, mEnergyMeasurementStepScan.Reports[i].IGramVoltage);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape6000_4000);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape4000_1000);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape150_Max);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].DriftOneMin);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].PeakToPeakStatistics.Average);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].RMSStatistics.Average);
                    }
                    if (mEnergyMeasurementStepScan.Reports[i].ReportSubtitle == "100 Hz scan speed")
                    {
                        mfactoryData.InsertResult(138, mEnergyMeasurementStepScan.Reports[i].IGramVoltage);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape6000_4000);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape4000_1000);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape150_Max);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].DriftOneMin);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].PeakToPeakStatistics.Average);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].RMSStatistics.Average);
                    }
                    if (mEnergyMeasurementStepScan.Reports[i].ReportSubtitle == "50 Hz scan speed")
                    {
                        mfactoryData.InsertResult(145, mEnergyMeasurementStepScan.Reports[i].IGramVoltage);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape6000_4000);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape4000_1000);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape150_Max);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].DriftOneMin);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].PeakToPeakStatistics.Average);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].RMSStatistics.Average);
                    }
                    if (mEnergyMeasurementStepScan.Reports[i].ReportSubtitle == "25 Hz scan speed")
                    {
                        mfactoryData.InsertResult(152, mEnergyMeasurementStepScan.Reports[i].IGramVoltage);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape6000_4000);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape4000_1000);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape150_Max);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].DriftOneMin);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].PeakToPeakStatistics.Average);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].RMSStatistics.Average);
                    }
                    if (mEnergyMeasurementStepScan.Reports[i].ReportSubtitle == "10 Hz scan speed")
                    {
                        mfactoryData.InsertResult(159, mEnergyMeasurementStepScan.Reports[i].IGramVoltage);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape6000_4000);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape4000_1000);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].EnergyShape150_Max);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].DriftOneMin);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].PeakToPeakStatistics.Average);
                        mfactoryData.InsertResult(mEnergyMeasurementStepScan.Reports[i].RMSStatistics.Average);
                    }
                }
            }

            if (checker.CanGenerateReport(mPhaseModulation))
            {
                // dude, be careful off by 1 isn't just for kindergarten math
                for (int i = 0; i < mPhaseModulation.Reports.Length; i++)
                {
                    // Four-slot phase modulation blocks, from 166 to 189.
                    if (mPhaseModulation.Reports[i].ReportSubtitle == "Scan=10Hz, PMFreq=400Hz, PMAmp=0.5")
                    {
                        mfactoryData.InsertResult(166, mPhaseModulation.Reports[i].IGramVoltage);
                        mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape6000_4000);
                        mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape4000_1000);
                        mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape150_Max);

                    }
                    if (mPhaseModulation.Reports[i].ReportSubtitle == "Scan=10Hz, PMFreq=400Hz, PMAmp=1.0")
                    {
                        mfactoryData.InsertResult(170, mPhaseModulation.Reports[i].IGramVoltage);
                        mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape6000_4000);
                        mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape4000_1000);
                        mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape150_Max);

                    }
                    if (mPhaseModulation.Reports[i].ReportSubtitle == "Scan=10Hz, PMFreq=400Hz, PMAmp=1.5")
                    {
                        mfactoryData.InsertResult(174, mPhaseModulation.Reports[i].IGramVoltage);
                        mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape6000_4000);
                        mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape4000_1000);
                        mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape150_Max);

                    }
                    if (mPhaseModulation.Reports[i].ReportSubtitle == "Scan=10Hz, PMFreq=400Hz, PMAmp=2.0")
                    {
                        mfactoryData.InsertResult(178, mPhaseModulation.Reports[i].IGramVoltage);
                        mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape6000_4000);
                        mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape4000_1000);
                        mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape150_Max);

                    }
                    if (mPhaseModulation.Reports[i].ReportSubtitle == "Scan=1Hz, PMFreq=100Hz, PMAmp=2.0")
                    {
                        mfactoryData.InsertResult(182, mPhaseModulation.Reports[i].IGramVoltage);
                        mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape6000_4000);
                        mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape4000_1000);
                        mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape150_Max);

                    }
                    if (mPhaseModulation.Reports[i].ReportSubtitle == "Scan=4S, PMFreq=100Hz, PMAmp=2.0")
                    {
                        mfactoryData.InsertResult(186, mPhaseModulation.Reports[i].IGramVoltage);
                        mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape6000_4000);
                        mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape4000_1000);
                        mfactoryData.InsertResult(mPhaseModulation.Reports[i].EnergyShape150_Max);

                    }

                }
            }

            //fpa title here
            SetFpaDescription(190);

            // Eighteen-slot imaging blocks from 197. The checker decides each block separately, so
            // this call inserts nothing into the slots of a skipped block.
            if (checker.CanGenerateReport(mImagingEnergyMeasurementReflLong))
            {
                mfactoryData.InsertResult(197, mImagingEnergyMeasurementReflLong.Report.IGramVoltage);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.EnergyShape6000_4000);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.EnergyShape6000_4000);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.EnergyShape4000_1000);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.EnergyShape150_Max);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.DriftOneMin);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.ImageAveragePeakToPeakSNR);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.ImageAveragePeakToPeakRSD);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.ImageAverageRMSSNR);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.ImageAverageRMSRSD);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.HorizontalCurvature);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.HorizontalHotspotOffset);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.HorizontalTiltTop);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.HorizontalTiltBottom);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.VerticalCurvature);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.VerticalHotspotOffset);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.VerticalTiltLeft);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflLong.Report.VerticalTiltRight);
            }

            if (checker.CanGenerateReport(mImagingEnergyMeasurementReflShort))
            {

                mfactoryData.InsertResult(215, mImagingEnergyMeasurementReflShort.Report.IGramVoltage);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.EnergyShape6000_4000);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.EnergyShape6000_4000);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.EnergyShape4000_1000);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.EnergyShape150_Max);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.DriftOneMin);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.ImageAveragePeakToPeakSNR);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.ImageAveragePeakToPeakRSD);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.ImageAverageRMSSNR);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.ImageAverageRMSRSD);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.HorizontalCurvature);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.HorizontalHotspotOffset);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.HorizontalTiltTop);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.HorizontalTiltBottom);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.VerticalCurvature);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.VerticalHotspotOffset);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.VerticalTiltLeft);
                mfactoryData.InsertResult(mImagingEnergyMeasurementReflShort.Report.VerticalTiltRight);
            }

            if (checker.CanGenerateReport(mImagingEnergyMeasurementTransLong))
            {
                mfactoryData.InsertResult(233, mImagingEnergyMeasurementTransLong.Report.IGramVoltage);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.EnergyShape6000_4000);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.EnergyShape6000_4000);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.EnergyShape4000_1000);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.EnergyShape150_Max);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.DriftOneMin);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.ImageAveragePeakToPeakSNR);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.ImageAveragePeakToPeakRSD);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.ImageAverageRMSSNR);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.ImageAverageRMSRSD);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.HorizontalCurvature);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.HorizontalHotspotOffset);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.HorizontalTiltTop);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.HorizontalTiltBottom);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.VerticalCurvature);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.VerticalHotspotOffset);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.VerticalTiltLeft);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransLong.Report.VerticalTiltRight);
            }

            if (checker.CanGenerateReport(mImagingEnergyMeasurementTransShort))
            {

                mfactoryData.InsertResult(251, mImagingEnergyMeasurementTransShort.Report.IGramVoltage);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.EnergyShape6000_4000);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.EnergyShape6000_4000);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.EnergyShape4000_1000);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.EnergyShape150_Max);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.DriftOneMin);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.ImageAveragePeakToPeakSNR);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.ImageAveragePeakToPeakRSD);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.ImageAverageRMSSNR);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.ImageAverageRMSRSD);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.HorizontalCurvature);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.HorizontalHotspotOffset);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.HorizontalTiltTop);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.HorizontalTiltBottom);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.VerticalCurvature);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.VerticalHotspotOffset);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.VerticalTiltLeft);
                mfactoryData.InsertResult(mImagingEnergyMeasurementTransShort.Report.VerticalTiltRight);
            }

            // here is the step scan short term
            if (checker.CanGenerateReport(mShortTermStabilityStepTest))
            {
                // dude, be careful off by 1 isn't just for kindergarten math
                for (int i = 0; i < mShortTermStabilityStepTest.Reports.Length; i++)
                {
                    // Only the 200 Hz short-term stability report reaches slots 269 to 271.
                    if (mShortTermStabilityStepTest.Reports[i].ReportSubtitle == "200 Hz scan speed")
                    {
                        mfactoryData.InsertResult(269, mShortTermStabilityStepTest.Reports[i].mResults[0]);
                        mfactoryData.InsertResult(mShortTermStabilityStepTest.Reports[i].mResults[1]);
                        mfactoryData.InsertResult(mShortTermStabilityStepTest.Reports[i].mResults[2]);
                    }
                }
            }
        }

        /// <summary>
        /// Works in two stages: factory data first, then report objects. A failure in either stage
        /// is logged with that stage's message and rethrown, so if the factory stage throws,
        /// theReport is not touched.
        /// </summary>
        private void TransferReportClasses(ICanProcess checker, PerformanceValidationReport theReport)
        {
            try
            {
                TransferToFactoryData(checker);
            }
            catch (Exception e)
            {
                logger.ErrorException(" Measurements.TransferReportClasses(): Transfer to temp rep failed", e);
                throw;
            }

            try
            {
                // Every report field is cleared before assignment, so a test the checker rejects
                // this time leaves null rather than a report from an earlier transfer.
                theReport.mEnergyTestShortReport = null;
                theReport.mEnergyTestShortNIRReport = null;
                theReport.mEnergyTestShortMCTReport = null;
                theReport.mEnergyTestLongReport = null;
                theReport.mEnergyTestATRReport = null;
                theReport.mMicroscopeTransEnergyShortTestReport = null;
                theReport.MicroscopeTransEnergyLongTestReport = null;
                theReport.mMicroscopeReflectEnergyShortTestReport = null;
                theReport.MicroscopeReflectEnergyTestLongReport = null;
                theReport.AccuracyAndPrecisionReportPoly = null;
                theReport.AccuracyAndPrecisionReportCO = null;
                theReport.AccuracyAndPrecisionNIRReport = null;
                theReport.ShortTermStabilityReport = null;
                theReport.ShortTermStabilityNIRReport = null;
                theReport.ShortTermStabilityMCTReport = null;
                theReport.LongTermStabilityReport = null;
                theReport.ShortTermStabilityStepReport = null;
                theReport.ResolutionReportMIR = null;
                theReport.ResolutionReportNIR = null;
                theReport.StepScanPhaseModulationReport = null;
                theReport.StepScanPhaseModulationReport1 = null;
                theReport.StepScanPhaseModulationReport2 = null;
                theReport.StepScanPhaseModulationReport3 = null;
                theReport.StepScanPhaseModulationReport4 = null;
                theReport.StepScanPhaseModulationReport5 = null;
                theReport.EnergyTestStep800Report = null;
                theReport.EnergyTestStep400Report = null;
                theReport.EnergyTestStep200Report = null;
                theReport.EnergyTestStep100Report = null;
                theReport.EnergyTestStep50Report = null;
                theReport.EnergyTestStep25Report = null;
                theReport.EnergyTestStep10Report = null;
                theReport.ImagingReflEnergyShortReport = null;
                theReport.ImagingReflEnergyLongReport = null;
                theReport.ImagingTransEnergyShortReport = null;
                theReport.ImagingTransEnergyLongReport = null;

                // Each energy and microscope report goes into its own field of theReport when the
                // checker accepts that test.
                if (checker.CanGenerateReport(mEnergyTestShort))
                {
                    theReport.mEnergyTestShortReport = mEnergyTestShort.Report;
                }

                if (checker.CanGenerateReport(mEnergyTestNIRShort))
                {
                    theReport.mEnergyTestShortNIRReport = mEnergyTestNIRShort.Report;
                }

                if (checker.CanGenerateReport(mEnergyTestMCTShort))
                {
                    theReport.mEnergyTestShortMCTReport = mEnergyTestMCTShort.Report;
                }

                if (checker.CanGenerateReport(mEnergyTestLong))
                {
                    theReport.mEnergyTestLongReport = mEnergyTestLong.Report;
                }

                if (checker.CanGenerateReport(mEnergyTestATR))
                {
                    theReport.mEnergyTestATRReport = mEnergyTestATR.Report;
                }

                if (checker.CanGenerateReport(mMicroscopeTransmissionShort))
                {
                    theReport.mMicroscopeTransEnergyShortTestReport = mMicroscopeTransmissionShort.Report;
                }
                if (checker.CanGenerateReport(mMicroscopeTransmissionLong))
                {
                    theReport.MicroscopeTransEnergyLongTestReport = mMicroscopeTransmissionLong.Report;
                }
                if (checker.CanGenerateReport(mMicroscopeReflectionShort))
                {
                    theReport.mMicroscopeReflectEnergyShortTestReport = mMicroscopeReflectionShort.Report;
                }
                if (checker.CanGenerateReport(mMicroscopeReflectionLong))
                {
                    theReport.MicroscopeReflectEnergyTestLongReport = mMicroscopeReflectionLong.Report;
                }
                if (checker.CanGenerateReport(mAccuracyAndPrecisionPolyTest))
                {
                    theReport.AccuracyAndPrecisionReportPoly = mAccuracyAndPrecisionPolyTest.Report;
                }
                if (checker.CanGenerateReport(mAccuracyAndPrecisionCOTest))
                {
                    theReport.AccuracyAndPrecisionReportCO = mAccuracyAndPrecisionCOTest.Report;
                    // The CO and NIR accuracy tests each fill two fields: the accuracy report and
                    // the resolution report.
                    theReport.ResolutionReportMIR = mAccuracyAndPrecisionCOTest.theResolutionReport;
                }
                if (checker.CanGenerateReport(mAccuracyAndPrecisionNIRTest))
                {
                    theReport.AccuracyAndPrecisionNIRReport = mAccuracyAndPrecisionNIRTest.Report;
                    theReport.ResolutionReportNIR = mAccuracyAndPrecisionNIRTest.theResolutionReport;
                }
                if (checker.CanGenerateReport(mShortTermStabilityTest))
                {
                    theReport.ShortTermStabilityReport = mShortTermStabilityTest.Report;
                }
                if (checker.CanGenerateReport(mShortTermStabilityNIRTest))
                {
                    theReport.ShortTermStabilityNIRReport = mShortTermStabilityNIRTest.Report;
                }
                if (checker.CanGenerateReport(mShortTermStabilityMCTTest))
                {
                    theReport.ShortTermStabilityMCTReport = mShortTermStabilityMCTTest.Report;
                }
                if (checker.CanGenerateReport(mLongTermStabilityTest))
                {
                    theReport.LongTermStabilityReport = mLongTermStabilityTest.Report;
                }

                if (checker.CanGenerateReport(mShortTermStabilityStepTest))
                {
                    // Only Reports[0] of the short-term stability aggregator is passed on,
                    // whatever its subtitle. The factory data, by contrast, picks the 200 Hz
                    // report by subtitle.
                    theReport.ShortTermStabilityStepReport = mShortTermStabilityStepTest.Reports[0];
                }
                if (checker.CanGenerateReport(mPhaseModulation))
                {
                    for (int i = 0; i < mPhaseModulation.Reports.Length; i++)
                    {
                    }
                }
                if (checker.CanGenerateReport(mEnergyMeasurementStepScan))
                {
                    for (int i = 0; i < mEnergyMeasurementStepScan.Reports.Length; i++)
                    {
                    }
                }
                // Imaging reports are assigned the same way, one field per test.
                if (checker.CanGenerateReport(mImagingEnergyMeasurementReflShort))
                {
                    theReport.ImagingReflEnergyShortReport = mImagingEnergyMeasurementReflShort.Report;
                }
                if (checker.CanGenerateReport(mImagingEnergyMeasurementReflLong))
                {
                    theReport.ImagingReflEnergyLongReport = mImagingEnergyMeasurementReflLong.Report;
                }
                if (checker.CanGenerateReport(mImagingEnergyMeasurementTransShort))
                {
                    theReport.ImagingTransEnergyShortReport = mImagingEnergyMeasurementTransShort.Report;
                }
                if (checker.CanGenerateReport(mImagingEnergyMeasurementTransLong))
                {
                    theReport.ImagingTransEnergyLongReport = mImagingEnergyMeasurementTransLong.Report;
                }


            }
            catch (Exception e)
            {
                logger.ErrorException(" Measurements.TransferReportClasses(): Reprocess failed in Transfer", e);
                throw;
            }
        }

        /// <summary>
        /// Checker that accepts a test when saved reprocess data for it exists under the given path
        /// prefix, using the same ReprocessTestExists check that TryReprocess makes.
        /// </summary>
        private class TestFilesExist : ICanProcess
        {
            private readonly string pathprefix;

            public TestFilesExist(string pathprefix)
            {
                this.pathprefix = pathprefix;
            }

            public bool CanGenerateReport(PerformanceValidationMeasurement test)
            {
                return test.ReprocessTestExists(pathprefix);
            }
        }

        /// <summary>
        /// Checker that accepts a test when it is selected to run; the public TransferReportClasses
        /// uses it.
        /// </summary>
        private class TestIsSelectedToRun : ICanProcess
        {
            public bool CanGenerateReport(PerformanceValidationMeasurement test)
            {
                return test.IsSelectedToRun;
            }
        }

        /// <summary>
        /// The single question both transfer methods ask for each test, so the same transfer code
        /// can serve either a selection rule or a saved-data rule.
        /// </summary>
        private interface ICanProcess
        {
            bool CanGenerateReport(PerformanceValidationMeasurement test);
        }

        /// <summary>
        /// Rebuilds results from saved data at path instead of running the instrument. Each
        /// measurement with saved data is reprocessed, given the pass/fail visibility and marked
        /// selected; every other one is marked unselected, so the earlier selection is replaced by
        /// what the data contains. The selection is filled here directly, in list order, not
        /// through FillSelectedMeasurementsList.
        /// </summary>
        public void TryReprocess(
            string path,
            ReportWriterData reportWriterData,
            PerformanceValidationReport theReport,
            bool HideSpecPassFail)
        {
            currentReportWriterData = reportWriterData;
            ClearReports();
            mSelectedMeasurements.Clear();

            try
            {
                foreach (PerformanceValidationMeasurement someTest in BigBoffoListOfMeasurements)
                {
                    if (someTest.ReprocessTestExists(path))
                    {
                        someTest.ReprocessTest(path);
                        someTest.SpecPassFailHidden = HideSpecPassFail;
                        someTest.IsSelectedToRun = true;
                        mSelectedMeasurements.Add(someTest);
                    }
                    else
                    {
                        someTest.IsSelectedToRun = false;
                    }
                }

                // The report folder becomes the directory part of path; for example,
                // C:\data\run1\test gives C:\data\run1. When factory data is written,
                // SetFpaDescription reads the parameter file from there.
                reportWriterData.ReportFolder = Path.GetDirectoryName(path);
                reportWriterData.InstrumentModel = FindMostLikelyModelName();
                reportWriterData.SerialNumber = FindMostLikelySerialNumber();
                reportWriterData.DataVersionNumber = FindMostLikelyVerNumber();
                // MakeNewReport runs inside the try, so a report failure is logged here as a
                // reprocess failure and rethrown.
                MakeNewReport(reportWriterData);
            }
            catch (Exception e)
            {
                logger.ErrorException("Measurements.TryReprocess(): Reprocess failed in TryReprocess", e);
                throw;
            }
        }

        /// <summary>
        /// Returns true as soon as one measurement is both selected and has a BaseReport. It
        /// returns false when none qualifies, including when nothing is selected.
        /// </summary>
        public bool NeedToProduceAReport()
        {
            foreach (PerformanceValidationMeasurement Blurg in BigBoffoListOfMeasurements)
            {
                if ( Blurg.BaseReport != null && Blurg.IsSelectedToRun )
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Forwards to every measurement, selected or not.
        /// </summary>
        public void RefreshStdDoc()
        {
            foreach (PerformanceValidationMeasurement Blurg in BigBoffoListOfMeasurements)
            {
                Blurg.RefreshStdDoc();
            }

        }

        /// <summary>
        /// Builds the standard report with FactoryReport forced to false, then restores the
        /// caller's value. Only if that value is true does it switch the selected tests into
        /// factory mode, which recalculates their results, write the factory data from them, build
        /// the factory report and switch back. The writer shares mSelectedMeasurements, so the
        /// selection must not change between the two builds.
        /// </summary>
        public void MakeNewReport(ReportWriterData reportWriterData)
        {

            ReportWriter writer = new ReportWriter(reportWriterData);
            writer.mSelectedMeasurements = mSelectedMeasurements;
            bool previousFactoryValue = reportWriterData.FactoryReport;
            // The first build always sees FactoryReport as false; the caller's value is restored
            // before the check below, so the check uses what the caller passed in.
            reportWriterData.FactoryReport = false;
            writer.BuildReport("PerformanceTestReport");
            reportWriterData.FactoryReport = previousFactoryValue;
            if (reportWriterData.FactoryReport)
            {
                ChangeFactoryMode(true);
                // Order matters: results must be in factory mode before WriteGeorgeReport reads
                // them, and ChangeFactoryMode(false) recalculates them only after the factory
                // report is built. If WriteGeorgeReport or the second build throws, the switch
                // back does not run.
                WriteGeorgeReport();
                writer.BuildReport("PerformanceTestReport_F");
                ChangeFactoryMode(false);
            }

        }
    }
}
