/*
 * Tests StageCalibration, which recovers the stage's alignment from five views of one synthetic
 * scene, given either as flattened intensity arrays or as bitmap files; it also checks its
 * cropping, logging and intensity-file helpers. Flattened builds each view by shifting a window
 * over a sum-of-sines scene toward a corner, and Bitmap writes the same data to disk as a grey 640
 * x 480 image. SetUp moves the working folder to a temp folder before each test, and TearDown puts
 * it back.
 */
using System;
using System.Drawing;
using System.IO;
using NUnit.Framework;
using Peltetec.FTIR.ApplicationDirectories;
using StageCalibrationWrapper;

namespace StageCalibrationWrapper.Tests
{
    [TestFixture]
    public class StageCalibrationTests
    {
        /// <summary>
        /// Working folder at SetUp, put back by TearDown so later fixtures see the usual folder.
        /// </summary>
        private string _previousFolder;
        /// <summary>
        /// Temp folder that also holds the bitmaps and output files the tests write; it is reused
        /// across tests and runs and never deleted.
        /// </summary>
        private string _folder;

        // The stage calibrator's Debug output goes to the working folder: keep it in a temp folder.
        [SetUp]
        public void SetUp()
        {
            _previousFolder = Environment.CurrentDirectory;
            _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "StageCalibrationTests")).FullName;
            Environment.CurrentDirectory = _folder;
        }

        [TearDown]
        public void TearDown()
        {
            Environment.CurrentDirectory = _previousFolder;
        }

        /// <summary>
        /// Grey level of the scene at (x, y): the four amplitudes add up to 115, so values stay
        /// between 13 and 243, inside Color.FromArgb's 0..255; the cast truncates.
        /// </summary>
        private static int Scene(double x, double y)
        {
            return (int)(128 + 35 * Math.Sin(0.05 * x + 0.03 * y) + 35 * Math.Sin(0.021 * x - 0.07 * y + 1)
                + 25 * Math.Sin(0.11 * x + 0.013 * y + 2) + 20 * Math.Cos(0.037 * x + 0.09 * y));
        }

        // The stage moves by 0.9 of half the field to each corner, so the fitted sizes are 1 / 0.9.
        // The scene is drawn at the scale of an 80 x 60 view whatever the view's size.
        // Order: upper left, upper right, lower right, lower left, centre.
        private static readonly int[,] Steps = { { -1, -1 }, { 1, -1 }, { 1, 1 }, { -1, 1 }, { 0, 0 } };

        /// <summary>
        /// Layout is [rows, columns, pixels row by row]. The window's top left is (width, height)
        /// shifted by ±0.45 of the width and height: for 80 x 60, view 0 starts at 80 - 36 = 44, 60
        /// - 27 = 33, and the centre view starts at 80, 60.
        /// </summary>
        private static int[] Flattened(int width, int height, int view)
        {
            int x0 = width + (int)(Steps[view, 0] * 0.45 * width), y0 = height + (int)(Steps[view, 1] * 0.45 * height);
            var image = new int[(width * height) + 8];
            image[0] = height;
            image[1] = width;
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    image[2 + y * width + x] = Scene((x0 + x) * 80.0 / width, (y0 + y) * 80.0 / width);
            return image;
        }

        private string Bitmap(int view)
        {
            // Pixels run from index 2, after the rows and columns header.
            int[] image = Flattened(640, 480, view);
            string path = Path.Combine(_folder, "view" + view + ".bmp");
            using (var bitmap = new Bitmap(640, 480))
            {
                for (int i = 0; i < 640 * 480; i++)
                    bitmap.SetPixel(i % 640, i / 640, Color.FromArgb(image[2 + i], image[2 + i], image[2 + i]));
                bitmap.Save(path);
            }
            return path;
        }

        /// <summary>
        /// Passes when both fitted sizes are within 0.01 of 1 / 0.9 ≈ 1.111 and both offsets are
        /// within 0.01 of 0.
        /// </summary>
        private static void AssertParameters(StageCalibration calibration)
        {
            double hs, ho, vs, vo;
            calibration.ReadParameters(out hs, out ho, out vs, out vo);
            Assert.AreEqual(1 / 0.9, hs, 0.01);
            Assert.AreEqual(0, ho, 0.01);
            Assert.AreEqual(1 / 0.9, vs, 0.01);
            Assert.AreEqual(0, vo, 0.01);
        }

        [Test]
        public void CalibrateStageFindsTheAlignmentFromIntensityData()
        {
            var calibration = new StageCalibration();
            int result;
            // Corner views are passed in Steps order, with the centre last; a result of 1 marks a
            // successful fit.
            calibration.CalibrateStage(Flattened(80, 60, 0), Flattened(80, 60, 1), Flattened(80, 60, 2), Flattened(80, 60, 3),
                Flattened(80, 60, 4), 1, 0, 1, 0, out result);
            Assert.AreEqual(1, result);
            AssertParameters(calibration);
        }

        [Test]
        public void CalibrateVisStageFindsTheAlignmentFromFiveBitmaps()
        {
            var calibration = new StageCalibration();
            int result;
            calibration.CalibrateVisStage(Bitmap(0), Bitmap(1), Bitmap(2), Bitmap(3), Bitmap(4), 1, 0, 1, 0, out result);
            Assert.AreEqual(1, result);
            AssertParameters(calibration);
        }

        [Test]
        public void MissingBitmapsGiveResultZero()
        {
            var calibration = new StageCalibration();
            int result;
            string missing = Path.Combine(_folder, "missing.bmp");
            // With no readable files, the result is 0 and both fitted sizes stay 0.
            calibration.CalibrateVisStage(missing, missing, missing, missing, missing, 1, 0, 1, 0, out result);
            double hs, ho, vs, vo;
            calibration.ReadParameters(out hs, out ho, out vs, out vo);
            Assert.AreEqual(0, result);
            Assert.AreEqual(0, hs);
            Assert.AreEqual(0, vs);
        }

        [Test]
        public void CropImageSavesTheChosenQuadrant()
        {
            var calibration = new StageCalibration();
            string source = Path.Combine(_folder, "composite.bmp");
            // An 8 x 6 image that is blank except for one red pixel at column 4, row 0, the first
            // pixel of its upper right quadrant.
            using (var bitmap = new Bitmap(8, 6))
            {
                bitmap.SetPixel(4, 0, Color.Red);
                bitmap.Save(source);
            }
            string cropped = Path.Combine(_folder, "upperRight.bmp");

            // Quadrant 2 must give the 4 x 3 upper right part, so the red pixel moves to (0, 0).
            Assert.IsTrue(calibration.CropImageAndSaveToFile(source, cropped, 2));
            using (var bitmap = new Bitmap(cropped))
            {
                Assert.AreEqual(new Size(4, 3), bitmap.Size);
                Assert.AreEqual(Color.Red.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
            }
            Assert.IsFalse(calibration.CropImageAndSaveToFile(Path.Combine(_folder, "missing.bmp"), cropped, 2));
        }

        [Test]
        public void LogAlignmentValuesWritesStageFile()
        {
            // Created first, because LogAlignmentValues writes stage.txt into this folder.
            Directory.CreateDirectory(DataDirectories.ImagingEnhancementFolder);
            new StageCalibration().LogAlignmentValues(1.5, 2, 3, 4);
            string[] lines = File.ReadAllLines(DataDirectories.ImagingEnhancementFolder + "\\stage.txt");
            // Concatenating 1.5 formats it with the current culture, so the expected first line
            // matches whatever decimal separator is in use.
            Assert.AreEqual(new[] { "horizAlignmentSize = " + 1.5, "horizAlignmentOffset = 2", "vertAlignmentSize = 3", "vertAlignmentOffset = 4" }, lines);
        }

        [Test]
        public void CreateIntensityDataFromBitmapWritesOneBytePerPixel()
        {
            var calibration = new StageCalibration();
            string path = Path.Combine(_folder, "intensity.dat");
            // Each int becomes one byte; an empty output path makes the call return false.
            Assert.IsTrue(calibration.CreateIntensityDataFromBitmap(new[] { 0, 17, 255 }, path));
            Assert.AreEqual(new byte[] { 0, 17, 255 }, File.ReadAllBytes(path));
            Assert.IsFalse(calibration.CreateIntensityDataFromBitmap(new[] { 1 }, ""));
        }
    }
}
