/*
 * Presenter for a method-editor page that holds the common scan settings: scan counts, spectrum
 * names, resolution, scan type and range, and, for Vortex users, the method's sample-compartment
 * accessory compared with the one fitted now. Refresh and Dock copy values from mScanResproService
 * into the view, mostly through PullDataFromScan. FormLeave, UnDock and PushDataToScan write them
 * back. Accessory notifications from talkToResPro and mediator events for symmetry and dual ADC
 * update the view while the page is open. The constructor adds the accessory listener and Close
 * removes it. Static helpers convert between ScanType values and combo-box indices.
 */
#region
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;
using Peltetec.FTIR.AccessoryRecognition;
using Peltetec.FTIR.Common.MethodEditorInterfaces;
using Peltetec.FTIR.FTIRPresentation.Properties;
using Peltetec.FTIR.MethodBrowser;
using Peltetec.FTIR.MethodEditorInterfaces;
using Peltetec.FTIR.MethodEditorUI;
using Peltetec.FTIR.ResproInterfaces;
using Peltetec.FTIR.TalkToResPro;
using Peltetec.FTIRPresentation.CommonLib;
#endregion
namespace Peltetec.FTIR.FTIRPresentation
{
    /// <summary>
    /// Meets IMakePageSummary through GeneratePageSummary and IMethodFilterPredicate through
    /// EnableMethodFilter. The constructor registers it as the method browser's filter predicate.
    /// </summary>
    public class CommonSettingsPresenter : MethodEditorPresenterBase,IMakePageSummary,IMethodFilterPredicate
    {
        #region members and constructor

        /// <summary>
        /// Used only to log, at debug level, the exceptions caught in the constructor and in
        /// Refresh.
        /// </summary>
        private readonly NLog.Logger logger = NLog.LogManager.GetLogger("MethodEditor");

        private readonly ITalkToRespro talkToResPro;
        private readonly ICommonSettingsView mCommonSettingsView;
        private readonly IScanResproService mScanResproService;
        /// <summary>
        /// Lets Refresh turn mMethodAccessoryID into an English display name.
        /// </summary>
        readonly AccessoryList mAccessoryList = new AccessoryList();

        /// <summary>
        /// Accessory ID reported for the sample compartment, and set only in AccessoryChanged. Zero
        /// means no accessory: the name is shown blank and EnableSetToCurrentButton treats it
        /// specially.
        /// </summary>
        private uint mCurrentAccessoryID;
        /// <summary>
        /// Accessory ID stored in the method. It is loaded in Refresh, replaced by SetToCurrent,
        /// and written back in FormLeave only for Vortex users.
        /// </summary>
        private uint mMethodAccessoryID;
        private readonly PresenterMediator presenterMediator = PresenterMediator.Create();

        /// <summary>
        /// constructor
        /// </summary>
        public CommonSettingsPresenter(ITalkToRespro resPro, ICommonSettingsView view, IScanResproService resproservice,IMethodSubPageView allForms)
            : base(allForms)
        {
            talkToResPro = resPro;
            mCommonSettingsView = view;
            mScanResproService = resproservice;
            // From here on the method browser reads EnableMethodFilter from this page.
            MethodBrowser_Folders.FilterPredicate = this;
            // Both accessory controls are shown only for Vortex users, and the other accessory
            // handling below is gated on the same flag.
            mCommonSettingsView.AccessoryFeatureVisible = verifyUser.IsVortex;
            mCommonSettingsView.HeaderTextControlVisible = verifyUser.IsVortex;
            //if imaging
            mCommonSettingsView.ImagingView = CmdLineParser.ImagingMode;
            

            presenterMediator.OnSymmetryChanged += SymmetryChanged;
            presenterMediator.OnDualADCChanged += DualADCChanged;
            // A failure to subscribe is logged and swallowed, so construction still succeeds. The
            // current accessory then is not updated by notifications and stays at its initial zero
            // and blank display.
            try
            {
                talkToResPro.TheChangeNotifier.AddListner(AccessoryChanged);
            }
            catch (Exception e)
            {
                logger.DebugException("CommonSettingsPresenter.CommonSettingsPresenter(): Error in CommonSettingsPresenter contructor " + e.Message, e);
            }
        }

