using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Media;
using Agilent.Ftir.Imaging.CommonInfrastructure;
using Agilent.Ftir.Imaging.ImageCapture;
using CalibrationApp.Model;
using CalibrationApp.Resources;
using Peltetec.FTIR.Common.CommonLib;
using Application = System.Windows.Application;
using Brush = System.Windows.Media.Brush;
using Brushes = System.Windows.Media.Brushes;
using MessageBox = System.Windows.Forms.MessageBox;

namespace CalibrationApp.ViewModel
{
    /// <summary>
    /// The view model for the page that captures the IR image for use in the Vis/IR Match test
    /// </summary>
    internal class CalCaptureIRImageViewModel : CalWizardViewModelBase
    {
        #region Data members

        /// <summary>
        /// Created only in the constructor in this file. A null here means creating the IR capture
        /// failed.
        /// </summary>
        private ICapture _irCapture;
        private readonly PictureBox _image;
        private readonly WindowsFormsHost _imageHost;
        /// <summary>
        /// Set only after a capture both saved the file and returned intensity data. It gates the
        /// Vis/IR match command and IsValid.
        /// </summary>
        private bool _haveABitMap;
        private ICommand _buttonCaptureClickCommand;
        private ICommand _buttonPerformVirIrMatchClickCommand;
        private ICalibration _cal;
        private string _passedFailed;
        private bool _visIrResult;
        private Visibility _visIrResultVisibility;
        private Brush _resultForeground;

        #endregion //  Data members

        #region Properties

        /// <summary>
        /// Used to hide the calibration pass/fail text before the Vis/IR calibration is run
        /// </summary>
        public Visibility VisIrResultVisibility
        {
            get
            {
                return _visIrResultVisibility;
            }
            set
            {
                // Skipping equal values avoids raising PropertyChanged when nothing changed.
                if (_visIrResultVisibility == value) { return; }
                _visIrResultVisibility = value;
                OnPropertyChanged("VisIrResultVisibility");
            }
        }

        #endregion //  Properties

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="calibration"></param>
        /// <param name="calWizardViewModel"></param>
        public CalCaptureIRImageViewModel(ICalibration calibration, ICalWizardViewModel calWizardViewModel)
            : base(calibration, calWizardViewModel)
        {
            _cal = calibration;
            // Subscribed for the life of this object. The handler itself filters for the change
            // that makes this page current.
            _calViewModel.PageChanged += CalViewModelPageChanged;
            _haveABitMap = false;

            _resultForeground = Brushes.Black;

            // The picture box must exist before MakeIrCaptureObject below, which hands its window
            // handle and size to the IR capture.
            _image = new PictureBox() { Height = 500, Width = 650, SizeMode = PictureBoxSizeMode.StretchImage, BorderStyle = BorderStyle.Fixed3D };
            _imageHost = new WindowsFormsHost { Child = _image };
            _buttonCaptureClickCommand = new RelayCommand(IrCapture, CaptureIsOk);
            // The match command is tied to ImageOk, so it waits for a captured IR bitmap.
            _buttonPerformVirIrMatchClickCommand = new RelayCommand(OnPerformVisIrMatch, ImageOk);

            // MakeIrCaptureObject returns null rather than throwing when creation fails.
            _irCapture = MakeIrCaptureObject();
            _garreNo = MakeMicroscopeObject();

            // Initialize runs only when the microscope object could be made.
            if (GARRENO != null)
                GARRENO.Initialize();

            _passedFailed = string.Empty;
            _visIrResult = false;
            // The pass/fail text stays hidden until OnPerformVisIrMatch reveals it.
            VisIrResultVisibility = Visibility.Hidden;
        }
        #endregion //  Constructor

        #region Methods
        /// <summary>
        /// Decides if there is an IR image ready to have the vis/IR calibration run on it
        /// </summary>
        /// <returns>true if there is an IR image.</returns>
        private bool ImageOk()
        {
            return _haveABitMap;
        }

        /// <summary>
        /// Runs the vis/IR match calibration.
        /// </summary>
        private void OnPerformVisIrMatch()
        {
            if (_cal != null)
            {
                // Only an ImageCalibration can run the match. Any other ICalibration leaves the
                // result, text and colour unchanged.
                ImageCalibration imageCal = _cal as ImageCalibration;
                if (imageCal != null)
                {
                    VisIrResultVisibility = Visibility.Visible;   // uncollaps the pass/fail text
                    imageCal.CalibrateUvAndIrImages();
                    // Stored for IsValid, which needs a passed match as well as a bitmap.
                    _visIrResult = imageCal.VisIrPassedFailed;
                    CalibrationPassFail = _visIrResult ? Strings.VisIrCalibrationPassed : Strings.VisIrCalibrationFailed;
                    ResultForeground = _visIrResult ? Brushes.Green : Brushes.Red;
                }
            }
        }

