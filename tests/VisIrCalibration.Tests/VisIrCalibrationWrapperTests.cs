/*
 * Tests VisIrCalibrationWrapper: it must find a small IR image inside a larger visible image drawn
 * from the same sum-of-sines scene, and reject an IR image of random noise. Image builds both
 * pictures, averaging ratio x ratio blocks for the IR one. SetUp moves the working folder to a
 * temp folder and TearDown restores it. A match passes when ImageMatchMetric falls below 1 -
 * CorrelationLimit.
 */
using System;
using System.IO;
using Agilent.Ftir.Imaging.CommonInfrastructure;
using NUnit.Framework;
using VisIrCalibration;

namespace VisIrCalibration.Tests
{
    [TestFixture]
    public class VisIrCalibrationWrapperTests
    {
        private string _previousFolder;

        // The calibrator's Debug output goes to the working folder: keep it in a temp folder.
        [SetUp]
        public void SetUp()
        {
            _previousFolder = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "VisIrCalibrationTests")).FullName;
        }

        [TearDown]
        public void TearDown()
        {
            Environment.CurrentDirectory = _previousFolder;
        }

        private static double Scene(double x, double y)
        {
            // The amplitudes add up to 130, so values run from about -2 to 258; nothing clamps
            // them to 0..255.
            return 128 + 40 * Math.Sin(0.05 * x + 0.03 * y) + 40 * Math.Sin(0.021 * x - 0.07 * y + 1)
                + 30 * Math.Sin(0.11 * x + 0.013 * y + 2) + 20 * Math.Cos(0.037 * x + 0.09 * y);
        }

        // Layout [rows, columns, pixels row by row]; each pixel is the mean of a ratio x ratio block
        // of the scene, whose top left is at (x0, y0).
        private static int[] Image(int width, int height, int ratio, int x0, int y0)
        {
            var image = new int[2 + width * height];
            image[0] = height;
            image[1] = width;
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    double sum = 0;
                    for (int j = 0; j < ratio; j++)
                        for (int i = 0; i < ratio; i++)
                            sum += Scene(x0 + x * ratio + i, y0 + y * ratio + j);
                    image[2 + y * width + x] = (int)(sum / (ratio * ratio));
                }
            return image;
        }

        [Test]
        public void IrImageInsideVisibleImageIsFoundAndPasses()
        {
            IVisIrCalibation calibration = new VisIrCalibrationWrapper();
            int[] visible = Image(200, 160, 1, 0, 0);
            // 32 x 24 pixels, each the mean of a 4 x 4 block, cover 128 x 96 visible pixels from
            // (40, 30). These give the expected origin, the lengths and an angle of 0.
            int[] ir = Image(32, 24, 4, 40, 30);

            // The two 4s equal the block ratio used to build the IR image.
            Assert.IsTrue(calibration.CalculateVisIrCalibration(ir, visible, 4, 4));

            double originX, originY, angle, lengthX, lengthY;
            calibration.ReadCalOffsets(out originX, out originY, out angle);
            calibration.ReadCalScales(out lengthX, out lengthY);
            Assert.AreEqual(40, originX, 1.0);
            Assert.AreEqual(30, originY, 1.0);
            Assert.AreEqual(0, angle, 0.5);
            Assert.AreEqual(128, lengthX, 2.0);
            Assert.AreEqual(96, lengthY, 2.0);
            Assert.Less(calibration.ImageMatchMetric, 1 - calibration.CorrelationLimit);
        }

        [Test]
        public void NoiseIrImageFailsAgainstTheCorrelationLimit()
        {
            IVisIrCalibation calibration = new VisIrCalibrationWrapper();
            int[] visible = Image(200, 160, 1, 0, 0);
            int[] ir = Image(32, 24, 4, 0, 0);
            // A fixed seed keeps the noise the same on every run; the loop starts at 2 so the rows
            // and columns header stays intact.
            var random = new Random(1);
            for (int i = 2; i < ir.Length; i++)
                ir[i] = random.Next(256);

            Assert.IsFalse(calibration.CalculateVisIrCalibration(ir, visible, 4, 4));
            Assert.Greater(calibration.ImageMatchMetric, 1 - calibration.CorrelationLimit);
        }
    }
}
