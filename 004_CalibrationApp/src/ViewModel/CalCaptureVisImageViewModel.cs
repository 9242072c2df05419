/*
 * Drives the wizard page that captures a still visible-light image for calibration. The
 * constructor copies ResPro's Winnov camera settings from the current user's registry into this
 * process's own Winnov key, and it does so before the visible capture object is created. A live
 * preview runs in one hosted PictureBox. The button saves a frame to
 * `ImageCalibration.VisImageFileName`, reads its intensity data into the calibration, and shows an
 * in-memory copy in a second PictureBox. Like the other capture pages, it shuts down the capture
 * on every page change and rebuilds it only when it is the current page. The page is valid once a
 * frame has been saved and loaded and the capture still exists.
 */
using CalibrationApp.Model;
using Agilent.Ftir.Imaging.CommonInfrastructure;
using Agilent.Ftir.Imaging.ImageCapture;
using NLog;
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using CalibrationApp.Resources;
using Microsoft.Win32;
using Peltetec.FTIR.Common;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using MessageBox = System.Windows.Forms.MessageBox;


namespace CalibrationApp.ViewModel
{
    internal class CalCaptureVisImageViewModel : CalWizardViewModelBase
    {
 
        private ICapture _visCapture;
        private readonly ICalibration _cal;
        private readonly PictureBox _liveImage;
        private readonly PictureBox _staticImage;
        private readonly WindowsFormsHost _liveImageHost;
        private readonly WindowsFormsHost _staticImageHost;
        /// <summary>
        /// True only after a frame was saved, its file exists and its data was read; reset to false
        /// at the start of every capture attempt.
        /// </summary>
        private bool _haveABitMap;
        private Visibility _liveImageVisibility;
        private Visibility _staticImageVisibility;
        /// <summary>
        /// The setter below raises `PropertyChanged` on every assignment, even when the text is
        /// unchanged.
        /// </summary>
        private string _buttonText = Strings.CalWizardView_Live_Visible_Image;