        public override void Close()
        {
            // Must pair with the AddListner in the constructor so the notifier stops calling into
            // a closed page.
            talkToResPro.TheChangeNotifier.RemoveListner(AccessoryChanged);
        }


        /// <summary>
        /// Reads the ID and name from the notifier. An ID of 0 shows a blank name instead of the
        /// reported one. It then asks the method editor to rebuild its method list through
        /// FilterMethods.
        /// </summary>
        public void AccessoryChanged()
        {
            mCurrentAccessoryID = talkToResPro.TheChangeNotifier.SampleCompartmentAccessoryID;
            mCommonSettingsView.CurrentAccessory = mCurrentAccessoryID == 0 ? "" : talkToResPro.TheChangeNotifier.SampleCompartmentAccessoryName;

            FilterMethods();
        }

        public override void Refresh()
        {
            // The list is assigned before the selected value, so the resolution is chosen from the
            // new items.
            mCommonSettingsView.ResolutionsList = mScanResproService.ResolutionsList;            
            
            mCommonSettingsView.Resolution = mScanResproService.Resolution;
            // Sets up the scan-type combo and the scan-range fields before the counts and names
            // are copied.
            PullDataFromScan();
            mCommonSettingsView.SampleScanNumber = mScanResproService.SampleScanNumber;
            mCommonSettingsView.BackgroundScanNumber = mScanResproService.BackgroundScanNumber;
            mCommonSettingsView.SampleName = mScanResproService.SampleName;
            mCommonSettingsView.BackgroundName = mScanResproService.BackgroundName;

            mMethodAccessoryID = mScanResproService.SampleAccessoryID;
            // The name is looked up only for Vortex users with a nonzero method accessory. If
            // GetFromId throws, the error is logged and the view keeps its previous text. Only
            // when that text is empty does the name saved in the service take over. Example: an
            // unknown ID with a blank view ends up showing SampleAccessoryName.
            if (verifyUser.IsVortex && mMethodAccessoryID != 0)
            {
                try
                {
                    mCommonSettingsView.MethodAccessory =
                        mAccessoryList.GetFromId(mMethodAccessoryID).EnglishName;
                }
                catch (Exception e)
                {
                    logger.DebugException("CommonSettingsPresenter.Refresh(): couldn't get name of sample compartment accessory", e);
                }
                if (mCommonSettingsView.MethodAccessory == "")
                {
                    mCommonSettingsView.MethodAccessory = mScanResproService.SampleAccessoryName;
                }
            }
            else
                mCommonSettingsView.MethodAccessory = "";

            if (verifyUser.IsVortex)
            {
                UpdateNotifyAccyCheckBox();
            }

        }




        /// <summary>
        /// The notify check box is checked and enabled only when the method accessory text is
        /// non-empty. An empty accessory unchecks and disables it.
        /// </summary>
        private void UpdateNotifyAccyCheckBox()
        {
            if (mCommonSettingsView.MethodAccessory.Equals(string.Empty))
            {
                mCommonSettingsView.NotifyDifferenceInAccessoriesChecked = false;
                mCommonSettingsView.NotifyDifferenceInAccessoriesEnabled = false;
            }
            else
            {
                mCommonSettingsView.NotifyDifferenceInAccessoriesChecked = true;
                mCommonSettingsView.NotifyDifferenceInAccessoriesEnabled = true;
            }
        }

        public override void Dock(System.Windows.Forms.Panel dockPanel)
        {
            // Pulls scan type and range first, so the page shows current service values when it is
            // docked.
            PullDataFromScan();
            base.Dock(dockPanel);
        }

        public override void UnDock()
        {
            // Only the resolution is written back here. FormLeave writes the full set.
            mScanResproService.Resolution = mCommonSettingsView.Resolution;

            base.UnDock();
        }

