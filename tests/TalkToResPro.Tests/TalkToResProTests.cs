/*
 * Tests the TalkToResPro bridge's plain and imaging scan services, its wrapped documents and the
 * usable scan range calculator, all through the one host instance from TalkToResProFactory. The
 * one-time setup writes a ten-point scan file in a uniquely named temp folder and points
 * WINIRPRO_SCAN_FOLDER at it. Each test then closes every document and resets both scans to their
 * default methods, so tests share the host but not its state. Service binds a fresh service to the
 * current document. Tests that change WINIRPRO_* variables put them back in finally blocks, so
 * later tests see the default folder and instrument.
 */
using System;
using System.IO;
using System.Linq;
using NUnit.Framework;
using Peltetec.FTIR.AccessoryRecognition;
using Peltetec.FTIR.ResproInterfaces;
using Peltetec.FTIR.TalkToResPro;
using WinIRPro;

namespace TalkToResPro.Tests
{
    /// <summary>
    /// The programs' jobs through the bridge, against the host's stand-in: every scan reads the one
    /// file of a temporary scan folder (ten points, values 1 to 10).
    /// </summary>
    [TestFixture]
    public class TalkToResProJobsTests
    {
        /// <summary>
        /// The factory's single shared host; the first test checks that repeated reads return this
        /// same object.
        /// </summary>
        private readonly ITalkToRespro host = TalkToResProFactory.talkToResPro;
        private string folder;
        private string scanFolder;

        [OneTimeSetUp]
        public void CreateScanFolder()
        {
            // A GUID in "N" form makes the folder unique per run, so the recursive delete in
            // teardown removes only this run's files.
            folder = Path.Combine(Path.GetTempPath(), "TalkToResProTests" + Guid.NewGuid().ToString("N"));
            scanFolder = Path.Combine(folder, "scans");
            Directory.CreateDirectory(scanFolder);
            // Lines "1000 1", "1002 2", ... "1018 10": x rises by 2 from 1000 and y runs from 1 to
            // 10.
            File.WriteAllLines(Path.Combine(scanFolder, "scan.txt"), Enumerable.Range(0, 10).Select(i => (1000 + 2 * i) + " " + (i + 1)));
            Environment.SetEnvironmentVariable("WINIRPRO_SCAN_FOLDER", scanFolder);
        }

        [OneTimeTearDown]
        public void RemoveScanFolder()
        {
            // Cleared before the folder is deleted, so nothing later in the process reads a path
            // that no longer exists.
            Environment.SetEnvironmentVariable("WINIRPRO_SCAN_FOLDER", null);
            Directory.Delete(folder, true);
        }

        [SetUp]
        public void StartClean()
        {
            // Closing every document makes the count 0 at the start of each test, which the first
            // test asserts.
            host.WirpExe.CloseAll();
            host.TheScan.SetDefaultMethod();
            host.StingRayScan.SetDefaultMethod();
        }

        /// <summary>
        /// The imaging service drives StingRayScan and the plain one drives TheScan; both bind to
        /// the current document, which Get_CurrentDoc_Wrapped creates if none is open.
        /// </summary>
        private ScanResproService Service(bool imaging)
        {
            var doc = host.Get_CurrentDoc_Wrapped();
            return imaging ? new ScanResproImagingService(host.StingRayScan, doc) : new ScanResproService(host.TheScan, doc);
        }

        [Test]
        public void ConnectsOnceAndCreatesAnUntitledDocumentWhenNoneIsOpen()
        {
            Assert.AreSame(host, TalkToResProFactory.talkToResPro);
            Assert.AreSame(host.TheScan, host.TheScan);
            Assert.AreEqual(0, host.NumberOpenDocuments());
            var doc = host.Get_CurrentDoc_Wrapped();
            Assert.IsTrue(doc.HasDocument());
            // With no document open, the first call creates one whose name ends in Untitled.bsp; a
            // second call returns that same document and the count stays at 1.
            StringAssert.EndsWith("Untitled.bsp", doc.Name);
            Assert.AreEqual(doc.Name, host.Get_CurrentDoc_Wrapped().Name);
            Assert.AreEqual(1, host.NumberOpenDocuments());
            // With WINIRPRO_INSTRUMENT unset, the host reports the obe6 model.
            Assert.AreEqual(FTIRConsts.InstrumentType.obe6, host.GetModel());
        }

