/*
 * Tests that CalibrationData writes optics and calibration records and reads them back from fresh
 * instances, so the values come from the files and not from memory. Records are kept per optics
 * and a rewrite replaces the old record. Data written under one culture must read back under a
 * comma-decimal culture. A missing calibration file stops the constructor. CalibrationDataWrapper
 * reads the same files and gives whole-pixel and micron values.
 */
using System.Globalization;
using System.IO;
using System.Threading;
using Agilent.Ftir.Imaging.CommonInfrastructure;
using ImagingData;
using NUnit.Framework;

namespace ImagingData.Tests
{
    /// <summary>
    /// The store works on the two XML files in the ImagingEnhancement data folder: each test starts
    /// from the files 018 ships, and the files found there before are put back afterwards.
    /// </summary>
    [TestFixture]
    public class CalibrationDataTests : ImagingEnhancementFiles
    {
        /// <summary>
        /// Only the visible objective varies, so it selects which record is read or written. The
        /// decimal fields are formatted with the current culture's ToString().
        /// </summary>
        private static VisIrCalibrationOptics Optics(string visibleObjective)
        {
            return new VisIrCalibrationOptics
            {
                VisibleObjective = visibleObjective, IRObjective = "15x", Mode = "Transmission", HighMagnification = "False",
                FPA = "128", IRFov = "704", IRPixelSize = 5.5.ToString(), VisPixelSize = 1.1.ToString()
            };
        }

        /// <summary>
        /// Every field is fixed except OriginX, so a read-back OriginX shows which write it came
        /// from.
        /// </summary>
        private static VisIrCalibrationData Record(double originX)
        {
            return new VisIrCalibrationData
            {
                OriginX = originX, OriginY = 30.25, RotationAngle = -0.5, LengthX = 640.5, LengthY = 480,
                VisStageHorizontalAlignmentSize = 1.1, VisStageHorizontalAlignmentOffset = 0.01,
                VisStageVerticalAlignmentSize = 1.2, VisStageVerticalAlignmentOffset = 0.02,
                IrStageHorizontalAlignmentSize = 2.1, IrStageHorizontalAlignmentOffset = 0.03,
                IrStageVerticalAlignmentSize = 2.2, IrStageVerticalAlignmentOffset = 0.04
            };
        }

        [Test]
        public void WrittenOpticsAndCalibrationAreReadBack()
        {
            var store = new CalibrationData();
            Assert.IsTrue(store.WriteCalibrationOptics(Optics("10x")));
            Assert.IsTrue(store.WriteCalibration(Record(40.5), Optics("10x")));

            // A new store reads from disk, proving the writes reached the files.
            store = new CalibrationData();
            // These AreEqual checks rely on both types comparing by value, since the objects are
            // built separately.
            Assert.AreEqual(Optics("10x"), store.ReadCalibrationOptics());
            Assert.AreEqual(Record(40.5), store.ReadCalibration(Optics("10x")));
            double x, y, angle, hs, ho, vs, vo;
            // These reads take no optics argument. Here they return the record for the optics
            // written above.
            Assert.IsTrue(store.ReadCalImageOffsets(out x, out y, out angle));
            Assert.AreEqual(new[] { 40.5, 30.25, -0.5 }, new[] { x, y, angle });
            Assert.IsTrue(store.ReadCalImageScales(out x, out y));
            Assert.AreEqual(new[] { 640.5, 480 }, new[] { x, y });
            Assert.IsTrue(store.ReadVisStageAlign(out hs, out ho, out vs, out vo));
            Assert.AreEqual(new[] { 1.1, 0.01, 1.2, 0.02 }, new[] { hs, ho, vs, vo });
            Assert.IsTrue(store.ReadIrStageAlign(out hs, out ho, out vs, out vo));
            Assert.AreEqual(new[] { 2.1, 0.03, 2.2, 0.04 }, new[] { hs, ho, vs, vo });
        }

        [Test]
        public void WrapperGivesRoundedPixelsAndMicrons()
        {
            var store = new CalibrationData();
            store.WriteCalibrationOptics(Optics("10x"));
            store.WriteCalibration(Record(40.5), Optics("10x"));

            // The wrapper is given no store and reads the same files itself.
            var wrapper = new CalibrationDataWrapper();
            int originX, originY, lengthX, lengthY;
            double angle, size, hs, ho, vs, vo;
            Assert.IsTrue(wrapper.ReadCalImageOffsets(out originX, out originY, out angle));
            Assert.AreEqual(new[] { 40, 30 }, new[] { originX, originY });
            Assert.IsTrue(wrapper.ReadCalImageScales(out lengthX, out lengthY));
            Assert.AreEqual(new[] { 640, 480 }, new[] { lengthX, lengthY });
            Assert.IsTrue(wrapper.ReadIrStageAlign(out hs, out ho, out vs, out vo));
            Assert.AreEqual(2.2, vs);
            Assert.IsTrue(wrapper.ReadCalIrPixelSizeMicrons(out size));
            Assert.AreEqual(5.5, size);
            Assert.IsTrue(wrapper.ReadCalVisImageSizeMicrons(out size));
            // LengthX times the visible pixel size, 640.5 × 1.1 = 704.55, is compared with a small
            // tolerance for floating-point error.
            Assert.AreEqual(640.5 * 1.1, size, 1e-9);
        }

        [Test]
        public void RecordsAreKeptPerOpticsAndRewrittenInPlace()
        {
            var store = new CalibrationData();
            store.WriteCalibration(Record(1), Optics("10x"));
            store.WriteCalibration(Record(2), Optics("4x"));
            // The third write is for 10x again, so it replaces the first record: 10x reads back 3
            // and 4x keeps 2.
            store.WriteCalibration(Record(3), Optics("10x"));

            store = new CalibrationData();
            Assert.AreEqual(3, store.ReadCalibration(Optics("10x")).OriginX);
            Assert.AreEqual(2, store.ReadCalibration(Optics("4x")).OriginX);
            // Optics with no record give a default, empty record and not an exception.
            Assert.AreEqual(new VisIrCalibrationData(), store.ReadCalibration(Optics("20x")));
            // After three writes the file holds two Calibration elements, so the rewrite did not
            // append. The 0 passed to Split is StringSplitOptions.None.
            Assert.AreEqual(2, File.ReadAllText(InFolder("VisIrCalibration.xml")).Split(new[] { "<Calibration>" }, 0).Length - 1);
        }

        [Test]
        public void DotDecimalFileIsReadOnACommaDecimalMachine()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            VisIrCalibrationOptics optics = Optics("10x");
            // The record is written with dot decimals under the invariant culture.
            new CalibrationData().WriteCalibration(Record(40.5), optics);
            try
            {
                // Under de-DE the comma is the decimal separator, so this read checks that the
                // file is not parsed with the current culture.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Assert.AreEqual(Record(40.5), new CalibrationData().ReadCalibration(optics));
            }
            finally
            {
                // Restores the thread's culture for the tests that follow.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Test]
        public void MissingFileStopsTheConstructor()
        {
            File.Delete(InFolder("VisIrCalibration.xml"));
            // Without the calibration file the constructor throws FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => new CalibrationData());
        }
    }
}
