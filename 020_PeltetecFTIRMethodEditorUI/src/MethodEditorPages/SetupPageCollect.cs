/*
 * Shows a method's collection settings and acts as the view for a CollectSettingsPresenter, which
 * the constructor creates before anything else and then asks for the sensitivity, speed, UDR and
 * filter lists. Control events are passed on to presenter methods. The presenter reads and writes
 * the controls through string, bool, decimal and double properties. Whether stingray parameters
 * are given picks the imaging layout (scan file panel) or the spectrometer layout (trigger, signal
 * path, dual ADC, symmetry and filter controls). Speeds are shown as " kHz" but handed to and from
 * the presenter as "KHZ". The dual ADC handler reloads the speed and UDR lists around sending the
 * dual ADC parameter.
 */
using System;
using System.Windows.Forms;
using Peltetec.FTIR.FTIRPresentation;
using Peltetec.FTIR.MethodEditorUI.Properties;
using Peltetec.FTIR.MethodBrowserControl;
using VerifyUserWrapper;
using System.Collections.Generic;

namespace Peltetec.FTIR.MethodEditorUI.MethodEditorPages
{
    public partial class SetupPageCollect : UserControl, ICollectSettingsView, IMethodSubPageView
    {
        /// <summary>
        /// Built in the constructor with this page passed in both view positions; the view's list
        /// loading and the signal path setup call into it, so it must exist before them.
        /// </summary>
        private readonly CollectSettingsPresenter _presenter;
        /// <summary>
        /// Signal path codes kept in the same order as the SignalPathCbo items, so the combo's
        /// selected index is also an index into this list.
        /// </summary>
        private readonly List<string> _signalPathParam = new List<string>();
        /// <summary>
        /// Set by the DualADCEnabled setter just before it changes the checkbox, so the
        /// CheckedChanged handler knows the change came from loaded settings and skips the warning
        /// dialog; the handler clears it again.
        /// </summary>
        private bool _checkedFromResPro;
        /// <summary>
        /// Its IsVortex flag decides whether the gain ranging panel is shown.
        /// </summary>
        private readonly VerifyUser _verifyUser = new VerifyUser();

        
        public SetupPageCollect(ResproInterfaces.IScanResproService scanService, StingrayParameters stingrayParameters,
                                LancerFpaConfig lancerFpaConfig )
        {
            InitializeComponent();
            // Created first because InitializeSignalPath and the Refresh methods below all ask the
            // presenter for data.
            _presenter = new CollectSettingsPresenter(this, scanService, this, stingrayParameters, lancerFpaConfig);
            // Non-null stingray parameters switch on the imaging layout and hide the
            // spectrometer-only controls.
            ImagingView = (stingrayParameters != null);
            CollectSettingHeader.headerText = Resources.SetupDlg_page_Basic_ScanSettings;
            ScanFileHeader.headerText = Resources.SetupDlg_page_Collect_ScanFileHeader;
            InitializeSignalPath();
            string[] gains;
            int iSelIndex;
            // gains[iSelIndex] is read directly, so the presenter must return an index inside the
            // array or an IndexOutOfRangeException is thrown.
            _presenter.Gains(out gains, out iSelIndex);
            SensitivityCbo.Items.Clear();
            SensitivityCbo.Text = gains[iSelIndex];
            SensitivityCbo.Items.AddRange(gains);
            // Vortex instruments get no gain ranging or ELWN controls.
            GainRangePanel.Visible = !_verifyUser.IsVortex;
            RefreshSpeeds();
            RefreshUdrs();
            RefreshFilters();
        }