        public override void FormLeave()
        {
            
            // Scan range and scan type are not saved here; they reach the service through
            // PushDataToScan.
            mScanResproService.SampleScanNumber = mCommonSettingsView.SampleScanNumber;
            mScanResproService.BackgroundScanNumber = mCommonSettingsView.BackgroundScanNumber;
            mScanResproService.Resolution = mCommonSettingsView.Resolution;
            mScanResproService.SampleName = mCommonSettingsView.SampleName;
            mScanResproService.BackgroundName = mCommonSettingsView.BackgroundName;
            
            // Accessory ID, name and notify flag are stored only for Vortex users, matching the
            // gating in Refresh.
            if (verifyUser.IsVortex)
            {
                mScanResproService.SampleAccessoryID = mMethodAccessoryID;
                mScanResproService.SampleAccessoryName = mCommonSettingsView.MethodAccessory;
                mScanResproService.NotifyChangeWarning = mCommonSettingsView.NotifyDifferenceInAccessoriesChecked;
            }
        }
        #endregion

        public override uint HelpId
        {
            get { return FTIRConsts.HelpId.CommonSettingsPage; }
        }


        /// <summary>
        /// Events are disabled while the view is read and the service is written. The try/finally
        /// re-enables them even if a setter throws. The end of the range is written before the
        /// start.
        /// </summary>
        public void PushDataToScan()
        {
            try
            {
                mCommonSettingsView.DisableEvents();
                mScanResproService.ScanRangeEnd = mCommonSettingsView.ScanRangeEnd;
                mScanResproService.ScanRangeStart = mCommonSettingsView.ScanRangeStart;
                mScanResproService.ScanType = mCommonSettingsView.SelectedScanType;
            }
            finally
            {
                mCommonSettingsView.EnableEvents();
            }

            // Reads the values back so the view shows what the service ended up with. For example,
            // when the method does not truncate, the view is reset to the nominal range and made
            // read-only.
            PullDataFromScan();
        }

        /// <summary>
        /// Sets up the combo, selects the scan type, and then chooses one of three range states.
        /// All view writes happen with events disabled.
        /// </summary>
        public void PullDataFromScan()
        {
            try
            {
                mCommonSettingsView.DisableEvents();

                if (mScanResproService.ScanType == ScanType.GlobalAdvanced)
                {
                    SetScanTypeComboToAdvanced();
                }
                else
                {
                    SetScanTypeComboToBasic();
                }
                mCommonSettingsView.SelectedScanType = mScanResproService.ScanType;

                // For ElectronicResource the range fields are blanked and disabled.
                if (mScanResproService.ScanType == ScanType.ElectronicResource)
                {
                    mCommonSettingsView.ScanRangeBlank = true;
                    mCommonSettingsView.ScanRangeEnabled = false;
                    mCommonSettingsView.ScanRangeReadOnly = false;
                }
                else
                {
                    // Without truncation the view shows the nominal range, read-only. With
                    // truncation it shows the method's own range and it can be edited.
                    if (!mScanResproService.MethodDoesATruncate)
                    {
                        mCommonSettingsView.ScanRangeBlank = false;
                        mCommonSettingsView.ScanRangeEnabled = true;
                        mCommonSettingsView.ScanRangeReadOnly = true;
                        mCommonSettingsView.ScanRangeEnd = mScanResproService.NominalRangeEnd;
                        mCommonSettingsView.ScanRangeStart = mScanResproService.NominalRangeStart;
                    }
                    else
                    {
                        mCommonSettingsView.ScanRangeBlank = false;
                        mCommonSettingsView.ScanRangeEnabled = true;
                        mCommonSettingsView.ScanRangeReadOnly = false;
                        mCommonSettingsView.ScanRangeEnd = mScanResproService.ScanRangeEnd;
                        mCommonSettingsView.ScanRangeStart = mScanResproService.ScanRangeStart;

                    }
                }

                // The end value is passed before the start, so Resources.UsableRange receives
                // NominalRangeEnd as argument 0 and NominalRangeStart as argument 1.
                mCommonSettingsView.UseableRangeLabelText = string.Format(Resources.UsableRange,
                                                                          mScanResproService.NominalRangeEnd,
                                                                          mScanResproService.NominalRangeStart);
            }
            finally
            {
                mCommonSettingsView.EnableEvents();
            }
        }

