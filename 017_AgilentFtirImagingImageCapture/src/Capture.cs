/*
 * Defines the shared base for image capture devices that implement ICapture. Every device-facing
 * virtual member does nothing or returns null or zero, so a subclass that does not override a
 * member gives callers those empty results. Subclasses store the raw image size in ColLength and
 * RowLength and log through the one static Logger. The protected helpers turn bitmaps into
 * grayscale intensity grids, write images out as BMP files, read files back into byte arrays and
 * pack pixel arrays behind a height and width header.
 */
namespace Agilent.Ftir.Imaging.ImageCapture
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;

    using Agilent.Ftir.Imaging.CommonInfrastructure;

    using NLog;

    public class Capture : ICapture
    {
        /// <summary>
        /// One logger, named "ImagingEnhancement", is shared by this class and every subclass.
        /// </summary>
        protected static readonly Logger Logger = LogManager.GetLogger("ImagingEnhancement");

        /// <summary>
        /// This is the raw image width in pixels and starts at 0. IrCapture fills it from the
        /// device once the device exists, and VisCapture fills it from a fixed constant in its
        /// constructor.
        /// </summary>
        protected int ColLength;

        protected int RowLength;

        /// <summary>
        /// The constructor is protected, so only a subclass can create a Capture.
        /// </summary>
        protected Capture()
        {
        }

        public virtual void Preview()
        {
        }

        public virtual void PreviewScaled()
        {
        }

        public virtual void ShutDown()
        {
        }

        /// <summary>
        /// By default this returns null, so callers must handle null from any subclass that does
        /// not override it.
        /// </summary>
        public virtual int[] GetFrameAndIntensityData(string bitmapfullpathname)
        {
            return null;
        }

        /// <summary>
        /// Each pixel's gray level is 0.3*R + 0.59*G + 0.11*B, cut down to an int. For example,
        /// R=200, G=100, B=50 gives 60 + 59 + 5.5 = 124.5, stored as 124. The weights add up to 1,
        /// so the level stays within 0..255. The grid is indexed [x, y], with width as the first
        /// dimension. The returned bitmap is new and the same size, and the original is not
        /// changed.
        /// </summary>
        protected static Bitmap MakeGrayscale(Bitmap original, out int[,] intensitydata)
        {
            var newBitmap = new Bitmap(original.Width, original.Height);
            intensitydata = new int[original.Width, original.Height];
            for (var y = 0; y < newBitmap.Height; y++)
            {
                for (var x = 0; x < newBitmap.Width; x++)
                {
                    var pixel = original.GetPixel(x, y);

                    var grayScale = (int)((pixel.R * 0.3) + (pixel.G * 0.59) + (pixel.B * 0.11));

                    intensitydata[x, y] = grayScale;

                    newBitmap.SetPixel(x, y, Color.FromArgb(grayScale, grayScale, grayScale));
                }
            }

            return newBitmap;
        }

        /// <summary>
        /// If the file is missing, nothing happens. If the delete fails, the error is logged at
        /// Info level and not thrown, so the subclass constructors that call this still finish.
        /// </summary>
        protected static void DeleteTempFile(string filename)
        {
            if (File.Exists(filename))
            {
                try
                {
                    File.Delete(filename);
                }
                catch (Exception ex)
                {
                    Logger.InfoException("Unable to delete temp file: " + filename, ex);
                }
            }
        }

        public virtual int[,] GetIntensityData(string bitmapfullpathname, out int colLength, out int rowLength)
        {
            colLength = 0;
            rowLength = 0;
            return null;
        }

        /// <summary>
        /// Returns false, without throwing, when either path is null or empty or the source file
        /// does not exist. Otherwise the source image is encoded as BMP into memory and then
        /// written to the destination. Result becomes true only after that write. Any exception is
        /// logged and thrown again.
        /// </summary>
        protected bool CreateFileStreamFromBitmap(string destfullpathname, string sourcefile)
        {
            var result = false;
            try
            {
                if (!CanCreateFilestreamBitmap(destfullpathname, sourcefile))
                {
                    return false;
                }

                if (File.Exists(sourcefile))
                {
                    // Image.FromFile keeps the source file open until the image is disposed, so
                    // img and bitmaptoConvert are disposed at the end of this block.
                    using (var img = Image.FromFile(sourcefile))
                    using (var bitmaptoConvert = new Bitmap(img))
                    using (var ms = new MemoryStream())
                    {
                        // The image is encoded in memory first, so its length is known before the
                        // destination file is created with a buffer of that size.
                        bitmaptoConvert.Save(ms, ImageFormat.Bmp);
                        using (var writestream = File.Create(destfullpathname, (int)ms.Length))
                        {
                            byte[] bytearraytowrite = ms.ToArray();
                            writestream.Write(bytearraytowrite, 0, bytearraytowrite.Length);
                            writestream.Close();
                            result = true;
                        }

                        ms.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorException("Unable to save bitmap to file stream. VisCapture.CreateFileStreamFromBitmap()", ex);
                throw;
            }

            return result;
        }

        /// <summary>
        /// Returns null if the file does not exist. Otherwise the whole file is read into a buffer
        /// of its length and copied into the returned array. Read errors are logged as fatal and
        /// thrown again.
        /// </summary>
        protected static byte[] CreateByteArrayFromFileStream(string fileStreamFullPath)
        {
            byte[] array = null;

            if (File.Exists(fileStreamFullPath))
            {
                try
                {
                    using (var ms = new MemoryStream())
                    {
                        using (var readfilestream = new FileStream(fileStreamFullPath, FileMode.Open, FileAccess.Read))
                        {
                            var buffer = new byte[readfilestream.Length];
                            readfilestream.Read(buffer, 0, (int)readfilestream.Length);
                            ms.Write(buffer, 0, (int)readfilestream.Length);
                            array = ms.ToArray();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.FatalException("Unable to create byte array from file stream Capture.CreateByteArrayFromFileStream() ", ex);
                    throw;
                }
            }

            return array;
        }

        /// <summary>
        /// Both paths must be non-empty. Whether the files exist is not checked here.
        /// </summary>
        private static bool CanCreateFilestreamBitmap(string fullpathname, string tempfile)
        {
            return !string.IsNullOrEmpty(fullpathname) && !string.IsNullOrEmpty(tempfile);
        }

        public virtual void Configure()
        {
        }

        public virtual Array GetFrame()
        {
            return null;
        }

        public virtual int GetRawImageSizeX()
        {
            return 0;
        }

        public virtual int GetRawImageSizeY()
        {
            return 0;
        }

        public virtual void SaveToBitMap(string fullpathname, ref bool result)
        {
        }

        /// <summary>
        /// The output layout is [0] = height, [1] = width, then width*height pixels starting at
        /// index 2. The array is 8 longer than the pixel count, so 6 zero slots come after the
        /// pixels. For example, width 3 and height 2 give 14 slots: 2 and 3 in the header, pixels
        /// at 2..7 and zeros at 8..13. If srcImage is null, every slot is 0, header included.
        /// srcImage must hold at least width*height values.
        /// </summary>
        protected void CopyImage(int[] srcImage, out int[] destImage, int width, int height)
        {
            destImage = new int[(width * height) + 8];

            if (srcImage != null)
            {
                destImage[0] = height;
                destImage[1] = width;
                for (var result = 0; result < width * height; result++)
                {
                    destImage[2 + result] = srcImage[result];
                }
            }
        }
    }
}