        /// <summary>
        /// Fills the signal path list: six entries on a Vortex, ten otherwise. Each code added to
        /// _signalPathParam lines up with the display string added at the same position in
        /// SignalPathCbo.
        /// </summary>
        private void InitializeSignalPath()
        {
            if (_presenter.verifyUser.IsVortex)
            {
                _signalPathParam.AddRange(new[] { "AUTO", "UFILT1", "UFILT2", "DYN1", "DYN2", "DYN3" });

                SignalPathCbo.Items.Clear();
                SignalPathCbo.Items.Add(Resources.SIGNALPATH_VORTEX_AUTO);
                SignalPathCbo.Items.Add(Resources.SIGNALPATH_VORTEX_USER1);
                SignalPathCbo.Items.Add(Resources.SIGNALPATH_VORTEX_USER2);
                SignalPathCbo.Items.Add(Resources.SIGNALPATH_VORTEX_USER3);
                SignalPathCbo.Items.Add(Resources.SIGNALPATH_VORTEX_USER4);
                SignalPathCbo.Items.Add(Resources.SIGNALPATH_VORTEX_USER5);
            }
            else
            {
                _signalPathParam.AddRange(new[] {
                    "AUTO",
                    "UFILT1",
                    "UFILT2",
                    "DYN1",
                    "DYN2",
                    "STAT1",
                    "STAT2",
                    "MONOPK",
                    "MONO",
                    "FGND"
                });

                SignalPathCbo.Items.Clear();
                SignalPathCbo.Items.Add(Resources.SIGNALPATH_EXCAL_AUTO);
                SignalPathCbo.Items.Add(Resources.SIGNALPATH_EXCAL_UFILT1);
                SignalPathCbo.Items.Add(Resources.SIGNALPATH_EXCAL_UFILT2);
                SignalPathCbo.Items.Add(Resources.SIGNALPATH_EXCAL_DYN1);
                SignalPathCbo.Items.Add(Resources.SIGNALPATH_EXCAL_DYN2);
                SignalPathCbo.Items.Add(Resources.SIGNALPATH_EXCAL_STAT1);
                SignalPathCbo.Items.Add(Resources.SIGNALPATH_EXCAL_STAT2);
                SignalPathCbo.Items.Add(Resources.SIGNALPATH_EXCAL_MONOPK);
                SignalPathCbo.Items.Add(Resources.SIGNALPATH_EXCAL_MONO);
                SignalPathCbo.Items.Add(Resources.SIGNALPATH_EXCAL_FGND);
            }
        }

        /// <summary>
        /// Replaces the speed list with the presenter's values. Each code is shown with " kHz", so
        /// "10KHZ" appears as "10 kHz", and the presenter's index picks the selection.
        /// </summary>
        private void RefreshSpeeds()
        {
            int iSelIndex;
            string[] speedValues;
            _presenter.Speeds(out speedValues, out iSelIndex);
            speedCbo.Items.Clear();

            foreach (var spd in speedValues)
            {
                speedCbo.Items.Add(spd.Replace("KHZ", " kHz"));
            }
            SetControlWithValidation.SetSelectedIndex(speedCbo, iSelIndex);
        }

        /// <summary>
        /// Reloads the UDR list but keeps the user's choice when it is still offered. If "4" was
        /// shown and the new list holds "2", "4" and "8", "4" stays; if the new list lacks it, the
        /// presenter's index is used.
        /// </summary>
        public void RefreshUdrs()
        {
            int iSelIndex;
            string[] udRvalues;
            _presenter.UdRs(out udRvalues, out iSelIndex);
            string newSelectedIndex = UDRCbo.Text;
            UDRCbo.Items.Clear();
            UDRCbo.Items.AddRange(udRvalues);

            if (Array.IndexOf(udRvalues, newSelectedIndex) == -1)
            {
                SetControlWithValidation.SetSelectedIndex(UDRCbo, iSelIndex);
            }
            else
            {
                UDRCbo.Text = newSelectedIndex;
            }
        }

        /// <summary>
        /// An empty filter list leaves the combo cleared with no selection and no call to set an
        /// index.
        /// </summary>
        public void RefreshFilters()
        {
            int iSelIndex;
            string[] sValues;
            _presenter.ElectronicFilters(out sValues, out iSelIndex);
            filterCbo.Items.Clear();

            if (sValues.Length > 0)
            {
                filterCbo.Items.AddRange(sValues);
                SetControlWithValidation.SetSelectedIndex(filterCbo, iSelIndex);
            }
        }

