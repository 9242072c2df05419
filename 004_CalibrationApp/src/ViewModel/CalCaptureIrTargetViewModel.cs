using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.IO;
using System.Drawing;
using System.Windows;
using System.Windows.Input;
using System.Windows.Forms;
using CalibrationApp.Model;
using CalibrationApp.Resources;
using ImagingData;
using Agilent.Ftir.Imaging.CommonInfrastructure;
using Agilent.Ftir.Imaging.ImageCapture;
using System.Windows.Forms.Integration;
using Peltetec.FTIR.Common.CommonLib;
using System.Threading;
using System.Text;
using NLog;
using Application = System.Windows.Application;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using VerticalAlignment = System.Windows.VerticalAlignment;
using MessageBox = System.Windows.Forms.MessageBox;

namespace CalibrationApp.ViewModel
{
    /// <summary>
    /// View model for the UI pages used in the stage calibration section
    /// </summary>
    internal class CalCaptureIrTargetViewModel : CalWizardViewModelBase
    {
        #region Data members
        private const int IrStageCalibrationType = 1;  // IR_STAGE_CALIBRATION, defined in Lancer Control's LancerControl.h
        private ICapture _visCapture;
        private bool _calibrationIsValid;
        private bool _calibrationCompleted;
        private bool _userConfirmedSamplePosition;
        private int _currentProgress;
        private BackgroundWorker _worker;
        private BackgroundWorker _progressBarWorker;
        private interop.LancerControlLib.LancerControlClass _lancer;
        /// <summary>
        /// Static, so shared by all instances. Each construction replaces them with a fresh read of
        /// the optics and calibration data.
        /// </summary>
        private static ICalibrationData _calData;
        private static VisIrCalibrationOptics _calOptics;
        private static VisIrCalibrationData _visIrCalData;
        private readonly PictureBox _liveImage;
        private readonly PictureBox _irTargetImage;
        private readonly WindowsFormsHost _irTargetImageHost;
        private readonly WindowsFormsHost _liveImageHost;
        /// <summary>
        /// These four are written on the worker thread in DoIrStageCalWork and read on the UI
        /// thread in IrStageCalCompleted after the worker has finished.
        /// </summary>
        private double _tileSizeHorizontal;
        private double _offsetHorizontalUp;
        private double _tileSizeVertical;
        private double _offsetVerticalRight;
        private readonly ImageCalibration _imageCalibration;
        /// <summary>
        /// Stays empty, or keeps the last name found, when Lancer's composite file is missing.
        /// </summary>
        private string _compositeFileName = "";

        // For the composite yes / no radio buttons
        private bool _yesRadioButtonChecked;
        private bool _noRadioButtonChecked;
        private bool _compositeGood;     // decides when to enable the Finish button

        private Visibility _compositeYesNoVisibility;
        private Visibility _displayCompositeAceptableTextVisibility;
        private Visibility _liveImageVisibility;
        private Visibility _staticImageVisibility;

