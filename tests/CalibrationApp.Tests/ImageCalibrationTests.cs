using System.Collections.Generic;
using System.IO;
using Agilent.Ftir.Imaging.CommonInfrastructure;
using CalibrationApp.Model;
using ImagingData;
using NUnit.Framework;
using Peltetec.FTIR.ApplicationDirectories;

namespace CalibrationApp.Tests
{
    /// <summary>
    /// ImageCalibration's file side (no message box): the test starts from the files 018 ships in
    /// the ImagingEnhancement data folder, and the files found there before are put back afterwards.
    /// </summary>
    [TestFixture]
    public class ImageCalibrationTests
    {
        private static readonly string[] Names = { "VisIrCalibration.xml", "VisIrCalibrationOptics.xml" };
        private readonly Dictionary<string, string> _saved = new Dictionary<string, string>();

        private static string InFolder(string name)
        {
            return DataDirectories.ImagingEnhancementFolder + "\\" + name;
        }

        [SetUp]
        public void SetUp()
        {
            Directory.CreateDirectory(DataDirectories.ImagingEnhancementFolder);
            foreach (string name in Names)
            {
                if (File.Exists(InFolder(name)) && !_saved.ContainsKey(name))
                    _saved[name] = File.ReadAllText(InFolder(name));
                File.Copy(Path.Combine(TestContext.CurrentContext.TestDirectory, "data", name), InFolder(name), true);
            }
        }

        [TearDown]
        public void TearDown()
        {
            foreach (string name in Names)
            {
                if (_saved.ContainsKey(name))
                    File.WriteAllText(InFolder(name), _saved[name]);
                else
                    File.Delete(InFolder(name));
            }
        }

        [Test]
        public void StoredStageValuesSurviveUntilTheTargetPagesWriteNewOnes()
        {
            var optics = new VisIrCalibrationOptics
            {
                VisibleObjective = "10x", IRObjective = "15x", Mode = "Transmission", HighMagnification = "False",
                FPA = "128", IRFov = "704", IRPixelSize = 5.5.ToString(), VisPixelSize = 1.1.ToString()
            };
            var stored = new VisIrCalibrationData
            {
                OriginX = 40.5, OriginY = 30.25, RotationAngle = -0.5, LengthX = 640.5, LengthY = 480,
                VisStageHorizontalAlignmentSize = 1111, VisStageHorizontalAlignmentOffset = 3333,
                VisStageVerticalAlignmentSize = 555, VisStageVerticalAlignmentOffset = 777,
                IrStageHorizontalAlignmentSize = 2222, IrStageHorizontalAlignmentOffset = 4444,
                IrStageVerticalAlignmentSize = 666, IrStageVerticalAlignmentOffset = 888
            };
            var store = new CalibrationData();
            store.WriteCalibrationOptics(optics);
            store.WriteCalibration(stored, optics);

            // The IR image page's write takes its stage values from this cache.
            var calibration = new ImageCalibration();
            Assert.AreEqual(stored, calibration.VisIrCalDataCache);

            // As the visible and IR target pages leave their results, then Finish.
            calibration.VisIrCalDataCache.VisStageHorizontalAlignmentSize = 704;
            calibration.VisIrCalDataCache.VisStageVerticalAlignmentOffset = 0.5;
            calibration.VisIrCalDataCache.IrStageHorizontalAlignmentOffset = -2.25;
            calibration.VisIrCalDataCache.IrStageVerticalAlignmentSize = 705;
            calibration.WriteStageCalibrations();

            VisIrCalibrationData expected = stored;
            expected.VisStageHorizontalAlignmentSize = 704;
            expected.VisStageVerticalAlignmentOffset = 0.5;
            expected.IrStageHorizontalAlignmentOffset = -2.25;
            expected.IrStageVerticalAlignmentSize = 705;
            Assert.AreEqual(expected, new CalibrationData().ReadCalibration(optics));
        }
    }
}