        public bool ButtonStart
        {
            get { return TriggerBtnStartRadioBtn.Checked; }
            set { TriggerBtnStartRadioBtn.Checked = value;}
        }

        /// <summary>
        /// Setting this raises the flag first, so the CheckedChanged handler treats the change as
        /// loaded data rather than a user click.
        /// </summary>
        public bool DualADCEnabled
        {
            get { return DualADCCollect.Checked; }
            set
            {
                _checkedFromResPro = value;
                DualADCCollect.Checked = value;
            }
        }

        /// <summary>
        /// Enables the dual ADC checkbox only when the hardware is reported present, and changes
        /// the hint icon's tooltip to match.
        /// </summary>
        public bool DualADCFitted
        {
            set
            {
                DualADCCollect.Enabled = value;
                if (value)
                    toolTip1.SetToolTip(dualADCHint, Resources.DUAL_ADC_COLLECT_INSTALLED);
                else
                    toolTip1.SetToolTip(dualADCHint, Resources.DUAL_ADC_COLLECT_NOT_INSTALLED);
            }
        }

        public bool TriggerIn
        {
            get { return TriggerInRadioBtn.Checked; }
            set { TriggerInRadioBtn.Checked = value;}
        }

        /// <summary>
        /// The trigger-in help icon is shown or hidden with the radio button.
        /// </summary>
        public bool TriggerInVisible
        {
            get { return TriggerInRadioBtn.Visible; }
            set { TriggerInRadioBtn.Visible = value; pictureBox5.Visible = value; }
        }

        public bool TriggerOut
        {
            get { return TriggerOutCheckBox.Checked; }
            set { TriggerOutCheckBox.Checked = value; }
        }

        public bool TriggerOutVisible
        {
            set { TriggerOutCheckBox.Visible = value; pictureBox6.Visible = value; }
        }

        #region ICollectSettingsView Implementation
        public CollectSettingsPresenter Presenter{get{return _presenter;}}

        public string UDR
        {
            get { return UDRCbo.Text; }
            set { UDRCbo.SelectedItem = value; }
        }

        /// <summary>
        /// Strips "&amp;" so the mnemonic marker does not appear in the label text handed to the
        /// presenter.
        /// </summary>
        public string InterferogramSymmetryLabelText
        {
            get
            {
                return InterferogramSymmetryGroupBox.Text.Replace("&","");
            }
        }
        public string radioSymmetricText
        {
            get { return radioSymmetric.Text; }
        }

        public string radioAsymmetricText
        {
            get { return radioAsymmetric.Text; }
        }

        /// <summary>
        /// Both radio buttons share one group box, so checking one clears the other; false checks
        /// the asymmetric button.
        /// </summary>
        public bool Symmetric
        {
            get { return radioSymmetric.Checked; }
            set
            {
                if (value) radioSymmetric.Checked = true;
                else radioAsymmetric.Checked = true;
            }
        }

        public string speedLabelText
        {
            get
            {
                return speedLabel.Text.Replace("&", "");
            }
        }

        /// <summary>
        /// Turns the displayed form back into the presenter's code, e.g. "10 kHz" becomes "10KHZ".
        /// </summary>
        public string Speed {
            get { return speedCbo.Text.Replace(" kHz", "KHZ"); }
            set
            {
                // A speed the list lacks keeps the current choice (as WinForms on Windows does; Mono
                // would clear the selection and the speed label could not be worked out).
                var item = value.Replace("KHZ", " kHz");
                if (speedCbo.Items.Contains(item)) speedCbo.SelectedItem = item;
            }
        }

        public string filterLabelText
        {
            get { return filterLabel.Text; }
        }

        public string Filter {
            get { return filterCbo.Text; }
            set { filterCbo.SelectedItem = value; }
        }

