// Stands in for the visible camera's capture COM object (VisImageCaptureLib.VisCapture): no
// camera here, so a "frame" is the image file named by VIS_CAMERA_IMAGE, scaled to 640 x 480, or
// without it a plain pattern; the preview puts one frame in the window given to Initialize. See
// README.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Interop.VisImageCaptureLib
{
    public class VisCapture
    {
        public const string ImageVariable = "VIS_CAMERA_IMAGE";

        public const int FrameWidth = 640;

        public const int FrameHeight = 480;

        private bool _initialized;

        private int _window;

        public void Initialize(int hwnd, int width, int height, int id, ref bool result)
        {
            _window = hwnd;
            _initialized = true;
            result = true;
        }

        public void EditVideoParam()
        {
        }

        public void Preview()
        {
            ShowFrame(false);
        }

        public void PreviewScaled()
        {
            ShowFrame(true);
        }

        private void ShowFrame(bool scaled)
        {
            var box = Control.FromHandle(new IntPtr(_window)) as PictureBox;
            if (!_initialized || box == null)
            {
                return;
            }
            Bitmap frame = GrabFrame();
            if (scaled && box.ClientSize.Width > 0 && box.ClientSize.Height > 0)
            {
                var fitted = new Bitmap(frame, box.ClientSize);
                frame.Dispose();
                frame = fitted;
            }
            box.Image = frame;
        }

        public void ShutDown()
        {
            _initialized = false;
        }

        public void SaveToBitMap(string fullPathName, ref bool result)
        {
            result = false;
            if (!_initialized)
            {
                return;
            }
            using (Bitmap frame = GrabFrame())
            {
                using (Stream file = File.Create(fullPathName)) frame.Save(file, ImageFormat.Bmp);
            }
            result = true;
        }

        /// <summary>
        /// The camera's view: the setting's image scaled to 640 x 480, else the plain pattern.
        /// </summary>
        public static Bitmap GrabFrame()
        {
            var frame = new Bitmap(FrameWidth, FrameHeight, PixelFormat.Format24bppRgb);
            string file = Environment.GetEnvironmentVariable(ImageVariable);
            if (!string.IsNullOrEmpty(file))
            {
                using (Image source = Image.FromFile(file))
                using (Graphics graphics = Graphics.FromImage(frame))
                {
                    graphics.DrawImage(source, 0, 0, FrameWidth, FrameHeight);
                }
                return frame;
            }
            for (int y = 0; y < FrameHeight; y++)
            {
                for (int x = 0; x < FrameWidth; x++)
                {
                    int gray = Pattern(x, y);
                    frame.SetPixel(x, y, Color.FromArgb(gray, gray, gray));
                }
            }
            return frame;
        }

        /// <summary>
        /// Gray level 0..255 of the plain pattern at camera pixel (x, y).
        /// </summary>
        public static int Pattern(double x, double y)
        {
            double value = 128 + 50 * Math.Sin(x / 23.0) * Math.Sin(y / 31.0) + 50 * Math.Cos((x + 2 * y) / 47.0);
            return (int)Math.Max(0, Math.Min(255, value));
        }
    }
}