        [TestCase(false)]
        [TestCase(true)]
        public void EveryMethodParameterIsWrittenToTheScanAndReadBack(bool imaging)
        {
            var service = Service(imaging);
            // These Stingray and mosaic properties are left out, and ScanType is filtered below;
            // ScanType's setter also changes ScanTo, as the truncate test shows.
            string[] notPlain = { "StingrayFileName", "MosaicTilesX", "MosaicTilesY", "PixelAggregationSize", "MosaicFilesX", "MosaicFilesY", "MosaicDatasetFullPath" };
            var parameters = typeof(IScanResproService).GetProperties()
                .Where(p => p.CanRead && p.CanWrite && !notPlain.Contains(p.Name) && p.PropertyType != typeof(ScanType)).ToList();
            // Each value depends only on the property's index and type: index 3 gives "v3" for a
            // string, true for a bool, or 4 converted to a numeric type. That is why the second
            // loop can rebuild the expected value.
            Func<int, Type, object> valueFor = (i, type) => type == typeof(string) ? "v" + i : type == typeof(bool) ? true : Convert.ChangeType(i + 1, type);
            // Every property is written before any is read, so a setter that changes another
            // property shows up as a failure named after that property.
            for (var i = 0; i < parameters.Count; i++) parameters[i].SetValue(service, valueFor(i, parameters[i].PropertyType));
            for (var i = 0; i < parameters.Count; i++) Assert.AreEqual(valueFor(i, parameters[i].PropertyType), parameters[i].GetValue(service), parameters[i].Name);
            IScan scan = imaging ? host.StingRayScan : host.TheScan;
            Assert.AreEqual("SYM", scan.Symmetry);
            Assert.AreEqual("APERTURE", scan.SelectedAperture);
            Assert.AreEqual("Yes", scan.DialogIfAccNotMatching);
            // The value written to SampleName reaches the scan's DefaultScanName, so it is found
            // again through that property's index.
            Assert.AreEqual("v" + parameters.FindIndex(p => p.Name == "SampleName"), scan.DefaultScanName);
        }

        [Test]
        public void SavePutsScanTypeBackgroundAndUsableRangeIntoTheScan()
        {
            var service = Service(false);
            var scan = host.TheScan;
            var ratio = (IRatio)scan.Operations("Ratio");
            // With Udr set to "4", Save gives the nominal range 0 to 3950, as the asserts below
            // show.
            service.usableScanRangeCalculator[ScanRangeCalculatorComponent.Udr] = "4";
            service.ScanType = ScanType.PercentTransmittance;
            service.BackgroundFileName = "CURRENT(1)";
            // Set to 4 only to show that Save brings it back to 1.
            scan.InScanCoAddition = 4;
            service.Save();
            // Percent transmittance runs the method up to step 2 and the ratio up to 1, against
            // background CURRENT(1).
            Assert.AreEqual(2, ((IMethod)scan.Operations(null)).ScanTo);
            Assert.AreEqual(1, ratio.To);
            Assert.AreEqual("CURRENT(1)", ratio.BackgroundFilename);
            Assert.AreEqual(3950, scan.NominalRangeEnd);
            Assert.AreEqual(0, scan.NominalRangeStart);
            Assert.AreEqual(1, scan.InScanCoAddition);

            // Single beam ratioed to a single beam reference gives To 0; a single beam sample leaves To.
            service.ScanType = ScanType.SingleBeamReference;
            service.Save();
            Assert.AreEqual(0, ratio.To);
            Assert.AreEqual(1, ((IMethod)scan.Operations(null)).ScanTo);
            // Set to 3 first, so that saving as a single beam sample can be seen to leave the
            // value alone.
            ratio.To = 3;
            service.ScanType = ScanType.SingleBeamSample;
            service.Save();
            Assert.AreEqual(3, ratio.To);
        }