        public string UDRLabelText
        {
            get { return UDRLabel.Text; }
        }


        public bool ELWNVisible
        {
            set
            {
                ELWNLbl.Visible = value;
                ElwnCheckBox.Visible = value;
                ElwnNumericUpDown.Visible = value;
            }
        }
        
        
        public bool ELWNEnableDisableNumericButton
        {
            get { return ElwnNumericUpDown.Enabled; }
            set { ElwnNumericUpDown.Enabled = value; }    
        }
        
        
        public bool ElwnCheckBoxChecked
        {
            get { return ElwnCheckBox.Checked; }
            set { ElwnCheckBox.Checked = value; }
        }
        
        /// <summary>
        /// Written through SetControlWithValidation instead of assigning Value directly; the
        /// control allows 0 to 99999 with four decimals.
        /// </summary>
        public decimal ELWN
        {
            get { return ElwnNumericUpDown.Value; }
            set {SetControlWithValidation.SetValue(ElwnNumericUpDown,value);}
        }
        
        public string sensitivityLabelText
        {
            get
            {
                return sensitivityLabel.Text.Replace("&","");
            }
        }

        public string sensitivity
        {
            get { return SensitivityCbo.Text; }
            set { SensitivityCbo.SelectedItem = value; }
        }
        
        /// <summary>
        /// The control holds a decimal; it is converted to double for the presenter.
        /// </summary>
        public double DelayBeforeCollect
        {
            get { return Convert.ToDouble(DelayBeforeCollectNumericUpDown.Value); }
            set { SetControlWithValidation.SetValue(DelayBeforeCollectNumericUpDown, value); }
        }

        /// <summary>
        /// Passed as a string both ways; the designer limits the control to 10 through 1000,
        /// starting at 40.
        /// </summary>
        public string GainRangingRadius
        {
            get { return GainRangingRadiusNumericUpDown.Value.ToString(); }
            set
            {
                SetControlWithValidation.SetValue(GainRangingRadiusNumericUpDown, value);
            }
        }

        public bool EnableGainRangingChecked
        {
            get { return EnableGainRanging.Checked; }
            set
            {
                // CheckedChanged fires only when the value really changes, so ShowGainRanging is
                // also called here to keep the radius controls in step when the same value is set
                // again.
                EnableGainRanging.Checked = value;
                ShowGainRanging();
            }
        }

        /// <summary>
        /// Writes an integer from 0 to 100000; text that does not parse, or is out of that range,
        /// becomes 0. For example "12" gives 12, while "-3" and "abc" both give 0.
        /// </summary>
        private void ParseValue(NumericUpDown upDown, string valString)
        {
            int v;
            upDown.Value = (Int32.TryParse(valString, out v) && v >= 0 && v <= 100000) ? v : 0;
        }

        public string Xtiles
        {
            get { return XtilesUpDown.Value.ToString(""); }
            set { ParseValue(XtilesUpDown, value);  }
        }

        public string Ytiles
        {
            get { return YtilesUpDown.Value.ToString(""); }
            set { ParseValue(YtilesUpDown, value); }
        }

        public string Xfiles
        {
            get { return XfilesUpDown.Value.ToString(""); }
            set { ParseValue(XfilesUpDown, value); }
        }

        public string Yfiles
        {
            get { return YfilesUpDown.Value.ToString(""); }
            set { ParseValue(YfilesUpDown, value); }
        }

        #endregion

        /// <summary>
        /// Lets the presenter react to the ELWN checkbox, for example by enabling or disabling the
        /// number box through ELWNEnableDisableNumericButton.
        /// </summary>
        private void ElwnCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            Presenter.ElwnCheckBoxChanged(ElwnCheckBox.Checked);
        }

        private void SpeedCboSelectedIndexChanged(object sender, EventArgs e)
        {
            _presenter.SpeedSelectedChanged();
        }

        private void UdrCboSelectedIndexChanged(object sender, EventArgs e)
        {
            _presenter.UdrChanged();
        }

