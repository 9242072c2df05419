/*
 * Checks that stage alignment values already stored for an optics setup are loaded into a new
 * ImageCalibration's cache. It also checks that WriteStageCalibrations stores the cache back, so
 * fields the target pages change replace the old numbers and all other fields keep theirs.
 */
using Agilent.Ftir.Imaging.CommonInfrastructure;
using CalibrationApp.Model;
using ImagingData;
using ImagingData.Tests;
using NUnit.Framework;

namespace CalibrationApp.Tests
{
    /// <summary>
    /// ImageCalibration's file side (no message box), on the calibration files 018 ships.
    /// </summary>
    [TestFixture]
    public class ImageCalibrationTests : ImagingEnhancementFiles
    {
        [Test]
        public void StoredStageValuesSurviveUntilTheTargetPagesWriteNewOnes()
        {
            // The optics record selects which stored calibration is read and written; the pixel
            // sizes are strings formatted in the current culture.
            var optics = new VisIrCalibrationOptics
            {
                VisibleObjective = "10x", IRObjective = "15x", Mode = "Transmission", HighMagnification = "False",
                FPA = "128", IRFov = "704", IRPixelSize = 5.5.ToString(), VisPixelSize = 1.1.ToString()
            };
            // Each stage field gets its own distinct number, so a value written into the wrong
            // field would fail the final comparison.
            var stored = new VisIrCalibrationData
            {
                OriginX = 40.5, OriginY = 30.25, RotationAngle = -0.5, LengthX = 640.5, LengthY = 480,
                VisStageHorizontalAlignmentSize = 1111, VisStageHorizontalAlignmentOffset = 3333,
                VisStageVerticalAlignmentSize = 555, VisStageVerticalAlignmentOffset = 777,
                IrStageHorizontalAlignmentSize = 2222, IrStageHorizontalAlignmentOffset = 4444,
                IrStageVerticalAlignmentSize = 666, IrStageVerticalAlignmentOffset = 888
            };
            // The optics are written before the calibration that belongs to them, and both exist
            // before the ImageCalibration below is created, because its cache is compared with
            // what is stored.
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
            // Only four of the eight stage fields change; the other four must come back unchanged,
            // for example 1111 and 3333.
            calibration.WriteStageCalibrations();

            VisIrCalibrationData expected = stored;
            expected.VisStageHorizontalAlignmentSize = 704;
            expected.VisStageVerticalAlignmentOffset = 0.5;
            expected.IrStageHorizontalAlignmentOffset = -2.25;
            expected.IrStageVerticalAlignmentSize = 705;
            // Reading through a new CalibrationData instance checks what was stored rather than
            // the cache object itself.
            Assert.AreEqual(expected, new CalibrationData().ReadCalibration(optics));
        }
    }
}
