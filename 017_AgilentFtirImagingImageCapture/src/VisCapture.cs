/*
 * Drives a visible-light camera through Interop.VisImageCaptureLib.VisCapture. The constructor
 * checks the window handle, size and id, then creates and initializes the camera. The camera
 * reports success through a ref flag, and that flag is cached in _result. CanUseCamera requires
 * that flag and a camera object. Configure, Preview, PreviewScaled, ShutDown and SaveToBitMap
 * silently do nothing when it is false, which is the case after a failed start or after ShutDown.
 * The raw image size is fixed at 640 by 480, whatever width and height are passed. The intensity
 * methods read bitmap files and do not touch the camera.
 */
namespace Agilent.Ftir.Imaging.ImageCapture
{
    using System;
    using System.Drawing;
    using System.IO;

    using NLog;

    public class VisCapture : Capture
    {
        /// <summary>
        /// Init deletes this file before the camera is created.
        /// </summary>
        private const string Tempfile = @"C:\ProgramData\Agilent\Resolutions\ImagingEnhancement\VisRawimage.dat";

        /// <summary>
        /// This fixed width is reported by GetRawImageSizeX and stored in ColLength. The width
        /// passed to the constructor goes only to the camera.
        /// </summary>
        private const int ImageSizeX = 640;

        private const int ImageSizeY = 480;

        private IntPtr _handle;

        private readonly int _width;

        private readonly int _height;

        /// <summary>
        /// This is the success flag last reported by the camera's Initialize, and ShutDown clears
        /// it. In this class only Initialize sets it, and Initialize runs only from the
        /// constructor, so once cleared the instance cannot use the camera again.
        /// </summary>
        private bool _result;

        private readonly int _id;

        private bool _canInitializeVisCamera;

        private Interop.VisImageCaptureLib.VisCapture _visImageCapture;

        /// <summary>
        /// result is passed straight through to the camera. If the parameter check fails, result
        /// keeps whatever the caller passed in. A camera exception during initialization is logged,
        /// not thrown.
        /// </summary>
        public VisCapture(IntPtr handle, int width, int height, int id, ref bool result)
        {
            _handle = handle;
            _width = width;
            _height = height;
            _id = id;
            ColLength = ImageSizeX;
            RowLength = ImageSizeY;
            Init(ref result);
        }

        public override int GetRawImageSizeX()
        {
            return ImageSizeX;
        }

        public override int GetRawImageSizeY()
        {
            return ImageSizeY;
        }

        /// <summary>
        /// The camera object is created only when CheckInitParams passes. Otherwise
        /// _visImageCapture stays null and CanUseCamera is false.
        /// </summary>
        private void Init(ref bool result)
        {
            DeleteTempFile(Tempfile);

            _canInitializeVisCamera = CheckInitParams();

            if (_canInitializeVisCamera)
            {
                _visImageCapture = new Interop.VisImageCaptureLib.VisCapture();
                InitCapture(ref result);
            }
        }

        /// <summary>
        /// Requires a nonzero handle, a positive width and height, and an id of 0 or more. This
        /// never sets the flag back to false, but it runs once, while the flag still has its
        /// default of false.
        /// </summary>
        private bool CheckInitParams()
        {
            if (_handle.ToInt32() != 0 && _width > 0 && _height > 0 && _id >= 0)
            {
                _canInitializeVisCamera = true;
            }

            return _canInitializeVisCamera;
        }

        /// <summary>
        /// Catching here stops a camera failure from escaping the constructor. _result then stays
        /// false, because Initialize throws before assigning it.
        /// </summary>
        private void InitCapture(ref bool result)
        {
            try
            {
                Initialize(ref result);
            }
            catch (Exception ex)
            {
                Logger.ErrorException("Unable to initialize camera (VisCapture.InitCapture())", ex);
            }
        }

        private void Initialize(ref bool result)
        {
            if (_canInitializeVisCamera && _visImageCapture != null)
            {
                _visImageCapture.Initialize(_handle.ToInt32(), _width, _height, _id, ref result);
                _result = result;
            }
        }