        /// <summary>
        /// Maps between the combo selection and the parameter code by shared index. With no
        /// selection the index is -1 and the list indexer throws ArgumentOutOfRangeException; an
        /// unknown code gives IndexOf -1 to SetSelectedIndex.
        /// </summary>
        public string SignalPath
        {
            get { return _signalPathParam[SignalPathCbo.SelectedIndex]; }
            set
            {
                SetControlWithValidation.SetSelectedIndex(SignalPathCbo, _signalPathParam.IndexOf(value));
            }
        }

        private void OnInitialDelayChangedControlEvent(object sender, EventArgs e)
        {
            _presenter.OnInitialDelayChanged();
        }

        private void EnableGainRangingCheckedChanged(object sender, EventArgs e)
        {
            ShowGainRanging();
        }

        /// <summary>
        /// The radius label and number box are usable only while gain ranging is checked.
        /// </summary>
        private void ShowGainRanging()
        {
            GainRangingRadiusLabel.Enabled = EnableGainRanging.Checked;
            GainRangingRadiusNumericUpDown.Enabled = EnableGainRanging.Checked;
        }

        public string SpeedCMLabel
        {
            set { SpeedLabelCM.Text = value; }
        }

        private void RadioSymmetryCheckedChanged(object sender, EventArgs e)
        {
            _presenter.SymmetryChanged();
        }

        /// <summary>
        /// Only a change the user makes shows the warning. Unless the dialog returns OK the box is
        /// unchecked again, and that assignment raises this handler once more, so the steps after
        /// the dialog also run for that nested call.
        /// </summary>
        private void DualAdcCollectCheckedChanged(object sender, EventArgs e)
        {
            if (!_checkedFromResPro) // when value was loaded from method file, there is not warning message. Only when user check the box
            {
                if (DualADCCollect.Checked)
                {
                        DualADCCollect.Checked =
                            DialogResult.OK == MessageBoxWithCheckBox.ShowCheckBoxDialog(
                                                   Resources.DUAL_ADC_WARNING, Resources.DualADCWarning);
                }
            }
            _checkedFromResPro = false;
            // The presenter learns the new state first, because the speed and UDR lists it returns
            // next depend on it.
            _presenter.DualAdcHasChanged(DualADCCollect.Checked);
            UpdateSpeeds();
            UpdateUdRs();
            // The parameter value is read back from the presenter, not from the checkbox.
            _presenter.SendDualAdcParamToInstrument("DUAL ADC COLLECT", _presenter.GetDualAdcEnabled());
            UpdateSpeeds();  //repeat, because changing UdR change the speed as well
        }

        /// <summary>
        /// Unlike RefreshUdrs, a null list keeps the current items and an index of -1 keeps the
        /// current selection. Setting SelectedIndex raises UdrCboSelectedIndexChanged, which calls
        /// the presenter's UdrChanged.
        /// </summary>
        private void UpdateUdRs()
        {
            string[] udRvalues;
            int iSelIndex;
            _presenter.UpdateUdRs(out udRvalues, out iSelIndex);
            if (udRvalues != null)
            {
                UDRCbo.Items.Clear();
                UDRCbo.Items.AddRange(udRvalues);
            }
            if (iSelIndex != -1)
                UDRCbo.SelectedIndex = iSelIndex;
        }

        /// <summary>
        /// Follows the same null and -1 rules as UpdateUdRs, with the " kHz" display conversion
        /// used in RefreshSpeeds.
        /// </summary>
        private void UpdateSpeeds()
        {
            string[] speedValues;
            int iSelIndex;
            _presenter.UpdateSpeeds(out speedValues, out iSelIndex);
            if (speedValues != null)
            {
                speedCbo.Items.Clear();
                foreach (var spd in speedValues)
                    speedCbo.Items.Add(spd.Replace("KHZ", " kHz"));
            }
            if (iSelIndex != -1)
                speedCbo.SelectedIndex = iSelIndex;
        }

