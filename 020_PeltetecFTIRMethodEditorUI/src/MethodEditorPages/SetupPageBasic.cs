/*
 * Backs the basic scan-setup page: it shows sample and background scan counts, resolution, scan
 * type, scan range, spectrum names and accessory details, and exposes them as ICommonSettingsView
 * properties. The constructor builds a CommonSettingsPresenter with the control itself as the
 * view, and the presenter then reads and writes those properties. User actions such as value
 * changes, clicks and resolution validation are forwarded to that presenter, and accessory text
 * changes also go to the shared PresenterMediator. Callers use DisableEvents and EnableEvents
 * around programmatic updates so that setting the scan range or scan type does not push data back.
 * The _backgroundEnabled flag is the one piece of page state that combines with presenter
 * requests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Peltetec.FTIR.FTIRPresentation;
using Peltetec.FTIR.MethodEditorInterfaces;
using Peltetec.FTIR.MethodEditorUI.Properties;
using Peltetec.FTIR.ResproInterfaces;
using Peltetec.FTIR.TalkToResPro;

namespace Peltetec.FTIR.MethodEditorUI.MethodEditorPages
{
    public partial class SetupPageBasic : UserControl, ICommonSettingsView, IMethodSubPageView, Common.MethodEditorInterfaces.IUpdateSummaryPageHtml
    {
        /// <summary>
        /// Matches the signature of SetString, so SetString can re-invoke itself through
        /// Control.Invoke when it is called off the UI thread.
        /// </summary>
        private delegate void StringDelegate(Control target, string parm);

        /// <summary>
        /// Assigned only in the constructor, after InitializeComponent, so it is still null for any
        /// control event raised while the designer code runs.
        /// </summary>
        public readonly CommonSettingsPresenter CommonSettingsPresenter;

        private readonly PresenterMediator _presenterMediator = PresenterMediator.Create();

        /// <summary>
        /// InitializeComponent must run first, because the presenter is handed this view and may
        /// read or write its controls straight away.
        /// </summary>
        public SetupPageBasic(IScanResproService scanService)
        {
            InitializeComponent();

            CommonSettingsPresenter = new CommonSettingsPresenter(TalkToResProFactory.talkToResPro, this, scanService,
                                                                  this);
                
            headerTextControl1.headerText = Resources.SetupDlg_page_Basic_ScanSettings;
            headerTextControl2.headerText = Resources.SetupDlg_page_Basic_SpecConfig;
       
            // Starts true so that CanChangeScanType can enable the scan type combo; while the flag
            // is false, the combo stays disabled whatever the presenter asks.
            _backgroundEnabled = true;
        }     

        #region ICommonSettingsView Members

        public int SampleScanNumber
        {
            // Convert.ToInt32 on a decimal rounds to the nearest integer, with halves going to
            // even (4.5 gives 4, 5.5 gives 6), whereas ScanRangeStart and ScanRangeEnd truncate
            // with a cast.
            get { return Convert.ToInt32(SampleScansNumberNumericUpDown.Value); }
            set { SetControlWithValidation.SetValue(SampleScansNumberNumericUpDown, value); }
        }

        public int BackgroundScanNumber
        {
            get { return Convert.ToInt32(BackGroundScansNumericUpDown.Value); }
            set { SetControlWithValidation.SetValue(BackGroundScansNumericUpDown, value); }
        }

        public List<string> ResolutionsList
        {
            get
            {
                // Builds a new list, so a caller changing it does not change the combo; each item
                // is cast to string as it is read.
                List<string> resList = new List<string>();
                foreach (string resolution in resolutionCbo.Items)
                {
                    resList.Add(resolution);
                }
                return resList;
            }
            set
            {
                // A null value leaves the combo empty instead of throwing.
                resolutionCbo.Items.Clear();
                if (value != null)
                    resolutionCbo.Items.AddRange(value.ToArray());
            }
        }

        public string Resolution
        {
            // Returns the typed text, which may not be one of the listed items;
            // ResolutionCboValidating checks it against the presenter's limits.
            get { return resolutionCbo.Text; }
            set { resolutionCbo.Text = value; }
        }

        private void NumericUpDownSampleScansNumberValueChanged(object sender, EventArgs e)
        {
            // Guards against the event firing before the constructor has assigned the presenter.
            if (CommonSettingsPresenter != null)
            {
                CommonSettingsPresenter.SampleScanNumberValueChanged();
            }
        }

        public bool CanChangeScanType
        {
            // Both conditions must hold: with background disabled, passing true still leaves the
            // combo disabled.
            set { ScanTypeComboBox.Enabled = (value && _backgroundEnabled); }
        }

        public string[] ScanTypes
        {
            set
            {
                ScanTypeComboBox.Items.Clear();
                ScanTypeComboBox.Items.AddRange(value);
            }
        }

        public ScanType SelectedScanType
        {
            // The presenter converts between the combo's selection and ScanType in both
            // directions, so the combo's item order is its concern.
            get { return CommonSettingsPresenter.ScanTypeFromComboBox(ScanTypeComboBox); }
            set { CommonSettingsPresenter.ScanTypeToComboBox(value, ScanTypeComboBox); }
        }

        public string SampleName
        {
            get { return spectrumNameText.Text; }
            set { spectrumNameText.Text = value; }
        }

        public string BackgroundName
        {
            get { return bgspectrumNameText.Text; }
            set { bgspectrumNameText.Text = value; }
        }


        public bool HeaderTextControlVisible
        {
            get { return headerTextControl2.Visible; }
            set
            {
                headerTextControl2.Visible = value;
            }
        }

        public bool ImagingView
        {
            get
            {
                // Derived from the sample-name label's visibility, which the setter keeps equal to
                // the inverse of the value.
                return !spectrumNameLabel.Visible;
            }

            set
            {
                // Imaging mode hides both spectrum-name boxes, the sample-name label, pictureBox2,
                // the accessory panel and the second header.
                spectrumNameText.Visible = spectrumNameLabel.Visible = bgspectrumNameText.Visible = pictureBox2.Visible =
                    !value;

                AccessoryFeatureVisible = !value;
                HeaderTextControlVisible = !value;
            }
        }


        public string headerTextControl1headerText
        {
            get { return headerTextControl1.headerText; }
        }

        public string scansLabelText
        {
            get
            {
                // Ampersands are stripped because they mark mnemonic keys in label text.
                return scansLabel.Text.Replace("&","");
            }
            
        }

        public string NumericUPDownSampleScansNumberText
        {
            get { return SampleScansNumberNumericUpDown.Text; }
        }

        public string NumericUPDownBackGroundScansText
        {
            get { return BackGroundScansNumericUpDown.Text; }
        }

        public string spectrumNameLabelText
        {
            get { return spectrumNameLabel.Text; }
        }

        public string resolutionLabelText
        {
            get { return resolutionLabel.Text.Replace("&", ""); }
        }

        public string resolutionCboText
        {
            get { return resolutionCbo.Text; }
        }

        public string scanRangeLabelText
        {
            get { return scanRangeLabel.Text.Replace("&", ""); }
        }

        public bool ScanRangeReadOnly
        {
            set
            {
                ScanRangeEndNumericUpDown.ReadOnly = value;
                ScanRangeStartNumericUpDown.ReadOnly = value;
            }
        }

        public bool ScanRangeEnabled
        {
            set
            {
                ScanRangeEndNumericUpDown.Enabled = value;
                ScanRangeStartNumericUpDown.Enabled = value;
            }
        }

        private bool _backgroundEnabled;

        public bool BackGroundEnabled
        {
            get { return _backgroundEnabled; }
            set
            {
                // The field is updated before CanChangeScanType is set so that the combination
                // uses the new value; turning background off also forces single-scan mode.
                _backgroundEnabled = value;
                BackGroundScansNumericUpDown.Enabled = value;
                bgspectrumNameText.Enabled = value;
                if (!value) SelectedScanType = ScanType.kScanSingle;

                CanChangeScanType = value;
            }
        }

        public bool ScanRangeBlank
        {
            set
            {
                // Blanking only clears the displayed text; Value is unchanged, so ScanRangeStart
                // and ScanRangeEnd still return the old numbers.
                if(value)
                {
                    ScanRangeEndNumericUpDown.Text = "";
                    ScanRangeStartNumericUpDown.Text = "";
                }
                else
                {
                    // An empty format string formats the decimal in general format, restoring the
                    // text from the retained Value.
                    ScanRangeEndNumericUpDown.Text = ScanRangeEndNumericUpDown.Value.ToString("");
                    ScanRangeStartNumericUpDown.Text = ScanRangeStartNumericUpDown.Value.ToString("");
                }
            }
        }

        public int ScanRangeEnd
        {
            // The cast truncates toward zero, so 3999.9 reads as 3999.
            get { return (int)ScanRangeEndNumericUpDown.Value; }
            set { SetControlWithValidation.SetValue(ScanRangeEndNumericUpDown, value); }
        }

        public int ScanRangeStart
        {
            get { return (int)ScanRangeStartNumericUpDown.Value; }
            set { SetControlWithValidation.SetValue(ScanRangeStartNumericUpDown, value); }
        }

        public string UseableRangeLabelText
        {
            get { return this.useableRangeLabel.Text; }
            set { this.useableRangeLabel.Text = value; }
        }

        public string headerTextControl2headerText
        {
            get { return headerTextControl2.headerText; }
        }

        public string CurrentAccessoryLabelText
        {
            get { return lblCurrentAccessory.Text; }
        }

        static void SetString(Control target, string text)
        {
            // When called from a worker thread, the call is re-posted synchronously to the UI
            // thread through the target control and then takes the else branch there.
            if (target.InvokeRequired)
            {
                target.Invoke(new StringDelegate(SetString), new object[] { target, text });
            }
            else
            {
                target.Text = text;
            }
        }

        public bool AccessoryFeatureVisible { set { pnlSpectrometerConfiguration.Visible = value; } }

        public string CurrentAccessory
        {
            get { return tbxCurrentAccessory.Text; }
            // Routed through SetString so accessory text can be set from any thread; the change
            // then raises TxAccessoryTextChanged on the UI thread.
            set { SetString(tbxCurrentAccessory, value);}
        }

        public string MethodAccessoryLabelText
        {
            get { return lblMethodAccessory.Text; }
        }

        public string MethodAccessory
        {
            get { return txbMethodAccessory.Text;} 
            set { SetString(txbMethodAccessory, value); }
        }

        public bool EnableMethodFilter { get { return cbxDisplayFilteredMethods.Checked; } }

        /// <summary>
        /// Both this setter and NotifyDifferenceInAccessoriesEnabled write the checkbox directly,
        /// without SetString, so they must be called on the UI thread.
        /// </summary>
        public bool NotifyDifferenceInAccessoriesChecked { get { return cbxNotifyDifferenceInAccessories.Checked; } set { cbxNotifyDifferenceInAccessories.Checked = value; } }

        public bool NotifyDifferenceInAccessoriesEnabled { get { return cbxNotifyDifferenceInAccessories.Enabled; } set { cbxNotifyDifferenceInAccessories.Enabled = value; } }

        #endregion

        /// <summary>
        /// Calls must be paired with EnableEvents; calling EnableEvents without a prior
        /// DisableEvents attaches each handler again, so it runs twice per change.
        /// </summary>
        public void DisableEvents()
        {
            ScanRangeEndNumericUpDown.ValueChanged -= ScanRangeValueChanged;
            ScanRangeStartNumericUpDown.ValueChanged -= ScanRangeValueChanged;
            ScanTypeComboBox.SelectedIndexChanged -= ScanTypeComboBoxSelectedIndexChanged;
        }

        public void EnableEvents()
        {
            ScanRangeEndNumericUpDown.ValueChanged += ScanRangeValueChanged;
            ScanRangeStartNumericUpDown.ValueChanged += ScanRangeValueChanged;
            ScanTypeComboBox.SelectedIndexChanged += ScanTypeComboBoxSelectedIndexChanged;
        }

        private void ScanTypeComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            CommonSettingsPresenter.PushDataToScan();
        }

        private void ScanRangeValueChanged(object sender, EventArgs e)
        {
            // Both spinners are disabled while the presenter runs and are re-enabled afterwards in
            // every case, even after an earlier ScanRangeEnabled = false.
            ScanRangeEndNumericUpDown.Enabled = false;
            ScanRangeStartNumericUpDown.Enabled = false;

            // A read-only range is not meant to be edited, so the scan's values are pulled back
            // into the view instead of the change being pushed.
            if (ScanRangeEndNumericUpDown.ReadOnly)
            {
                CommonSettingsPresenter.PullDataFromScan();
            }
            else
            {
                CommonSettingsPresenter.PushDataToScan();
            }
            ScanRangeEndNumericUpDown.Enabled = true;
            ScanRangeStartNumericUpDown.Enabled = true;
        }

        private void BtnOptionsClick(object sender, EventArgs e)
        {
            // Each click toggles the options group between shown and hidden.
            groupOptions.Visible = !groupOptions.Visible;
        }

        private void BtnSetToCurrentClick(object sender, EventArgs e)
        {
            CommonSettingsPresenter.SetToCurrent();
        }

        /// <summary>
        /// Shared by both accessory text boxes; the mediator always receives the current-accessory
        /// text, whichever box changed.
        /// </summary>
        private void TxAccessoryTextChanged(object sender, System.EventArgs e)
        {
            CommonSettingsPresenter.MethodSampleCompartmentAccessoryChanged();
            _presenterMediator.SampleAccessoryChanged(tbxCurrentAccessory.Text);
        }

        public void EnableSetToCurrentButton(bool bEnable)
        {
            btnSetToCurrent.Enabled = bEnable;
        }

        private void CbxDisplayFilteredMethodsCheckedChanged(object sender, EventArgs e)
        {
            CommonSettingsPresenter.FilterMethods();
        }

        private void ResolutionCboSelectedIndexChanged(object sender, EventArgs e)
        {
            CommonSettingsPresenter.ResolutionChanged();
        }

        private void UseableRangeLabelClick(object sender, EventArgs e)
        {
            CommonSettingsPresenter.ShowNominalScanRangeView();
        }

        private void ResolutionCboValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Any exception, including a parse failure on empty or non-numeric text such as "abc",
            // ends up in the catch block, which cancels and shows the generic prompt.
            try
            {
                float smallestResolution;
                float largestResolution;
                CommonSettingsPresenter.SmallestAndLargestFromResCombo(out smallestResolution, out largestResolution);
                // float.Parse uses the current culture, so the decimal separator typed must match
                // it.
                if ((float.Parse(resolutionCbo.Text) < smallestResolution) ||
                    (float.Parse(resolutionCbo.Text) > largestResolution))
                {
                    // Cancelling keeps focus on the combo; for example, with limits 1 and 16,
                    // typing 32 shows the range message and the user cannot leave the field.
                    e.Cancel = true;
                    errorProvider1.SetError(resolutionCbo,
                                            string.Format(Resources.Resolution_Validation_Prompt1, smallestResolution,
                                                          largestResolution));
                }
                else
                {
                    // Clear removes every error this provider shows, not only the resolution
                    // error, before the presenter is told of the new value.
                    errorProvider1.Clear();
                    CommonSettingsPresenter.ResolutionChanged();
                }
            }
            catch
            {
                e.Cancel = true;
                errorProvider1.SetError(resolutionCbo, string.Format(Resources.Resolution_Validation_Prompt2 ));
            }
        }

        private void PictureBox7Click(object sender, EventArgs e)
        {
            // Opens the same nominal scan range view as clicking the useable-range label.
            CommonSettingsPresenter.ShowNominalScanRangeView();
        }

        /// <summary>
        /// The Basic page has no child pages, so there is no summary of its own to show.
        /// </summary>
        public void UpdateSummaryText(string htmlCode)
        {
        }

        #region IMethodSubPageView Members
        /// <summary>
        /// Explicit implementation that maps the interface member onto the control's own Parent
        /// property, so setting it re-parents this control.
        /// </summary>
        Control IMethodSubPageView.Parent { get { return Parent; } set { Parent = value; } }
        #endregion
    }
}
