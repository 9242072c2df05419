/*
 * Runs the wizard page for the visible-stage calibration: it shows a live camera preview, runs the
 * external calibration on a background worker while a second worker cycles a progress value, then
 * shows the resulting composite image for the user to accept or reject. OnButtonClick starts both
 * workers. DoVisStageCalWork stores the composite file name, tile sizes and offsets in fields, and
 * VisStageCalCompleted reads them back, loads the image and copies the values into the
 * calibration's VisIrCalDataCache. The flags _calibrationIsValid and _calibrationCompleted are
 * shared by both workers and the UI: the first enables the calibrate button, the second ends the
 * progress loop. Choosing No resets the page for another run, and IsValid decides when Next is
 * allowed.
 */
using System;
using System.Text;
using System.Windows.Input;
using System.Windows.Forms;
using Agilent.Ftir.Imaging.CommonInfrastructure;
using CalibrationApp.Model;
using Agilent.Ftir.Imaging.ImageCapture;
using System.Windows.Forms.Integration;
using Application = System.Windows.Forms.Application;
using MessageBox = System.Windows.Forms.MessageBox;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using Microsoft.Win32;
using System.Windows;

namespace CalibrationApp.ViewModel
{
	class CalCaptureVisTargetViewModel : CalWizardViewModelBase
	{
		#region Constants
		/// <summary>
		/// Size of the visible image in pixels; DoVisStageCalWork multiplies each by VisPixelSize,
		/// so with a pixel size of 2.0 the calibration receives 1280 and 960.
		/// </summary>
		private const int Visimagewidth = 640;
		private const int Visimageheight = 480;
		#endregion
		readonly ICapture _visStageCapture;
        private bool _calibrationIsCompleted = false;
		private int _currentProgress;

		public ICommand VisPerformCalibrationClickCommand { get; set; }

		private PictureBox _liveTargetImage;
		private PictureBox _staticTargetImage;
		private WindowsFormsHost _staticImageHost;
		private WindowsFormsHost _liveImageHost;
		BackgroundWorker _progressBarWorker;
		/// <summary>
		/// Set to true by VisStageCalCompleted, on success or failure, or by the progress worker on
		/// an error; while it is false the progress loop keeps running.
		/// </summary>
		private bool _calibrationCompleted = false;
		private ImageCalibration cal;
		/// <summary>
		/// Serves as the button's CanExecute result: true before a run, false while a run is in
		/// progress and after a success, and true again after a failure or a reset.
		/// </summary>
		private bool _calibrationIsValid = true;
		private double _tileSizeHorizontal = 0.0;
		private double _offsetHorizontalUp = 0.0;
		private double _tileSizeVertical = 0.0;
		private double _offsetVerticalRight = 0.0;
		private Interop.VisStageCalibrationLib.VisStageCalibration _visStageCalib = null;
		private BackgroundWorker _worker;

		/// <summary>
		/// These are static, so each new instance of this page overwrites the values read by any
		/// earlier one.
		/// </summary>
		static VisIrCalibrationOptics _calOptics;
		static ICalibrationData _calData;
		static VisIrCalibrationData _visIrCalData;
		/// <summary>
		/// Written by the calibration worker only on success and then read by the completion
		/// handler to load the composite image.
		/// </summary>
		private string _compositFileName = "";
		private Visibility _liveImageVisibility;
		private Visibility _staticImageVisibility;
		private Visibility _compositeYesNoVisibility;
		private Visibility _displayCompositeAceptableTextVisibility;
		private readonly ImageCalibration _imageCalibration;
		private bool _yesRadioButtonChecked;
		private bool _noRadioButtonChecked;
		/// <summary>
		/// Set by the Yes and No radio buttons; once true it lets IsValid allow Next on its own.
		/// </summary>
		private bool _compositeGood;

