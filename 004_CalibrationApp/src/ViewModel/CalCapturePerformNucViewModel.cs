/*
 * Drives the wizard page where the user performs the NUC: it shows a live visible-camera preview
 * in a WinForms PictureBox hosted inside WPF, and it hands control to the external Lancer control
 * program. Every wizard page change shuts down the visible capture. The capture is rebuilt and the
 * preview restarted only when this page becomes current. The button command shuts down the
 * preview, puts the microscope in IR mode, brings "Lancer Control" to the front and passes it the
 * ResPro main window handle. It then marks the step as done, which `IsValid` relies on.
 */
using System.Diagnostics;
using System.Threading;
using CalibrationApp.Model;
using Agilent.Ftir.Imaging.CommonInfrastructure;
using Agilent.Ftir.Imaging.ImageCapture;
using NLog;
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using Peltetec.FTIR.Common.CommonLib;
using CalibrationApp.Resources;
using interop.LancerControlLib;
using Application = System.Windows.Application;
using HorizontalAlignment = System.Windows.HorizontalAlignment;

namespace CalibrationApp.ViewModel
{
    internal class CalCapturePerformNucModel : CalWizardViewModelBase
    {
        private ICapture _visCapture;
        private readonly PictureBox _liveImage;
        private readonly WindowsFormsHost _liveImageHost;
        private readonly LancerControlClass _lancer;
        /// <summary>
        /// Set only by `OnButtonClick` and never cleared, so once the button has been pressed the
        /// page stays valid for the life of this object.
        /// </summary>
        private bool _nucCompletedByUser;


        public CalCapturePerformNucModel(ICalibration calibration,ICalWizardViewModel calWizardViewModel)
            : base(calibration,calWizardViewModel)
        {
            _liveImage = new PictureBox
                    {
                        Height = 500,
                        Width = 650,
                        SizeMode = PictureBoxSizeMode.AutoSize,
                        BorderStyle = BorderStyle.Fixed3D
                    };

            _liveImageHost = new WindowsFormsHost
                                 {
                                     Child = _liveImage,
                                     VerticalAlignment = VerticalAlignment.Stretch,
                                     HorizontalAlignment = HorizontalAlignment.Stretch,
                                 };

            if (GARRENO != null)
            {
                logger.Info("Perform NUC: About to call garreNo.StopScan()");
                GARRENO.StopScan();
            }

            _calViewModel.PageChanged += CalViewModelPageChanged;
            // The button is enabled only while a visible capture object exists, so it greys out
            // after a page change has released the capture.
            PerformNucButtonClickCommand = new RelayCommand(OnButtonClick, VisCaptureOk);
            _visCapture = MakeVisibleCaptureObject(_visCapture, _liveImage);

            _garreNo = MakeMicroscopeObject();
            _lancer = new LancerControlClass();
            if (GARRENO != null)
            {
                GARRENO.Initialize();
                GARRENO.StopScan();
            }

            LiveImageHost.Child = _liveImage;
            DoPreview();
        }
        public override ICapture Capture
        {
            // This page hands no capture object to the wizard; the visible capture is used only
            // for its own preview.
            get { return null; }
        }

        public override string DisplayName
        {
            get { return Strings.CalWizardView_NucDisplay; }
        }

        public WindowsFormsHost LiveImageHost
        {
            get { return _liveImageHost; }
        }

        private void CalViewModelPageChanged(object sender, EventArgs e)
        {
            // Undoes the `Topmost = false` set by `OnButtonClick`, so the wizard window is back on
            // top after any page change.
            Application.Current.MainWindow.Topmost = true;

            // Runs on every page change, whichever page becomes current, so the camera is released
            // while other pages are shown.
            if (_visCapture != null)
            {
                _visCapture.ShutDown();
                _visCapture = null;
            }

            var viewModel = sender as CalWizardViewModel;
            // The exact runtime type is compared, so a subclass of this page would not count as
            // current.
            if (viewModel != null && typeof(CalCapturePerformNucModel) == viewModel.CurrentPage.GetType())
            {
                _visCapture = MakeVisibleCaptureObject(_visCapture, _liveImage);
                if (GARRENO != null)
                {
                    logger.Info("About to call garreNo.StopScan() in CalCapturePerformNucModel");
                    GARRENO.Initialize();
                    GARRENO.StopScan();
                    DoPreview();
                }
                AdjustLiveImageHostSize(_liveImageHost, _visCapture);
            }
        }

        internal override bool IsValid()
        {
            // In manual mode the page is valid without the user pressing the NUC button.
            return _nucCompletedByUser || CmdLineParser.IsManualMode;
        }

        private void OnButtonClick()
        {
            _visCapture.ShutDown();
            PutMicroscopeInIrMode();

            // The wizard must stop being topmost, or the Lancer Control window brought forward
            // next would stay hidden behind it.
            Application.Current.MainWindow.Topmost = false;
            ShellApi.BringProcessToFront("Lancer Control");

            Application.Current.MainWindow.InvalidateArrange();
            // Blocks the thread running the command for two seconds before looking up the ResPro
            // window, giving the window switch and re-arrange time to take effect.
            Thread.Sleep(2000);

            try
            {
                //create the handle
                var process = Process.GetProcessesByName("ResPro");
                // Only the first process named ResPro is used; if none is running no handle is
                // set, but automated-microscope mode is still switched on below.
                if (process.Length > 0)
                {
                    _lancer.WIRPhWnd = (int)process[0].MainWindowHandle;
                }
                _lancer.AutomatedMicroscopePresent = true;
            }
            catch (Exception e)
            {
                // Failures are only logged; the step is still marked complete on the next line.
                logger.ErrorException("failed to set LancerControl Handle or automated microscope mode", e);
            }
            // Set regardless of whether the handle hand-off above succeeded.
            _nucCompletedByUser = true;
        }

        private bool VisCaptureOk()
        {
            return IsVisCaptureNotNull(_visCapture);
        }

        public ICommand PerformNucButtonClickCommand { set; get; }

        /// <summary>
        /// Same check as `VisCaptureOk`; one serves the command's CanExecute, this one guards the
        /// preview.
        /// </summary>
        private bool CaptureIsOk()
        {
            return IsVisCaptureNotNull(_visCapture);
        }

        private void DoPreview()
        {


            // With no capture object the preview is skipped silently; preview errors are logged
            // rather than shown to the user.
            if (CaptureIsOk())
            {
                try
                {
                    _liveImage.Visible = true;
                    _liveImage.Invalidate();
                    logger.Info("About to call vis _capture.Preview()");
                    _visCapture.Preview();
                }
                catch (Exception e)
                {
                    logger.ErrorException(e.Message + " " + Strings.CalWizard_Err_UnableToDisplayVisImage, e);
                }
            }
        }
    }
}