        /// <summary>
        /// With no trigger the delay before collection can be edited; the start-button and
        /// trigger-in handlers below disable it.
        /// </summary>
        private void TriggerNoneRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            label3.Enabled = true;
            DelayBeforeCollectNumericUpDown.Enabled = true;
        }

        private void TriggerBtnStartRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            label3.Enabled = false;
            DelayBeforeCollectNumericUpDown.Enabled = false;
        }

        private void TriggerInRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            label3.Enabled = false;
            DelayBeforeCollectNumericUpDown.Enabled = false;
        }

        /// <summary>
        /// Switches between the imaging and spectrometer layouts. In imaging mode the scan file
        /// header takes the sensitivity label's top position and the panel is placed directly under
        /// it. The getter reads ScanFilePanel.Visible, which in WinForms is also false while a
        /// parent control is hidden.
        /// </summary>
        public bool ImagingView
        {
            get { return ScanFilePanel.Visible; }
            set
            {
                ScanFileHeader.Visible = value;
                ScanFileHeader.Top = sensitivityLabel.Top;
                ScanFilePanel.Visible = value;
                ScanFilePanel.Top = ScanFileHeader.Bottom;

                TriggergroupBox.Visible = !value;
                label1.Visible = !value;
                pictureBox8.Visible = !value;
                SignalPathCbo.Visible = !value;
                DualADCCollect.Visible = !value;
                dualADCHint.Visible = !value;
                label3.Visible = !value;
                DelayBeforeCollectNumericUpDown.Visible = !value;
                InterferogramSymmetryGroupBox.Visible = !value;
                sensitivityLabel.Visible = !value;
                SensitivityCbo.Visible = !value;
                scansToCoAddInfo.Visible = !value;
                filterLabel.Visible = !value;
                filterCbo.Visible = !value;
                pictureBox3.Visible = !value;
                pictureBox4.Visible = !value;
                pictureBox6.Visible = !value;
            }
        }

        /// <summary>
        /// The getter throws a NullReferenceException when nothing is selected; the setter ignores
        /// sizes the list does not contain.
        /// </summary>
        public string PixelAggregationSize
        {
            get { return PixelAggregationSizeComboBox.SelectedItem.ToString(); }
            set
            {
                if (PixelAggregationSizeComboBox.Items.Contains(value))
                {
                    PixelAggregationSizeComboBox.SelectedItem = value;
                }
            }
        }

        /// <summary>
        /// False selects single image mode; the two buttons share a panel, so only one stays
        /// checked.
        /// </summary>
        public bool MosaicMode
        {
            get { return MultiImageRadioButton.Checked; }
            set { if (value) MultiImageRadioButton.Checked = true; else SingleImageRadioButton.Checked = true; }
        }

        public string DataSetFilePath
        {
            get { return DatasetFileTextBox.Text; }
            set { DatasetFileTextBox.Text = value;}
        }

        /// <summary>
        /// The directory is chosen first and then checked, so a verification message reflects the
        /// new choice.
        /// </summary>
        private void DatasetBrowseButtonClick(object sender, EventArgs e)
        {
            Presenter.SelectDatasetDirectory();
            Presenter.VerifyDataSetDirectory();
        }

        /// <summary>
        /// Entering the scan file panel makes the presenter refresh its state.
        /// </summary>
        private void ScanFilePanelEnter(object sender, EventArgs e)
        {
            Presenter.Refresh();
        }

        /// <summary>
        /// A path typed by hand is checked when focus leaves the text box.
        /// </summary>
        private void DatasetFileTextBoxLeave(object sender, EventArgs e)
        {
            Presenter.VerifyDataSetDirectory();
        }

        /// <summary>
        /// Explicit interface member that simply forwards to the control's own Parent property.
        /// </summary>
        Control IMethodSubPageView.Parent
        {
            get { return Parent; }
            set { Parent = value; }
        }
    }
}