        /// <summary>
        /// Builds the page summary rows. Header rows start with "=" and cells within a row are
        /// separated by '|'. The '&amp;' mnemonic markers are stripped from WinForms label texts.
        /// For example, "&amp;Scans" with 16 sample and 16 background scans gives "Scans|16|16".
        /// The range row reads "end...start|usable-range text". Imaging mode leaves out the second
        /// header and both accessory rows.
        /// </summary>
        public string GeneratePageSummary()
        {
            string summary;

            if (CmdLineParser.ImagingMode)
            {
                summary = MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling.Summary.FormatSummaryPageText(MEGlobalConstants.PAGEID_BASIC,
                    MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling[MEGlobalConstants.PAGEID_BASIC].title,
                    "=" + mCommonSettingsView.headerTextControl1headerText,
                    mCommonSettingsView.scansLabelText.Replace("&", "") + '|' + mCommonSettingsView.NumericUPDownSampleScansNumberText + '|' + mCommonSettingsView.NumericUPDownBackGroundScansText,
                    mCommonSettingsView.spectrumNameLabelText.Replace("&", "") + '|' + mCommonSettingsView.SampleName + '|' + mCommonSettingsView.BackgroundName,
                     mCommonSettingsView.resolutionLabelText.Replace("&", "") + '|' + mCommonSettingsView.resolutionCboText,
                     mCommonSettingsView.scanRangeLabelText.Replace("&", "") + '|' + mCommonSettingsView.ScanRangeEnd + "..." + mCommonSettingsView.ScanRangeStart + '|' + mCommonSettingsView.UseableRangeLabelText
                    );
            }
            else
            {
                summary = MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling.Summary.FormatSummaryPageText(MEGlobalConstants.PAGEID_BASIC,
                    MethodEditorPresenter._MethodEditorPresenter.SubPagesHandling[MEGlobalConstants.PAGEID_BASIC].title,
                    "=" + mCommonSettingsView.headerTextControl1headerText,
                    mCommonSettingsView.scansLabelText.Replace("&", "") + '|' + mCommonSettingsView.NumericUPDownSampleScansNumberText + '|' + mCommonSettingsView.NumericUPDownBackGroundScansText,
                    mCommonSettingsView.spectrumNameLabelText.Replace("&", "") + '|' + mCommonSettingsView.SampleName + '|' + mCommonSettingsView.BackgroundName,
                     mCommonSettingsView.resolutionLabelText.Replace("&", "") + '|' + mCommonSettingsView.resolutionCboText,
                     mCommonSettingsView.scanRangeLabelText.Replace("&", "") + '|' + mCommonSettingsView.ScanRangeEnd + "..." + mCommonSettingsView.ScanRangeStart + '|' + mCommonSettingsView.UseableRangeLabelText,
                     "=" + mCommonSettingsView.headerTextControl2headerText,
                     mCommonSettingsView.CurrentAccessoryLabelText.Replace("&", "") + '|' + mCommonSettingsView.CurrentAccessory,
                     mCommonSettingsView.MethodAccessoryLabelText.Replace("&", "") + '|' + mCommonSettingsView.MethodAccessory
                    );
            }
            return summary;
        }

        /// <summary>
        /// Changing the sample scan count overwrites the background count with the same value.
        /// </summary>
        public void SampleScanNumberValueChanged()
        {
            mCommonSettingsView.BackgroundScanNumber = mCommonSettingsView.SampleScanNumber;

        }

        /// <summary>
        /// Shows the full list from Resources.ScanTypes, selects GlobalAdvanced and locks the
        /// combo.
        /// </summary>
        private void SetScanTypeComboToAdvanced()
        {            
            mCommonSettingsView.ScanTypes = Resources.ScanTypes.Split(',');
            mCommonSettingsView.SelectedScanType = ScanType.GlobalAdvanced;
            // When in this mode, you cannot set the combo back to a new value.
            mCommonSettingsView.CanChangeScanType = false;

        }

