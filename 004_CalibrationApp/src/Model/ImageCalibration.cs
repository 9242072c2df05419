/*
 * Runs the visible-to-IR image calibration and saves its results. The constructor loads the stored
 * optics and calibration record through CalibrationData and takes the IR and visible pixel sizes
 * from the optics. Callers set VisIntensityData and IrIntensityData before CalibrateUvAndIrImages,
 * which reads the correlation limit file and asks the calibration wrapper for offsets and scales.
 * It then merges these with the stage alignment values held in VisIrCalDataCache and offers to
 * write the result. WriteStageCalibrations writes the cache by itself, so stage values can be
 * saved without a new image calibration, and only AtrIsPresent raises PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows;
using Agilent.Ftir.Imaging.CommonInfrastructure;
using ImagingData;
using Peltetec.FTIR.ApplicationDirectories;

namespace CalibrationApp.Model
{
    public class ImageCalibration : INotifyPropertyChanged, ICalibration
    {
        /// <summary>
        /// Any failure while loading is logged as fatal and rethrown, so a partly built instance is
        /// never returned to the caller.
        /// </summary>
        public ImageCalibration()
        {
            try
            {
                _calData = new CalibrationData();
                // The optics are read first because ReadCalibration needs them as its argument.
                _calOptics = _calData.ReadCalibrationOptics();
               _visIrCalData = _calData.ReadCalibration(_calOptics);
               _visirCalibration = new VisIrCalibration.VisIrCalibrationWrapper();
               // The stage alignment sizes and offsets saved by CalibrateUvAndIrImages are copied
               // from this cache, so it starts as the stored record until the target pages fill it.
               VisIrCalDataCache = _visIrCalData;
                // These pixel sizes later give the IR-to-visible scale that CalibrateUvAndIrImages
                // passes to the wrapper.
                _irPixelSize = Convert.ToDouble(_calOptics.IRPixelSize);
                _visPixelSize =Convert.ToDouble(_calOptics.VisPixelSize);
                // Stays false until a calibration run sets it from the wrapper's result.
                VisIrPassedFailed = false;
            }
            catch (Exception e)
            {
                Logger.FatalException("Calibration() constructor", e);
                throw;
            }
        }
        private const string VisCaptureBitmapName = "VisCaptureBitmap.bmp";
        private const string IrVisCaptureBitmapName = "IRCaptureBitmap.bmp";

        private const string VisIrCorrelationLimitName = "CorrelationLimit.txt";

        #region Private Member Fields
        private bool _atrIsPresent;
        private readonly VisIrCalibrationOptics _calOptics;
        private readonly CalibrationData _calData;
        /// <summary>
        /// Static, so every instance shares one record, and each new constructor replaces it with
        /// the one just read.
        /// </summary>
        private static VisIrCalibrationData _visIrCalData;
        private readonly IVisIrCalibation _visirCalibration;
        private int[] _visIntensityData;
        private int[] _irIntensityData;
        private double _visPixelSize;
        private double _irPixelSize;
        private bool _visIrPassedFailed;
        #endregion

        /// <summary>
        /// Public field rather than a property, so assigning it raises no PropertyChanged.
        /// </summary>
        public VisIrCalibrationData VisIrCalDataCache;

        #region Properties
        public bool VisIrPassedFailed
        {
            get { return _visIrPassedFailed; }
            set { _visIrPassedFailed = value; }
        }
        public double VisPixelSize
        {
            get { return _visPixelSize; }
            set { _visPixelSize = value; }
        }
        public double IrPixelSize
        {
            get { return _irPixelSize; }
            set
            { _irPixelSize = value;
            }
        }
        #endregion

        #region Calibration Methods
        private static readonly NLog.Logger Logger = NLog.LogManager.GetLogger("ImagingEnhancement");

        /// <summary>
        /// Blocks on message boxes, so it must run where UI can be shown. Both intensity arrays
        /// must already be set. Every exception is caught, logged and shown, which leaves
        /// VisIrPassedFailed unchanged.
        /// </summary>
        public void CalibrateUvAndIrImages()
        {
            StringBuilder logMsgs = new StringBuilder("Calibrate Vis And IR Images Report:\n");
            try
            {
                 // The limit file's first line is parsed with the invariant culture, so it needs a
                 // dot as the decimal separator, for example 0.85. A missing file or unparsable
                 // text goes to the catch below.
                 Logger.Info("CalibrateUvAndIRImages-->CalculateVisIrCalibration: Calculating offsets.....");
           
                // Convert the double from the text file to use in the calibration.
                _visirCalibration.CorrelationLimit = Double.Parse(ReadCorrelationLimitFile(), CultureInfo.InvariantCulture);

                // Perform the VIS to IR calibration.
                bool retVal = _visirCalibration.CalculateVisIrCalibration(
                    IrIntensityData,
                    VisIntensityData,
                    IrPixelSize / VisPixelSize,
                    IrPixelSize / VisPixelSize);
                
                // The wrapper is given the IR-to-visible pixel size ratio for both axes; for
                // example, 5.5 / 1.1 = 5.0. Offsets and scales are read back and stored even when
                // it reports failure.
                logMsgs.AppendLine(retVal ? "Calculation of Scales and offsets PASSED!" : 
                                                            "Calculation of Scales and offsets FAILED!");
                // Save the results.
                double originX, originY, rotationAngle;
                _visirCalibration.ReadCalOffsets(out originX, out originY, out rotationAngle);
                double lengthX, lengthY;
                _visirCalibration.ReadCalScales(out lengthX, out lengthY);

                // Updates the shared static record in place. The stage fields come from the cache,
                // so the target pages' values survive the write.
                _visIrCalData.OriginX = originX;
                _visIrCalData.OriginY = originY;
                _visIrCalData.RotationAngle = rotationAngle;
                _visIrCalData.LengthX = lengthX;
                _visIrCalData.LengthY = lengthY;
                _visIrCalData.VisStageHorizontalAlignmentSize = VisIrCalDataCache.VisStageHorizontalAlignmentSize;
                _visIrCalData.VisStageHorizontalAlignmentOffset = VisIrCalDataCache.VisStageHorizontalAlignmentOffset;
                _visIrCalData.VisStageVerticalAlignmentSize = VisIrCalDataCache.VisStageVerticalAlignmentSize;
                _visIrCalData.VisStageVerticalAlignmentOffset = VisIrCalDataCache.VisStageVerticalAlignmentOffset;
                _visIrCalData.IrStageHorizontalAlignmentSize = VisIrCalDataCache.IrStageHorizontalAlignmentSize;
                _visIrCalData.IrStageHorizontalAlignmentOffset = VisIrCalDataCache.IrStageHorizontalAlignmentOffset;
                _visIrCalData.IrStageVerticalAlignmentSize = VisIrCalDataCache.IrStageVerticalAlignmentSize;
                _visIrCalData.IrStageVerticalAlignmentOffset = VisIrCalDataCache.IrStageVerticalAlignmentOffset;


                // The report is logged before any dialog appears, so it is recorded whether or not
                // the user writes the file.
                logMsgs.AppendLine("--- Calibration Report ---");
                logMsgs.AppendFormat("\nCorrelation Limit:{0:F08}\n", _visirCalibration.CorrelationLimit);
                logMsgs.AppendFormat("Image Match Metric:{0:F08}\n", _visirCalibration.ImageMatchMetric);
                logMsgs.AppendLine(_visIrCalData.ToString());
                Logger.Info(logMsgs.ToString());

                if (retVal)
                {
                    // Only a passing run can be written, and the user confirms first. Answering No
                    // leaves the file unwritten.
                    logMsgs.AppendLine("\nWrite results to the 'VisIrCalibration.xml' file?");
                    if (System.Windows.MessageBox.Show(logMsgs.ToString(), "Calibrate Vis and IR Images Passed", 
                                      MessageBoxButton.YesNo, MessageBoxImage.Information ) 
                                   == MessageBoxResult.Yes)
                    {
                        _calData.WriteCalibration(_visIrCalData, _calOptics);
                        // The cache follows the written record, so WriteStageCalibrations keeps it.
                        VisIrCalDataCache = _visIrCalData;
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show(logMsgs.ToString(), "Calibrate Vis and IR Images Failed",
                        MessageBoxButton.OK, MessageBoxImage.Error);
                }
                // Set on both pass and fail, but not when an exception is thrown.
                VisIrPassedFailed = retVal;
            }
            catch (Exception coreEx)
            {
                Logger.FatalException(string.Format("CalibrateUvAndIRImages(): Exception={0}", coreEx), coreEx);
                logMsgs.AppendLine("Calculation of Scales and offsets: Not Done. EXCEPTION:\n" + coreEx);
                MessageBox.Show(logMsgs.ToString(), "Calibrate Vis and IR Images Exception", 
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Writes the record in VisIrCalDataCache: the stored Vis/IR values (or those written on the
        /// IR image page) with the stage alignment values the target pages put there.
        /// </summary>
        public void WriteStageCalibrations()
        {
            _calData.WriteCalibration(VisIrCalDataCache, _calOptics);
        }

        /// <summary>
        /// Read the correlation limit file and return a string.
        /// </summary>
        /// <returns>
        ///    A string of the data contained in the correlation limit file.
        /// </returns>
        private string ReadCorrelationLimitFile()
        {
            // Only the first line is returned. ReadLine gives null for an empty file, and
            // Double.Parse in the caller then throws.
            string retVal = "";
           using (TextReader txtRead = new StreamReader(VisIrCorrelationLimitFile))
           {
               retVal = txtRead.ReadLine();
               txtRead.Close();
           }
            return retVal;
        }

        public static void VisCalibrateStage()
        {
             MessageBox.Show("VisCalibrateStage() Not yet implimented");
        }

        public void IrCalibrateStage()
        {
            MessageBox.Show("IRCalibrateStage() Not yet implimented");
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets/sets whether or not the ATR cassette is present.
        /// </summary>
        public bool AtrIsPresent
        {
            get { return _atrIsPresent; }
            set
            {
                _atrIsPresent = value;
                this.OnPropertyChanged("AtrIsPresent");
            }
        }

        /// <summary>
        /// Stores the target width/height of the target section of the Vis or IR image.
        /// </summary>
        public float TargetWidth { get; set; }
        public float TargetHeight { get; set; }
        /// <summary>
        /// Gets a value that contains the file name of the saved visible image.
        /// </summary>
        public string VisImageFileName
        {
            // Each file path joins the shared imaging folder and a fixed file name with a
            // backslash.
            get { return DataDirectories.ImagingEnhancementFolder + "\\" + VisCaptureBitmapName; }
        }
        /// <summary>
        /// Gets a value that contains the file name of the VIS vs IR correlation limit data.
        /// </summary>
        public string VisIrCorrelationLimitFile
        {
            get { return DataDirectories.ImagingEnhancementFolder + "\\" + VisIrCorrelationLimitName; }
        }

        /// <summary>
        /// Gets a value that contains the file name of the saved IR image.
        /// </summary>
        public string IRImageFileName
        {
            get { return DataDirectories.ImagingEnhancementFolder + "\\" + IrVisCaptureBitmapName; }
        }

        /// <summary>
        /// The caller must set both intensity arrays before calibrating, since they go straight to
        /// the wrapper.
        /// </summary>
        public int[] VisIntensityData
        {
            get { return _visIntensityData; }
            set { _visIntensityData = value; }
        }

        public int[] IrIntensityData
        {
            get { return _irIntensityData; }
            set { _irIntensityData = value; } 
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The null check skips raising the event when no handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
