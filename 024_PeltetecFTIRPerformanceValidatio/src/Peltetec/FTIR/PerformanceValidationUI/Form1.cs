/*
 * Main window of the performance validation program. The constructor reads the command-line
 * switches, builds the measurement set and fills the test tree. Load turns away users who are not
 * allowed, saves the host's current method and wires up the prompt and worker handlers. Three
 * background jobs run here: the selected tests, the ASTM reference collect and a reprocess of an
 * earlier result. Each job disables the buttons through DisableGui and turns them back on through
 * ActionCompletedControls when it completes. While a job runs, a one-second timer shows
 * mMeasurements status text and a time-remaining estimate, and worker-thread prompts are
 * marshalled to the UI thread. Closing the form loads the saved method back into the host.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;
using NLog;
using Peltetec.FTIR.AccessoryRecognition;
using Peltetec.FTIR.ApplicationDirectories;
using Peltetec.FTIR.Common;
using Peltetec.FTIR.PerformanceValidation.UI.Controls;
using Peltetec.FTIR.PerformanceValidationTest;
using Peltetec.FTIR.PerformanceValidationTest.Properties;
using Peltetec.FTIR.TalkToResPro;
using WinIRPro;
using Application = System.Windows.Forms.Application;
using MessageBox = Peltetec.FTIR.Common.TopMostMessageBox;

namespace Peltetec.FTIR.PerformanceValidationUI
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Set only by ParseCommandLine, which the constructor calls first, so every later step
        /// sees the final switch values.
        /// </summary>
        private bool mFactoryMode;
        private bool mTestMode;
        private bool mResProVisible;
        private bool mServiceMode;
        private bool mStopButtonPressed;

        /// <summary>
        /// Set just before a worker starts; ProgressbarTimerTick subtracts it from the current time
        /// to get the elapsed run time.
        /// </summary>
        private DateTime startOfTestTime;

        private readonly Measurements mMeasurements;
        private readonly PerformanceValidationReport mPerformanceValidationReport = new PerformanceValidationReport();

        /// <summary>
        /// Used as the test worker; it also carries the results folder, the reset option and the
        /// start delay from CreateSelectionAndResultsFolder into TestBackgroundWorkerDoWork.
        /// </summary>
        private readonly UISelections mTestBackgroundWorker;
        private readonly PerfValBackgroundWorker mReferenceBackgroundWorker;
        private readonly PerfValBackgroundWorker mReprocessBackgroundWorker;
        /// <summary>
        /// Created fresh inside each test or reprocess DoWork; for test runs, ShowMeasuredReport
        /// reads it later on the UI thread.
        /// </summary>
        private ReportWriterData reportWriterData;
        private readonly ITreeViewPresenter treeViewPresenter;
        private readonly VerifyUserWrapper.VerifyUser mVuser = new VerifyUserWrapper.VerifyUser();
        private IScan mScan;
        /// <summary>
        /// Path of the temporary method file; it stays null when the save fails, and
        /// RestoreCurrentPV then does nothing.
        /// </summary>
        private string mCurrentPV;
        /// <summary>
        /// Stays null unless Form1_Shown creates it, and BtnRunCollectsClick skips the factory
        /// prompt while it is null.
        /// </summary>
        private FactoryPromptDlg mFactoryPromptDlg;
        private readonly FactoryData mFactoryData;
        /// <summary>
        /// Cleared when a test run throws, so the completed handler does not build a report from an
        /// unfinished run.
        /// </summary>
        private bool mShowReport = true;
        /// <summary>
        /// Reused for every results folder: first the timestamped validation folder, then the ASTM
        /// reference folder, then each new run folder.
        /// </summary>
        private string BSPFolder;
        private readonly CurrentlyInstalledHardware mCurrentlyInstalledHardware; 
        private static readonly Logger logger = LogManager.GetLogger("PerformanceValidation");


        public Form1(string[] args)
        {
            try
            {
                // Must come before the Measurements constructor below, which takes mFactoryMode as
                // an argument.
                ParseCommandLine(args); // options specified? 

                mCurrentlyInstalledHardware = new CurrentlyInstalledHardware();
                logger.Debug("PerformanceValidationUI.Form1(): Starting Form1 constructor");

                logger.Debug("PerformanceValidationUI.Form1():About to initialise components");
                InitializeComponent();
                logger.Debug("PerformanceValidationUI.Form1(): Components initialised");

                // The poly flipper option is shown only when the host reports a model that orders
                // after itr in ResProModel.
                this.cbxPolyFlipper.Visible = (TalkToResProFactory.talkToResPro.GetModel() > ResProModel.itr);

                logger.Debug("PerformanceValidationUI.Form1(): Creating workers");
                mTestBackgroundWorker = new UISelections();
                mReferenceBackgroundWorker = new PerfValBackgroundWorker();
                mReprocessBackgroundWorker = new PerfValBackgroundWorker();
                logger.Debug("PerformanceValidationUI.Form1(): workers created");

                var now = DateTime.Now;
                // Folder name is the long date, a space, then the short time. Only the time part
                // has ':', '/' and '\' replaced by '-', so a time of 14:05 gives "14-05".
                BSPFolder = DataDirectories.ValidationFolder + "\\" + now.ToLongDateString() + " " + now.ToShortTimeString().Replace(':', '-').Replace('/', '-').Replace('\\', '-');
                Directory.CreateDirectory(BSPFolder);
                mTestBackgroundWorker.ResultsDirectory = BSPFolder;

                // The factory data file starts in this first folder;
                // CreateSelectionAndResultsFolder and BtnReprocessReportClick move it to each
                // later folder.
                mFactoryData = new FactoryData(mTestBackgroundWorker.ResultsDirectory + "\\Temp.Rep");
                mMeasurements = new Measurements(mFactoryData, mFactoryMode);

                // Only the reference worker uses the ASTM folder; the test worker keeps the
                // timestamped folder set above.
                BSPFolder = DataDirectories.ASTMValidationFolder;
                Directory.CreateDirectory(BSPFolder);
                mReferenceBackgroundWorker.ResultsDirectory = BSPFolder;

                logger.Debug("PerformanceValidationUI.Form1(): results directory setup");

                try
                {
                    if (mFactoryMode)
                    {
                        Text += Resources.FactoryMode;
                    }

                    // Only members of the Windows Administrators role may collect reference
                    // spectra; ActionCompletedControls applies the same check after every job.
                    btnGenerateReferenceSpectra.Enabled = UserIsAdministrator(new WindowsPrincipal(WindowsIdentity.GetCurrent()));

                    logger.Debug("PerformanceValidationUI.Form1(): setting up the tree view");
                    // BeginUpdate and EndUpdate sit in try/finally, so tree redrawing resumes even
                    // when SetupNodes throws.
                    treeView1.BeginUpdate();
                    treeView1.Nodes.Clear();
                    treeViewPresenter = new TreeViewPresenter {MyTreeView = treeView1};
                    treeViewPresenter.SetupNodes(mMeasurements, mFactoryMode, mServiceMode);
                }
                finally
                {
                    treeView1.EndUpdate();
                }
            }
            catch (Exception e)
            {
                // Logged and rethrown, so a failure anywhere in construction stops the form from
                // being created.
                logger.FatalException("PerformanceValidationUI.Form1(): construction of Form1 failed",e);
                throw;
            }
        }

        private void ParseCommandLine(string[] args)
        {

            if (args != null && args.Length > 0)
            {
                foreach (string s in args)
                {
                    // Each flag is a sticky OR over all arguments and matches case-insensitively
                    // on the long or short switch. For example, {"/F", "/v"} sets factory mode and
                    // host visibility and leaves test and service mode off.
                    mFactoryMode = mFactoryMode || s.ToLower().Equals("/factory") || s.ToLower().Equals("/f");
                    mTestMode = mTestMode || s.ToLower().Equals("/test") || s.ToLower().Equals("/t");
                    mResProVisible = mResProVisible || s.ToLower().Equals("/visible") || s.ToLower().Equals("/v");
                    mServiceMode = mServiceMode || s.ToLower().Equals("/service") || s.ToLower().Equals("/s");
                }
            }

        }

        /// <summary>
        /// True when the verify-user object reports IsVortex, or when /service or /factory was
        /// given.
        /// </summary>
        private bool IsVortexOrAllowedUser()
        {
            var allowed = false;

            if (mVuser != null){
                if (mVuser.IsVortex || mServiceMode || mFactoryMode){
                    allowed = true;
                }
            }
            return allowed;
        }

        private void Form1Load(object sender, EventArgs e)
        {
            // A disallowed user gets a log entry and the form is closed from inside Load.
            // SaveCurrentPv never runs then, so the restore on closing finds nothing to load.
            if (IsVortexOrAllowedUser())
            {
                try
                {
                    logger.Debug("PerformanceValidationUI.Form1_Load(): starting load");
                    logger.Debug("PerformanceValidationUI.Form1_Load(): Saving current.pv to temp clm so that we can restore it after PT exits");
                    // Runs before anything can change the host's method, so RestoreCurrentPV can
                    // put back the state from before this program started.
                    SaveCurrentPv();

                    logger.Debug("PerformanceValidationUI.Form1_Load(): setting up event handlers");
                    if (mMeasurements != null)
                    {
                        // The poly, ASTM reference and ASTM tests use the flipper-aware handler;
                        // the other measurements always show their prompts.
                        mMeasurements.mBlockedBeamTest.OnPromptUserAndWait += PromptAndWait;
                        mMeasurements.mAccuracyAndPrecisionCOTest.OnPromptUserAndWait += PromptAndWait;
                        mMeasurements.mAccuracyAndPrecisionNIRTest.OnPromptUserAndWait += PromptAndWait;
                        mMeasurements.mAccuracyAndPrecisionPolyTest.OnPromptUserAndWait += PromptAndWaitWithFlipperCheck;
                        mMeasurements.mASTMReferenceMeasurement.OnPromptUserAndWait += PromptAndWaitWithFlipperCheck;
                        mMeasurements.mASTMTest.OnPromptUserAndWait += PromptAndWaitWithFlipperCheck;
                        mMeasurements.mImagingEnergyMeasurementReflLong.OnPromptUserAndWait += PromptAndWait;
                        mMeasurements.mImagingEnergyMeasurementReflShort.OnPromptUserAndWait += PromptAndWait;
                        mMeasurements.mImagingEnergyMeasurementTransLong.OnPromptUserAndWait += PromptAndWait;
                        mMeasurements.mImagingEnergyMeasurementTransShort.OnPromptUserAndWait += PromptAndWait;

                        // Every measurement in the list also gets its initial prompt through
                        // PromptAndWait, with no flipper check.
                        foreach (var pvm in mMeasurements.BigBoffoListOfMeasurements)
                        {
                            pvm.OnInitialPrompt += PromptAndWait;
                        }
                        // Points the binding at the live poly test object, so cbxPolyFlipper's
                        // Checked value is bound to that object's PolyFlipperEnabled property.
                        accuracyAndPrecisionPolyMeasurementBindingSource.DataSource = mMeasurements.mAccuracyAndPrecisionPolyTest;
                    }

                    mTestBackgroundWorker.DoWork += TestBackgroundWorkerDoWork;
                    mTestBackgroundWorker.RunWorkerCompleted += TestBackgroundWorkerRunWorkerCompleted;

                    mReferenceBackgroundWorker.DoWork += ReferenceBackgroundWorkerDoWork;
                    mReferenceBackgroundWorker.RunWorkerCompleted += ReferenceBackgroundWorkerRunWorkerCompleted;

                    mReprocessBackgroundWorker.DoWork += ReprocessBackgroundWorkerDoWork;
                    mReprocessBackgroundWorker.RunWorkerCompleted += ReprocessBackgroundWorkerRunWorkerCompleted;

                    labelTimeRemaining.Text = " ";
                    labelStatus.Text = "";

                    // The fake report button is shown only when the test switch was given.
                    btnFakeReport.Visible = mTestMode;

                    // The designer lays out the options group as open, so this first call hides it
                    // and moves the controls below it down by its height.
                    ShowOptions(false);
                    
                }
                catch (Exception exp)
                {
                    logger.ErrorException("PerformanceValidationUI.Form1_Load(): load of form1 failed", exp);
                }

            }
            else
            {
                logger.Info("PerformanceValidationUI.Form1_Load(): User not a Service or factory staff - not allowed to run PT");
                Close();
            }
        }

        /// <summary>
        /// Measurement events fire on the worker thread. Invoke runs this handler again on the UI
        /// thread and blocks the worker until the message box is closed, so the run waits for the
        /// user.
        /// </summary>
        private void PromptAndWait(MeasurementEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new PerformanceValidationMeasurement.PromptUserEvent(PromptAndWait), e);
                return;
            }

            DisplayMessageAdjustTimer(e.CaptionName, e.DisplayString);
        }

        /// <summary>
        /// When the flipper box is checked the prompt is skipped and the worker goes on at once;
        /// when it is unchecked the user is prompted as usual.
        /// </summary>
        private void PromptAndWaitWithFlipperCheck(MeasurementEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new PerformanceValidationMeasurement.PromptUserEvent(PromptAndWaitWithFlipperCheck), e);
                return;
            }

            if (!cbxPolyFlipper.Checked){
                DisplayMessageAdjustTimer(e.CaptionName, e.DisplayString);
            }
        }

        /// <summary>
        /// Shows a blocking prompt and adds the time it stays open to RemainingRuntime. For
        /// example, a prompt left open for 30 s adds 30 s to the remaining runtime, which offsets
        /// the 30 s added to the elapsed time.
        /// </summary>
        private void DisplayMessageAdjustTimer(string caption, string strDisplayText)
        {
            // timing of this test was determined by the how long the thread messageBox was displayed.
            // The Window in this message box cannot just be left while the thread does other stuff.
            // The solution source told us to turn off the mTestTimer and then turn it back on after
            // the messagebox was closed again. The following just does that.

            var oldState = progressbarTimer.Enabled;

            // Stops the tick while the prompt is open, so the remaining-time label does not count
            // down during the wait.
            progressbarTimer.Enabled = false;

            try
            {
                var startOfPrompt = DateTime.Now;
                MessageBox.Show(strDisplayText, caption);

                var runTime = DateTime.Now - startOfPrompt; // the most accurate way to calculate the of the messagebox
                mMeasurements.RemainingRuntime = mMeasurements.RemainingRuntime + runTime;
            }
            finally
            {
                // Puts back the earlier state rather than forcing the timer on, so a prompt shown
                // while no job runs leaves the timer off.
                progressbarTimer.Enabled = oldState;
            }
        }

        /// <summary>
        /// Runs every 1000 ms, as set in the designer. The stability test's status is shown only
        /// while no general status text is set; otherwise mStatusText takes priority.
        /// </summary>
        private void ProgressbarTimerTick(object sender, System.EventArgs e)
        {
            // this timer is used to simply update the progress bar

            if (mMeasurements.mLongTermStabilityTest != null && mMeasurements.mStatusText == null)
            {
                // just while we wait for the other status to be removed when the test has finished
                labelStatus.Text = mMeasurements.mLongTermStabilityTest.mStatus;
            }
            else if (mMeasurements.mStatusText != null)
            {
                labelStatus.Text = mMeasurements.mStatusText;
            }

            // work out estimated time left - method doesn't work well if started test after refernce collect
            var timeElapsed = DateTime.Now - startOfTestTime;
            // Estimate equals expected runtime minus elapsed time. For example, 10 min expected
            // and 3 min 20 s elapsed gives 00:06:40; a negative result is clamped to 00:00:00 on
            // the next line.
            var estimatedTimeRemaining = mMeasurements.RemainingRuntime - timeElapsed;
            if (estimatedTimeRemaining < TimeSpan.Zero) estimatedTimeRemaining = new TimeSpan(0, 0, 0);
            // Each part is zero-padded to two digits, and the line is built from the Hours,
            // Minutes and Seconds parts of the TimeSpan.
            labelTimeRemaining.Text = Resources._Time_Remaining + ' ' + estimatedTimeRemaining.Hours.ToString().PadLeft(2, '0') + ":" + estimatedTimeRemaining.Minutes.ToString().PadLeft(2, '0') + ":" + estimatedTimeRemaining.Seconds.ToString().PadLeft(2, '0');
        }

        /// <summary>
        /// Adds the system-type and hardware header lines to the factory data. It is called only
        /// after the factory prompt returns OK, right after a Clear. The tropical line uses the
        /// overload that takes a position; all other lines use the single-argument overload.
        /// </summary>
        private void AddToFactoryDataHeader()
        {
            if(checkBoxTropicalSystem.Checked)
            {
                mFactoryData.InsertHeader(8, "HEADER_9:TROPICAL");
            }
            else
            {
                mFactoryData.InsertHeader("HEADER_9:STD");
            }
            if (checkBoxCustConfigSystem.Checked)
            {
                mFactoryData.InsertHeader("HEADER_10:CUSTOM");
            }
            else
            {
                mFactoryData.InsertHeader("HEADER_10:STD");
            }

            // Each header records the name of one component reported by
            // CurrentlyInstalledHardware.
            mFactoryData.InsertHeader("HEADER_11:" + mCurrentlyInstalledHardware.BeamSplitter);
            mFactoryData.InsertHeader("HEADER_12:" + mCurrentlyInstalledHardware.DetectorInternal1);
            mFactoryData.InsertHeader("HEADER_13:" + mCurrentlyInstalledHardware.DetectorInternal2);
            mFactoryData.InsertHeader("HEADER_14:" + mCurrentlyInstalledHardware.SampleCompartmentDetector);
            mFactoryData.InsertHeader("HEADER_15:" + mCurrentlyInstalledHardware.DetectorExternal1);
            mFactoryData.InsertHeader("HEADER_16:" + mCurrentlyInstalledHardware.DetectorExternal2);
        }

        /// <summary>
        /// Order of a run: refresh the standard document, get the optional factory prompt, check
        /// that the host has no open documents, make the run folder, estimate runtime, show the
        /// checklist, then start the worker.
        /// </summary>
        private void BtnRunCollectsClick(object sender, EventArgs e)
        {
            // must refresh full path - in case has been loaded with new PG.std since last collect
            mMeasurements.RefreshStdDoc();

            var ok = true;
            if (mFactoryPromptDlg != null)
            {
                // Cleared before the dialog, so header lines from an earlier run are not carried
                // into this one.
                mFactoryData.Clear();
                ok = DialogResult.OK == mFactoryPromptDlg.ShowDialog();

                if (ok)
                {
                    AddToFactoryDataHeader();
                }
            }
            
            if (ok)
            {
                try
                {
                    // The run is refused while the host has any open document; the user is told
                    // and nothing starts.
                    if (TalkToResProFactory.talkToResPro.NumberOpenDocuments() != 0)
                    {
                        MessageBox.Show(Resources._MustCloseDocuments, Resources._ResPro);
                    }
                    else
                    {
                        // Makes a new timestamped folder and copies the option controls and tree
                        // selections into the worker before the runtime estimate is made.
                        CreateSelectionAndResultsFolder();

                        mMeasurements.SetExpectedRuntimeForTests(mTestBackgroundWorker);
                        // A static flag, so it applies to all measurements in the run.
                        PerformanceValidationMeasurement.ApplyRedutionFactor = checkBoxTropicalSystem.Checked;

                        var frmChecklist = new FormChecklist();
                        DialogResult resultOfRunTest =
                            frmChecklist.ShowDialog(mMeasurements, mTestBackgroundWorker, mMeasurements.RemainingRuntime);

                        // Only an OK from the checklist starts the run; any other result leaves
                        // the GUI as it was.
                        if (resultOfRunTest == DialogResult.OK)
                        {
                            // Disable the gui commands
                            DisableGui();
                            //set the start of the test for estimating remaining time
                            startOfTestTime = DateTime.Now;

                            // start the thread
                            mShowReport = true;
                            // Cleared so that a Stop from an earlier run does not suppress this
                            // run's report.
                            mStopButtonPressed = false;
                            mTestBackgroundWorker.RunWorkerAsync();

                            //  update the textfile and update the background image
                            UpdateView();
                        }
                    }
                }
                catch (Exception exp)
                {
                    logger.ErrorException("PerformanceValidationUI.btnRunCollects_Click(): Problem with running selected test(s)", exp);
                }

            }
        }

        private void BtnGenerateReferenceSpectraClick(object sender, EventArgs e)
        {
            try
            {
                // Uses the standard MessageBox by its full name because the MessageBox alias here
                // refers to TopMostMessageBox.
                var result = System.Windows.Forms.MessageBox.Show(Resources.DoYouWantToProceed, Resources.ASTM, MessageBoxButtons.YesNo);

                if (result == DialogResult.Yes)
                {
                    if (TalkToResProFactory.talkToResPro.NumberOpenDocuments() != 0)
                    {
                        MessageBox.Show(Resources._MustCloseDocuments, Resources._ResPro);
                    }
                    else
                    {
                        // Disable the gui commands
                        DisableGui();
                        // Sets the runtime estimate for the reference collect only, before
                        // startOfTestTime is taken, so the first timer tick has both values.
                        mMeasurements.SetExpectedRuntimeForReference();

                        //set the start of the test for estimating remaining time
                        startOfTestTime = DateTime.Now;

                        // start the thread
                        mReferenceBackgroundWorker.RunWorkerAsync();

                        //  update the textfile and update the background image
                        UpdateView();
                    }
                }
            }
            catch (Exception exp)
            {
                logger.ErrorException("PerformanceValidationUI.btnGenerateReferenceSpectra_Click(): Generate Reference Spectra click failed", exp);
            }

        }

        /// <summary>
        /// Every call makes a new timestamped folder, points the factory data file at Temp.Rep
        /// inside it, and copies the reset and delay options into the test worker.
        /// </summary>
        private void CreateSelectionAndResultsFolder()
        {
            // Create the results folder
            var now = DateTime.Now;
            BSPFolder = DataDirectories.ValidationFolder + "\\" + now.ToLongDateString() + " " + now.ToShortTimeString().Replace(':', '-').Replace('/', '-').Replace('\\', '-');
            Directory.CreateDirectory(BSPFolder);
            mTestBackgroundWorker.ResultsDirectory = BSPFolder;
            mFactoryData.FileLocation = BSPFolder + "\\Temp.Rep";
            mTestBackgroundWorker.ResetInstrumentSelected = cbResetInstrument.Checked;
            // The numeric control allows 0 to 12000 whole values. A value of 5 gives five
            // one-second countdown steps in TestBackgroundWorkerDoWork.
            mTestBackgroundWorker.WaitBeforeRunOfMethod = Convert.ToInt32(waitBeforeRunOfMethodnumeric.Value);

            // Refreshes the tree selections before a run; BtnReprocessReportClick makes the same
            // call.
            treeViewPresenter.UpdateUISelections();

            // also update some measurement state
           mMeasurements.NoPolyFlipper = !cbxPolyFlipper.Checked; 
            
        }

        /// <summary>
        /// Shows the test worker's current results folder in the read-only text box.
        /// </summary>
        private void UpdateView()
        {
            resultsfolder.Text = mTestBackgroundWorker.ResultsDirectory;
        }

        /// <summary>
        /// Makes a run folder as a real run would, then builds reports through DoFakeReports and
        /// passes it whether the ASTM test is selected.
        /// </summary>
        private void FakeReportClick(object sender, EventArgs e)
        {
            CreateSelectionAndResultsFolder();

            // create all the test measurements
            mMeasurements.DoFakeReports(mMeasurements.mASTMTest.IsSelectedToRun);
            
            UpdateView();
        }

        /// <summary>
        /// Has an empty body, so a finished reprocess shows no report here.
        /// </summary>
        private void ShowReprocessReport()
        {
            // don't show this report if we are doing a reprocess!
        }

        /// <summary>
        /// Runs on the UI thread after a test run. It fills the ReportWriterData that the worker
        /// created with the folder path, system-type flags and factory flag, then builds the
        /// report. Any exception is logged, not shown.
        /// </summary>
        private void ShowMeasuredReport()
        {
            try
            {
                reportWriterData.ReportFolder =
                    TalkToResProFactory.talkToResPro.StripDoubleDotsFromFilename(mTestBackgroundWorker.ResultsDirectory);
                reportWriterData.CustomConfigSystem = checkBoxCustConfigSystem.Checked;
                reportWriterData.TropicalSystem = checkBoxTropicalSystem.Checked;
                reportWriterData.FactoryReport = mFactoryMode;
                mMeasurements.MakeNewReport(reportWriterData);
            }
            catch (Exception exceptionThatOccured)
            {
                logger.ErrorException("PerformanceValidationUI.ShowMeasuredReport(): Problem with ShowMeasuredReport())",exceptionThatOccured);
            }
        }

        /// <summary>
        /// Runs on the worker thread. It applies the /visible switch to the host window, does the
        /// optional reset and the countdown delay, then runs the selected tests into the run
        /// folder.
        /// </summary>
        private void TestBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                TalkToResProFactory.talkToResPro.WirpExe.Visible = (mResProVisible?1:0);

                if (mTestBackgroundWorker.ResetInstrumentSelected)
                {
                    mMeasurements.mStatusText = Resources.ResetSpectrometer;
                    TalkToResProFactory.talkToResPro.WirpExe.ResetSpectrometer();
                }

                // The countdown shows the seconds still to wait. For example, a wait of 3 shows 3,
                // 2 and 1, one second apart.
                for (int i = 0; i < mTestBackgroundWorker.WaitBeforeRunOfMethod; i++)
                {
                    mMeasurements.mStatusText = string.Format(Resources.DelaystartString,mTestBackgroundWorker.WaitBeforeRunOfMethod - i);
                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1));
                }

                // Cleared so the timer falls back to the long-term stability test's status while
                // the tests run.
                mMeasurements.mStatusText = null;

                reportWriterData = new ReportWriterData();
                // switch to run the tests on a backgroup thread
                mMeasurements.RunSelectedTests(mTestBackgroundWorker.ResultsDirectory, reportWriterData,cbxPolyFlipper.Checked);
            }
            catch (Exception ex)
            {
                // Stops the completed handler from building a report. The error is logged and
                // shown from the worker thread.
                mShowReport = false;
                logger.ErrorException("PerformanceValidationUI.TestBackgroundWorker_DoWork: Run Test Failed", ex);
                System.Windows.Forms.MessageBox.Show(ex.Message, Resources.ScanningError);
            }

        }

        /// <summary>
        /// Runs on the UI thread. It always restores the controls. After a Stop it clears the flag
        /// and skips both the folder display and the report; otherwise the report is built if the
        /// run did not throw.
        /// </summary>
        private void TestBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ActionCompletedControls();

            if (!mStopButtonPressed)
            {
                UpdateView();

                if (mShowReport)
                {
                    ShowMeasuredReport();
                }
            }
            else
            {
                mStopButtonPressed = false;
            }
        }

        /// <summary>
        /// Runs on the worker thread. It passes the flipper box state to the reference measurement
        /// and runs it into the ASTM folder, but only when that measurement exists.
        /// </summary>
        private void ReferenceBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                TalkToResProFactory.talkToResPro.WirpExe.Visible = (mResProVisible?1:0);

                // run the astm tests
                if (mMeasurements.mASTMReferenceMeasurement != null)
                {
                    mMeasurements.mASTMReferenceMeasurement.PolyFlipperEnabled = cbxPolyFlipper.Checked;
                    mMeasurements.mASTMReferenceMeasurement.Run(mReferenceBackgroundWorker.ResultsDirectory);
                }
            }
            catch (Exception ex)
            {
                logger.ErrorException("PerformanceValidationUI.ReferenceBackgroundWorker_DoWork(): Collect Reference Failed", ex);
                System.Windows.Forms.MessageBox.Show(ex.Message, Resources.ScanningError);
                // The rethrown exception ends the worker; BackgroundWorker hands it to the
                // completed handler in Error, which that handler does not read.
                throw;
            }
        }

        /// <summary>
        /// Only restores the controls; a reference collect produces no report here.
        /// </summary>
        private void ReferenceBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ActionCompletedControls();
        }

        /// <summary>
        /// Runs on the worker thread. It sets the static tropical flag and the report's note flags
        /// from the two system checkboxes. For example, custom checked and tropical unchecked gives
        /// HideCustomReportNote false, OverallSpecPassFailHidden true and HideTropicalReportNote
        /// true.
        /// </summary>
        private void ReprocessBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            PerformanceValidationMeasurement.ApplyRedutionFactor = checkBoxTropicalSystem.Checked;

            mPerformanceValidationReport.HideCustomReportNote = !checkBoxCustConfigSystem.Checked;
            mPerformanceValidationReport.OverallSpecPassFailHidden = checkBoxCustConfigSystem.Checked;
            mPerformanceValidationReport.HideTropicalReportNote = !checkBoxTropicalSystem.Checked;

            
            reportWriterData = new ReportWriterData();
            reportWriterData.CustomConfigSystem = checkBoxCustConfigSystem.Checked;
            reportWriterData.TropicalSystem = checkBoxTropicalSystem.Checked;
            reportWriterData.FactoryReport = mFactoryMode;
            // the TryReprocess is in the Measurements file
            mMeasurements.TryReprocess(mReprocessBackgroundWorker.ResultsDirectory, reportWriterData, mPerformanceValidationReport, checkBoxCustConfigSystem.Checked);
        }

        /// <summary>
        /// Called before each job starts. Besides blocking new jobs, it starts the progress timer
        /// and enables Stop.
        /// </summary>
        private void DisableGui()
        {
            // disable buttons - both background workers complete async so need to update buttons at back of both workers
            btnRunCollects.Enabled = false;
            btnGenerateReferenceSpectra.Enabled = false;
            btnReprocessReport.Enabled = false;
            progressbarTimer.Enabled = true;
            btnStop.Enabled = true;
        }

        /// <summary>
        /// Called on the UI thread after each job. It closes any open host documents, makes the
        /// host window visible again, stops the timer and resets the buttons. Failures are logged
        /// rather than thrown, because the caller is a completion handler.
        /// </summary>
        private void ActionCompletedControls()
        {
            try
            {
                if (TalkToResProFactory.talkToResPro.WirpExe != null)
                {
                    // close any open resultz documents - helps if need to display the spectra
                    if (TalkToResProFactory.talkToResPro.DocList.Count > 0)
                        TalkToResProFactory.talkToResPro.WirpExe.CloseAll();

                    // make it visible again
                    TalkToResProFactory.talkToResPro.WirpExe.Visible = 1;
                }

                // disable the progress bar timer
                progressbarTimer.Enabled = false;
                labelTimeRemaining.Text = " ";
                labelStatus.Text = Resources._Status_Completed;

                // Enable the gui commands
                btnRunCollects.Enabled = true;
                // Set again from the administrator check rather than to true, so
                // non-administrators still cannot collect references.
                btnGenerateReferenceSpectra.Enabled = UserIsAdministrator(new WindowsPrincipal(WindowsIdentity.GetCurrent()));
                btnReprocessReport.Enabled = true;
                btnStop.Enabled = false;
                
            }
            catch (Exception expToLog)
            {
                logger.FatalException("Form1.ActionCompletedControls() Failed", expToLog);
            }
        }

        private void ReprocessBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ActionCompletedControls();
            ShowReprocessReport();
        }

        /// <summary>
        /// True when the given principal is in the built-in Administrators role. Both the
        /// constructor and ActionCompletedControls call it with the current Windows user.
        /// </summary>
        internal static bool UserIsAdministrator(WindowsPrincipal principle)
        {
            return principle.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Lets the user pick a previous results file and reprocesses it on the background worker.
        /// The factory data file is placed next to the picked file.
        /// </summary>
        private void BtnReprocessReportClick(object sender, EventArgs e)
        {
            treeViewPresenter.UpdateUISelections();

            // The working directory is saved before the dialog and set back after OK, because an
            // OpenFileDialog can change the process working directory.
            var folder = Directory.GetCurrentDirectory();
            openFileDialog1.InitialDirectory = DataDirectories.ValidationFolder;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                DisableGui();

                mReprocessBackgroundWorker.ResultsDirectory = openFileDialog1.FileName;
                mFactoryData.FileLocation = Path.GetDirectoryName(mReprocessBackgroundWorker.ResultsDirectory) + "\\Temp.Rep";

                Directory.SetCurrentDirectory(folder);
                mReprocessBackgroundWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// The flag is set first so the completed handler skips the view update and report.
        /// StopScan ends the scan; the worker is not cancelled, so the run finishes through its
        /// normal completion path.
        /// </summary>
        private void BtnStopClick(object sender, EventArgs e)
        {
            mStopButtonPressed = true;

            if (mMeasurements != null)
            {
                mMeasurements.mStatusText = Resources.StopScanMessage;
                labelStatus.Text = mMeasurements.mStatusText;

                try
                {
                    TalkToResProFactory.talkToResPro.WirpExe.Visible = 1;
                    mMeasurements.StopScan();
                }
                catch (Exception exceptionCouldntStop)
                {
                    logger.ErrorException("PerformanceValidationUI.btnStop_Click(): StopScan Failed", exceptionCouldntStop);
                    System.Windows.Forms.MessageBox.Show("StopScan Failed: " + exceptionCouldntStop);
                }
            }
        }

        // Options code
        // =============================================
        private void btnOptions_Click(object sender, EventArgs e)
        {
            // Passing the opposite of the current visibility keeps ShowOptions calls alternating,
            // which its relative shifts depend on.
            ShowOptions(!gbOptions.Visible);
        }

        /// <summary>
        /// Moves controls by the group's height rather than to fixed positions. For example, with a
        /// height of 120, showing moves each listed control up 120 and shortens the tree by 120,
        /// and hiding reverses both, so the layout stays right only while show and hide alternate.
        /// </summary>
        private void ShowOptions(bool bShow)
        {
            gbOptions.Visible = bShow;
            if (bShow)
            {
                //resize the list box and move the controls below it
                btnOptions.Top -= gbOptions.Height;
                btnRunCollects.Top -= gbOptions.Height;
                btnStop.Top -= gbOptions.Height;
                resultsfolder.Top -= gbOptions.Height;
                lblResultsFolder.Top -= gbOptions.Height;
                checkBoxTropicalSystem.Top -= gbOptions.Height;
                checkBoxCustConfigSystem.Top -= gbOptions.Height;
                picBoxResults.Top -= gbOptions.Height;
                treeView1.Height -= gbOptions.Height;
            }
            else
            {
                //resize the list down again and move the controls below it up
                btnOptions.Top += gbOptions.Height;
                btnRunCollects.Top += gbOptions.Height;
                btnStop.Top += gbOptions.Height;
                resultsfolder.Top += gbOptions.Height;
                checkBoxTropicalSystem.Top += gbOptions.Height;
                checkBoxCustConfigSystem.Top += gbOptions.Height;
                lblResultsFolder.Top += gbOptions.Height;
                picBoxResults.Top += gbOptions.Height;
                treeView1.Height += gbOptions.Height;
            }
        }

        /// <summary>
        /// Recursively sets the check state of every node. A node named "NIRTestsNode" is skipped
        /// along with its whole subtree, because the code does not recurse into it.
        /// </summary>
        private void CheckAllNodes(TreeNodeCollection nodes, bool bChecked)
        {
            foreach (TreeNode node in nodes)
            {
                // ignore the NIR tests anaylsitsh etc sub group from select all
                if (node.Name != "NIRTestsNode")
                {
                    node.Checked = bChecked;
                    if (node.Nodes.Count > 0)
                        this.CheckAllNodes(node.Nodes, bChecked);
                }
            }
        }

        private void checkBoxSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            CheckAllNodes(treeView1.Nodes, checkBoxSelectAll.Checked);
        }

        /// <summary>
        /// The factory prompt is created only in factory mode for a user whose IsVortex is true;
        /// otherwise it stays null and runs skip the prompt.
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e)
        {
            if (mVuser != null && mFactoryMode) {
                if (mVuser.IsVortex){
                    mFactoryPromptDlg = new FactoryPromptDlg(mFactoryData);
                }
            }
        }

        /// <summary>
        /// Restores the method saved at load time, whether the form closes normally or from Load
        /// for a disallowed user.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            RestoreCurrentPV();
        }

        /// <summary>
        /// Saves the host's current method to a temporary method file, which RestoreCurrentPV
        /// loads back when the program closes.
        /// </summary>
        private void SaveCurrentPv()
        {
            try
            {
                // Keeps the scan object for RestoreCurrentPV. The temp file has a fixed name, so
                // each start writes the same path.
                mScan = TalkToResProFactory.talkToResPro.TheScan;
                mCurrentPV = Path.Combine(Path.GetTempPath(), "PerformanceTestsCurrentPV.clm");
                mScan.SaveCLMFile(mCurrentPV, "");
            }
            catch (Exception exp)
            {
                // Nulled on failure so RestoreCurrentPV does not load a missing or partly written
                // file.
                mCurrentPV = null;
                logger.ErrorException("PerformanceValidationUI.SaveCurrentPv(): The system could not save Current PV", exp);
            }
        }

        private void RestoreCurrentPV()
        {
            try
            {
                // Runs only when SaveCurrentPv succeeded; it loads the saved file into the scan
                // and then calls Save on it. Any exception is logged so closing goes on.
                if (mScan != null && mCurrentPV != null) //restore the current.pv if we saved it earlier
                {
                    string error;
                    mScan.LoadCLMFile(mCurrentPV, out error);
                    mScan.Save();
                }
            }
            catch (Exception exp)
            {
                logger.ErrorException("PerformanceValidationUI.RestoreCurrentPV(): The system could not restore Current PV", exp);
            }
        }

        private void checkBoxTropicalSystem_CheckedChanged(object sender, EventArgs e)
        {
            
        }
    }
}
