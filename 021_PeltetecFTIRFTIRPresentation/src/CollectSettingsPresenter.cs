/*
 * Connects the collection-settings page of the method editor to the scan service and, for imaging,
 * to the mosaic parameters object. FormLeave copies the view's choices into the scan service and
 * the mosaic parameters. Refresh copies them back from those stores into the view, so the two
 * methods mirror each other's fields and conventions. Speeds, UdRs, ElectronicFilters and the
 * Update methods build the choice lists the view offers; their results depend on the instrument
 * checks in verifyUser, the fitted hardware, imaging mode and the FPAsize field that Speeds sets.
 * A presenter mediator shares the initial delay, symmetry and dual-ADC state with other pages.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Interop.VORTEXHARDWARELib;
using NLog;
using Peltetec.FTIR.AccessoryRecognition;
using Peltetec.FTIR.ApplicationDirectories;
using Peltetec.FTIR.Common.MethodEditorInterfaces;
using Peltetec.FTIR.ResproInterfaces;
using Peltetec.FTIR.TalkToResPro;
using Peltetec.FTIRPresentation.CommonLib;
using IHardwareConfig = Interop.VORTEXHARDWARELib.IHardwareConfig;
using HardwareConfig = Interop.VORTEXHARDWARELib.HardwareConfigClass;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

namespace Peltetec.FTIR.FTIRPresentation
{
    /// <summary>
    /// Acts as the presenter for the collect page: it reads and writes the view, the scan service
    /// and the mosaic parameters, and answers the view's requests for choice lists.
    /// </summary>
    public class CollectSettingsPresenter : MethodEditorPresenterBase , IMakePageSummary, IUpdateSummaryPageHtml
    {
        /// <summary>
        /// Passed unchanged to the scan service on every FormLeave; the view never overrides it.
        /// </summary>
        private const double TimeBeforeTriggerOut = 1.0;
        private readonly ICollectSettingsView _collectSettingView;
        private readonly IScanResproService _scanResproService;
        private readonly StingrayParameters _stingrayParameters;
        /// <summary>
        /// Errors are logged under the "MethodEditor" logger name, so they share a log target with
        /// the rest of the editor.
        /// </summary>
        private readonly NLog.Logger logger = LogManager.GetLogger("MethodEditor");
        private readonly PresenterMediator _presenterMediator = PresenterMediator.Create();
        /// <summary>
        /// Read by Speeds, UdRs and Refresh to learn whether dual-ADC hardware is fitted.
        /// </summary>
        private readonly ICurrentlyInstalledHardware _currentHardware = CurrentlyInstalledHardware.GetCurrentlyInstalledHardware();
        /// <summary>
        /// May be null because the constructor parameter defaults to null; Speeds then falls back
        /// to a size of 32.
        /// </summary>
        private readonly LancerFpaConfig _lancerFpaConfig;
        /// <summary>
        /// Set only inside Speeds in imaging mode; UdRs reads it, so Speeds must run first or UdRs
        /// sees 0, which lands in the smallest size branch.
        /// </summary>
        private int FPAsize;

        public CollectSettingsPresenter(ICollectSettingsView form, IScanResproService resproservice, IMethodSubPageView allForms, StingrayParameters stingrayParameters, LancerFpaConfig lancerFpaConfig = null)
            : base(allForms)
        {
            _collectSettingView = form;
            _scanResproService = resproservice;

            // Subscribes to the mediator so that delay changes made elsewhere are written into
            // this view.
            _presenterMediator.OnInitialDelayChanged +=
                new ChangeDelegate<double>(SetInitialDelayInView);

            _stingrayParameters = stingrayParameters;
            _lancerFpaConfig = lancerFpaConfig;
        }

        /// <summary>
        /// Writes the page's state into the scan service when the page is left; it mirrors Refresh,
        /// so a field added here normally needs adding there too.
        /// </summary>
        public override void FormLeave()
        {
            // Runs first so that, in mosaic mode, the user must pick a usable dataset directory
            // before any value is stored.
            VerifyDataSetDirectory();

            // In imaging view the filter, sensitivity, symmetry, delay, signal path and triggers
            // are forced to fixed values, whatever the view shows.
            if (_collectSettingView.ImagingView)
            {
                _scanResproService.FilterChoice = "NONE";
                _scanResproService.Sensitivity = "1";
                _scanResproService.Symmetric = false;
                _scanResproService.InitialDelay = 0.0;
                _scanResproService.SignalPath = "AUTO";
                _scanResproService.TriggeredIn = false;
                _scanResproService.TriggeredOut = false;
            }
            else
            {
                _scanResproService.FilterChoice = _collectSettingView.Filter;
                _scanResproService.Sensitivity = _collectSettingView.sensitivity;
                _scanResproService.Symmetric = _collectSettingView.Symmetric;
                _scanResproService.InitialDelay = _collectSettingView.DelayBeforeCollect;
                _scanResproService.SignalPath = _collectSettingView.SignalPath;
                // Trigger flags come from helpers that yield false on any non-IsVortex instrument,
                // even if the view's boxes are ticked.
                _scanResproService.TriggeredIn = GetTriggeredIn();
                _scanResproService.TriggeredOut = GetTriggerOut();
            }

            _scanResproService.Speed = _collectSettingView.Speed;
            _scanResproService.UDR = _collectSettingView.UDR;
            // The view holds this as a decimal and the service as a double, so it is converted
            // here and back again in Refresh.
            _scanResproService.ELWN = Convert.ToDouble(_collectSettingView.ELWN);
            _scanResproService.ButtonStart = _collectSettingView.ButtonStart;
            _scanResproService.TimeBeforeTriggerOut = TimeBeforeTriggerOut;
            _scanResproService.DualADCEnabled = GetDualAdcEnabled();

            if (_collectSettingView.ImagingView)
            {
                _stingrayParameters.TilesX = _collectSettingView.Xtiles;
                _stingrayParameters.TilesY = _collectSettingView.Ytiles;
                _stingrayParameters.MosaicFilesX = _collectSettingView.Xfiles;
                _stingrayParameters.MosaicFilesY = _collectSettingView.Yfiles;
                // Turns the chosen directory into directory plus leaf name, e.g. C:\Data\Run1
                // becomes C:\Data\Run1\Run1; Refresh strips it back off.
                _stingrayParameters.MosaicDatasetFullPath = ConvertPathToMosaicFullPath(_collectSettingView.DataSetFilePath);
                _stingrayParameters.SelectMosaicMode = _collectSettingView.MosaicMode;
                _stingrayParameters.PixelAggregationSize = _collectSettingView.PixelAggregationSize;
                // Pushes all the values set above in one call, so it must come after every
                // assignment to _stingrayParameters.
                _stingrayParameters.SetParameters();
            }

            // "0" stands for gain ranging off; Refresh reads "0" back as an unchecked box, so the
            // unchecked state is never stored any other way.
            _scanResproService.GainRangeRadius = _collectSettingView.EnableGainRangingChecked ? _collectSettingView.GainRangingRadius : "0";
        }

        /// <summary>
        /// Opens a folder picker that starts at the current dataset path if it exists, otherwise at
        /// the resolution experiment directory if that exists. The view's path changes only when
        /// the user presses OK.
        /// </summary>
        public void SelectDatasetDirectory()
        {
            var selectPathDlg = new FolderBrowserDialog { ShowNewFolderButton = true, Description = "Select Mosaic Dataset Directory Name" };

            if (_collectSettingView.DataSetFilePath.Trim() != string.Empty && Directory.Exists(_collectSettingView.DataSetFilePath.Trim()))
            {
                selectPathDlg.SelectedPath = _collectSettingView.DataSetFilePath.Trim();
            }
            else if (Directory.Exists(DataDirectories.GetResolutionExperimentDirectory()))
            {
                selectPathDlg.SelectedPath = DataDirectories.GetResolutionExperimentDirectory();
            }

            if (selectPathDlg.ShowDialog() == DialogResult.OK)
            {
                _collectSettingView.DataSetFilePath = selectPathDlg.SelectedPath;
            }
        }

        /// <summary>
        /// Does nothing outside mosaic mode. Otherwise it keeps showing the folder picker until the
        /// path passes every check. Cancelling leaves the path unchanged, so the same error shows
        /// again and the loop goes on.
        /// </summary>
        public void VerifyDataSetDirectory()
        {
            if (!_collectSettingView.MosaicMode)
            {
                return;
            }

            while (!VerifyDataSetDirectoryOneTime())
            {
                SelectDatasetDirectory();
            }
        }

        /// <summary>
        /// Reports the first failed check in a message box and returns false: an empty path, a
        /// missing directory, or a directory that already holds .drd files. A path of spaces counts
        /// as empty because it is trimmed first.
        /// </summary>
        private bool VerifyDataSetDirectoryOneTime()
        {
            string dataSetDirName = _collectSettingView.DataSetFilePath.Trim();
            string errorCaption = Properties.Resources.MosaicDataSetPath_ErrorCaption;
            if (dataSetDirName == "")
            {
                MessageBox.Show(Properties.Resources.MosaicDataSetPath_ErrorPathEmpty,
                                errorCaption,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return false;
            }

            if (!Directory.Exists(dataSetDirName))
            {
                MessageBox.Show(Properties.Resources.MosaicDataSetPath_ErrorPathInvalid,
                                errorCaption,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);

                return false;
            }

            // Always true at this point, since a missing directory has already returned false
            // above.
            if (Directory.Exists(dataSetDirName))
            {
                var existingDrdDataFiles = Directory.GetFiles(dataSetDirName, "*.drd");
                if (existingDrdDataFiles.Any())
                {
                    MessageBox.Show(Properties.Resources.MosaicDataSetPath_ErrorPathHasExistingData,
                                    errorCaption,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    return false;
                }
            }

            return true;
        }

        private bool GetTriggerOut()
        {
            // Only IsVortex instruments can use triggers; every other instrument reports false.
            return verifyUser.IsVortex && _collectSettingView.TriggerOut;
        }

        private bool GetTriggeredIn()
        {
            return verifyUser.IsVortex && _collectSettingView.TriggerIn;
        }

        /// <summary>
        /// Returns the string form the scan service stores, "YES" or "NO"; SetDualAdc compares
        /// against "YES" when reading it back.
        /// </summary>
        public string GetDualAdcEnabled()
        {
            var DualAdcEnabled = "NO";
            if ((verifyUser.IsVortex) && (_collectSettingView.DualADCEnabled))
            {
                DualAdcEnabled = "YES";
                
            }
            return DualAdcEnabled;
        }

        public override uint HelpId
        {
            get
            {
                return FTIRConsts.HelpId.CollectPage;
            }
        }

        /// <summary>
        /// Loads the stored settings into the view, the reverse of FormLeave. It also sets which
        /// controls are visible for the current instrument.
        /// </summary>
        public override void Refresh()
        {
            _collectSettingView.Speed = _scanResproService.Speed;
            _collectSettingView.UDR = _scanResproService.UDR;
            _collectSettingView.ELWNVisible = !verifyUser.IsVortex;
            _collectSettingView.ELWN = Convert.ToDecimal(_scanResproService.ELWN);
            _collectSettingView.ButtonStart = _scanResproService.ButtonStart;
            // The dual-ADC option is offered only when the hardware reports it fitted and the
            // instrument is IsVortex.
            _collectSettingView.DualADCFitted = _currentHardware.DualAdcFitted && verifyUser.IsVortex;

            // Any radius other than "0" means gain ranging is on, and only then is the radius
            // copied into the view.
            if (_scanResproService.GainRangeRadius == "0")
            {
                _collectSettingView.EnableGainRangingChecked = false;
            }
            else
            {
                _collectSettingView.EnableGainRangingChecked = true;
                _collectSettingView.GainRangingRadius = _scanResproService.GainRangeRadius;
            }
            
            // Also tells the mediator about the dual-ADC state, so other pages update whenever
            // this page refreshes.
            SetDualAdc();

            if (_collectSettingView.ImagingView)
            {
                // Reloads the mosaic parameters from their store before they are read, mirroring
                // SetParameters in FormLeave.
                _stingrayParameters.GetParameters();
                
                _collectSettingView.DataSetFilePath = ConvertMosaicFullPathToPath(_stingrayParameters.MosaicDatasetFullPath);
                _collectSettingView.MosaicMode = _stingrayParameters.SelectMosaicMode;
                _collectSettingView.PixelAggregationSize = _stingrayParameters.PixelAggregationSize;
                _collectSettingView.Xtiles = _stingrayParameters.TilesX;
                _collectSettingView.Ytiles = _stingrayParameters.TilesY;
                _collectSettingView.Xfiles = _stingrayParameters.MosaicFilesX;
                _collectSettingView.Yfiles = _stingrayParameters.MosaicFilesY;
                // Imaging view shows the same fixed values that FormLeave writes and hides both
                // trigger boxes.
                _collectSettingView.Filter = "NONE";
                _collectSettingView.sensitivity = "1";
                _collectSettingView.Symmetric = false;
                _collectSettingView.DelayBeforeCollect = 0.0;
                _collectSettingView.SignalPath = "AUTO";
                _collectSettingView.TriggerIn = false;
                _collectSettingView.TriggerOut = false;
                _collectSettingView.TriggerInVisible = false;
                _collectSettingView.TriggerOutVisible = false;
            }
            else
            {
                _collectSettingView.Filter = _scanResproService.FilterChoice;
                _collectSettingView.sensitivity = _scanResproService.Sensitivity;
                _collectSettingView.Symmetric = _scanResproService.Symmetric;
                _collectSettingView.DelayBeforeCollect = _scanResproService.InitialDelay;
                _collectSettingView.SignalPath = _scanResproService.SignalPath;
                SetTriggeredIn();
                SetTriggerOut();
            }
        }

        /// <summary>
        /// Appends the path's own last segment (extension removed) to the path. If Path throws, it
        /// logs and returns an empty string.
        /// </summary>
        private string ConvertPathToMosaicFullPath(string path)
        {
            var retVal = "";
            try
            {
                retVal = path + "\\" + Path.GetFileNameWithoutExtension(path);
            }
            catch(Exception e)
            {
                logger.ErrorException(String.Format("ConvertPathToMosaicFullPath: bad path name {0}", path), e);
            }
            return retVal;
        }

        /// <summary>
        /// Inverse of ConvertPathToMosaicFullPath: it keeps only the directory part. An empty
        /// input, or a Path error, gives an empty string.
        /// </summary>
        private string ConvertMosaicFullPathToPath(string fullPath)
        {
            var retVal = "";
            if (fullPath != string.Empty)
            {
                try
                {
                    retVal = Path.GetDirectoryName(fullPath);
                }
                catch (Exception e)
                {
                    logger.ErrorException(String.Format("ConvertMosaicFullPathToPath: bad path name {0}", fullPath), e);
                }
            }
            return retVal;
        }

        /// <summary>
        /// On IsVortex instruments the stored flag is shown; on others the box is only hidden, and
        /// its checked state is left as it was.
        /// </summary>
        private void SetTriggerOut()
        {
            if (verifyUser.IsVortex)
            {
                _collectSettingView.TriggerOut = _scanResproService.TriggeredOut;
            }
            else
            {
                _collectSettingView.TriggerOutVisible = false;
            }
        }

        private void SetTriggeredIn()
        {
            if (verifyUser.IsVortex)
            {
                _collectSettingView.TriggerIn = _scanResproService.TriggeredIn;
            }
            else
            {
                _collectSettingView.TriggerInVisible = false;
            }
        }

        /// <summary>
        /// Forces the view off on non-IsVortex instruments, then always announces the resulting
        /// state through DualAdcHasChanged.
        /// </summary>
        private void SetDualAdc()
        {
            if (verifyUser.IsVortex)
            {
                _collectSettingView.DualADCEnabled = (_scanResproService.DualADCEnabled == "YES");
            }
            else
            {
                _collectSettingView.DualADCEnabled = false;
            }
            DualAdcHasChanged(_collectSettingView.DualADCEnabled);
        }

        /// <summary>
        /// Builds the speed list and default index. Outside imaging mode the list depends on
        /// instrument type and dual-ADC hardware. In imaging mode it depends on the camera pixel
        /// width, which is also stored in FPAsize for UdRs.
        /// </summary>
        public void Speeds(out string[] applicationChoices, out int defaultIndex)
        {
            if (!CmdLineParser.ImagingMode)
            {
                if (verifyUser.Is60 || verifyUser.Is40)
                {
                    applicationChoices = new[] { ("5KHZ"), ("10KHZ"), ("20KHZ") };
                    defaultIndex = 0; // ("5KHZ");
                    return;
                }
                if (verifyUser.IsVortex)
                {
                    // Index 3 is "12.5KHZ" in the full IsVortex lists built below.
                    defaultIndex = 3;
                    try
                    {
                        // If the hardware query throws, the error is ignored and the shorter list
                        // without the three fastest speeds is used.
                        if (_currentHardware.DualAdcFitted)
                        {
                            applicationChoices = new[] { ("1.25KHZ"), ("2.5KHZ"), ("5KHZ"), ("12.5KHZ"), ("25KHZ"), ("37.5KHZ"), ("75KHZ"), ("100KHZ"), ("150KHZ") };
                            // Is600Series instruments lose the slowest entry, so each later entry
                            // moves down one place.
                            if (verifyUser.Is600Series)
                            {
                                applicationChoices=RemoveThisSpeed("1.25KHZ", applicationChoices);
                            }
                            return;
                        }
                    }
                    catch (Exception)
                    {
                    }

                    applicationChoices = new[] { ("1.25KHZ"), ("2.5KHZ"), ("5KHZ"), ("12.5KHZ"), ("25KHZ"), ("37.5KHZ"), ("75KHZ") };
                    if (verifyUser.Is600Series)
                    {
                        applicationChoices = RemoveThisSpeed("1.25KHZ", applicationChoices);
                    }
                    return;
                }
                applicationChoices = new[] { ("2.5KHZ"), ("5KHZ"), ("10KHZ"), ("20KHZ"), ("40KHZ") };
                defaultIndex = 1; //("5KHZ")
                return;
            }

            var fpaHwCfg = new CloseByAppName("Lancer Control");
            try
            {
                // A null config throws here and is caught, so a missing config counts as a width
                // of 32.
                FPAsize = _lancerFpaConfig.IntFpaCameraPixelsX;
            }
            catch (Exception)
            {
                FPAsize = 32;
            }

            // Wider cameras get fewer and slower choices: up to 32, up to 64, then anything
            // larger.
            if (FPAsize <= 32)
            {
                if (verifyUser.Is60 || verifyUser.Is40)
                {
                    applicationChoices = new[] { ("5KHZ") };
                    defaultIndex = 0;//("5KHZ");
                    return;
                }
                if (verifyUser.IsVortex)
                {
                    applicationChoices = new[] { ("2.5KHZ"), ("5KHZ"), ("12.5KHZ"), ("25KHZ") };
                    defaultIndex = 1;//("5KHZ");
                    return;
                }
                applicationChoices = new[] { ("2.5KHZ"), ("5KHZ") };
                defaultIndex = 1; //("5KHZ");
                return;

            }
            if (FPAsize <= 64)
            {
                if (verifyUser.IsVortex)
                {
                    applicationChoices = new[] { ("2.5KHZ"), ("5KHZ") };
                    defaultIndex = 1;//("5KHZ");
                    return;

                }
                applicationChoices = new[] { ("2.5KHZ") };
                defaultIndex = 0;//("2.5KHZ");
                return;

            }
            applicationChoices = new[] { ("2.5KHZ"), ("5KHZ") };
            defaultIndex = 1;//("5KHZ");
        }
        /// <summary>
        /// Returns a new array without the first match of speedToRemove, e.g. removing "1.25KHZ"
        /// from a seven-entry list leaves six. A null or empty name returns the same array
        /// unchanged.
        /// </summary>
        private static string[] RemoveThisSpeed(string speedToRemove, string[] choices)
        {
            if (speedToRemove == null || speedToRemove.Equals(""))
            {
                return choices;
            }
            var templist = new List<string>();
            templist.AddRange(choices);
            templist.Remove(speedToRemove);
            return templist.GetRange(0, templist.Count).ToArray();
        }
        /// <summary>
        /// Builds the UDR choices. Outside imaging mode they depend on the instrument and dual-ADC
        /// state. In imaging mode they depend on the current speed and the FPAsize set by Speeds.
        /// </summary>
        public void UdRs(out string[] applicationChoices, out int defaultIndex)
        {
            if (!CmdLineParser.ImagingMode)
            {
                if (verifyUser.IsVortex)
                {
                    try
                    {
                        // With dual-ADC hardware, speeds above 50 kHz (e.g. "75KHZ" parses to 75)
                        // allow only "2". A speed that won't parse is ignored and the checks below
                        // run.
                        if (_currentHardware.DualAdcFitted && double.Parse(_collectSettingView.Speed.Replace("KHZ", ""), CultureInfo.InvariantCulture) > 50)
                        {
                            applicationChoices = new[] { "2" };
                            defaultIndex = 0;
                            return;
                        }

                    }
                    catch (Exception)
                    {

                    }
                    // When dual ADC is enabled the list comes from UpdateUdRs. That method calls
                    // back here only when dual ADC is disabled, so the two cannot loop while the
                    // view's flag stays the same.
                    if (_collectSettingView.DualADCEnabled == true)
                    {
                        string[] newchoices;
                        int newdefaultIndex;
                        UpdateUdRs(out newchoices, out newdefaultIndex);
                        applicationChoices = newchoices;
                        defaultIndex = newdefaultIndex;
                        return;
                    }
                    applicationChoices = new[] { "0.25", "0.5", "1", "2", "4", "8" };
                    defaultIndex = 3;
                    return;
                }
                if (verifyUser.IsSwordSeries)
                {
                    applicationChoices = new[] { "1", "2" };
                    defaultIndex = 1;
                    return;

                }

                applicationChoices = new[] { "0.25", "0.5", "1", "2" };
                defaultIndex = 3;
                return;
            }

            // Parsed with the invariant culture after removing "KHZ"; here a parse failure is not
            // caught.
            var speed = double.Parse(_collectSettingView.Speed.Replace("KHZ", ""), CultureInfo.InvariantCulture);

            if (FPAsize <= 32)
            {
                if (verifyUser.IsVortex)
                {
                    // Faster speeds leave only larger values, e.g. width 32 at "12.5KHZ" gives {
                    // "4", "8" } with "4" selected.
                    if (speed <= 2.5)
                    {
                        applicationChoices = new[] { "1", "2", "4", "8" };
                        defaultIndex = 1;
                        return;
                    }
                    if (speed <= 5)
                    {
                        applicationChoices = new[] { "2", "4", "8" };
                        defaultIndex = 0;
                        return;
                    }
                    if (speed <= 12.5)
                    {
                        applicationChoices = new[] { "4", "8" };
                        defaultIndex = 0;
                        return;
                    }
                    applicationChoices = new[] { "8" };
                    defaultIndex = 0;
                    return;
                }

                // On non-IsVortex instruments, exactly 5 kHz allows only "2"; any other speed
                // allows "1" and "2".
                if (5.0 == speed)
                {
                    applicationChoices = new[] { "2" };
                    defaultIndex = 0;
                    return;
                }
                applicationChoices = new[] { "1", "2" };
                defaultIndex = 1;
                return;

            }
            if (FPAsize <= 64)
            {
                if (verifyUser.IsVortex)
                {
                    if (speed <= 2.5)
                    {
                        applicationChoices = new[] { "2", "4", "8" };
                        defaultIndex = 0;
                        return;
                    }
                    applicationChoices = new[] { "4", "8" };
                    defaultIndex = 0;
                    return;

                }
                applicationChoices = new[] { "2" };
                defaultIndex = 0;
                return;

            }

            if (speed <= 2.5)
            {
                applicationChoices = new[] { "4", "8" };
                defaultIndex = 0;
                return;

            }
            applicationChoices = new[] { "8" };
            defaultIndex = 0;

        }

        /// <summary>
        /// On IsVortex instruments it asks the hardware configuration object for the filters that
        /// fit the current speed and UDR. Any failure falls back to a single "NONE" entry and logs
        /// the error.
        /// </summary>
        public void ElectronicFilters(out string[] applicationChoices, out int defaultIndex)
        {
            if (verifyUser.IsVortex)
            {
                try
                {
                    var hwConfig = new HardwareConfig();
                    var filters = new Filter[100];
                    // Passed by ref: it goes in as the buffer size, 100, and comes back as the
                    // number of filters filled in, which sizes the result array.
                    uint arraysize = 100;
                    uint Defaultfilterindex = 0;
                    
                    hwConfig.GetFilterList(_collectSettingView.Speed, _collectSettingView.UDR,
                                              SCANNING_MODE.SCANNING_MODE_INTERFEROGRAM_COLLECTION, ref arraysize,
                                              ref Defaultfilterindex, filters);
                    defaultIndex = (int)Defaultfilterindex;

                    applicationChoices = new string[arraysize];
                    for (int i = 0; i < arraysize; i++)
                    {
                        applicationChoices[i] = filters[i].FilterDescription;
                    }
                }
                catch (Exception e)
                {
                    applicationChoices = new[] { "NONE" };
                    defaultIndex = 0;
                    logger.ErrorException(
                        "CollectSettingsPresenter.ElectronicFilters(): IHardwareConfig.GetFilterList failed.", e);
                }
            }
            else
            {
                if (verifyUser.IsSwordSeries)
                {
                    applicationChoices = new[] { "NONE", "1.2", "5", "10" };
                    defaultIndex = 0;
                    return;

                }
                applicationChoices = new[] { "NONE", "0.1", "1.2", "5", "30" };
                defaultIndex = 1;
            }
        }

        /// <summary>
        /// A fixed list that does not depend on the instrument; "1" is the default.
        /// </summary>
        public void Gains(out string[] applicationChoices, out int defaultIndex)
        {
            applicationChoices = new[] { "1", "1.5", "2", "3", "4", "8", "16" };
            defaultIndex = 0;
        }

        /// <summary>
        /// Builds the summary from "label|value" pairs for speed, filter, UDR, sensitivity and
        /// symmetry. The '&amp;' mnemonic markers are removed from the labels, and a speed such as
        /// "5KHZ" is shown as "5 kHz".
        /// </summary>
        public string GeneratePageSummary()
        {
            var summaryText = MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling.Summary;
            var tabId = MEGlobalConstants.PAGEID_COLLECT;
            string title = MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling[MEGlobalConstants.PAGEID_COLLECT].title;
            var parameterList = new[]
                                    {
                                        _collectSettingView.speedLabelText.Replace("&", "") + '|' + _collectSettingView.Speed.Replace("KHZ", " kHz"),
                                        _collectSettingView.filterLabelText.Replace("&", "") + '|' + _collectSettingView.Filter,
                                        _collectSettingView.UDRLabelText.Replace("&", "") + '|' + _collectSettingView.UDR,
                                        _collectSettingView.sensitivityLabelText.Replace("&", "") + '|' + _collectSettingView.sensitivity,
                                        _collectSettingView.InterferogramSymmetryLabelText.Replace("&", "") + '|' + (_collectSettingView.Symmetric ? _collectSettingView.radioSymmetricText : _collectSettingView.radioAsymmetricText)
                                    };
            return summaryText.FormatSummaryPageText(tabId, title, parameterList);
        }

        /// <summary>
        /// Ticking the box asks for confirmation. OK enables the numeric control; Cancel unticks
        /// the box. Unticking disables the numeric control at once.
        /// </summary>
        public void ElwnCheckBoxChanged(bool elwNchecked)
        {
            if (elwNchecked)
            {
                DialogResult dialogResult = MessageBox.Show(Properties.Resources.ELWNChanged, Properties.Resources.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (dialogResult == DialogResult.OK)
                {
                    _collectSettingView.ELWNEnableDisableNumericButton = true;
                }
                else
                {
                    _collectSettingView.ElwnCheckBoxChecked = false;
                }
            }
            else
            {
                _collectSettingView.ELWNEnableDisableNumericButton = false;
            }
        }

        /// <summary>
        /// Called by the mediator when another page changes the initial delay.
        /// </summary>
        private void SetInitialDelayInView(double time)
        {
            _collectSettingView.DelayBeforeCollect = time;
        }

        /// <summary>
        /// Sends this page's delay to the mediator, which passes it on to its other subscribers.
        /// </summary>
        public void OnInitialDelayChanged()
        {
            _presenterMediator.InitialDelayChanged(_collectSettingView.DelayBeforeCollect);
        }

        /// <summary>
        /// Updates the speed label, and on IsVortex instruments has the view rebuild the UDR list,
        /// because the UDR choices depend on speed.
        /// </summary>
        public void SpeedSelectedChanged()
        {
            SetSpeedlabel(_collectSettingView.Speed);
            if (verifyUser.IsVortex)
            {
                _collectSettingView.RefreshUdrs();
            }
        }
        /// <summary>
        /// Shows the converted speed with two decimals, e.g. "5KHZ" gives 5 / 15.8027 ≈ 0.32, so
        /// the label reads "0.32 cm/sec".
        /// </summary>
        private void SetSpeedlabel(string speed)
        {
            var speedinukhz = PassToDoubleUsingCultureInfo(speed);
            var forPicoSpeedlabel = speedinukhz.ToString("N2");
            _collectSettingView.SpeedCMLabel = forPicoSpeedlabel + " cm/sec";
        }

        /// <summary>
        /// Parses with the current culture. Where the decimal separator is a comma, "." becomes ","
        /// first, so "12.5KHZ" still reads as 12.5.
        /// </summary>
        static private double PassToDoubleUsingCultureInfo(string speed)
        {
            var Culture_DecimalSeparator =
                Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (Culture_DecimalSeparator.Equals(","))
            {
                  var commanum =  speed.Replace(".", ",");
                return double.Parse(commanum.Replace("KHZ", "")) /15.8027;
            }
            return (double.Parse(speed.Replace("KHZ", "")) /15.8027);
        }
        /// <summary>
        /// On IsVortex instruments the filter list is rebuilt, because GetFilterList depends on
        /// UDR. The scan range calculator is always given the new UDR.
        /// </summary>
        public void UdrChanged()
        {
            if (verifyUser.IsVortex)
            {
                _collectSettingView.RefreshFilters();
            }
            _scanResproService.usableScanRangeCalculator[ScanRangeCalculatorComponent.Udr] = _collectSettingView.UDR;
        }

        public void SymmetryChanged()
        {
            _presenterMediator.SymmetryChanged(_collectSettingView.Symmetric);
        }

        /// <summary>
        /// Sets the static mediator flag to true around the notification, so the dual-ADC change is
        /// passed on to the other pages.
        /// </summary>
        public void DualAdcHasChanged(bool changed)
        {
            PresenterMediator.enabled = true;
            PresenterMediator.enabled = true;
            _presenterMediator.DualADCChanged(changed);
            PresenterMediator.enabled = true;
        }

        /// <summary>
        /// Leaves the list null and the index -1 on non-IsVortex instruments. With dual ADC enabled
        /// it offers { "1", "2", "4", "8" } and keeps the current UDR selected if it is in that
        /// list.
        /// </summary>
        public void UpdateUdRs(out string[] udrChoices, out int defaultIndex)
        {
            defaultIndex = -1;
            udrChoices = null;
            if (verifyUser.IsVortex)
            {
   
                if (_collectSettingView.DualADCEnabled)
                {
                   
                    string selecteditemudr = _collectSettingView.UDR;
                    var newlist = new List<string>();
                    udrChoices = new[] {"1", "2", "4", "8"};

                    newlist.AddRange(udrChoices);
                    if (newlist.Contains(selecteditemudr))
                    {
                        defaultIndex = newlist.IndexOf(selecteditemudr);
                    }
                    else
                    {
                        //if it is not in the list we will chose the next value i.e from 0.25 -> 1, 0.5 -> 1
                        defaultIndex = GetDualAdcEnabledUdrSelectedItemIndex(newlist, selecteditemudr);
                    }
                    return;
                }
                // With dual ADC off, the normal UdRs list is used and the current UDR's position
                // in it becomes the index, or -1 if it is absent.
                udrChoices = GetDualAdcDisabledUdrChoices(out defaultIndex);
            }
        }

        private string[] GetDualAdcDisabledUdrChoices(out int defaultIndex)
        {
            var newlist = new List<string>();
            string[] newchoices;
            int newdefaultIndex;
            UdRs(out newchoices, out newdefaultIndex);
            var extracted = newchoices;
            newlist.AddRange(extracted);
            defaultIndex = newlist.IndexOf(_collectSettingView.UDR);
            return extracted;
        }

        /// <summary>
        /// Returns the index of "1" when the selected value is below 1, e.g. "0.25" gives 0. Any
        /// other value gives -1. Both conversions use the current culture.
        /// </summary>
        private static int GetDualAdcEnabledUdrSelectedItemIndex(List<string> newlist, string defaultSelected)
        {
            var defIndex = -1;
            var chconvert = new double[newlist.Count];
            for (var i = 0; i < newlist.Count; i++)
            {
                chconvert[i] = Convert.ToDouble(newlist[i]);
            }
            var selecteditemvalue = Convert.ToDouble(defaultSelected);
            for (var k = 0; k < chconvert.Length; k++)
            {
                if (selecteditemvalue < 1)
                {
                    defIndex = newlist.IndexOf("1");
                    break;
                }
            }
            return defIndex;
        }

        /// <summary>
        /// Mirrors UpdateUdRs for speeds. With dual ADC enabled only 2.5, 5 and 12.5 kHz are
        /// offered; otherwise it uses the Speeds list and finds the current speed in it.
        /// </summary>
        public void UpdateSpeeds(out string[] speedChoices, out int defaultIndex)
        {
            defaultIndex = -1;
            speedChoices = null;
            if (verifyUser.IsVortex)
            {
             
                if (_collectSettingView.DualADCEnabled)
                {
                    string selecteditemspeed = _collectSettingView.Speed;
                    var newlist = new List<string>();
                    speedChoices = new[] {"2.5KHZ", "5KHZ", "12.5KHZ"};
                    newlist.AddRange(speedChoices);
                    if (newlist.Contains(selecteditemspeed))
                    {
                        defaultIndex = newlist.IndexOf(selecteditemspeed);
                    }
                    else
                    {
                        defaultIndex = GetDualAdcEnabledSpeedSelectedItemIndex(newlist, selecteditemspeed);
                    }
                    return;
                }
                speedChoices = GetDualAdcDisabledSpeedChoices(out defaultIndex);
            }
        }

        /// <summary>
        /// Finds the current speed in the Speeds list; an absent speed gives -1. Calling Speeds
        /// here also updates FPAsize in imaging mode.
        /// </summary>
        private string[] GetDualAdcDisabledSpeedChoices(out int defaultIndex)
        {
            var newlist = new List<string>();
            string[] newchoices;
            int newdefaultIndex;
            Speeds(out newchoices, out newdefaultIndex);
            var extracted = newchoices;
            newlist.AddRange(extracted);
            defaultIndex = newlist.IndexOf(_collectSettingView.Speed);
            return extracted;
        }

        /// <summary>
        /// A speed above 12.5 kHz maps to the "12.5KHZ" entry, e.g. "25KHZ" gives 2. A slower speed
        /// not in the list, such as "1.25KHZ", gives -1.
        /// </summary>
        private static int GetDualAdcEnabledSpeedSelectedItemIndex(List<string> newlist, string defaultSelected)
        {
            var defIndex = -1;
            double[] chconvert = ConvertSpeedsToDouble(newlist);

            var selecteditemvalue = Convert.ToDouble(defaultSelected.Trim("KHZ".ToCharArray()), CultureInfo.InvariantCulture);
            for (var k = 0; k < chconvert.Length; k++)
            {
                if (selecteditemvalue > 12.5)
                {
                    defIndex = newlist.IndexOf("12.5KHZ");
                    break;
                }
            }
            return defIndex;
        }

        /// <summary>
        /// Removes the characters K, H and Z from both ends of each entry and parses the rest with
        /// the invariant culture, so "12.5KHZ" gives 12.5.
        /// </summary>
        private static double[] ConvertSpeedsToDouble(List<string> newlist)
        {
            var chconvert = new double[newlist.Count];
            var templist = new string[newlist.Count];
            newlist.CopyTo(templist);
            var convertedchoices = new List<string>();
            convertedchoices.AddRange(templist);
            var tempcollection = new List<string>();
            foreach (var converted in convertedchoices)
            {
                var vals = converted.Trim("KHZ".ToCharArray());
                tempcollection.Add(vals);
            }
            for (var i = 0; i < newlist.Count; i++)
            {
                chconvert[i] = Convert.ToDouble(tempcollection[i], CultureInfo.InvariantCulture);
            }
            return chconvert;
        }

        /// <summary>
        /// Sends a single key/value pair to the instrument on IsVortex instruments only. A failure
        /// is logged as fatal and not rethrown.
        /// </summary>
        public void SendDualAdcParamToInstrument(string key, string value)
        {
            if (verifyUser.IsVortex)
            {
                try
                {
                    _scanResproService.SendSingleParamToInstrument(key, value);
                }
                catch (Exception e)
                {
                    logger.FatalException(
                        "There is problem sending Dual ADC parameter to instrument: SendDualADCParamToInstrument() ", e);
                }
            }
        }

        /// <summary>The page shows no summary of its own; its text goes into the summary pages.</summary>
        public void UpdateSummaryText(string htmlCode)
        {
        }
    }
}