        [TestCase(false, ScanType.Absorbance, ScanType.Interferogram)]
        [TestCase(true, ScanType.Single, ScanType.Undefined)]
        public void MethodFileKeepsParametersNotesAndScanType(bool imaging, ScanType scanType, ScanType defaultType)
        {
            var service = Service(imaging);
            // The bool is part of the name ("methodFalse.clm", "methodTrue.clm"), so the two cases
            // do not overwrite each other's file.
            var file = Path.Combine(folder, "method" + imaging + ".clm");
            service.SampleScanNumber = 16;
            service.MethodNotes = "notes";
            service.ScanType = scanType;
            service.CreateCLMFile(file);
            // The reset brings back the default scan type (Interferogram for the plain scan,
            // Undefined for imaging); notes are cleared by hand so the reload must restore them.
            service.SetDefaultMethod();
            service.MethodNotes = "";
            Assert.AreEqual(defaultType, service.ScanType);
            service.LoadMethod(file);
            Assert.AreEqual(16, service.SampleScanNumber);
            Assert.AreEqual("notes", service.MethodNotes);
            Assert.AreEqual(scanType, service.ScanType);
        }

        [Test]
        public void ChainPastTheRatioIsAdvancedAndATruncateCountsOnlyWhenItRuns()
        {
            var file = Path.Combine(folder, "truncate.clm");
            // Hand-written method file: a header line, then tab-separated key and value lines.
            // With Method at 0, Compute 1, Ratio 2 and Truncate 3, ScanTo 3 runs the truncate.
            File.WriteAllLines(file, new[] { "WinIRPro method", "Scan.Operations\tMethod,Compute,Ratio,Truncate", "Method.ScanTo\t3", "Truncate.Low\t500", "Truncate.High\t3000", "Scan.DualADC\tYES" });
            var service = Service(false);
            service.LoadMethod(file);
            CollectionAssert.AreEqual(new[] { "Compute", "Ratio", "Truncate" }, service.ProcessingHistory);
            // A chain that goes past the ratio is reported as GlobalAdvanced.
            Assert.AreEqual(ScanType.GlobalAdvanced, service.ScanType);
            Assert.IsTrue(service.MethodDoesATruncate);
            service.SetScanRangeFromTruncate();
            Assert.AreEqual(500, service.ScanRangeStart);
            Assert.AreEqual(3000, service.ScanRangeEnd);
            // ScanTo 2 stops at the ratio, so the truncate no longer runs and no longer counts.
            service.ScanTo = 2;
            Assert.IsFalse(service.MethodDoesATruncate);

            var imaging = Service(true);
            imaging.LoadMethod(file);
            // The imaging service reads the same file as Undefined; setting DualADCDualBeam sets
            // ScanTo to 2, and a save followed by a reload keeps that type.
            Assert.AreEqual(ScanType.Undefined, imaging.ScanType);
            imaging.ScanType = ScanType.DualADCDualBeam;
            Assert.AreEqual(2, imaging.ScanTo);
            imaging.CreateCLMFile(file);
            imaging.LoadMethod(file);
            Assert.AreEqual(ScanType.DualADCDualBeam, imaging.ScanType);
        }

        [TestCase(false)]
        [TestCase(true)]
        public void CollectsBackgroundScanSetupScanAndSetupScope(bool imaging)
        {
            var service = Service(imaging);
            service.BackgroundName = "bg";
            service.SampleName = "sample";
            // Background, then sample; the setup scan and setup scope that follow add no spectra,
            // so the document ends with two: the sample at 1 and the background at 2.
            service.CollectBackGround();
            Assert.IsTrue(service.CollectScan(true));
            service.CollectSetupScan();
            service.CollectSetupScope();
            var doc = host.Get_CurrentDoc_Wrapped();
            Assert.AreEqual(2, doc.Count());
            Assert.AreEqual("sample", doc.GetSpectra(1).Name);
            Assert.AreEqual("bg", doc.GetSpectra(2).Name);
        }

        [Test]
        public void ReadsTheBackgroundPropertiesOnceCollected()
        {
            var service = Service(false);
            service.Resolution = "4";
            service.UDR = "2";
            ((ICompute)host.TheScan.Operations("Compute")).ZeroFillingFactor = "2";
            // Empty until a background has been collected and loaded.
            Assert.AreEqual("", service.BackgroundRes);
            service.CollectBackGround();
            service.BackgroundFileName = "CURRENT(1)";
            // Load reads the background named by BackgroundFileName, so its resolution, UDR and
            // zero filling factor are the settings in force when it was collected; its ten points
            // come from the scan file.
            service.Load();
            Assert.AreEqual("4", service.BackgroundRes);
            Assert.AreEqual("2", service.BackgroundUdr);
            Assert.AreEqual("2", service.BackgroundZff);
            Assert.AreEqual("2", service.ZeroFillingFactor);
            StringAssert.Contains("Number of Points = 10", service.SpectrumProperties);
        }