        public Visibility LiveImageVisibility
        {
            get { return _liveImageVisibility; }
            set
            {
                // Skipping equal values avoids raising `PropertyChanged` when the visibility has
                // not changed.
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
            get { return _staticImageVisibility; }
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

        public CalCaptureVisImageViewModel(ICalibration calibration,ICalWizardViewModel calWizardViewModel)
            : base(calibration, calWizardViewModel)
        {
            _cal = calibration;
            // AutoSize makes the live box take the camera frame's size, while the static box below
            // uses Zoom to scale the saved image into a fixed 600×500 area, keeping its aspect
            // ratio.
            _liveImage = new PictureBox
                             {
                                 Height = 500,
                                 Width = 650,
                                 SizeMode = PictureBoxSizeMode.AutoSize,
                                 BorderStyle = BorderStyle.Fixed3D
                             };

            _staticImage = new PictureBox
            {
                Height = 500,
                Width = 600,
                SizeMode = PictureBoxSizeMode.Zoom,
                BorderStyle = BorderStyle.Fixed3D
            };

            _liveImageHost = new WindowsFormsHost
            {
                Child = _liveImage,
                VerticalAlignment = VerticalAlignment.Stretch,
                HorizontalAlignment = HorizontalAlignment.Stretch,
            };

            _staticImageHost = new WindowsFormsHost
            {
                Child = _staticImage,
                VerticalAlignment = VerticalAlignment.Stretch,
                HorizontalAlignment = HorizontalAlignment.Stretch,
            };

            if (GARRENO != null)
            {
                logger.Info("About to call garreNo.StopScan()");
                GARRENO.StopScan();
            }

            _calViewModel.PageChanged += CalViewModelPageChanged;
            // Capturing is allowed only while a capture object exists.
            VisCaptureButtonClickCommand = new RelayCommand(OnButtonClick, CaptureIsOk);
            // The registry copy runs before `MakeVisibleCaptureObject`, so the capture object is
            // created only after this process's camera key has been written from ResPro's
            // settings.
            CopyResproWinovSettings();
            _visCapture = MakeVisibleCaptureObject(_visCapture, _liveImage);
            _haveABitMap = false;
            _garreNo = MakeMicroscopeObject();

            if (GARRENO != null)
            {
                GARRENO.Initialize();
                GARRENO.StopScan();
            }
        }

        public override ICapture Capture
        {
            // Can be null after a page change away from this page has shut the capture down.
            get { return _visCapture; }
        }

        public string VisCaptureButtonText
        {
            get { return _buttonText; }
            set
            {
                _buttonText = value;
                OnPropertyChanged("VisCaptureButtonText");
            }
        }

        public WindowsFormsHost LiveImageHost
        {
            get { return _liveImageHost; }
        }

        public WindowsFormsHost StaticImageHost
        {
            get { return _staticImageHost; }
        }

        public ICommand VisCaptureButtonClickCommand { set; get; }



        public override string DisplayName
        {
            get { return Strings.CalWizardView_CaptureVisImageDisplay; }
        }

        private void CalViewModelPageChanged(object sender, EventArgs e)
        {
            // Runs on every page change, so the camera is released whenever any page becomes
            // current, including this one before it is rebuilt below.
            if (_visCapture != null)
            {
                _visCapture.ShutDown();
                _visCapture = null;
            }
            var viewModel = sender as CalWizardViewModel;
            // The exact runtime type must match; a subclass of this page would not be treated as
            // current.
            if (viewModel != null && typeof(CalCaptureVisImageViewModel) == viewModel.CurrentPage.GetType())
            {
                _visCapture = MakeVisibleCaptureObject(_visCapture, _liveImage);
                if (GARRENO != null)
                {
                    logger.Info("About to call garreNo.StopScan() in CalCaptureVisImageViewModel");
                    GARRENO.Initialize();
                    GARRENO.StopScan();
                }
                // Unlike the NUC page's preview, a failure here is shown to the user in a message
                // box rather than only logged.
                ShowLiveImage();
                AdjustLiveImageHostSize(_liveImageHost, _visCapture);
            }
        }

        private void ShowLiveImage()
        {
            if (_visCapture != null)
            {
                try
                {
                    _visCapture.Preview();
                }
                catch (Exception exe)
                {
                    MessageBox.Show(exe.Message + " " + Strings.CalWizard_Err_UnableToDisplayVisImage);
                }
            }
        }

        internal override bool IsValid()
        {
            // Both conditions are needed: a previously captured bitmap no longer counts once a
            // page change has released the capture.
            return _haveABitMap && CaptureIsOk();
        }

        private bool CaptureIsOk()
        {
            return IsVisCaptureNotNull(_visCapture);
        }

        private void OnButtonClick()
        {
            CaptureLiveImage();
        }

        private void CaptureLiveImage()
        {
            try
            {
                var result = true;
                // Cleared first, so a failed attempt leaves the page invalid even if an earlier
                // capture had succeeded.
                _haveABitMap = false;
                if (CaptureIsOk())
                {
                    string savefile = ImageCalibration.VisImageFileName;
                    logger.Info("About to call vis _capture.SaveToBitMap(savefile, ref result);");
                    // The old picture is removed and repainted before saving, so a failed capture
                    // leaves the static box blank instead of showing a stale frame.
                    ClearCapturedImage();
                    _visCapture.SaveToBitMap(savefile, ref result);
                    // Success needs both the `ref` flag set by `SaveToBitMap` and the file
                    // actually present on disk; either one failing gives the error message.
                    if (result && File.Exists(savefile))
                    {
                        // The calibration's intensity data is replaced before the image is loaded,
                        // so if loading the copy throws, the new data is kept but `_haveABitMap`
                        // stays false.
                        _cal.VisIntensityData = _visCapture.GetFrameAndIntensityData(savefile);
                        var image = GetCopyImage(savefile);
                        _staticImage.Image = image;
                        _staticImage.Invalidate();
                        _haveABitMap = true;
                    }
                    else
                    {
                        MessageBox.Show(Strings.CalWizard_Err_VisSaveToBitMapFailed);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + Strings.CalWizard_Err_VisSaveToBitMapFailed);
            }
        }

        private void ClearCapturedImage()
        {
            this._staticImage.Image = null;
            this._staticImage.Invalidate();
            this._staticImage.Update();
        }

        private Bitmap GetCopyImage(String path)
        {
            // Returns null when the file is missing, which leaves the PictureBox empty.
            Bitmap copyImage = null;
            if (File.Exists(path))
            {
                /* Copy image loaded from file system into memory 
                 * because image is currently locked due to the file is currently in use (D#30026) */
                using (var sourceImg = new Bitmap(path))
                {
                    copyImage = new Bitmap(sourceImg);
                }
            }
            return copyImage;
        }

        private void CopyResproWinovSettings()
        {
            // Null means the key is missing or a value was missing or had the wrong type. Nothing is written
            // then.
            WinovConfiguration resproConfig = ReadResproWinovConfiguration();
            if (resproConfig != null)
            {
                WriteResproWinovConfigToCurrentAppConfig(resproConfig);
            }
        }

        private WinovConfiguration ReadResproWinovConfiguration()
        {
            WinovConfiguration resproConfig = null;
            // attempt to open the ResPro or LiveControl WINOV camera configuration string
            RegistryKey resproKey = Registry.CurrentUser.OpenSubKey("Software\\Winnov\\Videum\\ResPro.exe0");
            // With no ResPro key, the user is warned and null is returned, so nothing is copied to
            // this process's key.
            if (resproKey == null)
            {
                logger.Debug(Strings.CalWizard_Err_NoResproCameraConfiguration);
                MessageBox.Show(Strings.CalWizard_Err_NoResproCameraConfiguration + Strings.Period + Strings.CalWizard_Prompt_NoCameraConfiguration + Strings.OneSpace,
                    Strings.CalWizard_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                try
                {
                    // DataException from AssignKeyValueToInteger is caught here, and so is the
                    // IOException that GetValueKind throws for a missing value.
                    try
                    {
                        // All nine values must exist as DWORDs; the first one that fails aborts
                        // the whole initializer, so `resproConfig` stays null and no partial
                        // configuration is ever written.
                        resproConfig = new WinovConfiguration
                        {
                            Compression = AssignKeyValueToInteger(resproKey, "Compression"),
                            Grayscale = AssignKeyValueToInteger(resproKey, "Grayscale"),
                            Height = AssignKeyValueToInteger(resproKey, "Height"),
                            HFlip = AssignKeyValueToInteger(resproKey, "HFlip"),
                            MicrosoftYuy2 = AssignKeyValueToInteger(resproKey, "MicrosoftYUY2"),
                            Quality = AssignKeyValueToInteger(resproKey, "Quality"),
                            Source = AssignKeyValueToInteger(resproKey, "Source"),
                            VFlip = AssignKeyValueToInteger(resproKey, "VFlip"),
                            Width = AssignKeyValueToInteger(resproKey, "Width"),
                        };
                        logger.Info(Strings.CalWizard_Info_ResproCameraConfigurationReadOK);
                    }
                    catch (DataException de)
                    {
                        logger.Debug(de.Message);
                        MessageBox.Show(de.Message, Strings.CalWizard_Title,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    catch (IOException ioe)
                    {
                        logger.Debug(ioe.Message);
                        MessageBox.Show(ioe.Message, Strings.CalWizard_Title,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                finally
                {
                    // The key is closed even when an exception other than the two caught above
                    // leaves the method.
                    resproKey.Close();
                }
            }

            return resproConfig;
        }

        private static void WriteResproWinovConfigToCurrentAppConfig(WinovConfiguration winovConfig)
        {
            // Mirrors the ResPro key name using this process's name; for a process named
            // "CalibrationApp" the key is `Software\Winnov\Videum\CalibrationApp.exe0`.
            var registrySubKeyString = "Software\\Winnov\\Videum\\" + GetTheProcessName() + ".exe0";
            // `CreateSubKey` opens the key for writing if it exists and creates it otherwise.
            RegistryKey appConfigKey = Registry.CurrentUser.CreateSubKey(registrySubKeyString);
            if (appConfigKey == null)
            {
                logger.Debug(Strings.CalWizard_Err_NoCalibrationCameraConfiguration);
                MessageBox.Show(Strings.CalWizard_Err_NoCalibrationCameraConfiguration + Strings.Period + Strings.CalWizard_Prompt_NoCameraConfiguration + Strings.OneSpace,
                    Strings.CalWizard_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                try
                {
                    // The values are written one by one, so a failure partway through leaves the
                    // earlier values written and the later ones unchanged.
                    appConfigKey.SetValue("Compression", winovConfig.Compression, RegistryValueKind.DWord);
                    appConfigKey.SetValue("Grayscale", winovConfig.Grayscale, RegistryValueKind.DWord);
                    appConfigKey.SetValue("Height", winovConfig.Height, RegistryValueKind.DWord);
                    appConfigKey.SetValue("HFlip", winovConfig.HFlip, RegistryValueKind.DWord);
                    appConfigKey.SetValue("MicrosoftYUY2", winovConfig.MicrosoftYuy2, RegistryValueKind.DWord);
                    appConfigKey.SetValue("Quality", winovConfig.Quality, RegistryValueKind.DWord);
                    appConfigKey.SetValue("Source", winovConfig.Source, RegistryValueKind.DWord);
                    appConfigKey.SetValue("VFlip", winovConfig.VFlip, RegistryValueKind.DWord);
                    appConfigKey.SetValue("Width", winovConfig.Width, RegistryValueKind.DWord);
                    logger.Info(Strings.CalWizard_Info_CameraConfigurationCopyOK);
                }
                catch (Exception e)
                {
                    // Write errors are logged and shown but not rethrown, so the constructor
                    // carries on and creates the capture object.
                    logger.DebugException(Strings.CalWizard_Err_UnableToWriteCameraConfiguration, e);
                    MessageBox.Show(Strings.CalWizard_Err_UnableToWriteCameraConfiguration + Strings.OneSpace + e.Message,
                        Strings.CalWizard_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                appConfigKey.Close();
            }
        }


        private static int AssignKeyValueToInteger(RegistryKey key, string valueName)
        {
            // `GetValueKind` throws `IOException` for a missing value; any kind other than DWORD,
            // such as a string value, ends in the `DataException` below.
            if (RegistryValueKind.DWord == key.GetValueKind(valueName))
            {
                // A DWORD value comes back boxed as an `int`, and `Convert.ToInt32` unboxes it.
                return Convert.ToInt32(key.GetValue(valueName));
            }

            throw new DataException(Strings.CalWizard_Ex_WinoveRegtypeUnknown);
        }

        /// <summary>
        /// Gets the name of this process without the exe extension
        /// </summary>
        private static string GetTheProcessName()
        {
            var processName = Process.GetCurrentProcess().ProcessName;
            // Keeps only the text before the first dot, so a process named "Cal.Tool" yields
            // "Cal"; a name with no dot is returned whole.
            return processName.Split('.')[0];
        }


    }
}
