// Stands in for the IR imaging program "Lancer Control" (LancerControlLib.LancerControlClass): no
// FPA detector here, so a frame is the image file named by LANCER_CONTROL_IMAGE scaled to the FPA
// size, or without it the middle of the visible camera stand-in's view (the central 240 camera
// rows and the same width); the FPA size comes from LANCER_CONTROL_FPA_SIZE ("128" or "128x64",
// default 128). See README.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace interop.LancerControlLib
{
    public class LancerControlClass
    {
        public const string ImageVariable = "LANCER_CONTROL_IMAGE";

        private double _tileSizeHorizontal;

        private double _offsetHorizontalUp;

        private double _tileSizeVertical;

        private double _offsetVerticalRight;

        /// <summary>Window handle of the host program that Lancer Control reports to.</summary>
        public int WIRPhWnd { get; set; }

        public bool AutomatedMicroscopePresent { get; set; }

        /// <summary>The composite bitmap written by the last CalibrateStage.</summary>
        public string CompositeFileName { get; private set; }

        public int GetFpaSizeX()
        {
            return ReadFpaSize()[0];
        }

        public int GetFpaSizeY()
        {
            return ReadFpaSize()[1];
        }

        /// <summary>
        /// The frame as packed 0xRRGGBB gray values, row by row.
        /// </summary>
        public object GetFrame()
        {
            using (Bitmap frame = GrabFrame())
            {
                int[] gray = Intensities(frame);
                var packed = new int[gray.Length];
                for (int i = 0; i < gray.Length; i++)
                {
                    packed[i] = (gray[i] << 16) | (gray[i] << 8) | gray[i];
                }
                return packed;
            }
        }

        public bool SaveToBitMap(string fullPathName)
        {
            using (Bitmap frame = GrabFrame())
            {
                using (Stream file = File.Create(fullPathName)) frame.Save(file, ImageFormat.Bmp);
            }
            return true;
        }

        /// <summary>
        /// Saves the frame as a bitmap and returns its intensities, row by row.
        /// </summary>
        public object GetFrameAndBitmap(string fullPathName)
        {
            using (Bitmap frame = GrabFrame())
            {
                using (Stream file = File.Create(fullPathName)) frame.Save(file, ImageFormat.Bmp);
                return Intensities(frame);
            }
        }

        /// <summary>
        /// No stage here: the tiles are taken as the sizes given, with no offsets, and the
        /// composite is the current frame.
        /// </summary>
        public bool CalibrateStage(double horizontalSize, double horizontalOffset, double verticalSize, double verticalOffset, int calibrationType)
        {
            _tileSizeHorizontal = horizontalSize;
            _offsetHorizontalUp = 0.0;
            _tileSizeVertical = verticalSize;
            _offsetVerticalRight = 0.0;
            string composite = Path.Combine(Path.GetTempPath(), "IrStageComposite.bmp");
            SaveToBitMap(composite);
            CompositeFileName = composite;
            return true;
        }

        public double GetTileSizeHorizontal()
        {
            return _tileSizeHorizontal;
        }

        public double GetOffsetHorizontalUp()
        {
            return _offsetHorizontalUp;
        }

        public double GetTileSizeVertical()
        {
            return _tileSizeVertical;
        }

        public double GetOffsetVerticalRight()
        {
            return _offsetVerticalRight;
        }

        private static int[] ReadFpaSize()
        {
            int x, y;
            if (!FpaSizeSetting.TryRead(out x, out y))
            {
                throw new FormatException(FpaSizeSetting.Variable + " is not a size such as 128 or 128x64");
            }
            return new[] { x, y };
        }

        private Bitmap GrabFrame()
        {
            var frame = new Bitmap(GetFpaSizeX(), GetFpaSizeY(), PixelFormat.Format24bppRgb);
            string file = Environment.GetEnvironmentVariable(ImageVariable);
            using (Graphics graphics = Graphics.FromImage(frame))
            {
                if (!string.IsNullOrEmpty(file))
                {
                    using (Image source = Image.FromFile(file))
                    {
                        graphics.DrawImage(source, 0, 0, frame.Width, frame.Height);
                    }
                }
                else
                {
                    using (Bitmap view = Interop.VisImageCaptureLib.VisCapture.GrabFrame())
                    {
                        int rows = 240;
                        int columns = rows * frame.Width / frame.Height;
                        var middle = new Rectangle((view.Width - columns) / 2, (view.Height - rows) / 2, columns, rows);
                        graphics.DrawImage(view, new Rectangle(0, 0, frame.Width, frame.Height), middle, GraphicsUnit.Pixel);
                    }
                }
            }
            return frame;
        }

        private static int[] Intensities(Bitmap frame)
        {
            var values = new int[frame.Width * frame.Height];
            for (int y = 0; y < frame.Height; y++)
            {
                for (int x = 0; x < frame.Width; x++)
                {
                    Color pixel = frame.GetPixel(x, y);
                    values[y * frame.Width + x] = (int)((pixel.R * 0.3) + (pixel.G * 0.59) + (pixel.B * 0.11));
                }
            }
            return values;
        }
    }
}