        [Test]
        public void ResolutionsFollowTheInstrumentModel()
        {
            var service = Service(false);
            // The argument changes the first resolution offered: "2" for true, "0.25" for false on
            // the default model.
            Assert.AreEqual("2", service.GetResolutionsList(true).First());
            Assert.AreEqual("0.25", service.GetResolutionsList(false).First());
            try
            {
                // The list follows the reported model: an FTS2000 starts at 0.5, and a Workstation
                // offers 10 entries.
                Environment.SetEnvironmentVariable("WINIRPRO_INSTRUMENT", "FTS2000");
                Assert.AreEqual("0.5", service.GetResolutionsList(false).First());
                Environment.SetEnvironmentVariable("WINIRPRO_INSTRUMENT", "Workstation");
                Assert.AreEqual(10, service.GetResolutionsList(false).Count);
            }
            finally
            {
                Environment.SetEnvironmentVariable("WINIRPRO_INSTRUMENT", null);
            }
        }

        [Test]
        public void ImagingServiceReadsTheFpaAndKeepsTheMosaicSettings()
        {
            // Values written to the Stingray object are read back through the service, and the
            // service's mosaic setters write back to it.
            var stingray = (IStingrayObj)host.StingRayScan.StingrayObject;
            stingray.FPACameraType = "MCT";
            stingray.FPACameraSizeX = "128";
            stingray.FPATemperature = "77";
            var service = Service(true);
            Assert.AreEqual("MCT", service.FpaCameraType);
            Assert.AreEqual("128", service.FpaCameraPixelsX);
            Assert.AreEqual("77", service.FpaTemperatureDegC);
            service.MosaicTilesX = "3";
            service.PixelAggregationSize = "4";
            Assert.AreEqual("3", stingray.MosaicTilesX);
            Assert.AreEqual("4", stingray.PixelAggregationSize);
            service.StingrayFileName = "library.std";
            Assert.AreEqual("library.std", host.StingRayScan.StingrayFileName);

            service.CreateMosaicObject();
            service.MosaicFilesX = "2";
            service.MosaicDatasetFullPath = "/data/mosaic";
            Assert.AreEqual("Yes", service.IsMosaic);
            // A second CreateMosaicObject, then GetMosaicObject, keeps the files and path set
            // after the first; IsMosaic reads "No" once the object is destroyed.
            service.CreateMosaicObject();
            service.GetMosaicObject();
            Assert.AreEqual("2", service.MosaicFilesX);
            Assert.AreEqual("/data/mosaic", service.MosaicDatasetFullPath);
            service.DestroyMosaicObject();
            Assert.AreEqual("No", service.IsMosaic);
        }

        [Test]
        public void FindsTheCenterburstOnceWithALoadedMethod()
        {
            var service = Service(true);
            var method = Path.Combine(folder, "centerburst.clm");
            // Saves the current imaging method so that a file exists to load; a path that does not
            // exist makes the load return false.
            service.CreateCLMFile(method);
            Assert.IsFalse(service.LoadCenterBurstMethod(Path.Combine(folder, "missing.clm")));
            Assert.IsTrue(service.LoadCenterBurstMethod(method));
            var open = host.NumberOpenDocuments();
            // A successful search closes one document, as the count shows; the second search
            // returns false.
            Assert.IsTrue(service.FindCenterburst());
            Assert.AreEqual(open - 1, host.NumberOpenDocuments());
            Assert.IsFalse(service.FindCenterburst());
        }