        /// <summary>
        /// The list source depends on imaging mode. The entry at the position equal to
        /// GlobalAdvanced's enum value is removed, but only when the list is longer than that
        /// value, so a shorter list is left whole. Later entries shift down one place.
        /// </summary>
        private void SetScanTypeComboToBasic()
        {
            var scanTypes = new List<string>();
            if (!CmdLineParser.ImagingMode)
                scanTypes = new List<string>(Resources.ScanTypes.Split(','));
            else
                scanTypes = new List<string>(Resources.ImagingScanTypes.Split(','));

            if (scanTypes.Count > (int)ScanType.GlobalAdvanced)
                scanTypes.RemoveAt((int)ScanType.GlobalAdvanced);
            mCommonSettingsView.ScanTypes = scanTypes.ToArray();
            mCommonSettingsView.SelectedScanType = mScanResproService.ScanType;
            mCommonSettingsView.CanChangeScanType = true;
        }

        /// <summary>
        /// Copies the current accessory's ID and displayed name into the method. It then applies
        /// the same check-box rule as UpdateNotifyAccyCheckBox.
        /// </summary>
        public void SetToCurrent()
        {
            mMethodAccessoryID = mCurrentAccessoryID;
            mCommonSettingsView.MethodAccessory = mCommonSettingsView.CurrentAccessory;
            if (mCommonSettingsView.MethodAccessory.Equals(string.Empty))
            {
                mCommonSettingsView.NotifyDifferenceInAccessoriesChecked = false;
                mCommonSettingsView.NotifyDifferenceInAccessoriesEnabled = false;
            }
            else
            {
                mCommonSettingsView.NotifyDifferenceInAccessoriesChecked = true;
                mCommonSettingsView.NotifyDifferenceInAccessoriesEnabled = true;
            }
        }

        public void MethodSampleCompartmentAccessoryChanged()
        {
            // The usable-range calculator gets the accessory name first, and only then are the
            // nominal values read for the label. This order lets the label reflect the new
            // accessory.
            mScanResproService.usableScanRangeCalculator[ScanRangeCalculatorComponent.SampleCompartmentAccessory] = mCommonSettingsView.MethodAccessory;
            mCommonSettingsView.UseableRangeLabelText = string.Format(Resources.UsableRange,
                                                                      mScanResproService.NominalRangeEnd,
                                                                      mScanResproService.NominalRangeStart);
            EnableSetToCurrentButton();       
        }

        /// <summary>
        /// The button is enabled only when the IDs differ. Example: current 0 and method 7 enables
        /// it, and pressing it would clear the method accessory. Current 3 and method 3 disables
        /// it, as does 0 and 0.
        /// </summary>
        private void EnableSetToCurrentButton()
        {
            if (mCurrentAccessoryID == 0 && mMethodAccessoryID == 0)
                mCommonSettingsView.EnableSetToCurrentButton(false);
            else
            
                mCommonSettingsView.EnableSetToCurrentButton(!(mCurrentAccessoryID == mMethodAccessoryID));
        }
        #region IMethodFilterPredicate

        /// <summary>
        /// Passes through the view's filter flag so the method browser can read it.
        /// </summary>
        public bool EnableMethodFilter
        {
            get
            {
                return mCommonSettingsView.EnableMethodFilter;
            }
        }

        /// <summary>
        /// Does nothing when no method editor presenter has been set yet.
        /// </summary>
        public void FilterMethods()
        {
            if (MethodEditorPresenter._MethodEditorPresenter != null)
                MethodEditorPresenter._MethodEditorPresenter.RefreshMethodList();
        }

        /// <summary>
        /// Passes the view's resolution string to the mediator for other pages.
        /// </summary>
        public void ResolutionChanged()
        {
            presenterMediator.ResolutionChanged(mCommonSettingsView.Resolution);
        }


        #endregion

        /// <summary>
        /// Shows the dialog modally over the service's shared usable-range calculator.
        /// </summary>
        public void ShowNominalScanRangeView()
        {
            // create an instance of the nominal scan range dialog
            NominalScanRangeView aNominalScanRangeView =
                new NominalScanRangeView(mScanResproService.usableScanRangeCalculator);                

            // and run it
            aNominalScanRangeView.ShowDialog();
        }


