/*
 * Tests the visible and IR capture classes. Each test draws a grayscale test image, points the
 * device at it through environment variables, saves a captured frame and checks sampled
 * intensities. The intensity data is expected as [rows, columns, gray values row by row]. The last
 * test covers the states where capture must do nothing: a visible camera made without a window,
 * and an IR device after ShutDown.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Agilent.Ftir.Imaging.ImageCapture;
using NUnit.Framework;

namespace ImageCapture.Tests
{
    /// <summary>
    /// The capture classes on the camera and Lancer Control stand-ins, which take their frames from
    /// the image files named by VIS_CAMERA_IMAGE and LANCER_CONTROL_IMAGE.
    /// </summary>
    [TestFixture]
    public class CaptureTests
    {
        /// <summary>
        /// Cleared in TearDown, so one test's image or FPA size does not carry into the next.
        /// </summary>
        private static readonly string[] Settings = { "VIS_CAMERA_IMAGE", "LANCER_CONTROL_IMAGE", "LANCER_CONTROL_FPA_SIZE" };
        private string _folder;

        [SetUp]
        public void SetUp()
        {
            _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ImageCaptureTests")).FullName;
        }

        [TearDown]
        public void TearDown()
        {
            foreach (string setting in Settings)
                Environment.SetEnvironmentVariable(setting, null);
            // Removes the scenes and any saved bitmaps.
            Directory.Delete(_folder, true);
        }

        private static int Gray(int x, int y)
        {
            // The value changes along both axes, so swapped rows and columns show up. For example,
            // (5, 3) gives 15 + 21 = 36.
            return (3 * x + 7 * y) % 256;
        }

        private string Scene(string name, int width, int height)
        {
            string path = Path.Combine(_folder, name);
            // R, G and B are equal, so the image is gray and any channel gives the expected value.
            using (var image = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                        image.SetPixel(x, y, Color.FromArgb(Gray(x, y), Gray(x, y), Gray(x, y)));
                image.Save(path, ImageFormat.Bmp);
            }
            return path;
        }

        // Layout [rows, columns, gray pixels row by row].
        private static void AssertFrame(int[] data, int width, int height)
        {
            Assert.AreEqual(height, data[0]);
            Assert.AreEqual(width, data[1]);
            // Samples two corners, an interior point and the far corner, allowing a difference of
            // 1 in each gray value.
            foreach (int[] p in new[] { new[] { 0, 0 }, new[] { width - 1, 0 }, new[] { 5, 3 }, new[] { width - 1, height - 1 } })
                Assert.AreEqual(Gray(p[0], p[1]), data[2 + p[1] * width + p[0]], 1, "pixel " + p[0] + "," + p[1]);
        }

        [Test]
        public void VisibleCaptureSavesTheCameraFrameAndItsIntensities()
        {
            Environment.SetEnvironmentVariable("VIS_CAMERA_IMAGE", Scene("camera.bmp", 640, 480));
            bool ok = false;
            // Any non-zero handle serves as the window here. ok reports whether the camera
            // started.
            var capture = new VisCapture(new IntPtr(1), 640, 480, 0, ref ok);
            Assert.IsTrue(ok);

            string saved = Path.Combine(_folder, "VisCaptureBitmap.bmp");
            bool result = false;
            capture.SaveToBitMap(saved, ref result);
            Assert.IsTrue(result);

            // The saved bitmap is read back and checked against the scene.
            AssertFrame(capture.GetFrameAndIntensityData(saved), 640, 480);
            capture.ShutDown();
        }

        [Test]
        public void IrCaptureSavesTheLancerFrameAndItsIntensities()
        {
            // Sets the frame size to match the 64 × 32 scene.
            Environment.SetEnvironmentVariable("LANCER_CONTROL_FPA_SIZE", "64x32");
            Environment.SetEnvironmentVariable("LANCER_CONTROL_IMAGE", Scene("lancer.bmp", 64, 32));
            var capture = new IrCapture(new IntPtr(1), 500, 500);
            // Preview starts Lancer Control, and the raw image size is only read after it.
            capture.Preview();
            Assert.AreEqual(64, capture.GetRawImageSizeX());
            Assert.AreEqual(32, capture.GetRawImageSizeY());

            string saved = Path.Combine(_folder, "IRCaptureBitmap.bmp");
            bool result = false;
            capture.SaveToBitMap(saved, ref result);
            Assert.IsTrue(result);

            AssertFrame(capture.GetFrameAndIntensityData(saved), 64, 32);
        }

        [Test]
        public void DevicesNotStartedCaptureNothing()
        {
            string saved = Path.Combine(_folder, "none.bmp");

            // Without a window the camera is not initialized: the caller's result stays as given.
            bool ok = false;
            // With a zero handle the camera does not start (ok stays false), and saving leaves
            // result at its given true.
            var visible = new VisCapture(IntPtr.Zero, 640, 480, 0, ref ok);
            bool result = true;
            visible.SaveToBitMap(saved, ref result);
            Assert.IsFalse(ok);
            Assert.IsTrue(result);

            // Lancer Control is started by Preview only, and ShutDown lets it go again.
            var ir = new IrCapture(new IntPtr(1), 500, 500);
            ir.Preview();
            ir.ShutDown();
            ir.SaveToBitMap(saved, ref result);
            // After ShutDown, saving reports false, no file is written and the intensity data is
            // null.
            Assert.IsFalse(result);
            Assert.IsNull(ir.GetFrameAndIntensityData(saved));
            Assert.IsFalse(File.Exists(saved));
        }
    }
}