        public override void Configure()
        {
            if (CanUseCamera())
            {
                try
                {
                    _visImageCapture.EditVideoParam();
                }
                catch (Exception ex)
                {
                    Logger.ErrorException("Unable to Configurecamera (VisCapture.Configure())", ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// True only when the camera reported a successful start and the interop object exists.
        /// Every public camera operation is gated on this.
        /// </summary>
        private bool CanUseCamera()
        {
            return _result && _visImageCapture != null;
        }

        public override void Preview()
        {
            if (CanUseCamera())
            {
                try
                {
                    _visImageCapture.Preview();
                }
                catch (Exception ex)
                {
                    Logger.ErrorException("Unable to Configurecamera (VisCapture.Preview())", ex);
                    throw;
                }
            }
        }

        public override void PreviewScaled()
        {
            if (CanUseCamera())
            {
                try
                {
                    _visImageCapture.PreviewScaled();
                }
                catch (Exception ex)
                {
                    Logger.ErrorException("Unable to Configurecamera (VisCapture.PreviewScaled())", ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// _result is cleared both on success and before the exception is thrown again, so the
        /// camera counts as unusable in either case.
        /// </summary>
        public override void ShutDown()
        {
            if (CanUseCamera())
            {
                try
                {
                    _visImageCapture.ShutDown();
                    _result = false;
                }
                catch (Exception ex)
                {
                    Logger.ErrorException("Unable to Configurecamera (VisCapture.ShutDown())", ex);
                    _result = false;
                    throw;
                }
            }
        }

        /// <summary>
        /// A null or empty path throws ArgumentException, even when the camera is unusable. When
        /// the camera is unusable, result is left unchanged and no file is written.
        /// </summary>
        public override void SaveToBitMap(string fullpathname, ref bool result)
        {
            if (string.IsNullOrEmpty(fullpathname))
            {
                throw new ArgumentException();
            }

            if (CanUseCamera())
            {
                try
                {
                    _visImageCapture.SaveToBitMap(fullpathname, ref result);
                }
                catch (Exception ex)
                {
                    Logger.ErrorException("Unable to save image into bitmap file (VisCapture.SaveToBitMap())", ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// This works the same way as IrCapture.GetIntensityData: the grid is indexed [x, y], and
        /// the greyscale copy is written next to the source with "_Intensity_Greyscale.bmp" added
        /// to its name.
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
                            var path = Path.GetDirectoryName(bitmapfullpathname) + @"\" + Path.GetFileNameWithoutExtension(bitmapfullpathname)
                                + "_Intensity_Greyscale.bmp";
                            greyScaleBitmap.Save(path);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.FatalException("Unable to create IntensityData array from bitmap file visCapture.GetIntensityData(): " + bitmapfullpathname, ex);
                    throw;
                }
            }

            return intensitydata;
        }

        /// <summary>
        /// The weights are the same as in MakeGrayscale, but values are stored row-major (index =
        /// row * width + column) in a flat array and packed with CopyImage. For example, a 640x480
        /// file gives an array of 307208 values, with [0] = 480 and [1] = 640. Returns null if the
        /// file does not exist.
        /// </summary>
        public override int[] GetFrameAndIntensityData(string bitmapfullpathname)
        {
            int[] destImage = null;

            if (!File.Exists(bitmapfullpathname))
            {
                return null;
            }

            var tmpbitmap = new Bitmap(bitmapfullpathname);

            var srcImage = new int[tmpbitmap.Width * tmpbitmap.Height];
            int index = 0;

            // Visit every row.
            for (int rows = 0; rows < tmpbitmap.Height; rows++)
            {
                // Visit every column in the current row.
                for (int columns = 0; columns < tmpbitmap.Width; columns++)
                {
                    var pixel = tmpbitmap.GetPixel(columns, rows);
                    var grayScale = (int)((pixel.R * 0.3) + (pixel.G * 0.59) + (pixel.B * 0.11));

                    srcImage[index++] = grayScale;
                }
            }

            CopyImage(srcImage, out destImage, tmpbitmap.Width, tmpbitmap.Height);
            tmpbitmap.Dispose();
            return destImage;
        }
    }
}