        #endregion //  Data members

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="calibration"></param>
        /// <param name="calWizardViewModel"></param>
        public CalCaptureIrTargetViewModel(ImageCalibration calibration, CalWizardViewModel calWizardViewModel)
            : base(calibration, calWizardViewModel)
        {
            try
            {
                _calViewModel.PageChanged += CalViewModelPageChanged;
               
                // The optics must be read before the calibration data, which is read for those
                // optics.
                _calData = new ImagingData.CalibrationData();
                _calOptics = _calData.ReadCalibrationOptics();
                _visIrCalData = _calData.ReadCalibration(_calOptics);
                _imageCalibration = calibration;
                _garreNo = MakeMicroscopeObject();
                _lancer = new interop.LancerControlLib.LancerControlClass();


                IrPerformCalibrationClickCommand = new RelayCommand(OnIrCalibrateButtonClick, CalibrationIsOk);
                IrConfirmPositionButtonClickCommand = new RelayCommand(OnConfirmPositionButtonClick, LiveImageOk);
                _irTargetImage = new PictureBox() { Height = 500, Width = 500, SizeMode = PictureBoxSizeMode.StretchImage, BorderStyle = BorderStyle.Fixed3D }; 
                _liveImage = new PictureBox() { Height = 500, Width = 650, SizeMode = PictureBoxSizeMode.AutoSize, BorderStyle = BorderStyle.Fixed3D }; 
                _irTargetImageHost = new WindowsFormsHost { Child = _irTargetImage };
                _liveImageHost = new WindowsFormsHost { Child = _liveImage, VerticalAlignment = VerticalAlignment.Stretch, HorizontalAlignment = HorizontalAlignment.Stretch };
                LiveImageHost.Child = _liveImage;
                IrTargetImageHost.Child = _irTargetImage;

                // Starts as completed so the calibrate command waits only on the position
                // confirmation, and no progress loop is running yet.
                _calibrationCompleted = true;

                // For the composite yes / no radio buttons
                YesRadioButtonChecked = true;
                // Composite acceptance starts as true. The question itself stays hidden until a
                // calibration completes.
                _compositeGood = true;
                HideCompositeResultUi();
            }
            catch (Exception exception)
            {
                // Logged and rethrown, so the page is not created.
                _lancer = null;
                logger.ErrorException("Error in CalCaptureIrTargetViewModel() constructor", exception);
                throw;
            }
        }
        #endregion //  Constructor

