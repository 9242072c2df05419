/*
 * Wraps an FtirStageCalibrator for COM callers and keeps the four alignment values from the last
 * successful calibration. CalibrateStage passes ready-made intensity arrays straight to the
 * calibrator. CalibrateVisStage first loads five bitmaps, turns each into grayscale integers and
 * packs them into 640x480 buffers with a size header, then makes the same calibrator call. After a
 * successful call of either kind, the calibrator's outputs are copied into the fields that
 * ReadParameters returns. Other public helpers write alignment values to a text file, dump
 * intensities as bytes, crop an image quadrant, and render a 2D double grid as a grayscale bitmap.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Agilent.MolecularSpectroscopy.FtirOpticsCalibration;
using NLog;
using Peltetec.FTIR.ApplicationDirectories;

namespace StageCalibrationWrapper
{
    /// <summary>
    /// Class for calibration of the stage
    /// </summary>
    [Guid("5EC204E0-40EC-47A9-8EE5-C436CD34ABBD")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public partial class StageCalibration : IStageCalibration
    {
        /// <summary>
        /// The four alignment fields are written only after the calibrator reports success, so a
        /// failed call leaves the previous values (or the zeros from Init) for ReadParameters to
        /// return.
        /// </summary>
        double _horizAlignmentSize;
        double _horizAlignmentOffset;
        double _vertAlignmentSize;
        double _vertAlignmentOffset;
        /// <summary>
        /// All methods share one static logger named "ImagingEnhancement", so every instance writes
        /// to the same log target.
        /// </summary>
        private static readonly NLog.Logger Logger = NLog.LogManager.GetLogger("ImagingEnhancement");

        /// <summary>
        /// Stage calibration class object.
        /// </summary>
        private FtirStageCalibrator _stageCalibrator;

        /// <summary>
        /// Constructor of StageCalibration class
        /// </summary>
        public StageCalibration()
        {
            // Init is the only place the calibrator is created. Without this call, both calibrate
            // methods see a null _stageCalibrator and leave result at 0.
            Init();
        }

        /// <summary>
        /// Resets the cached alignment values to zero, so ReadParameters gives zeros until a
        /// calibration succeeds.
        /// </summary>
        private void Init()
        {
            _stageCalibrator = new FtirStageCalibrator();
            _horizAlignmentSize = 0;
            _horizAlignmentOffset = 0;
            _vertAlignmentSize = 0;
            _vertAlignmentOffset = 0;
        }

        /// <summary>
        /// Calibrates the stage from the given intensity data and alignment values.
        /// </summary>
        [ComVisible(true)]
        public void CalibrateStage([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int[] upperLeftIntensityData, 
                                        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int[] upperRightIntensityData, 
                                        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int[] lowerRightIntensityData, 
                                        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int[] lowerLeftIntensityData, 
                                        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int[] centerIntensityData, 
                                            double horizAlignmentSize, double horizAlignmentOffset, double vertAlignmentSize, double vertAlignmentOffset, out int result)
        {
            // Set before the try block so the out parameter is 0 on every failure path: a null
            // calibrator, a false return, or a caught exception.
            result = 0;
            try
            {
                // When the calibrator is null, the method returns with result 0 and logs nothing.
                if (_stageCalibrator != null)
                {
                    //perform stage calibration through FtirStageCalibrator
                    bool calibresult = _stageCalibrator.CalibrateStage(upperLeftIntensityData, upperRightIntensityData, lowerRightIntensityData, lowerLeftIntensityData, centerIntensityData,
                                                            horizAlignmentSize, horizAlignmentOffset, vertAlignmentSize, vertAlignmentOffset);
                    if (calibresult)
                    {
                        result = 1; //success
                        // The stored values are the calibrator's computed properties, not the
                        // alignment arguments passed in.
                        _horizAlignmentSize = _stageCalibrator.HorizontalAlignmentSize;
                        _horizAlignmentOffset = _stageCalibrator.HorizontalAlignmentOffset;
                        _vertAlignmentSize = _stageCalibrator.VerticalAlignmentSize;
                        _vertAlignmentOffset = _stageCalibrator.VerticalalAlignmentOffset;
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so a COM caller can only detect the
                // failure through result still being 0.
                Logger.FatalException("Unable to perform Stage Calibration at StageCalibration.CalibrateStage: ", e);
            }
        }
        /// <summary>
        /// reads the parameters of alignment.
        /// </summary>
        [ComVisible(true)]
        public void ReadParameters(out double horizAlignmentSize, out double horizAlignmentOffset, out double vertAlignmentSize, out double vertAlignmentOffset)
        {
            // Returns only the cached fields; it does not query the calibrator, so it reflects the
            // last successful CalibrateStage or CalibrateVisStage.
            horizAlignmentSize = _horizAlignmentSize;
            horizAlignmentOffset = _horizAlignmentOffset;
            vertAlignmentSize = _vertAlignmentSize;
            vertAlignmentOffset = _vertAlignmentOffset;
        }

        /// <summary>
        /// Logs the calibration alignment values.
        /// </summary>
        [ComVisible(true)]
        public void LogAlignmentValues(double horizAlignmentSize, double horizAlignmentOffset, double vertAlignmentSize, double vertAlignmentOffset)
        {
            try
            {
                // Logs the argument values, not the cached fields. The StreamWriter constructor
                // overwrites stage.txt, so the file holds only the latest four lines. ToString
                // uses the current culture, which decides the decimal separator.
                string fileName = DataDirectories.ImagingEnhancementFolder + "\\stage.txt";
                var horiSize = "horizAlignmentSize = " + horizAlignmentSize.ToString();
                var horiOffset = "horizAlignmentOffset = " + horizAlignmentOffset.ToString();
                var vertSize = "vertAlignmentSize = " + vertAlignmentSize.ToString();
                var vertOffset = "vertAlignmentOffset = " + vertAlignmentOffset.ToString();
                using (StreamWriter outputFile = new StreamWriter(fileName))
                {
                    outputFile.WriteLine(horiSize);
                    outputFile.WriteLine(horiOffset);
                    outputFile.WriteLine(vertSize);
                    outputFile.WriteLine(vertOffset);
                }
            }
            catch (Exception e)
            {
                // Any I/O failure, such as a missing folder, is logged and swallowed, so the
                // caller gets no signal.
                Logger.FatalException("Unable to log alignment values at StageCalibration.LogAlignmentValues: ", e);
            }
        }    

        /// <summary>
        /// Calibrates the Visible camera position based on the given arguments(bitmap paths) and alignment values.
        /// </summary>
        [ComVisible(true)]
        public void CalibrateVisStage(string upperLeftBitmapPath, string upperRightBitmapPath, string lowerRightBitmapPath, string lowerLeftBitmapPath, string centerBitmapPath,
                                        double horizAlignmentSize, double horizAlignmentOffset, double vertAlignmentSize, double vertAlignmentOffset, out int result)
        {
            // The five corners and center each go through the same steps: load and grayscale the
            // bitmap, then copy it into a fixed 640x480 buffer with a header.
            result = 0;
            int[] ulIntensityData = CreateIntensityDataFromBitmap(upperLeftBitmapPath);
            int[] ulOut;
            // Image size is fixed at 640x480 here whatever the bitmap's real size is. CopyImage
            // reads the first 307200 grayscale values.
            CopyImage(ulIntensityData, out ulOut, 640, 480);

            int[] urIntensityData = CreateIntensityDataFromBitmap(upperRightBitmapPath);
            int[] urOut;
            CopyImage(urIntensityData, out urOut, 640, 480);

            int[] lrIntensityData = CreateIntensityDataFromBitmap(lowerRightBitmapPath);
            int[] lrOut;
            CopyImage(lrIntensityData, out lrOut, 640, 480);

            int[] llIntensityData = CreateIntensityDataFromBitmap(lowerLeftBitmapPath);
            int[] llOut;
            CopyImage(llIntensityData, out llOut, 640, 480);

            int[] centerIntensityData = CreateIntensityDataFromBitmap(centerBitmapPath);
            int[] centerOut;
            CopyImage(centerIntensityData, out centerOut, 640, 480);

            // Checks the packed buffers, not the raw grayscale arrays.
            if (CanCalibrate(ulOut, urOut, lrOut, llOut, centerOut))
            {
                try
                {
                    if (_stageCalibrator != null)
                    {
                        //perform stage calibration through FtirStageCalibrator
                        bool calibresult = _stageCalibrator.CalibrateStage(ulOut, urOut, lrOut, llOut, centerOut,
                                                                horizAlignmentSize, horizAlignmentOffset, vertAlignmentSize, vertAlignmentOffset);
                        if (calibresult)
                        {
                            result = 1;
                            _horizAlignmentSize = _stageCalibrator.HorizontalAlignmentSize;
                            _horizAlignmentOffset = _stageCalibrator.HorizontalAlignmentOffset;
                            _vertAlignmentSize = _stageCalibrator.VerticalAlignmentSize;
                            _vertAlignmentOffset = _stageCalibrator.VerticalalAlignmentOffset;
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.FatalException("Unable to perform Visible Stage Calibration at StageCalibration.CalibrateStage: ", e);
                    // Unlike CalibrateStage, a calibrator exception is rethrown to the caller
                    // after logging. The alignment fields then keep their earlier values.
                    throw;
                }
            }
            else
            {
                Logger.Info("Unable to perform Visible Stage Calibration at StageCalibration.CalibrateVisStage: ");
            }
        }

        /// <summary>
        /// Gets the data and writes it to the given physical path with the given filename
        /// </summary>
        /// <param name="intensityData"></param>
        /// <param name="filestreamName"></param>
        private static void WriteToFileStream(int[] intensityData, string filestreamName)
        {
            // A null or empty path returns without writing, so the public
            // CreateIntensityDataFromBitmap then returns File.Exists of that path.
            if (string.IsNullOrEmpty(filestreamName))
                return;
            try
            {
                // The intensity length doubles as the stream buffer size. A null intensityData
                // throws here, and the catch below logs it.
                using (FileStream fsBinaryFile = System.IO.File.Create(filestreamName, intensityData.Length, FileOptions.None))
                {
                    byte[] temparray = new byte[intensityData.Length];
                    for (int i = 0; i < intensityData.Length; i++)
                    {
                        // The cast keeps only the low 8 bits in the default unchecked context. For
                        // example, 300 is written as 44, and -1 as 255.
                        temparray[i] = (byte)intensityData[i];
                    }
                    fsBinaryFile.Write(temparray, 0, temparray.Length);
                    fsBinaryFile.Close();
                }
            }
            catch (Exception)
            {
                // Failures are logged at Info level without the exception, and the method returns
                // normally.
                Logger.Info("Unable to create binary file for intensitydata at StageCalibration.WriteToFileStream: ");
            }
        }

        /// <summary>
        /// Writes the int-typed bitmap (one intensity per pixel) as intensity data, one byte a
        /// pixel, to the file at bitmapFilePath. Returns true when that file exists afterwards.
        /// </summary>
        [ComVisible(true)]
        public bool CreateIntensityDataFromBitmap([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int[] intensitydata, string bitmapFilePath)
        {
            // Success is judged only by the file existing after the write attempt.
            WriteToFileStream(intensitydata, bitmapFilePath);
            return System.IO.File.Exists(bitmapFilePath);
        }

        /// <summary>
        /// Crops the bitmap at the given bitmap path and saves the cropped bitmap at the given file in the physical path.
        /// </summary>
        public bool CropImageAndSaveToFile(string bitmapFilePath, string createdBitmapPath, int where)
        {
            bool result = false;
            // A missing source file returns false without showing a message.
            if (!System.IO.File.Exists(bitmapFilePath))
            {
                return false;
            }
            try
            {
                var bmp = new Bitmap(bitmapFilePath);
                // The quadrant index decides which quarter of the source is kept. See
                // GetAreaToCrop for the mapping.
                Rectangle rect = GetAreaToCrop(bmp, where);
                Bitmap res = CropImage(bmp, rect);

                res.Save(createdBitmapPath, System.Drawing.Imaging.ImageFormat.Bmp);

                // Both bitmaps are disposed and true is returned only when the saved file is
                // found. A save exception goes to the catch, which shows a message box instead of
                // returning an error detail.
                if (System.IO.File.Exists(createdBitmapPath))
                {
                    res.Dispose();
                    bmp.Dispose();
                    result = true;
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("Unable to Create Composite image: " + e.Message);
            }
            return result;
        }

        /// <summary>
        /// Gets the quadrant of the image that has to be cropped.
        /// </summary>
        private static Rectangle GetAreaToCrop(Bitmap sourcebmp, int where)
        {
            if (sourcebmp == null)
                throw new ArgumentNullException("sourcebmp");

            Rectangle destRect = new Rectangle();
            GraphicsUnit units = GraphicsUnit.Pixel;
            // Bounds come back in pixels. Rounding gives integer sizes, and halving them below
            // truncates. For a 641x481 image, case 0 gives (320,240,320,240), so the last row and
            // column are dropped.
            RectangleF boundsF = sourcebmp.GetBounds(ref units);
            Rectangle boundsR = Rectangle.Round(boundsF);
            switch (where)
            {
                // 0 is the lower-right quadrant, 1 the lower-left, 2 the upper-right and 3 the
                // upper-left. For a 640x480 image, case 1 is (0,240,320,240).
                case 0:
                    destRect = new Rectangle(boundsR.Width / 2, boundsR.Height / 2, boundsR.Width / 2, boundsR.Height / 2);
                    break;
                case 1:
                    destRect = new Rectangle(0, boundsR.Height / 2, boundsR.Width / 2, boundsR.Height / 2);
                    break;
                case 2:
                    destRect = new Rectangle(boundsR.Width / 2, 0, boundsR.Width / 2, boundsR.Height / 2);
                    break;
                case 3:
                    destRect = new Rectangle(0, 0, boundsR.Width / 2, boundsR.Height / 2);
                    break;
            }
            // Any other value returns an empty rectangle. The zero-size Bitmap in CropImage then
            // throws, and the caller's catch handles it.
            return destRect;
        }

        /// <summary>
        /// Crops the image and returns the cropped image
        /// </summary>
        private static Bitmap CropImage(Bitmap source, Rectangle section)
        {
            if (source == null)
                throw new ArgumentNullException("source");

            // The new bitmap has the section's size, and the section's top-left is drawn at (0,0),
            // so only that region of the source lands in the result.
            var bmp = new Bitmap(section.Width, section.Height);
            Graphics g = Graphics.FromImage(bmp);

            // Draw the section of the source into the new bitmap.
            g.DrawImage(source, 0, 0, section, GraphicsUnit.Pixel);
            return bmp;
        }

        /// <summary>
        /// Verifies the intensity data of the image for calibration.
        /// Returns true if the data is not null else false.
        /// </summary>
        private static bool CanCalibrate(int[] ul, int[] ur, int[] lr, int[] ll, int[] center)
        {
            // Passes only when all five arrays are non-null. Their lengths and contents are not
            // examined.
            return ul != null && ur != null && lr != null && ll != null && center != null;
        }

       /// <summary>
        /// Reads the bitmap at the given location and returns an int array.
       /// </summary>
        private static int[] CreateIntensityDataFromBitmap(string bitmapPath)
        {
            try
            {
                // A missing file returns null rather than throwing, while a file that exists but
                // cannot be decoded throws and is rethrown below.
                if (!System.IO.File.Exists(bitmapPath))
                {
                    return null;
                }
                using (var sourcebmp = new Bitmap(bitmapPath))
                {
                    // Pixels are stored row by row from the top. Pixel (x,y) lands at index
                    // y*Width+x, one value per pixel.
                    int[] outData = new int[sourcebmp.Width * sourcebmp.Height];
                    int count = 0;

                    //convert each pixel to a grayscale intensity
                    for (int i = 0; i < sourcebmp.Height; i++)
                    {
                        for (int j = 0; j < sourcebmp.Width; j++)
                        {
                            Color color = sourcebmp.GetPixel(j, i);
                            // Weighted sum truncated to an int in 0..255. For example, R=200,
                            // G=100, B=50 gives 60+59+5.5=124.5, stored as 124. White gives 255.
                            int grayscale = (int)(((color.R * 0.3) + (color.G * 0.59)) + (color.B * 0.11));
                            outData[count++] = grayscale;
                        }
                    }
                    return outData;
                }
            }
            catch (Exception e)
            {
                Logger.FatalException("Unable to create intensity data from bitmap", e);
                throw;
            }
        }

        /// <summary>
        /// Converts a 2D array to 1D array by reclassifying the data i.e.
        /// For the 2D array data like :
        /// [0,0] [0,1]
        /// [1,0] [1,1]
        /// The new 1D array is converted to
        /// {[0,0]-[0,1]-[1,0]-[1,1]}
        /// </summary>
        private static int[] ConvertFrom2DTo1DArray(int[,] data, int row, int col)
        {
            // The outer loop runs over the first index up to col and the inner loop over the
            // second up to row. data must therefore be at least col by row in those dimensions.
            // For row=2, col=3, the order is data[0,0], data[0,1], data[1,0], data[1,1],
            // data[2,0], data[2,1].
            int[] returnArray = new int[row * col];
            int count = 0;
            for (int j = 0; j < col; j++)
            {
                for (int i = 0; i < row; i++)
                {
                    returnArray[count++] = data[j, i];
                }
            }
            return returnArray;
        }

        /// <summary>
        /// Copies the image to the intensity data.
        /// </summary>
        private static void CopyImage(int[] srcImage, out int[] destImage, int width, int height)
        {
            // The layout is height at index 0, width at index 1, then width*height pixels from
            // index 2. The last six of the eight extra slots stay zero. For 640x480 the buffer has
            // 307208 entries.
            destImage = new int[(width * height) + 8];
            // When srcImage is null, the buffer is still allocated and stays all zeros, header
            // included. srcImage must hold at least width*height values, and any extra values are
            // ignored.
            if (srcImage != null)
            {
                destImage[0] = height;
                destImage[1] = width;
               
                for (int i = 0; i < (width * height); i++)
                {
                    destImage[2 + i] = srcImage[i];
                }
            }
        }


        /// <summary>
        /// Data is indexed [row y, column x], with LengthY rows and LengthX columns. The minimum
        /// maps to black and the maximum to white.
        /// </summary>
        public void SaveAsBitmap(string filename, int LengthX, int LengthY, double[,] Data)
        {
            double[] arrData = ToArray(Data, LengthX, LengthY);

            // Min and Max are computed over the flattened copy. An empty grid makes Linq's Max
            // throw InvalidOperationException.
            double maxVal = arrData.Max();
            double minVal = arrData.Min();
            double range = maxVal - minVal;

            Bitmap outputBitmap = new Bitmap(LengthX, LengthY);

            for(int y = 0; y < LengthY; y++ )
            {
                for (int x = 0; x < LengthX; x++)
                {
                    // Linear scaling truncated to an int. For example, with min 10 and max 20, a
                    // value of 15 gives 127. When every value is equal, range is 0 and all pixels
                    // are black, which avoids a division by zero.
                    int colorIndex = range > 0 ? (int)(255 * (Data[y, x] - minVal) / range) : 0;

                    outputBitmap.SetPixel(x, y, Color.FromArgb(colorIndex, colorIndex, colorIndex));
                }
            }
            // Save without a format argument is used here, unlike the explicit Bmp format in
            // CropImageAndSaveToFile.
            outputBitmap.Save(filename);
        }

        public double[] ToArray(double[,] Data, int LengthX, int LengthY)
        {
            double[] arrOutput= new double[LengthY * LengthX];

            for (int i = 0; i < LengthY; i++ )
            {
                for (int j = 0; j < LengthX; j++)
                {
                    // Row-major flattening. With LengthX=3, Data[1,2] goes to index 1*3+2=5.
                    arrOutput[i * LengthX + j] = Data[i, j];
                }
            }
            return arrOutput;
        }
    }
}
