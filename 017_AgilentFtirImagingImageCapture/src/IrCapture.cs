/*
 * Drives an infrared imaging device through the interop LancerControlClass. The device object is
 * created lazily by Preview, which also records its focal-plane size in ColLength and RowLength.
 * Until then, and again after ShutDown drops the object, SaveToBitMap reports false and the frame
 * and size members return null or 0. GetIntensityData works only from an existing bitmap file: it
 * returns a grayscale intensity grid and writes a greyscale copy next to the file.
 * GetFrameAndIntensityData has the device write a bitmap, then packs the returned frame with
 * CopyImage, using that bitmap's dimensions. Device errors are logged as fatal and thrown again.
 */
namespace Agilent.Ftir.Imaging.ImageCapture
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Threading;

    using NLog;

    public class IrCapture : Capture
    {
        /// <summary>
        /// The constructor deletes this file, so no raw image from an earlier instance is left in
        /// that fixed location.
        /// </summary>
        private const string Tempfile = @"C:\ProgramData\Agilent\Resolutions\ImagingEnhancement\IrRawimage.dat";

        private IntPtr _handle;

        private readonly int _width;

        private readonly int _height;

        /// <summary>
        /// This is null until Preview creates it, and ShutDown sets it back to null. Every device
        /// call checks it first.
        /// </summary>
        private interop.LancerControlLib.LancerControlClass _lancer;

        /// <summary>
        /// Holds the last frame read by GetBitMap.
        /// </summary>
        private Array _capturedFrame;

        /// <summary>
        /// The constructor only stores its arguments and clears the temp file. The device is not
        /// created until Preview.
        /// </summary>
        public IrCapture(IntPtr handle, int width, int height)
        {
            Logger.Info("I am in IrCapture constructor");
            _handle = handle;
            _width = width;
            _height = height;
            _capturedFrame = null;

            DeleteTempFile(Tempfile);
        }

        /// <summary>
        /// The sizes must be read after _lancer is assigned, because GetRawImageSizeX and
        /// GetRawImageSizeY return 0 while it is null. If _lancer already exists, nothing happens,
        /// so repeated Preview calls reuse one device object.
        /// </summary>
        private void StartLancer()
        {
            if (_lancer == null)
            {
                try
                {
                    _lancer = new interop.LancerControlLib.LancerControlClass();
                    ColLength = GetRawImageSizeX();
                    RowLength = GetRawImageSizeY();
                }
                catch (Exception ex)
                {
                    Logger.FatalException("Unable to create lancer (IrCapture contructor)", ex);
                    throw;
                }
            }
        }

        public override void Preview()
        {
            StartLancer();
        }

        public override void PreviewScaled()
        {
        }

        /// <summary>
        /// If there is no device, result is set to false and nothing is written. After a successful
        /// device call, the caller is blocked for one second before this returns.
        /// </summary>
        public override void SaveToBitMap(string fullpathname, ref bool result)
        {
            if (_lancer == null)
            {
                result = false;
                return;
            }

            try
            {
                result = _lancer.SaveToBitMap(fullpathname);
                Thread.Sleep(1000);
            }
            catch (Exception ex)
            {
                Logger.FatalException("Unable to save ir image to bitmap ()", ex);
                throw;
            }
        }

        /// <summary>
        /// The frame is row-major, one int per pixel, FPA width per row: index = row * width +
        /// column. Each int carries RGB in its low 24 bits. For example, 0x336699 gives R=0x33
        /// (51), G=0x66 (102), B=0x99 (153). Returns null when no device exists.
        /// </summary>
        private Bitmap GetBitMap()
        {
            if (_lancer != null)
            {
                var frame = (Array)_lancer.GetFrame();
                _capturedFrame = frame;
                var image = new Bitmap(_lancer.GetFpaSizeX(), _lancer.GetFpaSizeY());

                for (var rows = 0; rows < image.Height; ++rows)
                {
                    for (var columns = 0; columns < image.Width; ++columns)
                    {
                        var index = (rows * image.Width) + columns;
                        var pixel = (int)frame.GetValue(index);
                        var red = (pixel & 0xFF0000) >> 16;
                        var green = (pixel & 0xFF00) >> 8;
                        var blue = pixel & 0xFF;
                        image.SetPixel(columns, rows, Color.FromArgb(red, green, blue));
                    }
                }

                return image;
            }

            return null;
        }

        /// <summary>
        /// If the file is missing, this returns null with both lengths 0. Otherwise colLength is
        /// the bitmap width and rowLength its height, and the grid is indexed [x, y]. Any failure
        /// while loading or saving is logged and thrown again.
        /// </summary>
        public override int[,] GetIntensityData(string bitmapfullpathname, out int colLength, out int rowLength)
        {
            int[,] intensitydata = null;
            colLength = 0;
            rowLength = 0;

            if (File.Exists(bitmapfullpathname))
            {
                try
                {
                    using (var bitmaptmp = new Bitmap(bitmapfullpathname))
                    {
                        colLength = bitmaptmp.Width;
                        rowLength = bitmaptmp.Height;

                        MakeGrayscale(bitmaptmp, out intensitydata);

                        using (var greyScaleBitmap = MakeGrayscale(bitmaptmp, out intensitydata))
                        {
                            // For C:\img\scan.bmp this gives C:\img\scan_Intensity_Greyscale.bmp,
                            // and any existing file with that name is overwritten.
                            var path = Path.GetDirectoryName(bitmapfullpathname) + @"\" + Path.GetFileNameWithoutExtension(bitmapfullpathname)
                                + "_Intensity_Greyscale.bmp";
                            greyScaleBitmap.Save(path);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.FatalException("Unable to create IntensityData array from bitmap file irCapture.GetIntensityData(): " + bitmapfullpathname, ex);
                    throw;
                }
            }

            return intensitydata;
        }

        /// <summary>
        /// Returns null when Preview has not created the device, or after ShutDown.
        /// </summary>
        public override Array GetFrame()
        {
            if (_lancer != null)
            {
                try
                {
                    var frame = (Array)_lancer.GetFrame();
                    return frame;
                }
                catch (Exception ex)
                {
                    Logger.FatalException("Unable to get ir frame from lancer IrCapture.GetFrame: ", ex);
                    throw;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns 0 before Preview or after ShutDown.
        /// </summary>
        public override int GetRawImageSizeX()
        {
            try
            {
                if (_lancer != null)
                {
                    return _lancer.GetFpaSizeX();
                }
            }
            catch (Exception ex)
            {
                Logger.FatalException("Unable to get image x size from lancer IrCapture.GetRawImageSizeX: ", ex);
                throw;
            }

            return 0;
        }

        public override int GetRawImageSizeY()
        {
            try
            {
                if (_lancer != null)
                {
                    return _lancer.GetFpaSizeY();
                }
            }
            catch (Exception ex)
            {
                Logger.FatalException("Unable to get image x size from lancer IrCapture.GetRawImageSizeY: ", ex);
                throw;
            }

            return 0;
        }

        /// <summary>
        /// Only drops the reference, with no call on the device. A later Preview creates a new
        /// device object.
        /// </summary>
        public override void ShutDown()
        {
            _lancer = null;
        }

        /// <summary>
        /// The device writes the bitmap file and returns the frame data. Width and height come from
        /// the bitmap it wrote, and the result uses the CopyImage layout. If no device exists, or
        /// the bitmap file is not there afterward, this returns null. A frame that is not an int[]
        /// fails the cast, which is logged and thrown again.
        /// </summary>
        public override int[] GetFrameAndIntensityData(string bitmapfullpathname)
        {
            int[] destImage = null;
            try
            {
                if (_lancer != null)
                {
                    var data = _lancer.GetFrameAndBitmap(bitmapfullpathname);

                    if (File.Exists(bitmapfullpathname))
                    {
                        using (var greyScaleBitmap = new Bitmap(bitmapfullpathname))
                        {
                            var tempdestImage = (int[])data;
                            CopyImage(tempdestImage, out destImage, greyScaleBitmap.Width, greyScaleBitmap.Height);
                        }
                    }

                    return destImage;
                }
            }
            catch (Exception ex)
            {
                Logger.FatalException("Unable to get intensity data from lance. IrCapture.GetFrameAndIntensityData: ", ex);
                throw;
            }

            return destImage;
        }
    }
}
