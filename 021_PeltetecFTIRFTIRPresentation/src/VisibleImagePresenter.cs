/*
 * Drives the method editor's visible-image page. It shows a live camera preview, polls and
 * displays the microscope stage position, captures single frames to a bitmap file, and draws a
 * mosaic grid from two stage corners the user marks. Dock starts the camera capture, the
 * microscope COM object, the stage connection and a background worker that polls the stage. UnDock
 * stops the worker, disconnects the stage and shuts the capture down, so each Dock pairs with an
 * UnDock. Window resizes are debounced through a timer that rebuilds the capture at the new size
 * and rescales the grid. The view interface supplies the picture boxes and display strings all of
 * this writes to.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Peltetec.FTIR.ApplicationDirectories;
using FTIRConsts = Peltetec.FTIR.TalkToResPro.FTIRConsts;
using Peltetec.FTIR.Common;
using Peltetec.FTIR.FTIRPresentation.Properties;
using NLog;
using Agilent.Ftir.Imaging.CommonInfrastructure;
using Agilent.Ftir.Imaging.ImageCapture;
using ImagingData;
using Peltetec.FTIR.Common.MethodEditorInterfaces;

namespace Peltetec.FTIR.FTIRPresentation
{
    public class VisibleImagePresenter : MethodEditorPresenterBase, IMakePageSummary
    {
        /// <summary>
        /// Delay between stage position reads once polling has begun; the very first read waits
        /// InitialPollPositionDelayMs instead.
        /// </summary>
        private const int PollPositionDelayMs = 333;
        private const int InitialPollPositionDelayMs = 1000;
        private static readonly Logger Logger = LogManager.GetLogger("MethodEditor");
        /// <summary>
        /// Every single capture overwrites this one bitmap file in the experiment directory.
        /// </summary>
        private readonly string _singleImageCaptureFilePath;
        private readonly BackgroundWorker _stagePositionBkgdWorker = new BackgroundWorker();
        private readonly ResproWinovConfiguration _resproConfig = new ResproWinovConfiguration();
        private readonly IVisibleImageView _mVisibleImageView;

        /// <summary>
        /// Assigned in MakeVisCaptureObject once the camera capture is running. While it is null,
        /// SetMicroscopeMode skips the optics settings and TestDrawMosaicGrid draws a fixed grid.
        /// </summary>
        private interop.garreno.Microscope600 _garreNo;

        public readonly MicroscopeStageControl MicroscopeStage;
        /// <summary>
        /// Debounces resizes: each resize restarts it, and its 500 ms tick rebuilds the live image
        /// once.
        /// </summary>
        readonly Timer _resizeTimer;
        private ICapture _capture;
        private bool _firstTimeOpened = false;

        /// <summary>
        /// Stage positions recorded when the two mosaic corners were set; the grid size is taken
        /// from their difference.
        /// </summary>
        private readonly StageCoOrdinates _visibleMosaicCorner1StageCoOrdinates = new StageCoOrdinates();
        private readonly StageCoOrdinates _visibleMosaicCorner2StageCoOrdinates = new StageCoOrdinates();
        /// <summary>
        /// These flags make sure each corner is recorded only once, until ClearCornersVisibleMosaic
        /// resets both.
        /// </summary>
        private bool _setCorner1VisibleMosaicTriggered = false;
        private bool _setCorner2VisibleMosaicTriggered = false;
        private readonly StageCoOrdinates _capturedImageStageCoOrdinates;
        /// <summary>
        /// Captured picture box size at the last rescale, used as the base of the next scale ratio;
        /// zero means nothing has been recorded yet.
        /// </summary>
        private int _captureImageXsize;
        private int _captureImageYsize;
        private readonly DrawMosaicGrid _visDrawMosaicGridDescriptor = new DrawMosaicGrid();

        public VisibleImagePresenter(IVisibleImageView form) : base(form)
        {
            _singleImageCaptureFilePath = DataDirectories.GetResolutionExperimentDirectory() + "\\Peltetec_Captured_Image.bmp";          
            _stagePositionBkgdWorker.WorkerSupportsCancellation = true;
            _mVisibleImageView = form;
            MicroscopeStage = new MicroscopeStageControl();
            _resproConfig.Copy();
            _capturedImageStageCoOrdinates = new StageCoOrdinates();
            // Enabled = true starts the timer, so it is stopped at once. It only runs after a
            // resize restarts it.
            _resizeTimer = new Timer() {Interval = 500, Enabled = true};
            _resizeTimer.Stop();
            _resizeTimer.Tick += ResizeTimerElapsed;
            _stagePositionBkgdWorker.WorkerReportsProgress = false;

            // set checkbox disabled if have no scale info
            try
            {
                ICalibrationData calibrationData = new CalibrationData();
                VisIrCalibrationOptics visIrCalibrationOptics = calibrationData.ReadCalibrationOptics();
                double pixelSize;
                // A pixel size that fails to parse leaves pixelSize at 0, so the next check does
                // not turn HaveScaleInfo back on.
                if(!double.TryParse(visIrCalibrationOptics.VisPixelSize, out pixelSize))
                {
                    form.HaveScaleInfo = false;
                }

                if (pixelSize > 0)
                {
                    form.HaveScaleInfo = true;
                    // The image size is 640 by 480 pixels times the pixel size, so a pixel size of
                    // 1.5 gives 960 by 720.
                    form.Xsize = 640*pixelSize;
                    form.Ysize = 480*pixelSize;
                }
            }
            catch
            {
                // Any failure while reading the calibration also hides the scale info instead of
                // failing construction.
                form.HaveScaleInfo = false;
            }

            // The view draws the grid from this shared descriptor, so later changes to it show
            // once the view is invalidated.
            _mVisibleImageView.VisibleMosaicDrawMosaicGridDescriptor = _visDrawMosaicGridDescriptor;
        }

        public override uint HelpId
        {
            get { return Peltetec.FTIR.TalkToResPro.FTIRConsts.HelpId.MicroscopeConfigurationPage; }
        }

        private bool _docked;

        public string GeneratePageSummary() {return "not implimented yet";}

        public override void Dock(Panel dockPanel)
        {
            // Docking the shown page again (SubPagesHandling.RefreshAll) only places it; the
            // camera, stage and polling worker already run.
            if (_docked)
            {
                base.Dock(dockPanel);
                return;
            }
            _docked = true;
            // Creates the camera capture and, if it started, the microscope object.
            MakeVisCaptureObject();
            MicroscopeStage.Connect();
            // Attached here and removed in UnDock, so repeated Dock and UnDock cycles do not stack
            // up handlers.
            _stagePositionBkgdWorker.DoWork += UpdateStagePosition;
            SetMicroscopeMode();
            // The capture exists by now, so this shuts it down and rebuilds it at the picture
            // box's current size without a new microscope object, then rescales the grid.
            ResizeLiveVisibleImage();
            // After a quick UnDock and Dock, the previous run may still be in its sleep. Calling
            // RunWorkerAsync on a busy worker throws, so polling is restarted when that run
            // completes.
            if (_stagePositionBkgdWorker.IsBusy)
            {
                _stagePositionBkgdWorker.RunWorkerCompleted += RestartStagePositionWorker;
            }
            else
            {
                _stagePositionBkgdWorker.RunWorkerAsync();
            }
            base.Dock(dockPanel);
            // Records the captured picture box size after docking, so the first resize has a base
            // to scale from.
            _captureImageXsize = _mVisibleImageView.CapturedImagePictureBox.Width;
            _captureImageYsize = _mVisibleImageView.CapturedImagePictureBox.Height;
        }

        public override void UnDock()
        {
            _docked = false;
            // Cancellation is only seen at the end of the worker's current poll, so the worker can
            // still be busy briefly after this returns.
            _stagePositionBkgdWorker.CancelAsync();
            // Removing both handlers keeps the next Dock from adding duplicates or restarting a
            // stale run.
            _stagePositionBkgdWorker.DoWork -= UpdateStagePosition;
            _stagePositionBkgdWorker.RunWorkerCompleted -= RestartStagePositionWorker;
            MicroscopeStage.Disconnect();

            if (_capture != null)
            {
                _capture.ShutDown();
                _capture = null;
            }

            base.UnDock();
        }

        public override void FormLeave()
        {
            UnDock();
        }

        /// <summary>
        /// Runs once: it unsubscribes itself before starting the worker, so later completions do
        /// not restart polling.
        /// </summary>
        private void RestartStagePositionWorker(object sender, RunWorkerCompletedEventArgs e)
        {
            _stagePositionBkgdWorker.RunWorkerCompleted -= RestartStagePositionWorker;
            _stagePositionBkgdWorker.RunWorkerAsync();
        }

        public override void Refresh()
        {
            if (!_firstTimeOpened)
            {
                _firstTimeOpened = true;
            }
        }

        /// <summary>
        /// Handles view resizes. Restarting the timer pushes the rebuild 500 ms past the last
        /// resize event, so dragging a window edge rebuilds the capture only once.
        /// </summary>
        public void ReSizeVisCaptureObject(object sender, EventArgs e)
        {
            _resizeTimer.Stop();
            _resizeTimer.Start();
        }

        public void SaveStageCoOrdinates()
        {
            MicroscopeStage.SaveStageCoOrdinates();
        }

        public bool AreStageCoOrdinatesSaved()
        {
            return MicroscopeStage.AreStageCoOrdinatesSaved;
        }

        public void LoadStageCoOrdinates()
        {
            MicroscopeStage.LoadStageCoOrdinates();
        }

        public void MoveStageToDialog()
        {
            // The dialog opens with the stage's current position filled in.
            MoveStageToDialog dlg = new MoveStageToDialog
                                        {
                                            Xposition = MicroscopeStage.XcoOrdinate,
                                            Yposition = MicroscopeStage.YcoOrdinate
                                        };

            // The stage moves only on OK; Cancel leaves it where it is.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                MicroscopeStage.MoveTo(dlg.Xposition, dlg.Yposition);
            }
            dlg.Dispose();
        }

        /// <summary>
        /// Saves the current frame, records the stage position and shows the image. The captured
        /// position text is copied from the live display, so it shows the worker's last poll rather
        /// than the read made here.
        /// </summary>
        public void CaptureLiveSingleImage()
        {
            if (CaptureLiveVisibleImage(_singleImageCaptureFilePath))
            {
                UpdateCapturedImageCoOrdinates();
                DisplayCapturedImage(_singleImageCaptureFilePath);
                _mVisibleImageView.CapturedStageCoOrdinatesDisplay = _mVisibleImageView.LiveStageCoOrdinatesDisplay;
            }
        }

        public void ClearCapturedImage()
        {
            _mVisibleImageView.CapturedImagePictureBox.Image = null;
            // if there is no captured image display zero the captured image stage position
            _mVisibleImageView.CapturedStageCoOrdinatesDisplay = "";
        }

        public void ZeroStageCoOrdinates()
        {
            // Zeroing needs the user's confirmation in a warning box.
            if (MessageBox.Show(Resources.VisibleImagePresenter_ZeroStageCoOrdinatesConfirm,
                                Resources.VisibleImagePresenter_ZeroStageCoOrdinatesHeader,
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Warning) == DialogResult.OK)
            {
                MicroscopeStage.ZeroXyz();
            }
        }

        public void SetCorner1VisibleMosaic()
        {
            // A second press keeps the first recorded corner and leaves the button checked.
            if (_setCorner1VisibleMosaicTriggered)
            {
                _mVisibleImageView.SetCorner1VisibleMosaicCheckButtonState = true;
                return;
            }
            _setCorner1VisibleMosaicTriggered = true;
            GetCurrentStageCoOrdinates(_visibleMosaicCorner1StageCoOrdinates);
        }

        public void SetCorner2VisibleMosaic()
        {
            // Corner 2 needs corner 1 first; otherwise the button is unchecked and nothing is
            // recorded.
            if (!_setCorner1VisibleMosaicTriggered)
            {
                _mVisibleImageView.SetCorner2VisibleMosaicCheckButtonState = false;
                return;
            }
            if (_setCorner2VisibleMosaicTriggered)
            {
                _mVisibleImageView.SetCorner2VisibleMosaicCheckButtonState = true;
                return;
            }
            _setCorner2VisibleMosaicTriggered = true;
            GetCurrentStageCoOrdinates(_visibleMosaicCorner2StageCoOrdinates);
            // With both corners known, the grid is built and the captured image is redrawn to show
            // it.
            TestDrawMosaicGrid();
            _mVisibleImageView.InvalidateCapturedImage();
        }

        private void TestDrawMosaicGrid()
        {

            // Without a microscope object, a fixed 220 by 120 box of 6 by 4 cells is used.
            if (_garreNo == null)
            {
                _visDrawMosaicGridDescriptor.GridBoxSizeX = 220;
                _visDrawMosaicGridDescriptor.GridBoxSizeY = 120;
                _visDrawMosaicGridDescriptor.CellCountX = 6;
                _visDrawMosaicGridDescriptor.CellCountY = 4;
            }
            else
            {
                // The corner span is clamped between 40 and the picture box width less 50, with
                // one cell per 10 units. A span of 250 in a 640-wide box stays 250 and gives 25
                // cells. The lower bound is applied last, so a box narrower than 90 still gets 40.
                double valx = Math.Abs(_visibleMosaicCorner2StageCoOrdinates.X - _visibleMosaicCorner1StageCoOrdinates.X);
                if (valx > _mVisibleImageView.CapturedImagePictureBox.Width - 50)
                {
                    valx = (_mVisibleImageView.CapturedImagePictureBox.Width - 50);
                }
                if (valx < 40)
                {
                    valx = 40;
                }
                // Same clamp vertically, but with a 30 margin: from 40 up to the box height less
                // 30.
                double valy = Math.Abs(_visibleMosaicCorner2StageCoOrdinates.Y - _visibleMosaicCorner1StageCoOrdinates.Y);
                if (valy > _mVisibleImageView.CapturedImagePictureBox.Height - 30)
                {
                    valy = _mVisibleImageView.CapturedImagePictureBox.Height - 30;
                }
                if (valy < 40)
                {
                    valy = 40;
                }
                _visDrawMosaicGridDescriptor.GridBoxSizeX = valx;
                _visDrawMosaicGridDescriptor.GridBoxSizeY = valy;
                _visDrawMosaicGridDescriptor.CellCountX = (int) (valx/10);
                _visDrawMosaicGridDescriptor.CellCountY = (int) (valy/10);
            }

            // The grid box always starts 40 units in from the top-left of the captured image.
            _visDrawMosaicGridDescriptor.GridBoxTopX = 40;
            _visDrawMosaicGridDescriptor.GridBoxTopY = 40;
            _visDrawMosaicGridDescriptor.Enabled = true;
        }

        /// <summary>
        /// Unchecks both corner buttons, resets both flags and hides the grid, so the next
        /// SetCorner1VisibleMosaic starts a new mosaic.
        /// </summary>
        public void ClearCornersVisibleMosaic()
        {
            _mVisibleImageView.SetCorner1VisibleMosaicCheckButtonState = false;
            _mVisibleImageView.SetCorner2VisibleMosaicCheckButtonState = false;
            _setCorner1VisibleMosaicTriggered = false;
            _setCorner2VisibleMosaicTriggered = false;
            _visDrawMosaicGridDescriptor.Enabled = false;
            _mVisibleImageView.InvalidateCapturedImage();
        }

        private void UpdateCapturedImageCoOrdinates()
        {
            GetCurrentStageCoOrdinates(_capturedImageStageCoOrdinates);
        }

        private void GetCurrentStageCoOrdinates(StageCoOrdinates coOrdinates)
        {
            // Cleared first, so a disconnected stage leaves cleared coordinates rather than stale
            // ones.
            coOrdinates.Clear();
            if (MicroscopeStage.IsConnected)
            {
                coOrdinates.X = MicroscopeStage.XcoOrdinate;
                coOrdinates.Y = MicroscopeStage.YcoOrdinate;
                coOrdinates.Z = MicroscopeStage.ZcoOrdinate;
            }
        }

        private bool CaptureLiveVisibleImage(string fileName)
        {
            // SaveToBitMap reports its result through the ref flag; without a capture object the
            // result is false.
            bool success = true;
            if (_capture != null)
            {
                _capture.SaveToBitMap(fileName, ref success);
            }
            else
            {
                success = false;
            }
            // Any failure is reported to the user here, so callers only check the return value.
            if (!success)
            {
                MessageBox.Show(Resources.VisibleImagePage_Err_ImageNotCaptured,
                                Resources.VisibleImagePage_CaptureImageErrorHeader,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
            return success;
        }

        private void DisplayCapturedImage(string fileName)
        {
            if (File.Exists(fileName))
            {
                Image i;
                // Copies the bitmap and disposes the file-backed one so the file is not held
                // locked for the next capture.
                // Read through a stream: GDI+ under Mono opens a file name with backslashes literally.
                using (Stream s = File.OpenRead(fileName))
                using (Bitmap b = new Bitmap(s))
                {
                    i = new Bitmap(b);
                }
                _mVisibleImageView.CapturedImagePictureBox.Image = i;
            }
            else
            {
                // A file that is missing after a reported successful save gets its own message.
                MessageBox.Show(Resources.VisibleImagePage_Err_CapturedImageFileDoesNotExist,
                                Resources.VisibleImagePage_CaptureImageErrorHeader,
                                 MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }

        private void ResizeTimerElapsed(object sender, EventArgs e)
        {
            // Stopping first makes each burst of resizes end in a single rebuild.
            _resizeTimer.Stop();
            ResizeLiveVisibleImage();
        }

        private void ResizeLiveVisibleImage()
        {
            // The capture takes the picture box size when it is created, so a new size means
            // shutting it down and creating another. The microscope object is not recreated on
            // this path.
            if (_capture != null)
            {
                _capture.ShutDown();
                _capture = null;
                MakeVisCaptureObject(false);
            }
            RescaleMosaicGrid();
        }

        private void RescaleMosaicGrid()
        {
            // Scales by the new size over the last recorded size, so going from 320 to 640 wide
            // gives scaleX 2.0. When nothing is recorded yet, only the sizes are stored.
            if (_captureImageXsize > 0 && _captureImageYsize > 0)
            {
                double scaleX = ((double)_mVisibleImageView.CapturedImagePictureBox.Width) / _captureImageXsize;
                double scaleY = ((double)_mVisibleImageView.CapturedImagePictureBox.Height) / _captureImageYsize;
                _visDrawMosaicGridDescriptor.Rescale(scaleX, scaleY);
            }
            _captureImageXsize = _mVisibleImageView.CapturedImagePictureBox.Width;
            _captureImageYsize = _mVisibleImageView.CapturedImagePictureBox.Height;
            _mVisibleImageView.InvalidateCapturedImage();
        }

        private interop.garreno.Microscope600 MakeMicroscopeObject()
        {
            interop.garreno.Microscope600 microscope600 = null;
            try
            {
                // A new COM object is created only while _garreNo is null; otherwise this returns
                // null.
                if (_garreNo == null)
                {
                    // Creates the COM class registered under this CLSID through late binding, then
                    // initializes it.
                    microscope600 =
                        (interop.garreno.Microscope600)
                        System.Activator.CreateInstance(
                            System.Type.GetTypeFromCLSID(
                                new Guid("7831F4B3-87E7-11D4-ACB7-00105A99DD20")));
                    microscope600.Initialize();
                }
            }
            catch (Exception ex)
            {
                // A failure to create or initialize the object is logged and shown, and null is
                // returned instead of throwing.
                microscope600 = null;
                Logger.ErrorException(Resources.VisibleImagePresenter_Err_UnableToCreateGarreno, ex);
                MessageBox.Show(Resources.VisibleImagePresenter_Err_UnableToCreateGarreno,
                                 Resources.ImagingMethodEditorTitle,
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Error);
            }

            return microscope600;
        }

        public void SetMicroscopeMode()
        {
            try
            {
                // The settings below apply to _garreNo, which MakeVisCaptureObject assigns.
                MakeMicroscopeObject();
                ICalibrationData calibrationData = new CalibrationData();
                VisIrCalibrationOptics calibrationOptics = calibrationData.ReadCalibrationOptics();

                if (_garreNo != null)
                {
                    // Any mode text other than transmission, compared without case, selects
                    // reflectance.
                    if (calibrationOptics.Mode.Equals(Properties.Resources.OpticsModeTransmission, StringComparison.OrdinalIgnoreCase))
                    {
                        _garreNo.TR_Mode = (short)interop.garreno.Microscope600Constants.Transmission;
                    }
                    else
                    {
                        _garreNo.TR_Mode = (short)interop.garreno.Microscope600Constants.Reflectance;
                    }

                    // Likewise, only the high-magnification "on" text selects high zoom; anything
                    // else selects low.
                    if (calibrationOptics.HighMagnification.Equals(Resources.HiMagOn, StringComparison.OrdinalIgnoreCase))
                    {
                        _garreNo.IRArrayZoom = (short)interop.garreno.Microscope600Constants.HighMagnification;
                    }
                    else
                    {
                        _garreNo.IRArrayZoom = (short)interop.garreno.Microscope600Constants.LowMagnification;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so Dock carries on without the optics
                // settings.
                Logger.FatalException("VisibleImagePresenter.SetMicroscopeMode() failed", ex);
            }
        }

        private void MakeVisCaptureObject(bool makeMicroScopeObject = true)
        {
            // Only the VisCapture constructor sets this flag. When a capture already exists it
            // stays false and nothing below runs.
            bool status = false;
            try
            {
                if (_capture == null)
                {
                    _capture = new VisCapture(
                        _mVisibleImageView.LiveImagePictureBox.Handle,
                        _mVisibleImageView.LiveImagePictureBox.Width,
                        _mVisibleImageView.LiveImagePictureBox.Height, 0, ref status);
                }
                // When a microscope object is requested, the preview starts only if one was
                // obtained; otherwise the preview starts right away.
                if (status)
                {
                    if (makeMicroScopeObject)
                    {
                        _garreNo = MakeMicroscopeObject();

                        if (_garreNo != null)
                        {
                            _garreNo.Initialize();
                            // Stops any running scan before the live preview starts.
                            _garreNo.StopScan();
                            _capture.PreviewScaled();
                            _mVisibleImageView.LiveImagePictureBox.Invalidate();
                        }

                    }
                    else
                    {
                        _capture.PreviewScaled();
                        _mVisibleImageView.LiveImagePictureBox.Invalidate();
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure here is logged and shown but not rethrown.
                Logger.ErrorException(Resources.VisibleImagePresenter_Err_UnableToCreateVisCapture + ": ", ex);
                MessageBox.Show(Resources.VisibleImagePresenter_Err_UnableToCreateVisCapture,
                                Resources.ImagingMethodEditorTitle,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs on the background worker's thread, not the UI thread.
        /// </summary>
        private void UpdateStagePosition(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // wait for the first position to be calculated before writing to the display
            System.Threading.Thread.Sleep(InitialPollPositionDelayMs);
            do
            {
                // Each pass sleeps 333 ms, writes the stage's x, y, z text to the view, and only
                // then checks for cancellation, so at least one write follows the first wait.
                System.Threading.Thread.Sleep(PollPositionDelayMs);
                _mVisibleImageView.LiveStageCoOrdinatesDisplay = MicroscopeStage.GetXyzCoOrdinates();
            } while (!_stagePositionBkgdWorker.CancellationPending);
        }
        
    }
}