		public CalCaptureVisTargetViewModel(ImageCalibration calibration, CalWizardViewModel calWizardViewModel)
			: base(calibration, calWizardViewModel)
		{
			// The optics must be read first because ReadCalibration takes them as its argument.
			_calData = new ImagingData.CalibrationData();
			_calOptics = _calData.ReadCalibrationOptics();
			_visIrCalData = _calData.ReadCalibration(_calOptics);

			_imageCalibration = calibration;
			cal = calibration;
			_tileSizeHorizontal = 0.0;
			_offsetHorizontalUp = 0.0;
			_tileSizeVertical = 0.0;
			_offsetVerticalRight = 0.0;
			_compositFileName = "";

			_liveTargetImage = new PictureBox();
			_liveTargetImage.Height = 500;
			_liveTargetImage.Width = 650;
			_liveTargetImage.SizeMode = PictureBoxSizeMode.AutoSize;
			_liveTargetImage.BorderStyle = BorderStyle.Fixed3D;

			_liveImageHost = new WindowsFormsHost()
			{
				Child = _liveTargetImage,
				VerticalAlignment = VerticalAlignment.Stretch,
				HorizontalAlignment = HorizontalAlignment.Stretch,
			};

			_staticTargetImage = new PictureBox();
			_staticTargetImage.Height = 500;
			_staticTargetImage.Width = 650;
			_staticTargetImage.SizeMode = PictureBoxSizeMode.StretchImage;
			_staticTargetImage.BorderStyle = BorderStyle.Fixed3D;

			_staticImageHost = new WindowsFormsHost()
			{
				Child = _staticTargetImage,
				VerticalAlignment = VerticalAlignment.Stretch,
				HorizontalAlignment = HorizontalAlignment.Stretch,
			};

			_calViewModel.PageChanged += CalViewModelPageChanged;

			// _visStageCapture has no initializer and cannot be set elsewhere before this point,
			// so the capture object is made on every construction and is bound to the live
			// PictureBox.
			if (_visStageCapture == null)
				_visStageCapture = MakeVisibleCaptureObject(_visStageCapture, _liveTargetImage);

			_garreNo = MakeMicroscopeObject();

			_visStageCalib = null;

			// The button can run only while CalibrationIsValid returns true, which blocks a second
			// run while one is in progress.
			VisPerformCalibrationClickCommand = new RelayCommand(OnButtonClick, CalibrationIsValid);
			
			YesRadioButtonChecked = false;
			// Composite image is hidden until it is generated.
			HideCompositeResultUi();
		}

		public bool YesRadioButtonChecked
		{
			get
			{
				return _yesRadioButtonChecked;
			}
			set
			{
				// Returning early on an unchanged value avoids a redundant change notification.
				if (_yesRadioButtonChecked == value)
				{
					return;
				}

				_yesRadioButtonChecked = value;
				// Only a true value marks the composite as good; setting the property to false
				// leaves _compositeGood as it was.
				if ( _yesRadioButtonChecked )
				{
					_compositeGood = true;
				}
				OnPropertyChanged("YesRadioButtonChecked");
			}
		}

		public bool NoRadioButtonChecked
		{
			get
			{
				return _noRadioButtonChecked;
			}
			set
			{
				if (_noRadioButtonChecked == value)
				{
					return;
				}

				_noRadioButtonChecked = value;
				// Choosing No clears the good flag and resets the page, so the user can run the
				// calibration again.
				if ( _noRadioButtonChecked )
				{
					_compositeGood = false;
					ResetPage();
				}
				OnPropertyChanged("NoRadioButtonChecked");
			}
		}

		/// <summary>
		/// Re-enables the button, hides the Yes/No prompt and brings the live preview back; the
		/// stored sizes and offsets are left unchanged.
		/// </summary>
		private void ResetPage()
		{
			_calibrationCompleted = false;
			_calibrationIsValid = true;
			HideCompositeResultUi();
			ClearCompositeImage();
		}

		/// <summary>
		/// Removes the composite image and swaps visibility so that the live preview is shown
		/// again.
		/// </summary>
		private void ClearCompositeImage()
		{
			_staticTargetImage.Image = null;
			_staticTargetImage.Invalidate();

			StaticImageVisibility = Visibility.Collapsed;
			LiveImageVisibility = Visibility.Visible;
		}

		public override ICapture Capture
		{
			get
			{
				return _visStageCapture;
			}
		}

		public override string DisplayName
		{
              get { return CalibrationApp.Resources.Strings.CalWizardView_CaptureVisTargetDisplay; }
		}

		public WindowsFormsHost LiveImageHost
		{
			get
			{
				return _liveImageHost;
			}
		}

		public WindowsFormsHost StaticImageHost
		{
			get
			{
				return _staticImageHost;
			}
		}