        [Test]
        public void UnknownAccessoryIsRefusedAndLeftOutOfTheRange()
        {
            // Emptied so that KBr is the only known accessory.
            var accessories = new AccessoryList();
            while (accessories.Count > 0) accessories.RemoveAt(0);
            accessories.Add(new Accessory { EnglishName = "KBr", StartWavenumber = 400, EndWavenumber = 7000 });
            var calculator = new UsableScanRangeCalculator(accessories);
            calculator[ScanRangeCalculatorComponent.BeamSplitter] = "KBr";
            calculator[ScanRangeCalculatorComponent.Detector] = "Unknown";
            calculator[ScanRangeCalculatorComponent.Udr] = "4";
            // Asking for the range of a name that is not in the list throws.
            Assert.Throws<Exception>(() => calculator.GetStart(ScanRangeCalculatorComponent.Detector));
            Assert.Throws<Exception>(() => calculator.GetEnd(ScanRangeCalculatorComponent.Detector));
            int end, start;
            // Calculate skips the unknown detector: start 400 is KBr's, and end 3950 matches the
            // end Udr "4" gave in the save test, below KBr's 7000.
            calculator.Calculate(out end, out start);
            Assert.AreEqual(3950, end);
            Assert.AreEqual(400, start);
        }

        [Test]
        public void DocumentCollectsSelectsCopiesTransformsAndSaves()
        {
            var method = Path.Combine(folder, "document.clm");
            var file = Path.Combine(folder, "document.bsp");
            Service(false).CreateCLMFile(method);
            var doc = new WrappedBCStdDoc();
            // Loading the method creates the .bsp file at the given path, which Save later writes
            // and the reload reads.
            doc.LoadCLMFile(method, file);
            Assert.IsTrue(File.Exists(file));
            doc.Background(host.TheScan, "CURRENT(1)");
            doc.Scan(host.TheScan);
            Assert.AreEqual(2, doc.Count());
            doc.GetSpectra(1).Name = "Friendly";
            Assert.AreEqual("Friendly", doc.GetSpectra("Friendly").Name);
            Assert.IsFalse(doc.HasSpectra("Hi There"));

            // Selecting by name, then copy and paste, adds a third spectrum; the copy sits at
            // index 2 and keeps the name.
            doc.Select("Friendly");
            Assert.AreEqual(1, doc.SelCount());
            doc.Copy();
            doc.Paste();
            Assert.AreEqual(3, doc.Count());
            Assert.AreEqual("Friendly", doc.GetSpectra(2).Name);
            doc.Select(1);
            // With operation 2 and value 2, the selected spectrum's y values 1..10 become 2..20,
            // and the doubled first point is still there after saving and reloading.
            var scalar = (IScalarXform)doc.CreateTransform("Scalar");
            scalar.Operation = 2;
            scalar.ScalarValue = 2;
            doc.Transform(scalar, 1);
            CollectionAssert.AreEqual(Enumerable.Range(1, 10).Select(v => 2.0 * v), WrappedBCStdDoc.GetArrayFromYData((IYData)doc.GetSpectra(1).Spectrum));

            doc.Save();
            var reloaded = new WrappedBCStdDoc();
            reloaded.LoadBspFile(file);
            Assert.AreEqual(3, reloaded.Count());
            Assert.AreEqual(2.0, WrappedBCStdDoc.GetArrayFromYData((IYData)reloaded.GetSpectra(1).Spectrum)[0]);
        }

        [Test]
        public void HostErrorsReachTheDocumentsCallerAndAFailedScanIsReported()
        {
            var doc = host.Get_CurrentDoc_Wrapped();
            // The new document holds no spectra here, and the transform's error reaches the caller
            // as an Exception.
            Assert.Throws<Exception>(() => doc.Transform(doc.CreateTransform("Scalar"), 1));
            // Pointed at a folder that does not exist: Scan throws, CollectScan returns false
            // instead, and the document stays empty.
            Environment.SetEnvironmentVariable("WINIRPRO_SCAN_FOLDER", Path.Combine(folder, "none"));
            try
            {
                var error = Assert.Throws<Exception>(() => doc.Scan(host.TheScan));
                StringAssert.Contains("Scan folder not found", error.Message);
                Assert.IsFalse(Service(false).CollectScan(true));
                Assert.AreEqual(0, doc.Count());
            }
            finally
            {
                Environment.SetEnvironmentVariable("WINIRPRO_SCAN_FOLDER", scanFolder);
            }
        }
    }
}
