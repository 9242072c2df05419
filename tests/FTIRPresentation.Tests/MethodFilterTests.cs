/*
 * Checks MethodFilter's decision on whether a method file's saved hardware matches what is
 * installed. A stub reports set names for the sample compartment accessory, beam splitter and two
 * internal detectors, and blanks for everything else. Matches writes the given lines to a
 * temporary file and asks a new filter about it. The cases show that names match regardless of
 * case and with or without a Scan. prefix, and that a detector can be saved as a position. They
 * also show that settings left open on either side do not count against a match.
 */
using System.IO;
using NUnit.Framework;
using Peltetec.FTIR.AccessoryRecognition;
using Peltetec.FTIR.FTIRPresentation;

namespace FTIRPresentation.Tests
{
    [TestFixture]
    public class MethodFilterTests
    {
        private class Hardware : ICurrentlyInstalledHardware
        {
            /// <summary>
            /// An empty string stands for hardware that is not reported; these four fields are the
            /// only ones the tests set.
            /// </summary>
            public string Accessory = "", Splitter = "", Detector1 = "", Detector2 = "";
            public void AddListner(AccessoryChangeNotifier.ChangeOccurred listner) { }
            public void RemoveListner(AccessoryChangeNotifier.ChangeOccurred listner) { }
            public string SampleCompartmentAccessoryName { get { return Accessory; } }
            public string Aperture1 { get { return ""; } }
            public string Aperture2 { get { return ""; } }
            public string Attenuator { get { return ""; } }
            public string BeamSplitter { get { return Splitter; } }
            public string Bearing { get { return ""; } }
            public string DetectorExternal1 { get { return ""; } }
            public string DetectorExternal2 { get { return ""; } }
            public string DetectorInternal1 { get { return Detector1; } }
            public string DetectorInternal2 { get { return Detector2; } }
            public string DualAdc { get { return ""; } }
            public bool DualAdcFitted { get { return false; } }
            public string FlipperLeft { get { return ""; } }
            public string FlipperRight { get { return ""; } }
            public string SampleCompartmentAccessory { get { return Accessory; } }
            public uint SampleCompartmentAccessoryID { get { return 0; } }
            public string SampleCompartmentDetector { get { return ""; } }
            public string SourceFront { get { return ""; } }
            public string SourceRear { get { return ""; } }
            public string Source3 { get { return ""; } }
            public void VerifyAllInstalledComponentsMatchScan(string a, string b, string c, string d, string e) { }
        }

        private string _method;

        [SetUp]
        public void SetUp()
        {
            // GetTempFileName creates an empty file, which each Matches call overwrites.
            _method = Path.GetTempFileName();
        }

        [TearDown]
        public void TearDown()
        {
            File.Delete(_method);
        }

        private bool Matches(Hardware hardware, params string[] settings)
        {
            // Each line is a setting name and its value separated by a tab.
            File.WriteAllLines(_method, settings);
            return new MethodFilter(hardware).HardwareMatchesMethod(_method);
        }

        [Test]
        public void MethodMatchesWhenItsAccessorySplitterAndDetectorAreInstalled()
        {
            var hardware = new Hardware { Accessory = "ATR", Splitter = "KBr", Detector1 = "DTGS", Detector2 = "MCT" };
            // Accessory atr matches ATR despite the case difference, and MCT is installed as the
            // second internal detector.
            Assert.IsTrue(Matches(hardware, "WinIRPro method", "Scan.SampleCompartmentAccessory\tatr", "Scan.BeamSplitter\tKBr", "Scan.Detector\tMCT"));
            // Each of these files names a single piece of hardware that is not installed, so each
            // one fails.
            Assert.IsFalse(Matches(hardware, "SampleCompartmentAccessory\tDiffuse"));
            Assert.IsFalse(Matches(hardware, "BeamSplitter\tQuartz"));
            Assert.IsFalse(Matches(hardware, "Detector\tInGaAs"));
        }

        [Test]
        public void DetectorSavedAsAPositionMatchesWhenThatPositionHoldsAnInstalledDetector()
        {
            var hardware = new Hardware { Detector1 = "DTGS", Detector2 = "MCT" };
            // INT2 names the second internal position, which holds MCT; EXT1 names an external
            // position, and the stub reports no external detector.
            Assert.IsTrue(Matches(hardware, "Scan.Detector\tINT2"));
            Assert.IsFalse(Matches(hardware, "Scan.Detector\tEXT1"));
        }

        [Test]
        public void SettingsTheMethodOrTheHardwareLeavesOpenDoNotCountAgainstIt()
        {
            // An accessory value of None matches whatever is installed, and a line that names no
            // hardware is ignored.
            Assert.IsTrue(Matches(new Hardware { Accessory = "ATR" }, "SampleCompartmentAccessory\tNone", "Comment\tno hardware named"));
            // When the stub reports nothing installed, a named accessory and detector do not fail
            // the match.
            Assert.IsTrue(Matches(new Hardware(), "SampleCompartmentAccessory\tATR", "Detector\tMCT"));
            // A method file that does not exist also counts as a match.
            Assert.IsTrue(new MethodFilter(new Hardware()).HardwareMatchesMethod(_method + ".missing"));
        }
    }
}