		public Visibility ProgressbarIsVisible
		{
			get
			{
				// The bar is shown whenever the button is enabled and hidden while a run is in
				// progress or after a success.
				if (_calibrationIsValid)
				{
					return Visibility.Visible;
				}
				else
				{
					return Visibility.Collapsed;
				}
			}
		}

		/// <summary>
		/// React to changes in the wizard view
		/// </summary>
		private void CalViewModelPageChanged(object sender, EventArgs e)
		{
			CalWizardViewModel vm = sender as CalWizardViewModel;

			// Only react when this page goes active
			if (vm != null && this.GetType() == vm.CurrentPage.GetType())
			{
				// Before the preview starts, GARRENO, if set, is initialized and its scan is
				// stopped.
				if (GARRENO != null)
				{
					logger.Info("About to call garreNo.StopScan() in CalCaptureVisTargetViewModel");
					GARRENO.Initialize();
					GARRENO.StopScan();
				}

				// Any composite image from an earlier visit is dropped so that the page opens on
				// the live view.
				ClearCompositeImage();

				_visStageCapture.Preview();

				// Causes targetImage.Handle to be created
				_liveTargetImage.Invalidate();

				// Runs after Preview and Invalidate, so the host is sized once preview has started
				// and the image handle exists.
				AdjustLiveImageHostSize(_liveImageHost, _visStageCapture);
			}
		}

		private void OnButtonClick()
		{
			// Clearing both flags disables the button and keeps the progress loop running until
			// the completion handler sets _calibrationCompleted.
			_calibrationIsValid = false;
			_calibrationCompleted = false;

			// The calibration object is reused across runs and is made again only after
			// ShutdownStageCalibration has set it to null.
			if (_visStageCalib == null)
			{
                _visStageCalib = new Interop.VisStageCalibrationLib.VisStageCalibration();
			}

			StartProgressBarThread();
			StartVisStageCalThread();
		}

		public override void ShutdownStageCalibration()
		{
			try
			{
                // Any exception while closing is swallowed, and in that case _visStageCalib keeps
                // its value.
                CloseByAppName close = new CloseByAppName("VisStageCalibration");
				_visStageCalib = null;
			}
			catch (Exception)
			{
				return;
			}
		}

		private void StartVisStageCalThread()
		{
			// A new worker is made for each run, with its completion handler attached before the
			// run starts.
			_worker = new BackgroundWorker();
			_worker.DoWork += new DoWorkEventHandler(DoVisStageCalWork);
			_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(VisStageCalCompleted);
			_worker.WorkerReportsProgress = true;
			_worker.RunWorkerAsync();
		}

		/// <summary>
		/// For Debug ONLY. On occasion, the 'live' reference image does not display properly 
		/// - this method will refresh it
		/// </summary>
		private void RefreshTargetImageWindow()
		{
			_liveTargetImage.ImageLocation = "";
			_liveTargetImage.Invalidate();
			_liveTargetImage.Update();
			_liveTargetImage.Refresh();
			_liveTargetImage.Update();
		}

