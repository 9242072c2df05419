/*
 * Runs the performance-validation jobs end to end while the host reads its scans from prepared
 * spectra folders. A one-time setup builds one shared scan folder, points the program's method
 * folder at the build output and points the host's registry install directory at a prepared
 * folder; the one-time teardown puts the registry value back. Each test gets a fresh results
 * folder named after it and builds a Measurements whose FactoryData file lies there. Most tests
 * then go through Run, which ticks tests, runs them and makes the report while DialogCloser
 * dismisses any message boxes. The model test changes the instrument variable and sets it back
 * afterwards.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using NUnit.Framework;
using Peltetec.FTIR.ApplicationDirectories;
using Peltetec.FTIR.PerformanceValidationTest;

namespace PerformanceTests.Tests
{
    /// <summary>
    /// The program's jobs, through Measurements and ReportWriter as Form1 joins them, on the host
    /// stand-in (a 640 Vortex) reading the spectra under data/Spectra.
    /// </summary>
    [TestFixture]
    public class JobTests
    {
        /// <summary>
        /// Root of the spectra the host reads, one subfolder per document; it also holds the
        /// prepared install folder.
        /// </summary>
        private string mScanFolder;
        /// <summary>
        /// Per-test output folder, recreated empty before each test.
        /// </summary>
        private string mResults;
        /// <summary>
        /// Registry value found before setup, kept so teardown can restore it; null when there was
        /// none.
        /// </summary>
        private object mInstallDirectory;

        [OneTimeSetUp]
        public void SetUpHost()
        {
            // The instrument model the host reports; the model test changes it and sets it back to
            // this value.
            Environment.SetEnvironmentVariable("WINIRPRO_INSTRUMENT", "640 Vortex");
            mScanFolder = Path.Combine(Path.GetTempPath(), "PerformanceTests.Tests.spectra");
            // Leftovers from an earlier run are deleted so the File.Copy calls in Share and below
            // do not throw on existing files.
            if (Directory.Exists(mScanFolder)) Directory.Delete(mScanFolder, true);
            // The stand-in collects a document's spectra from the folder named after its results file.
            Share("EnergyMIR", "EnergyTestShort");
            Share("ShortTermStability", "ShortTermStabilityTest");
            Share("Polystyrene", "AccuracyAndPrecisionTestPoly");
            Share("ASTMReference", "ASTMReference");
            Share("CO", "AccuracyAndPrecisionTest");
            // Tells the host where to find the document folders filled above.
            Environment.SetEnvironmentVariable("WINIRPRO_SCAN_FOLDER", mScanFolder);
            // Methods are read beside the program, not beside the test runner.
            RunDirectories.ApplicationFolder = Path.Combine(TestContext.CurrentContext.TestDirectory, "..");
            // The report header reads the host's version from its install folder (bin\cdnumber.txt
            // and bin\ResPro.exe) named in the registry.
            var bin = Directory.CreateDirectory(Path.Combine(mScanFolder, "Host", "bin")).FullName;
            // A copy of the host library's assembly is put where the executable is expected, so
            // the header has a version to read.
            File.WriteAllText(Path.Combine(bin, "cdnumber.txt"), "7\n");
            File.Copy(typeof(WinIRPro.BCStdDoc).Assembly.Location, Path.Combine(bin, "ResPro.exe"));
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\Elviro\Resolutions"))
            {
                // Whatever value was there is kept so RestoreHost can put it back.
                mInstallDirectory = key.GetValue("INSTALL DIRECTORY");
                key.SetValue("INSTALL DIRECTORY", Path.Combine(mScanFolder, "Host"));
            }
        }

        [OneTimeTearDown]
        public void RestoreHost()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\Elviro\Resolutions"))
            {
                // With no value before the run, the one setup wrote is removed; the false argument
                // keeps DeleteValue from throwing if it is already gone.
                if (mInstallDirectory == null) key.DeleteValue("INSTALL DIRECTORY", false);
                else key.SetValue("INSTALL DIRECTORY", mInstallDirectory);
            }
        }

        [SetUp]
        public void NewResultsFolder()
        {
            // Named after the test so each test's reports, Temp.Rep and spectra files stay apart;
            // wiped first so the file checks only see this run's output.
            mResults = Path.Combine(Path.GetTempPath(), "PerformanceTests.Tests.results", TestContext.CurrentContext.Test.Name);
            if (Directory.Exists(mResults)) Directory.Delete(mResults, true);
            Directory.CreateDirectory(mResults);
        }

        /// <summary>
        /// Copies every file of one data/Spectra subfolder into a scan subfolder named after the
        /// document that should read it; for example, the Polystyrene spectra go to a folder named
        /// AccuracyAndPrecisionTestPoly.
        /// </summary>
        private void Share(string data, string document)
        {
            var from = Path.Combine(TestContext.CurrentContext.TestDirectory, "data", "Spectra", data);
            var to = Directory.CreateDirectory(Path.Combine(mScanFolder, document)).FullName;
            foreach (var file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
        }

        /// <summary>
        /// Builds the program's measurement set with its factory-data file Temp.Rep in the results
        /// folder; factory selects the factory run mode.
        /// </summary>
        private Measurements NewMeasurements(bool factory)
        {
            return new Measurements(new FactoryData(Path.Combine(mResults, "Temp.Rep")), factory);
        }

        /// <summary>
        /// Follows the form's order: tick the tests, compute the expected runtimes, run into the
        /// results folder, then make the report.
        /// </summary>
        private void Run(Measurements measurements, params PerformanceValidationMeasurement[] tests)
        {
            foreach (var test in tests) test.IsSelectedToRun = true;
            measurements.SetExpectedRuntimeForTests(new UISelections());
            var data = new ReportWriterData();
            measurements.RunSelectedTests(mResults, data, false);
            // The report folder is set only after the run; MakeNewReport writes the PDF and HTML
            // there.
            data.ReportFolder = mResults;
            // MakeNewReport may open modal message boxes on this thread; DialogCloser closes them
            // and records each as "title: texts", so StartsWith matches on the title.
            using (var dialogs = new DialogCloser())
            {
                measurements.MakeNewReport(data);
                Assert.IsFalse(dialogs.Texts.Any(t => t.StartsWith("Report Error")), string.Join("\n", dialogs.Texts));
            }
        }

        [Test]
        public void RunSelectedTestsWritesTheReports()
        {
            var m = NewMeasurements(false);
            m.mAccuracyAndPrecisionPolyTest.IsSelectedToRun = true;
            // The checklist built for a five-minute run includes the polystyrene instructions once
            // that test is ticked.
            StringAssert.Contains(Peltetec.FTIR.PerformanceValidationTest.Properties.Resources.Checklist_polyStyrene,
                FormChecklist.ChecklistText(m, TimeSpan.FromMinutes(5)));
            Run(m, m.mEnergyTestShort, m.mShortTermStabilityTest, m.mAccuracyAndPrecisionPolyTest, m.mAccuracyAndPrecisionCOTest);

            // The energy shape, noise, stability and polystyrene and CO band positions of the spectra pass.
            Assert.IsTrue((bool)m.mEnergyTestShort.ReportPassed);
            Assert.IsTrue((bool)m.mShortTermStabilityTest.ReportPassed);
            Assert.IsTrue((bool)m.mAccuracyAndPrecisionPolyTest.ReportPassed);
            Assert.IsTrue((bool)m.mAccuracyAndPrecisionCOTest.ReportPassed);

            // One run writes a PDF and an HTML report, plus a .bsp for each test.
            Assert.IsTrue(File.Exists(Path.Combine(mResults, "PerformanceTestReport.pdf")));
            var html = File.ReadAllText(Path.Combine(mResults, "PerformanceTestReport.html"));
            StringAssert.Contains(m.mEnergyTestShort.BaseReport.ReportTitle, html);
            // The header's serial number is the one the host stamps on its spectra from the instrument.
            StringAssert.Contains("VORTEX0001", html);
            Assert.IsTrue(File.Exists(Path.Combine(mResults, "EnergyTestShort.bsp")));
        }

        [Test]
        public void GenerateTheASTMReferenceThenRunTheASTMTest()
        {
            var m = NewMeasurements(false);
            // The reference must exist in the ASTM validation folder before the ASTM test runs,
            // since the report names it from there.
            Directory.CreateDirectory(DataDirectories.ASTMValidationFolder);
            m.mASTMReferenceMeasurement.Run(DataDirectories.ASTMValidationFolder);
            Assert.IsTrue(File.Exists(Path.Combine(DataDirectories.ASTMValidationFolder, "ASTMReference.bsp")));

            Run(m, m.mASTMTest);
            var html = File.ReadAllText(Path.Combine(mResults, "PerformanceTestReport.html"));
            StringAssert.Contains(m.mASTMTest.BaseReport.ReportTitle, html);
            // The trailing '<' pins the path as the end of the element's text.
            StringAssert.Contains("Reference: " + DataDirectories.ASTMValidationFolder + "\\ASTMReference.bsp<", html);
            // Here ReportPassed is compared as the text Pass instead of being cast to bool.
            Assert.AreEqual("Pass", m.mASTMTest.ReportPassed.ToString());
        }

        [Test]
        public void FactoryModeReadsTheSerialNumberAndWritesTheNumberedResults()
        {
            var factoryData = new FactoryData(Path.Combine(mResults, "Temp.Rep"));
            // The timer runs on this thread and ticks inside ShowDialog's modal loop; it stops
            // itself first, so it fills the operator name and presses OK only once.
            using (var dialog = new FactoryPromptDlg(factoryData))
            using (var timer = new System.Windows.Forms.Timer { Interval = 300 })
            {
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    dialog.Controls.Find("tbOperatorName", true)[0].Text = "Tester";
                    ((System.Windows.Forms.Button)dialog.Controls.Find("btnOK", true)[0]).PerformClick();
                };
                timer.Start();
                Assert.AreEqual(System.Windows.Forms.DialogResult.OK, dialog.ShowDialog());
            }
            // Built after the prompt so it takes the FactoryData holding the operator name and
            // serial number.
            var m = new Measurements(factoryData, true);
            m.mEnergyTestShort.IsSelectedToRun = true;
            m.SetExpectedRuntimeForTests(new UISelections());
            // With FactoryReport set, the test expects numbered results in Temp.Rep and a PDF name
            // ending in _F.
            var data = new ReportWriterData { FactoryReport = true };
            m.RunSelectedTests(mResults, data, false);
            data.ReportFolder = mResults;
            using (new DialogCloser()) m.MakeNewReport(data);

            // HEADER_n and RESULT_n lines are matched as whole lines, so their exact text counts.
            var lines = File.ReadAllLines(Path.Combine(mResults, "Temp.Rep"));
            CollectionAssert.Contains(lines, "HEADER_1:Tester");
            CollectionAssert.Contains(lines, "HEADER_3:VORTEX0001");
            // The short energy test's block starts at slot 1 with its interferogram voltage.
            CollectionAssert.Contains(lines, "RESULT_1:" + m.mEnergyTestShort.Report.IGramVoltage);
            Assert.IsTrue(File.Exists(Path.Combine(mResults, "PerformanceTestReport_F.pdf")));
        }

        [Test]
        public void FakeReportsFillTheReportsWithoutAnInstrument()
        {
            var m = NewMeasurements(false);
            // No run happens first, so every value checked here comes from the fake reports.
            m.DoFakeReports(false);
            // The fake spread at the second wavenumber lies just over its limit.
            Assert.IsFalse((bool)m.mShortTermStabilityTest.ReportPassed);
            Assert.AreEqual(-7.5, m.mEnergyTestShort.Report.IGramVoltage);
        }

        [Test]
        public void ReprocessingASavedResultsFolderMakesANewReport()
        {
            var m = NewMeasurements(false);
            Run(m, m.mShortTermStabilityTest);
            // First result of the run, kept to compare with the reprocessed one.
            var spread = m.mShortTermStabilityTest.Report.mResults[0].Value;
            // With the HTML report removed, its presence afterwards shows that reprocessing wrote
            // a new one.
            File.Delete(Path.Combine(mResults, "PerformanceTestReport.html"));

            var again = NewMeasurements(false);
            // Ticked, but the folder holds no data of it.
            again.mEnergyTestShort.IsSelectedToRun = true;
            // Reprocessing makes a report too, so its dialogs are closed as in Run.
            using (new DialogCloser())
                again.TryReprocess(Path.Combine(mResults, "ShortTermStabilityTest.bsp"), new ReportWriterData(), new PerformanceValidationReport(), false);

            // Selection follows what the saved folder holds: stability becomes ticked, and the
            // energy test, with no data there, is cleared.
            Assert.IsTrue(again.mShortTermStabilityTest.IsSelectedToRun);
            Assert.IsFalse(again.mEnergyTestShort.IsSelectedToRun);
            // The same spectra give the same spread, to within 1e-9.
            Assert.AreEqual(spread, again.mShortTermStabilityTest.Report.mResults[0].Value, 1e-9);
            Assert.IsTrue(File.Exists(Path.Combine(mResults, "PerformanceTestReport.html")));
        }

        [Test]
        public void StopDuringARunSkipsTheRest()
        {
            var m = NewMeasurements(false);
            // The operator presses Stop while the polystyrene test waits at its prompt.
            m.mAccuracyAndPrecisionPolyTest.OnPromptUserAndWait += e => m.StopScan();
            m.mAccuracyAndPrecisionPolyTest.IsSelectedToRun = m.mShortTermStabilityTest.IsSelectedToRun = true;
            m.SetExpectedRuntimeForTests(new UISelections());
            // No report is made; only the run's outcome is checked.
            m.RunSelectedTests(mResults, new ReportWriterData(), false);

            Assert.IsFalse((bool)m.mAccuracyAndPrecisionPolyTest.ReportPassed);
            // The missing stability .bsp shows that the other ticked test did not run after the
            // stop.
            Assert.IsFalse(File.Exists(Path.Combine(mResults, "ShortTermStabilityTest.bsp")));
        }

        [Test]
        public void StartingOnAnotherModelClosesUnlessServiceOrFactory()
        {
            // A model other than the one setup chose.
            Environment.SetEnvironmentVariable("WINIRPRO_INSTRUMENT", "4100");
            try
            {
                // Three cases in turn: no arguments, /service, then /factory.
                foreach (var args in new[] { new string[0], new[] { "/service" }, new[] { "/factory" } })
                {
                    using (var form = new Peltetec.FTIR.PerformanceValidationUI.Form1(args))
                    {
                        form.Show();
                        // Lets the form's startup handling run, which may close and dispose it.
                        System.Windows.Forms.Application.DoEvents();
                        // The form is expected to stay open only when an argument is given; the
                        // joined args name the failing case.
                        Assert.AreEqual(args.Length > 0, form.Visible && !form.IsDisposed, string.Join(" ", args));
                        form.Close();
                    }
                }
            }
            finally
            {
                // Restores the setup's model so later tests run on it.
                Environment.SetEnvironmentVariable("WINIRPRO_INSTRUMENT", "640 Vortex");
            }
        }

        [Test]
        public void TheFactoryPassScoresAgainstTheFactoryLimits()
        {
            var m = NewMeasurements(false);
            // A run fills the report and its specification before the limits are read.
            Run(m, m.mShortTermStabilityTest);
            var customerLimit = m.mShortTermStabilityTest.Report.Specification.Specifications[0].Specification;

            // Switching to factory mode swaps in the factory limits, and switching back must
            // restore the customer ones.
            m.ChangeFactoryMode(true);
            var factoryLimit = m.mShortTermStabilityTest.Report.Specification.Specifications[0].Specification;
            m.ChangeFactoryMode(false);

            // The factory limit is the tighter, smaller one.
            Assert.Less(factoryLimit, customerLimit);
            Assert.AreEqual(customerLimit, m.mShortTermStabilityTest.Report.Specification.Specifications[0].Specification);
        }
    }
}
