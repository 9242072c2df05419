/*
 * Presenter behind the method editor window. It turns button presses into calls on the scan
 * service and loads and saves method files, keeping the window title in step with the current file
 * path. In imaging mode it also drives a microscope COM object that is created the first time it
 * is needed. Most scan buttons follow the same sequence: set the microscope mode, push sub-page
 * edits into the service with FormsLeave, close the form, save, then start collection.
 * _currentFilePath is shared state: it is changed only by a successful load, a new method or a
 * successful file write, and it is read by SetTitle and DoSave.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using NLog;
using VerifyUserWrapper;
using Peltetec.FTIR.FTIRPresentation.Properties;
using Peltetec.FTIR.ResproInterfaces;
using Agilent.Ftir.Imaging.CommonInfrastructure;
using ImagingData;
using Peltetec.FTIR.AccessoryRecognition;
using Peltetec.FTIR.ApplicationDirectories;
using Peltetec.FTIR.MethodBrowser;
using Peltetec.FTIR.MethodEditorInterfaces;
using Peltetec.FTIR.TalkToResPro;

namespace Peltetec.FTIR.FTIRPresentation
{
    public class MethodEditorPresenter
    {
        #region Data Members

        /// <summary>
        /// The numeric values are not the arguments sent to the microscope: SetMicroscopeScanMode
        /// maps SetupScan to Scan(2), Background to Scan(1) and Scan to Scan(0).
        /// </summary>
        private enum MicroscopeScanMode
        {
            StopScan = 0,
            SetupScan = 1,
            Background = 2,
            Scan = 3
        }

        private readonly IMethodEditorForm _mainForm;
        private readonly IScanResproService _resproService;
        private readonly Logger _logger = LogManager.GetLogger("MethodEditor");
        private string _caption = string.Empty;
        private string _currentFilePath;
        /// <summary>
        /// Starts as null and is set by MakeMicroscopeObject only after a successful Initialize;
        /// the same instance is then reused by every later call.
        /// </summary>
        private interop.garreno.Microscope600 _garreNo;
        /// <summary>
        /// Static and overwritten by each new presenter, so it always points to the most recently
        /// constructed instance.
        /// </summary>
        public static MethodEditorPresenter _MethodEditorPresenter;
        private readonly ISubPagesHandling _subPagesHandling;
        private readonly PresenterMediator _presenterMediator = PresenterMediator.Create();
        /// <summary>
        /// Captured once so that SetTitle can rebuild the title from the base text each time,
        /// instead of appending another " - path" to a title that already has one.
        /// </summary>
        private readonly string _origWindowTitle;
        #endregion

        #region Constructor

        public MethodEditorPresenter(IMethodEditorForm frm, IScanResproService resproservice, ISubPagesHandling subPagesHandling)
        {
            _mainForm = frm;
            _subPagesHandling = subPagesHandling;
            _resproService = resproservice;
            
            // used to call into this object from the securties check that has no outer reference to forms
            _MethodEditorPresenter = this;
            _presenterMediator.OnDualADCChanged += DualADCChanged;

            _subPagesHandling.RefreshAll();
            _mainForm.SaveMenuEnabled = true;

            _origWindowTitle = frm.PageTitle;

            // An empty scan file name becomes the Untitled resource text, so the title reads
            // "<original title> - Untitled".
            _currentFilePath = resproservice.ScanFileName == string.Empty ? Resources.Untitled : resproservice.ScanFileName;
            SetTitle();            

            // This is a static setting, so each new presenter replaces the filter handler that the
            // method browser uses.
            MethodBrowser_Folders.FilterHandler = new MethodFilterHandler();
        }

        #endregion Constructor

        #region Public Properties

        // cAUTION - only implemented when calling into the methodeditor from securities check
        public ISubPagesHandling SubPagesHandling
        {
            get { return _subPagesHandling; }
        }

        #endregion Public Properties

        /// <summary>
        /// Does nothing outside imaging mode. When setMicroScopeMode is true, the
        /// transmission/reflection and zoom settings are applied before the scan command. A failure
        /// to create the microscope object propagates from here to the caller, because only
        /// SetMicroscopeMode catches it.
        /// </summary>
        private void SetMicroscopeScanMode(MicroscopeScanMode mode, bool setMicroScopeMode = false)
        {
            if (CmdLineParser.ImagingMode)
            {
                // for sitbility use visir calibration optics variables to set Microscope mode
                if (setMicroScopeMode)
                {
                    SetMicroscopeMode();
                }
                MakeMicroscopeObject();

                if (_garreNo != null)
                {
                    // Any value without its own case falls back to StopScan.
                    switch (mode)
                    {
                        case MicroscopeScanMode.StopScan:
                            _garreNo.StopScan();
                            break;
                        case MicroscopeScanMode.SetupScan:
                            _garreNo.Scan(2);
                            break;
                        case MicroscopeScanMode.Background:
                            _garreNo.Scan(1);
                            break;
                        case MicroscopeScanMode.Scan:
                            _garreNo.Scan(0);
                            break;
                        default:
                            _garreNo.StopScan();
                            break;
                    }
                }
            }
        }

        ///<summary>
        /// VisIR modification, hardware specific call is needed in order to work quickly
        /// the information is also stored in the CalibrationData so it can be retrieved
        ///</summary>
        private void SetMicroscopeMode()
        {
            if (CmdLineParser.ImagingMode)
            {
                try
                {
                    MakeMicroscopeObject();
                    ICalibrationData calibrationData = new CalibrationData();
                    VisIrCalibrationOptics visIRCalibrationOptics = calibrationData.ReadCalibrationOptics();

                    if (_garreNo != null)
                    {
                        if(visIRCalibrationOptics.Mode.Equals(Resources.OpticsModeTransmission, StringComparison.OrdinalIgnoreCase))
                        {
                            _garreNo.TR_Mode = 0;
                        }
                        else
                        {
                            _garreNo.TR_Mode = 1;
                        }
                        if (visIRCalibrationOptics.HighMagnification.Equals(Resources.HiMagOn, StringComparison.OrdinalIgnoreCase))
                        {
                            _garreNo.IRArrayZoom = 1;
                        }
                        else
                        {
                            _garreNo.IRArrayZoom = 0;
                        }
                    }
                }
                catch (Exception ex)
                {
                    _logger.FatalException("MethodEditorPresenter.SetMicroscopeMode() failed", ex);
                }
            }
        }

        /// <summary>
        /// The cache field is assigned only after Initialize succeeds, so a failed creation or
        /// initialisation is retried on the next call instead of leaving a half-initialised object
        /// behind. Exceptions are logged and rethrown.
        /// </summary>
        private interop.garreno.Microscope600 MakeMicroscopeObject()
        {
            interop.garreno.Microscope600 microscope600 = null;

            try
            {
                if (_garreNo == null)
                {
                    var umaType = Type.GetTypeFromCLSID(new Guid("7831F4B3-87E7-11D4-ACB7-00105A99DD20"));
                    var created = (interop.garreno.Microscope600)Activator.CreateInstance(umaType);
                    created.Initialize();
                    _garreNo = created;
                }

                microscope600 = _garreNo;
            }
            catch (Exception ex)
            {
                _logger.ErrorException("MakeMicroscopeObject() unable to create microscope object", ex);
                throw;
            }

            return microscope600;
        }

        public string CaptionText
        {
            get { return _caption; }
            set { _caption = value; }
        }

        public string CurrentFilePath
        {
            get { return _currentFilePath; }
        }

        /// <summary>
        /// Sub-page edits are pushed into the service before the form closes and the service saves,
        /// so the saved method includes the latest control values.
        /// </summary>
        public void OnOKPressed()
        {
            FormsLeave();
            _mainForm.Close();      // Main form will call back to Close on this class
            _resproService.Save();
        }

        private void FormsLeave()
        {
            _subPagesHandling.FormsLeave();
        }

        public void OnBackGroundPressed()
        {
            if (CmdLineParser.ImagingMode)
            {
                // Setting the background name to "None" drops any earlier background, so the new
                // collection does not reuse it.
                _resproService.BackgroundFileName = "None";      // disable a previous bkg  
            }
            SetMicroscopeScanMode(MicroscopeScanMode.Background, true);

            OnOKPressed();
            _resproService.CollectBackGround();
        }

        public void OnScanPressed()
        {
            SetMicroscopeScanMode(MicroscopeScanMode.Scan, true);
            
            OnOKPressed();
            _resproService.CollectScan(false);
        }

        private string DisplayScanBkgMismatch(string label, string scanValue, string backgroundValue)
        {
            return string.Format("{0}={1} - not equal to - background {0}={2}" ,label, scanValue, backgroundValue);
        }

        /// <summary>
        /// Requires resolution, UDR and zero-filling factor to be equal in the scan and the
        /// background. On a mismatch the message lists only the differing values; for example, UDR
        /// "2" against "4" adds "UDR=2 - not equal to - background UDR=4". The form is then closed
        /// before false is returned.
        /// </summary>
        private bool VerifyScanAndBkgMatch()
        {
            bool verified = ((_resproService.Resolution == _resproService.BackgroundRes)
                           &&(_resproService.UDR == _resproService.BackgroundUdr)
                           &&(_resproService.ZeroFillingFactor == _resproService.BackgroundZff));

            if (verified == false)
            {
                var sb = new StringBuilder("\n\nMismatched Parameters:\n\n");
                
                if(_resproService.UDR != _resproService.BackgroundUdr)
                {
                    sb.AppendLine(DisplayScanBkgMismatch("UDR", _resproService.UDR, _resproService.BackgroundUdr));
                }
                if(_resproService.Resolution != _resproService.BackgroundRes)
                {
                    sb.AppendLine(DisplayScanBkgMismatch("Resolution", _resproService.Resolution, _resproService.BackgroundRes));
                }
                if(_resproService.ZeroFillingFactor != _resproService.BackgroundZff)
                {
                    sb.AppendLine(DisplayScanBkgMismatch("Zero Filling Factor", _resproService.ZeroFillingFactor, _resproService.BackgroundZff));
                }

                MessageBox.Show(Resources.MethodEditorPresenter_Err_ScanAndBkgMismatch + sb,
                                Resources.MethodEditorPresenter_ScanFileErrorHeader,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                _mainForm.Close();
            }

            return verified;
        }

        /// <summary>
        /// Does nothing but show an error unless the background file, with its id removed from the
        /// name, exists on disk. In normal mode the user must pick a result file; cancelling only
        /// saves and closes, with no scan. After verification, the window is minimised while the
        /// blocking scan runs and the picked file is loaded on success. Mosaic mode skips the file
        /// choice, closes the form and then collects without that flag.
        /// </summary>
        public void OnImagingScanPressed(bool mosaicMode = false)
        {
            if(File.Exists(_resproService.RemoveIdFromFileName(_resproService.BackgroundFileName)))
            {
                if (!mosaicMode)
                {
                    // check their Discovery file name has been chosen
                    if (PickSaveScanFileName())
                    {
                        SetMicroscopeScanMode(MicroscopeScanMode.Scan, true);
                        FormsLeave();
                        _resproService.Save();

                        if (VerifyScanAndBkgMatch())
                        {
                            _mainForm.Minimise();                            
                            
                            if(_resproService.CollectScan(true))
                            {
                                // if Scan was successful, load Stingray result file into Discovery SW
                                OpenPickedScanFileName();
                            }
                            else
                            {
                                // The object is created only for what its constructor does and is
                                // not kept.
                                new CloseByAppName("Lancer Control");
                            }

                        }

                        // Runs whether or not verification or the scan succeeded, so the
                        // microscope is always stopped before the form closes.
                        SetMicroscopeScanMode(MicroscopeScanMode.StopScan);
                        _mainForm.Close();
                    }
                    else
                    {
                        OnOKPressed();
                    }
                }
                else
                {
                    SetMicroscopeScanMode(MicroscopeScanMode.Scan, true);
                    FormsLeave();
                    _resproService.Save();

                    if (VerifyScanAndBkgMatch())
                    {
                        _mainForm.Close();
                        // if Scan was successful, load Stingray result file into Discovery SW
                        _resproService.CollectScan(false);
                    }
                    else
                    {
                        _mainForm.Close();
                    }
                }
            }
            else
            {
                MessageBox.Show(Resources.MethodEditorPresenter_NoBackgroundFile, Resources.MethodEditorPresenter_ScanFileErrorHeader,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void OnSignalMonitorOrLiveFpaPressed()
        {
            if (CmdLineParser.ImagingMode)
            {
                SetMicroscopeScanMode(MicroscopeScanMode.SetupScan, true);
            }

            OnOKPressed();
            _resproService.CollectSetupScan();
        }

        public void OnMicrosopePressed()
        {
            OnOKPressed();
            _resproService.CollectSetupScope();
        }

        public bool FindCenterburst()
        {
            return _resproService.FindCenterburst();
        }

        public bool LoadCenterBurstMethod(string filename)
        {
            return _resproService.LoadCenterBurstMethod(filename);
        }

        /// <summary>
        /// Puts the current method path back into the service's ScanFileName.
        /// </summary>
        public void ResetScanPathAfterFindCenterburst()
        {
            _resproService.ScanFileName = _currentFilePath;
        }

        /// <summary>
        /// Path and title change only after the load, the imaging fixed parameters and the page
        /// refresh all succeed. An exception is logged and swallowed, and the previous path and
        /// title stay as they were.
        /// </summary>
        public void LoadCLMMethod(string selectedFile)
        {
            try
            {
                _resproService.LoadMethod(selectedFile);
                if (CmdLineParser.ImagingMode)
                {
                    _resproService.SetImagingFixedParameters(typeof(ImagingFixedParameters), _resproService);
                }
                _subPagesHandling.RefreshAll();
                _currentFilePath = selectedFile;
                SetTitle();
            }
            catch (Exception e)
            {
                _logger.ErrorException("MethodEditorPresenter.LoadCLMMethod(): Unable to load CLM", e);
            }
        }

        // used by normal user to load current default method
        public void LoadDefaultCLM()
        {
            IVerifyUser verifyUser = new VerifyUser();
            string selectedFile = verifyUser.GetDefaultMethodName();
            var resolutionsFolder = DataDirectories.ResolutionsFolder;
            string filePath = resolutionsFolder + "\\" + selectedFile;
            LoadCLMMethod(filePath);
        }

        private void SetTitle()
        {
           _mainForm.PageTitle = _origWindowTitle + " - " + CurrentFilePath;
        }

        public void LoadMethod()
        {
            var openFileDialog = new OpenFileDialog
                                     {
                                         Title = Resources.OpenMethodDialogTitle,
                                         InitialDirectory = DataDirectories.GetResolutionExperimentDirectory(),
                                         Filter = @"Method files (*.clm)|*.clm",
                                         FilterIndex = 1,
                                         RestoreDirectory = true
                                     };
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // FullName turns the dialog's selection into an absolute path before it becomes
                // _currentFilePath.
                var selectedFile = new FileInfo(openFileDialog.FileName);
                LoadCLMMethod(selectedFile.FullName);
            }
        }

        /// <summary>
        /// Resets the service's method, refreshes every sub-page and marks the file as Untitled, so
        /// a later DoSave goes through Save As unless a file with that name exists.
        /// </summary>
        public void CreateNewMethod()
        {
            _resproService.InitializeMethod();
            _subPagesHandling.RefreshAll();
            _currentFilePath = Resources.Untitled;
            SetTitle();
        }

        public void Minimise()
        {
            _mainForm.Minimise();
        }

        public void UndoMinimise()
        {
            _mainForm.UndoMinimise();
        }

        public void SaveToResPro()
        {
            _resproService.SaveToResPro();
        }

        /// <summary>
        /// Stores the chosen path in the service's result-file property only when the user clicks
        /// OK. Cancelling returns false and leaves the earlier name in place.
        /// </summary>
        public bool PickSaveScanFileName()
        {
            bool SaveSuccessful = false;
            var fileDialog = new SaveFileDialog
            {
                Title = Resources.ScanSaveAsDialogTitle,
                InitialDirectory = DataDirectories.GetResolutionExperimentDirectory(),
                FileName = "",
                Filter = @"Spectral Document (*.bsp)|*.bsp",
                FilterIndex = 1,
                RestoreDirectory = true,
                DefaultExt = "bsp"
            };

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                _resproService.StingrayFileName = fileDialog.FileName;
                SaveSuccessful = true;
            }

            return SaveSuccessful;
        }

        /// <summary>
        /// Loads the result file that PickSaveScanFileName stored. On failure the window is
        /// restored first, because OnImagingScanPressed minimised it, and the error is then shown
        /// and logged.
        /// </summary>
        private void OpenPickedScanFileName()
        {
            string file = _resproService.StingrayFileName;
            try
            {
                _logger.Info(string.Format("LoadBspFileToResPro - Loading Saved File: {0}", file));
                _resproService.LoadBspFileToResPro(file);
            }
            catch (Exception e)
            {
                _mainForm.UndoMinimise();
                MessageBox.Show(Resources.MethodEditorPresenter_Err_FailedToLoadScanFile + Environment.NewLine + file,
                    Resources.MethodEditorPresenter_ScanFileErrorHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _logger.ErrorException(Resources.MethodEditorPresenter_Err_FailedToLoadScanFile + Environment.NewLine + file, e);
            }
        }

        /// <summary>
        /// SetTitle reads _currentFilePath, which CreateCLMFile updates only when the write
        /// succeeds, so a failed write leaves the old title.
        /// </summary>
        public void DoSaveAs()
        {
            var saveFileDialog = new SaveFileDialog
                                     {
                                         Title = Resources.MethodSaveAsDialogTitle,
                                         InitialDirectory = DataDirectories.GetResolutionExperimentDirectory(),
                                         FileName = "",
                                         Filter = @"Method files (*.clm)|*.clm",
                                         FilterIndex = 1,
                                         RestoreDirectory = true,
                                         DefaultExt = "clm"
                                     };

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                CreateCLMFile(saveFileDialog.FileName);
                _mainForm.SaveMenuEnabled = true;
                SetTitle();
            }
        }

        internal void ChangeSelectedPage(int num)
        {
            _mainForm.ChangeSelectedPage(num);
        }

        /// <summary>
        /// Before writing, sub-page edits are pushed into the service and saved, so the file
        /// matches the editor. The current path and title change only after a successful write; any
        /// failure is shown to the user and not rethrown.
        /// </summary>
        private void CreateCLMFile(string filename)
        {
            string backup = null;
            try
            {
                // An existing file is copied aside and deleted before the method file is written;
                // if writing then fails the old file is put back.
                if (File.Exists(filename))
                {
                    var tmp = Path.GetTempFileName();
                    File.Copy(filename, tmp, true);
                    backup = tmp;
                    File.Delete(filename);
                }
                FormsLeave();
                _resproService.Save();
                _resproService.CreateCLMFile(filename);
                _currentFilePath = filename;
                if (backup != null)
                {
                    File.Delete(backup);
                }
            }
            catch (Exception ex)
            {
                if (backup != null && File.Exists(backup))
                {
                    // Overwrites whatever partial file the failed write left, then removes the
                    // temporary copy.
                    File.Copy(backup, filename, true);
                    File.Delete(backup);
                }
                MessageBox.Show(ex.Message, Resources.MethodEditorPresenter_SaveClmFileError, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Overwrites the current file when it exists on disk. Otherwise, for example for Untitled
        /// or a file deleted since it was loaded, it falls back to Save As.
        /// </summary>
        public void DoSave()
        {
            if (File.Exists(_currentFilePath))
            {
                CreateCLMFile(_currentFilePath);
            }
            else
            {
                DoSaveAs();
            }
        }

        /// <summary>
        /// An empty or null id uses the help id of the currently docked page. Any other text is
        /// parsed as UInt32, which throws for text that is not numeric.
        /// </summary>
        public void ShowHelp(string helpId)
        {
            ITalkToRespro respro = TalkToResProFactory.talkToResPro;
            respro.ShowApplicationHelp(string.IsNullOrEmpty(helpId) 
                ? _subPagesHandling.CurrentDockedPage.HelpId 
                : UInt32.Parse(helpId));            
        }

        /// <summary>
        /// Called back by the main form when it closes, as the note in OnOKPressed says.
        /// </summary>
        public void Close()
        {
            _subPagesHandling.Close();
        }

        public void RefreshMethodList()
        {
            _mainForm.RefreshMethodList();
        }

        /// <summary>
        /// Disables the background button while dual ADC is enabled.
        /// </summary>
        /// <param name="enabled">True when dual ADC is enabled.</param>
        private void DualADCChanged(bool enabled)
        {
            _mainForm.BackGroundEnabled = !enabled;
        }
    }
}