		private void LogStageCalResults(bool showResultsToUser = false)
		{
			StringBuilder sb = new StringBuilder("Calibration Results:\n\n");
			// F06 prints six decimals, so a size of 1.5 is logged as 1.500000.
			sb.AppendFormat("Horizontal: Size={0:F06}, Offset={1:F06}\n",
				_imageCalibration.VisIrCalDataCache.VisStageHorizontalAlignmentSize, _imageCalibration.VisIrCalDataCache.VisStageHorizontalAlignmentOffset);

			sb.AppendFormat("Vertical: Size={0:F06}, Offset={1:F06}\n",
				_imageCalibration.VisIrCalDataCache.VisStageVerticalAlignmentSize, _imageCalibration.VisIrCalDataCache.VisStageVerticalAlignmentOffset);

			logger.Info("Vis Stage Calibration Results...");
			logger.Info(sb.ToString());
			// The message box is shown only when the caller asks for it; VisStageCalCompleted asks
			// for it in manual mode only.
			if (showResultsToUser)
				MessageBox.Show(sb.ToString(), "Visible Stage Calibration Results", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// This also runs after a failed or faulted calibration. In that case nothing is loaded
		/// or cached; the progress loop is stopped and the button is enabled again.
		/// </summary>
		private void VisStageCalCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			logger.Info("VisStageCalCompleted: Start ");

			// Success requires no exception and a boolean true result. DoVisStageCalWork sets
			// e.Result only on success, so a failed or faulted run leaves it null and takes this
			// branch.
			if (!(e.Error == null && e.Result is bool && (bool)e.Result))
			{
				_calibrationIsValid = true;
				_calibrationCompleted = true;
				return;
			}

			// The live preview is swapped for the static composite before the file is loaded into
			// it.
			LiveImageVisibility = Visibility.Collapsed;
			StaticImageVisibility = Visibility.Visible;

			// A load failure is logged and shown to the user, but the values are still cached and
			// the Yes/No prompt still appears.
			try
			{
				_staticTargetImage.Load(_compositFileName);
			}
			catch (Exception error)
			{
				string msg = string.Format("VisStageCalCompleted: Error Loading Composite Image: FileName={0}\n\n{1}", _compositFileName, error);
				logger.ErrorException(msg, error);
				MessageBox.Show(msg, Resources.Strings.CalWizard_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			_staticTargetImage.Invalidate();

			// Save the calibration data to the cache
			_imageCalibration.VisIrCalDataCache.VisStageHorizontalAlignmentSize = _tileSizeHorizontal;
			// These fields were written by the worker thread and are read here only after it has
			// finished.
			_imageCalibration.VisIrCalDataCache.VisStageHorizontalAlignmentOffset = _offsetHorizontalUp;
			_imageCalibration.VisIrCalDataCache.VisStageVerticalAlignmentSize = _tileSizeVertical;
			_imageCalibration.VisIrCalDataCache.VisStageVerticalAlignmentOffset = _offsetVerticalRight;

			// Marks success: the button stays disabled, the progress loop stops, and IsValid
			// becomes true through its second condition.
			_calibrationIsValid = false;
			_calibrationCompleted = true;

			// The composite image is set visible too!
			MakeCompositeResultUiVisible();

			// Set the YES radio button checked by default
			YesRadioButtonChecked = true;

			// Manual mode also shows the results in a message box; otherwise they are only logged.
			LogStageCalResults(CmdLineParser.IsManualMode);

			// De-minimize the window
			System.Windows.Application.Current.MainWindow.WindowState = System.Windows.WindowState.Minimized;
			System.Windows.Application.Current.MainWindow.WindowState = System.Windows.WindowState.Normal;
		}

		private void MakeCompositeResultUiVisible()
		{
			CompositeYesNoVisibility = Visibility.Visible;
			DisplayCompositeAceptableTextVisibility = Visibility.Visible;
		}

		private void HideCompositeResultUi()
		{
			CompositeYesNoVisibility = Visibility.Hidden;
			DisplayCompositeAceptableTextVisibility = Visibility.Hidden;
		}

		private void DoVisStageCalWork(object sender, DoWorkEventArgs e)
		{
			if (_visStageCalib != null)
			{
				try
				{
					if (_visStageCalib != null)
					{
						// Only the extent of the image in each direction is passed; both offset
						// arguments are 0.0.
						bool result = _visStageCalib.CalibrateVisStage(
							(double)Visimagewidth * _imageCalibration.VisPixelSize,
							0.0,
							(double)Visimageheight * _imageCalibration.VisPixelSize,
							0.0);

						// All results are copied while still on the worker thread, and e.Result is
						// set only here, which is how the completion handler tells success from
						// failure.
						if (result == true)
						{
							_compositFileName = _visStageCalib.CompositeFileName;
							_tileSizeHorizontal = _visStageCalib.GetTileSizeHorizontal();
							_offsetHorizontalUp = _visStageCalib.GetOffsetHorizontalUp();
							_tileSizeVertical = _visStageCalib.GetTileSizeVertical();
							_offsetVerticalRight = _visStageCalib.GetOffsetVerticalRight();
							e.Result = true;
						}
						else
						{
							// On failure e.Result stays null, so VisStageCalCompleted re-enables
							// the button without caching anything.
							MessageBox.Show(CalibrationApp.Properties.Resources.StageCalibrationFailed, Resources.Strings.CalWizard_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
							logger.Error(CalibrationApp.Properties.Resources.StageCalibrationFailed);
						}
					}
				}
				catch (Exception error)
				{
					MessageBox.Show(CalibrationApp.Properties.Resources.StageCalibrationError + error.Message, Resources.Strings.CalWizard_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
					logger.ErrorException( CalibrationApp.Properties.Resources.StageCalibrationError, error);
				}
			}
		}

		private void StartProgressBarThread()
		{
			// Progress must be enabled on this worker because DoProgressBarWork calls
			// ReportProgress.
			_progressBarWorker = new BackgroundWorker() { WorkerReportsProgress = true };
			_progressBarWorker.DoWork += new DoWorkEventHandler(DoProgressBarWork);
			_progressBarWorker.ProgressChanged += new ProgressChangedEventHandler(ProgressChanged);
			_progressBarWorker.RunWorkerAsync();
		}

		private void DoProgressBarWork(object sender, DoWorkEventArgs e)
		{
			int percentComplete = 0;
			// Each pass adds 10 and waits 100 ms, so the value runs 10, 20, up to 100, and then
			// starts again at 10.
			while (!_calibrationCompleted)
			{
				try
				{
					if (percentComplete == 100)
					{
						percentComplete = 0;
					}
					percentComplete += 10;
					_progressBarWorker.ReportProgress(percentComplete);

					Thread.Sleep(100);
				}
				catch (Exception ex)
				{
					_calibrationCompleted = true;
					logger.ErrorException("Progress bar worker error: ", ex);
				}
				_progressBarWorker.ReportProgress(0);

			}
		}

		private void DoWork(object sender, DoWorkEventArgs e)
		{
			_calibrationIsCompleted = false;
			while (_calibrationIsCompleted != true)
			{

			}
		}

		private void ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// ProgressChanged is raised on the thread that started the worker, so CurrentProgress
			// is updated there.
			CurrentProgress = e.ProgressPercentage;
		}
		
		private bool CalibrationIsValid()
		{
			// Used as the CanExecute delegate of VisPerformCalibrationClickCommand.
			return _calibrationIsValid;
		}
		
		/// <summary>
		/// A user who accepts the composite, a successful run, or manual mode each allow Next;
		/// after a No, _compositeGood is false and the page is reset, so Next is blocked until
		/// another run succeeds.
		/// </summary>
		internal override bool IsValid()
		{
			// Next is allowed once the composite is accepted, a calibration has succeeded, or the
			// app runs in manual mode.
			return _compositeGood || (_calibrationCompleted && !_calibrationIsValid) || CmdLineParser.IsManualMode;
		}

		internal override bool IsPreviousPageValid()
		{
			// Calibration on this page has already been done - disable 'previous' for this reason
			return false;
		}

		public int CurrentProgress
		{
			get
			{
				return _currentProgress;
			}
			private set
			{
				// The change is raised only when the value differs, so repeated equal progress
				// values cause no binding update.
				if (_currentProgress != value)
				{
					_currentProgress = value;
					OnPropertyChanged("CurrentProgress");
				}
			}
		}
		public Visibility LiveImageVisibility
		{
			get
			{
				return _liveImageVisibility;
			}
			set
			{
				// All four visibility setters follow this pattern, so setting an unchanged value
				// raises no change notification.
				if (_liveImageVisibility == value)
				{
					return;
				}

				_liveImageVisibility = value;
				OnPropertyChanged("LiveImageVisibility");
			}
		}

		public Visibility StaticImageVisibility
		{
			get
			{
				return _staticImageVisibility;
			}
			set
			{
				if (_staticImageVisibility == value)
				{
					return;
				}

				_staticImageVisibility = value;
				OnPropertyChanged("StaticImageVisibility");
			}
		}

		public Visibility CompositeYesNoVisibility
		{
			get
			{
				return _compositeYesNoVisibility;
			}
			set
			{
				if (_compositeYesNoVisibility == value)
				{
					return;
				}

				_compositeYesNoVisibility = value;
				OnPropertyChanged("CompositeYesNoVisibility");
			}
		}

		public Visibility DisplayCompositeAceptableTextVisibility
		{
			get
			{
				return _displayCompositeAceptableTextVisibility;
			}
			set
			{
				if (_displayCompositeAceptableTextVisibility == value)
				{
					return;
				}

				_displayCompositeAceptableTextVisibility = value;
				OnPropertyChanged("DisplayCompositeAceptableTextVisibility");
			}
		}
	}
}