        /// <summary>
        /// Loads the resolution list for the new symmetry. The current resolution is kept if the
        /// new list has it; otherwise "4" is selected. Example: "0.5" missing from the symmetric
        /// list becomes "4". The list is not checked for "4".
        /// </summary>
        private void SymmetryChanged(bool symmetric)
        {
            string currentResolution = mCommonSettingsView.Resolution;
            List<string> list = mScanResproService.GetResolutionsList(symmetric);
            bool selectCurrent = list.Contains(currentResolution);
            mCommonSettingsView.ResolutionsList = list;

            mCommonSettingsView.Resolution = selectCurrent ? currentResolution : "4";
            
        }

        /// <summary>
        /// Dual ADC mode disables the background field; turning it off enables the field again.
        /// </summary>
        private void DualADCChanged(bool enabled)
        {
            mCommonSettingsView.BackGroundEnabled = !enabled;
        }



        /// <summary>
        /// Scans the parsed list with the starting values -1 and 100000. Single.Parse uses the
        /// current culture and throws on text that is not a number. Example: "0.5","4","16" gives
        /// smallest 0.5 and largest 16. An empty list gives 100000 for both, through the Max and
        /// Min steps at the end.
        /// </summary>
        public void SmallestAndLargestFromResCombo(out float smallest, out float largest)
        {
            largest = -1;
            smallest = 100000;
            foreach (String strItem in mCommonSettingsView.ResolutionsList)
            {
                float floatItem = Single.Parse(strItem);
                if (floatItem < smallest)
                    smallest = floatItem;
                if (floatItem > largest)
                    largest = floatItem;
            }
            largest = Math.Max(largest, smallest);
            smallest = Math.Min(largest, smallest);
        }

        /// <summary>
        /// In imaging mode a fixed table maps each listed type to index 0 to 7, and any other type
        /// falls back to index 0. Otherwise the enum value itself is used as the index.
        /// </summary>
        public static void ScanTypeToComboBox(ScanType value, System.Windows.Forms.ComboBox scanTypeComboBox)
        {
            if (CmdLineParser.ImagingMode)
            {
                int comboBoxIndex;
                switch (value)
                {
                    case ScanType.DoubleSided:
                        comboBoxIndex = 0;
                        break;
                    case ScanType.Single:
                        comboBoxIndex = 1;
                        break;
                    case ScanType.Background:
                        comboBoxIndex = 2;
                        break;
                    case ScanType.ElectronicResource:
                        comboBoxIndex = 3;
                        break;
                    case ScanType.Reference:
                        comboBoxIndex = 4;
                        break;
                    case ScanType.StandAlone:
                        comboBoxIndex = 5;
                        break;
                    case ScanType.DualADCDualBeam:
                        comboBoxIndex = 6;
                        break;
                    case ScanType.DualADCSingleBeam:
                        comboBoxIndex = 7;
                        break;
                    default:
                        comboBoxIndex = 0;
                        break;
                }
                scanTypeComboBox.SelectedIndex = comboBoxIndex;
            }
            else
                SetControlWithValidation.SetSelectedIndex(scanTypeComboBox, (int)value);
        }

        /// <summary>
        /// Reverse of ScanTypeToComboBox. In imaging mode an index outside 0 to 7, including -1 for
        /// no selection, gives DoubleSided. Otherwise the index is cast straight to ScanType, so -1
        /// produces (ScanType)(-1).
        /// </summary>
        public static ScanType ScanTypeFromComboBox(System.Windows.Forms.ComboBox scanTypeComboBox)
        {
            ScanType scType;
            if (CmdLineParser.ImagingMode)
            {
                switch (scanTypeComboBox.SelectedIndex)
                {
                    case 0:
                        scType = ScanType.DoubleSided;
                        break;
                    case 1:
                        scType = ScanType.Single;
                        break;
                    case 2:
                        scType = ScanType.Background;
                        break;
                    case 3:
                        scType = ScanType.ElectronicResource;
                        break;
                    case 4:
                        scType = ScanType.Reference;
                        break;
                    case 5:
                        scType = ScanType.StandAlone;
                        break;
                    case 6:
                        scType = ScanType.DualADCDualBeam;
                        break;
                    case 7:
                        scType = ScanType.DualADCSingleBeam;
                        break;
                    default:
                        scType = ScanType.DoubleSided;
                        break;
                }
            }
            else
                scType = (ScanType)scanTypeComboBox.SelectedIndex;



            return scType;
        }

    }
}