        /// <summary>
        /// Gets the vis/IR pass/fail text
        /// </summary>
        public string CalibrationPassFail
        {
            get
            {
                return _passedFailed;
            }
            private set
            {
                if (_passedFailed == value) { return; }
                _passedFailed = value;
                OnPropertyChanged("CalibrationPassFail");
            }
        }

        /// <summary>
        /// The color of the pass/fail text
        /// </summary>
        public Brush ResultForeground
        {
            get
            {
                return _resultForeground;
            }
            private set
            {
                if (_resultForeground == value) { return; }
                _resultForeground = value;
                OnPropertyChanged("ResultForeground");
            }
        }

        /// <summary>
        /// Gets the Capture that's used for use with IR
        /// </summary>
        public override ICapture Capture
        {
            get
            {
                return _irCapture;
            }
        }

        /// <summary>
        /// Gets the Display name
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return Strings.CalWizardView_CaptureIRImageDisplay;
            }
        }

        /// <summary>
        /// Gets the Windows Formss Host for the IR image.
        /// </summary>
        public WindowsFormsHost ImageHost
        {
            get { return _imageHost; }
        }

        /// <summary>
        /// Gets or sets the command that's invoked when the Capture button is clicked.
        /// </summary>
        public ICommand IRCaptureButtonClickCommand
        {
            get
            {
                return _buttonCaptureClickCommand;
            }
            set { _buttonCaptureClickCommand = value; }
        }

        /// <summary>
        /// Gets or sets the command that's invoked when the Perform Vis/IR Match button is clicked.
        /// </summary>
        public ICommand ButtonPerformVirIrMatchClickCommand
        {
            get
            {
                return _buttonPerformVirIrMatchClickCommand;
            }
            set { _buttonPerformVirIrMatchClickCommand = value; }
        }

        /// <summary>
        /// Occurs when the a page is changed. Used here to do operations when 'this' becomes the
        /// current page
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void CalViewModelPageChanged(object sender, EventArgs e)
        {
            CalWizardViewModel wizardModel = sender as CalWizardViewModel;
            if (wizardModel != null)
            {
                // Every page change reaches this handler. The exact type check limits the work to
                // when this page becomes current, and a subclass would not match.
                if (typeof(CalCaptureIRImageViewModel) == wizardModel.CurrentPage.GetType())
                {
                    try
                    {
                        bool hardwareIsGood = CaptureIsOk();
                        if (hardwareIsGood)
                        {
                            if (GARRENO != null)
                            {
                                // Caught separately so a failure to enter the setup scan still
                                // lets the IR preview start below.
                                try
                                {
                                   logger.Info("CalCaptureIRImageViewModel About to call _garreNo.Scan(UmaScantypeSetup);");
                                   GARRENO.Scan(UmaScantype.UmaScantypeSetup);
                                }
                                catch (Exception exc)
                                {
                                    logger.ErrorException(Strings.CalWizardView_UnableToPutMicroscopeIntoIR, exc);
                                    MessageBox.Show(Strings.CalWizardView_UnableToPutMicroscopeIntoIR + Strings.OneSpace + exc.Message, Strings.CalWizard_Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                }
                            }
                            logger.Info("CalCaptureIRImageViewModel About to call IR  _capture.Preview()");
                            // Preview starts whether or not GARRENO exists or its scan failed.
                            _irCapture.Preview();
                        }

                    }
                    catch (Exception exc)
                    {
                        // After this error the window is still lowered and Lancer brought forward
                        // below.
                        logger.ErrorException(Strings.CalWizard_Err_UnableToDisplayLancer, exc);
                        MessageBox.Show(Strings.CalWizard_Err_UnableToDisplayLancer + Strings.OneSpace + exc.Message, Strings.CalWizard_Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }

                    // Adding the following code to allow lancer to be interactive while this window is up.
                    Application.Current.MainWindow.Topmost = false;
                    ShellApi.BringProcessToFront("Lancer Control");
                }
            }
        }

        /// <summary>
        /// Copies a saved bitmap of the IR Scan so the picture can be displayed
        /// </summary>
        /// <param name="path">The Filename fpath of the image.</param>
        /// <returns>A copy of the bitmap</returns>
        private Bitmap GetCopyImage(string path)
        {
            // Image.FromFile keeps the file locked until disposed. Copying into a new Bitmap and
            // disposing the loaded image leaves the file free for the next capture to overwrite.
            using (Image newImage = Image.FromFile(path))
            {
                Bitmap bitmap = new Bitmap(newImage);
                return bitmap;
            }
        }

        /// <summary>
        /// Captures and copies an IR image about the vis/IR match test
        /// </summary>
        private void IrCapture()
        {
            // Cleared first so a failed or partial capture leaves the match command disabled.
            _haveABitMap = false;
            try
            {
                bool hardwareIsGood = CaptureIsOk();
                if (hardwareIsGood)
                {
                    string savefile = ImageCalibration.IRImageFileName;
                    logger.Info("About to call IR _capture.SaveToBitMap(savefile, ref result);");
                    // Drop the previous picture before SaveToBitMap rewrites the file.
                    if (File.Exists(savefile))
                    {
                        _image.ImageLocation = null;
                        _image.Refresh();
                    }

                    bool result = false;
                    // result comes back through the ref and is checked only after the file and the
                    // intensity data are confirmed.
                    _irCapture.SaveToBitMap(savefile, ref result);
                    int[] irIntensityData = _irCapture.GetFrameAndIntensityData(savefile);
                    _image.ImageLocation = "";
                    _image.Refresh();
                    _image.Update();

                    // All three must hold: the file exists, intensity data came back, and
                    // SaveToBitMap reported success. Otherwise _haveABitMap stays false and the
                    // calibration keeps its previous intensity data.
                    if (File.Exists(savefile) && irIntensityData != null)
                    {
                        if (result)
                        {
                            Image image =  GetCopyImage(savefile);
                            _image.Image = image;
                            _image.Invalidate();
                            _haveABitMap = true;

                            // Set only together with the displayed bitmap, so the match uses data
                            // read from the same saved file the operator sees.
                            _cal.IrIntensityData = irIntensityData;
                        }
                    }
                }
                else
                {
                    logger.Error(Strings.CalWizard_Err_IRSaveToBitMapFailed);
                    MessageBox.Show(Strings.CalWizard_Err_IRSaveToBitMapFailed, Strings.CalWizard_Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (Exception exc)
            {
                logger.ErrorException(Strings.CalWizard_Err_IRSaveToBitMapFailed, exc);
                MessageBox.Show(Strings.CalWizard_Err_IRSaveToBitMapFailed + Strings.OneSpace + exc.Message, Strings.CalWizard_Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Creates an IR Capture object.
        /// </summary>
        /// <returns>The created IR Capture object.</returns>
        private ICapture MakeIrCaptureObject()
        {
            ICapture capture = null;
            try
            {
                // On the call from the constructor _irCapture is still null, so this shutdown
                // branch is skipped.
                if (_irCapture != null)
                {
                    _irCapture.ShutDown();
                    _irCapture = null;
                }
                if (_irCapture == null)
                {
                    capture = new Agilent.Ftir.Imaging.ImageCapture.IrCapture(_image.Handle, _image.Height, _image.Height);
                }
            }
            catch (Exception exc)
            {
                logger.ErrorException(Strings.CalWizard_Err_UnableToMakeIRCaptureObect, exc);
                capture = null;
            }
            return capture;
        }

        /// <summary>
        /// Decides if the IR Capture object is valid. Used in the button enable and disable code.
        /// </summary>
        /// <returns>true if it's valid.</returns>
        internal override bool IsValid()
        {
            // The page is valid only after a captured bitmap and a passed Vis/IR match.
            return _haveABitMap && CaptureIsOk() && _visIrResult;
        }

        /// <summary>
        /// Reports an error if the capture object is null.
        /// </summary>
        /// <returns>true if the capture object exists.</returns>
        private bool CaptureIsOk()
        {
            // A missing capture object is logged each time this check runs, and the method
            // returns false. The Capture click path shows the error box itself.
            if (_irCapture == null)
            {
                logger.Error(Strings.CalWizard_Err_IRSaveToBitMapFailed);
            }
            return _irCapture != null;
        }

        #endregion //  Methods

    }
}