        #region Properties
        /// <summary>
        /// Gets the Capture that's used for image generation in the calibration section. Note that
        /// this page (CalCaptureIrTargetViewModel) doesn't have a capture object because we need
        /// the vis model's and the IR model's capture objects for this function. They are therefore
        /// not created and held in this page's model.
        /// </summary>
        public override ICapture Capture
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Gets the Display name
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return Strings.CalWizardView_CaptureIRTargetDisplay;
            }
        }

        /// <summary>
        /// Gets the host for the ir target image.
        /// </summary>
        public WindowsFormsHost IrTargetImageHost
        {
            get { return _irTargetImageHost; }
        }

        /// <summary>
        /// Gets the host for the visible live image.
        /// </summary>
        public WindowsFormsHost LiveImageHost
        {
            get { return _liveImageHost; }
        }

        /// <summary>
        /// Used to start the visible live image when this page becomes the current page.
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void CalViewModelPageChanged(object sender, EventArgs e)
        {
            CalWizardViewModel wizardModel = sender as CalWizardViewModel;
            if (wizardModel != null)
            {
                if (typeof(CalCaptureIrTargetViewModel) == wizardModel.CurrentPage.GetType())    // this is needed  because the IRC image page has an instance local version of this event
                {
                    try
                    {
                        logger.Info("CalCaptureIrTargetViewModel: Now in visible mode");
                        // The returned object replaces _visCapture on every visit to this page.
                        _visCapture = MakeVisibleCaptureObject(_visCapture, _liveImage);
                        DoLiveImagePreview();
                        AdjustLiveImageHostSize(_liveImageHost, _visCapture);   // this is so that the live image fills the host 
                    }
                    catch (Exception exc)
                    {
                        logger.ErrorException(Strings.CalWizardView_UnableToPutMicroscopeIntoIR, exc);
                        MessageBox.Show(Strings.CalWizardView_UnableToPutMicroscopeIntoIR + Strings.OneSpace + exc.Message, Strings.CalWizard_Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
        }

        /// <summary>
        /// Finds out if the calibration has been done, if so, can enable the fininsh button.
        /// </summary>
        /// <returns>true if it's ok.</returns>
        private bool CalibrationIsOk()               // used in enable/disable button.
        {
            // Calibrate needs both: no run in progress and the operator's position confirmation.
            return _calibrationCompleted && _userConfirmedSamplePosition;
        }

        /// <summary>
        /// Decides if the visible capture object is available for the live image.
        /// </summary>
        /// <returns>true if the capture object is not null.</returns>
        private bool LiveImageOk()
        {
            return IsVisCaptureNotNull(_visCapture);
        }

        /// <summary>
        /// Shows the live visible image of the sample.
        /// </summary>
        private void DoLiveImagePreview()
        {
            // Without a visible capture object the live image is left as it is and no error is
            // shown.
            if (LiveImageOk())
            {
                try
                {
                    SetIrTargetImage(false);      // turn off ir image and turn on live (vis) image
                    logger.Info("About to call vis _capture.Preview()");
                    _visCapture.Preview();
                }
                catch (Exception exc)
                {
                    logger.ErrorException(exc.Message + " " + Strings.CalWizard_Err_UnableToDisplayVisImage, exc);
                }
            }
        }

        /// <summary>
        /// Puts the IR calibration results into the Nlog log system.
        /// </summary>
        /// <param name="showResultsToUser">True if the results should be shown in a message box.</param>
        private void LogStageCalResults( bool showResultsToUser)
        {
            // Values are written with six decimals, for example a size of 1.5 logs as 1.500000.
            StringBuilder results = new StringBuilder("Calibration Results:\n\n");

            results.AppendFormat("Horizontal: Size={0:F06}, Offset={1:F06}\n",
                _imageCalibration.VisIrCalDataCache.IrStageHorizontalAlignmentSize,
                _imageCalibration.VisIrCalDataCache.IrStageHorizontalAlignmentOffset);

            results.AppendFormat("Vertical: Size={0:F06}, Offset={1:F06}\n",
                _imageCalibration.VisIrCalDataCache.IrStageVerticalAlignmentSize,
                _imageCalibration.VisIrCalDataCache.IrStageVerticalAlignmentOffset);

            logger.Info("IR Stage Calibration Results...");
            logger.Info(results.ToString());

            // The caller passes manual mode here, so the box appears only in that mode.
            if (showResultsToUser)
            {
                System.Windows.Forms.MessageBox.Show(results.ToString(), "IR Stage Calibration Results",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }


        /// <summary>
        /// Handles the results of the IR Calibration. Assigns the results to the various data members and display's the calibration's IR image.
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">Unused</param>
        private void IrStageCalCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Make the IR static image visible
            StaticImageVisibility = Visibility.Visible;

            // This handler runs on the thread that started the worker, so UI objects can be
            // touched here. If no composite file was found, the previous name (empty at first) is
            // loaded.
            _irTargetImage.ImageLocation = _compositeFileName;
            _irTargetImage.Invalidate();
            _irTargetImage.Update();

            // save the IR Stage data in the ImageCalibraion for later use
            if (_calibrationIsValid)
            {
                _imageCalibration.VisIrCalDataCache.IrStageHorizontalAlignmentSize = _tileSizeHorizontal;
                _imageCalibration.VisIrCalDataCache.IrStageHorizontalAlignmentOffset = _offsetHorizontalUp;
                _imageCalibration.VisIrCalDataCache.IrStageVerticalAlignmentSize = _tileSizeVertical;
                _imageCalibration.VisIrCalDataCache.IrStageVerticalAlignmentOffset = _offsetVerticalRight;
            }

            // Ends the loop in DoProgressBarWork, which then resets the bar to 0.
            _calibrationCompleted = true;

            // For the composite yes / no radio buttons
            YesRadioButtonChecked = true;
            MakeCompositeResultUiVisible();

            // Bring this window back above lancer now that the calibration is done.
            Application.Current.MainWindow.Topmost = true;

            // Logged only after the cache is filled above, since the log reads from the cache.
            LogStageCalResults(CmdLineParser.IsManualMode);

            // Need to keep this window on top at all times, instead of hiding behind lancer Control.
            Application.Current.MainWindow.WindowState = WindowState.Minimized;
            Application.Current.MainWindow.WindowState = WindowState.Normal;
        }

        /// <summary>
        /// Used to report progress in the progress bar.
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">The current progress.</param>
        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            CurrentProgress = e.ProgressPercentage;
        }

        /// <summary>
        /// Initiates the vers calibration thread.
        /// </summary>
        private void OnIrCalibrateButtonClick()
        {
            // Must be cleared before the progress worker starts, or its loop exits at once.
            _calibrationCompleted = false;

            // The setup scan is requested before either worker starts. If it throws, neither
            // worker is started; without a microscope (debug mode) it is skipped.
            if (GARRENO != null)
                GARRENO.Scan(UmaScantype.UmaScantypeSetup);
            StartProgressBarThread();
            // Both workers run at the same time. The progress bar cycles on a timer and does not
            // measure the calibration.
            StartIrStageCalThread();
        }

        /// <summary>
        /// Confirms that the live image displayed actually contains a sample, so the Stage Vers calibration can run.
        /// </summary>
        private void OnConfirmPositionButtonClick()
        {
            // Lowered, with Lancer brought forward, so the operator can work in Lancer.
            // IrStageCalCompleted raises this window again.
            Application.Current.MainWindow.Topmost = false;
            ShellApi.BringProcessToFront("Lancer Control");
            Application.Current.MainWindow.InvalidateArrange();
            SetIrTargetImage(true);      // turn on ir image and turn off live (vis) image
            PutMicroscopeInIrMode();     // switch to IR at the Lancer console
            // Together with _calibrationCompleted, this enables the calibrate command.
            _userConfirmedSamplePosition = true;
        }

        /// <summary>
        /// Sets visibility of image and host around it
        /// </summary>
        /// <param name="visible">tru to make image and host visible</param>
        /// <param name="image">The PictureBox</param>
        /// <param name="host">The WindowsFormHost</param>
        private void SetImageAndHostVisibility(bool visible, PictureBox image, WindowsFormsHost host)
        {
            // For Picture Box
            image.Visible = visible;
            // For Host
            host.Visibility = visible ? Visibility.Visible : Visibility.Hidden;
            if (visible)
            {
                // Raised within its Windows Forms parent so it is drawn over sibling controls.
                image.BringToFront();
            }
            // Layout is forced now so the switch shows at once instead of on a later layout pass.
            host.InvalidateArrange();
            host.UpdateLayout();
        }

        /// <summary>
        /// Sets the visibility of ir target image and host around it accordingly.
        /// </summary>
        /// <param name="irMode">if true then ir image should be visible. Opposite applies to live image.</param> 
        private void SetIrTargetImage(bool irMode)
        {
            // Exactly one of the two images and hosts is visible after this.
            SetImageAndHostVisibility(irMode, _irTargetImage, _irTargetImageHost);
            SetImageAndHostVisibility(!irMode, _liveImage, _liveImageHost);
        }

        /// <summary>
        /// Starts a thread for the progress bar.
        /// </summary>
        private void StartProgressBarThread()
        {
            // A new worker is created for every run.
            _progressBarWorker = new BackgroundWorker { WorkerReportsProgress = true };
            _progressBarWorker.DoWork += DoProgressBarWork;
            _progressBarWorker.ProgressChanged += ProgressChanged;
            _progressBarWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Starts the stage vers calibration running.
        /// </summary>
        private void StartIrStageCalThread()
        {
            _worker = new BackgroundWorker();
            _worker.DoWork += DoIrStageCalWork;
            _worker.RunWorkerCompleted += IrStageCalCompleted;
            _worker.WorkerReportsProgress = true;

            _worker.RunWorkerAsync();
        }

        /// <summary>
        /// Does the actual call to the LancerControl to do the Vers calibration.
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void DoIrStageCalWork(object sender, DoWorkEventArgs e)
        {
            // With no Lancer object the worker ends without touching the results, and the
            // completed handler still runs.
            _calibrationIsValid = false;
            if (_lancer != null)
            {
                try
                {
                    // Get widefield region of the IR Calibration and set as the tile size.
                    string tileSize = _calOptics.IRFov;
                    // Parsed with the current culture. A null IRFov gives 0, and a non-numeric one
                    // throws into the catch below.
                    double tileSizeNumber = Convert.ToDouble(tileSize);
                    // The same tile size is passed for both axes, with 0.0 for the other two
                    // arguments.
                    _calibrationIsValid = _lancer.CalibrateStage(tileSizeNumber, 0.0, tileSizeNumber, 0.0, IrStageCalibrationType);
                    if (_calibrationIsValid)
                    {
                        // Keep the previous composite name if Lancer's file is missing.
                        if (File.Exists(_lancer.CompositeFileName))
                        {
                            _compositeFileName = _lancer.CompositeFileName;
                        }
                        _tileSizeHorizontal = _lancer.GetTileSizeHorizontal();
                        _offsetHorizontalUp = _lancer.GetOffsetHorizontalUp();
                        _tileSizeVertical = _lancer.GetTileSizeVertical();
                        _offsetVerticalRight = _lancer.GetOffsetVerticalRight();
                    }
                    else
                    {
                        // _calibrationIsValid stays false, which keeps IsValid false outside
                        // manual mode.
                        MessageBox.Show(Properties.Resources.StageCalibrationFailed, Strings.CalWizard_Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        logger.Error(Properties.Resources.StageCalibrationFailed);
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show(Properties.Resources.StageCalibrationError + exc.Message, Strings.CalWizard_Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    logger.ErrorException(Properties.Resources.StageCalibrationError, exc);
                }
            }
        }

        /// <summary>
        /// Updates the progress bar (every tenth of a second).
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void DoProgressBarWork(object sender, DoWorkEventArgs e)
        {
            // Cycles 10, 20, ... 100, then back to 10, one step every 100 ms, so one sweep takes
            // about one second.
            int progressBarValue = 0;
            while (!_calibrationCompleted)
            {
                try
                {
                    if (progressBarValue == 100)
                    {
                        progressBarValue = 0;
                    }
                    progressBarValue += 10;
                    _progressBarWorker.ReportProgress(progressBarValue);
                    Thread.Sleep(100);
                }
                catch (Exception exc)
                {
                    // Setting the flag ends the loop and also counts as completed for the button
                    // checks.
                    _calibrationCompleted = true;
                    logger.ErrorException("Progress bar worker error: ", exc);
                }
            }
            // Clears the bar once the loop ends.
            _progressBarWorker.ReportProgress(0);
        }
        #endregion //  Methods

        #region Command
        /// <summary>
        /// Gets or sets the Command for the calibrate button.
        /// </summary>
        public ICommand IrPerformCalibrationClickCommand { get; set; } 
      
        /// <summary>
        /// Gets or sets the command for the Confirm position button.
        /// </summary>
        public ICommand IrConfirmPositionButtonClickCommand { get; set; }
        #endregion //  Command

        #region Validation and Button Enabling
        /// <summary>
        /// Decides if the calibration is okay for enabling the finish button.
        /// </summary>
        /// <returns></returns>
        internal override bool IsValid()
        {
            // This logic was added to always turn the Finish button on when running in Manual mode
            // which was added to allow the IQ tests to run.
            return (_calibrationIsValid && (CanEnableFinishButton())) || CmdLineParser.IsManualMode;
        }

        /// <summary>
        /// Overrides the processing of the Previous/Back button so that its enable status is not impacted by the Finish button's staus.
        /// </summary>
        /// <returns>returns false so that it wil not impact the Previous/Back button enable processing</returns>
        internal override bool IsPreviousPageValid()
        {
            return (false);
        }

        /// <summary>
        /// Decides whether or not to enable the Finish Button dependent upon the calibration being completed and the information on the IR target image (via the Composite Yes/No radio buttons).
        /// </summary>
        /// <returns>True if the calibration is completed and the composite is acceptible, else false</returns>
        private bool CanEnableFinishButton()
        {
            // Both must hold. Choosing No clears _compositeGood until Yes is chosen again.
            return _calibrationCompleted && _compositeGood;
        }

        /// <summary>
        /// Gets or sets the current calibration progress.
        /// </summary>
        public int CurrentProgress
        {
            get
            {
                return _currentProgress;
            }
            private set
            {
                if (_currentProgress != value)
                {
                    _currentProgress = value;
                    OnPropertyChanged("CurrentProgress");
                }
            }
        }
        #endregion //  Validation

        #region Composite Yes / No Radio Buttons

        /// <summary>
        /// Binds to the IsChecked property of the composite Yes radio button.
        /// </summary>
        public bool YesRadioButtonChecked // For the Yes/No radio buttons, add an event to the 2 data binding objects, the 2 radio buttons
        {
            get { return _yesRadioButtonChecked; }
            set
            {
                if (_yesRadioButtonChecked == value)
                    return;

                _yesRadioButtonChecked = value;

                // Only a true value changes _compositeGood. Unchecking Yes leaves it as it is, so
                // acceptance is withdrawn only through the No setter.
                if (value == true)
                {
                    _compositeGood = true;
                }

                OnPropertyChanged("YesRadioButtonChecked");
            }
        }

        /// <summary>
        /// Binds to the IsChecked property of the composite No radio button.
        /// </summary>
        public bool NoRadioButtonChecked // For the Yes/No radio buttons, add an event to the 2 data binding objects, the 2 radio buttons
        {
            get { return _noRadioButtonChecked; }
            set
            {
                if (_noRadioButtonChecked == value)
                    return;

                _noRadioButtonChecked = value;

                // Rejecting the composite hides the question, clears the image and returns to the
                // live view so the calibration can be tried again.
                if (value == true)
                {
                    _compositeGood = false;
                    ResetPage();
                }

                OnPropertyChanged("NoRadioButtonChecked");
            }
        }

        /// <summary>
        /// Decides what to do when the Composite Radio button is no, i.e. There is a problem with the composite image.
        /// </summary>
        private void ResetPage()
        {
            HideCompositeResultUi();
            ClearCompositeImage();
            // The scan is stopped before the live preview restarts.
            if (_garreNo != null)
            {
                _garreNo.StopScan();
            }
            DoLiveImagePreview();
        }

        /// <summary>
        /// Wipes the IR Image out so as to be ready for another try at creating the ir image. Also takes us out of the IR view and shows the user the live image.
        /// </summary>
        private void ClearCompositeImage()
        {
            // Only the Image is cleared. ImageLocation still names the last composite file.
            _irTargetImage.Image = null;
            _irTargetImage.Invalidate();
            StaticImageVisibility = Visibility.Collapsed;
            LiveImageVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Binds to the Visibility of the Live Image.
        /// </summary>
        public Visibility LiveImageVisibility
        {
            get { return _liveImageVisibility; }
            set
            {
                if (_liveImageVisibility == value)
                    return;

                _liveImageVisibility = value;
                OnPropertyChanged("LiveImageVisibility");
            }
        }

        /// <summary>
        /// Binds to the Visibility of the IR static Image.
        /// </summary>
        public Visibility StaticImageVisibility
        {
            get { return _staticImageVisibility; }
            set
            {
                if (_staticImageVisibility == value)
                    return;

                _staticImageVisibility = value;
                OnPropertyChanged("StaticImageVisibility");
            }
        }

        /// <summary>
        /// Used to display the composite yes / no radio buttons and the text that asks the question.
        /// </summary>
        private void MakeCompositeResultUiVisible()
        {
            CompositeYesNoVisibility = Visibility.Visible;
            DisplayCompositeAceptableTextVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Hides the composite yes / no radio buttons and the text that asks the question.
        /// </summary>
        private void HideCompositeResultUi()
        {
            // Hidden rather than Collapsed keeps the question's layout space, so the page does not
            // shift when it appears.
            CompositeYesNoVisibility = Visibility.Hidden; 
            DisplayCompositeAceptableTextVisibility = Visibility.Hidden;
        }

        /// <summary>
        /// Binds to the Visibility of the Yes / No Radio Buttons
        /// </summary>
        public Visibility CompositeYesNoVisibility
        {
            get { return _compositeYesNoVisibility; }
            set
            {
                if (_compositeYesNoVisibility == value)
                    return;

                _compositeYesNoVisibility = value;
                OnPropertyChanged("CompositeYesNoVisibility");
            }
        }

        /// <summary>
        /// Binds to the Visibility of the Yes / No Radio Button text asking the Operator if the image is satisfactory?
        /// </summary>
        public Visibility DisplayCompositeAceptableTextVisibility
        {
            get { return _displayCompositeAceptableTextVisibility; }
            set
            {
                if (_displayCompositeAceptableTextVisibility == value)
                    return;

                _displayCompositeAceptableTextVisibility = value;
                OnPropertyChanged("DisplayCompositeAceptableTextVisibility");
            }
        }
        #endregion //  Composite Yes / No Radio Buttons
    }
}
