/*
 * Hosts the background-scan settings page and forwards each user action to a BackgroundPresenter
 * it creates, passing itself as the view. The presenter reads and writes the page through the
 * properties below: the file name label, the read-only spectrum properties box, the two option
 * group boxes and the collect-after-scan check box. Besides the presenter, the control keeps no
 * state of its own.
 */
using System;
using System.Windows.Forms;
using Peltetec.FTIR.FTIRPresentation;
using Peltetec.FTIR.MethodEditorUI.Properties;
using Peltetec.FTIR.ResproInterfaces;

namespace Peltetec.FTIR.MethodEditorUI
{
    public partial class SetupPageBg : UserControl, IBackgroundView,
                                       IMethodSubPageView
    {
        /// <summary>
        /// Milliseconds a picture-box tooltip stays up when ShowPictureBox shows it on click.
        /// </summary>
        private const int Duration = 2000;
        private readonly BackgroundPresenter _backgroundPresenter;

        public BackgroundPresenter Presenter
        {
            get { return _backgroundPresenter; }
        }

        public SetupPageBg(IScanResproService resproservice)
        {
            InitializeComponent();

            // Built after InitializeComponent so that the controls the presenter reaches through
            // this view already exist; the control is passed as both the first and third argument.
            _backgroundPresenter = new BackgroundPresenter(this, resproservice,this);
            bgScanSettingsHeaderText.headerText =
                Resources.SetupDlg_page_Bkg_BackgroundScanSettings;
            bgPropertiesLabel.BackColor = System.Drawing.SystemColors.Window; // add background colour to read-only Background box
        }

        /// <summary>
        /// Has the same effect as clicking the Use Current button.
        /// </summary>
        public void ResetBackGroundFile()
        {
            _backgroundPresenter.UseCurrentDocumentForBackground();
        }

        #region IBackgroundView Members

        public string BackgroundFileName
        {
            get { return labelBkgFileName.Text; }
            set { labelBkgFileName.Text = value; }
        }

        public string BackgroundSpectrumProperties
        {
            get { return bgPropertiesTextBox.Text; }
            set { bgPropertiesTextBox.Text = value; }
        }

        public GroupBox NewBackgroundGroupBox
        {
            get { return newBackgroundGroupBox; }
        }

        public GroupBox ExistingBackgroundGroupBox
        {
            get { return existingBackgroundGroupBox; }
        }

        public bool CollectBackgoundAfterScan
        {
            get { return collectBackgoundAfterScanCheckBox.Checked; }
            set { collectBackgoundAfterScanCheckBox.Checked = value; }
        }

        public string bgPropertiesLabelText { get { return bgPropertiesLabel.Text; }}

        #endregion

        #region Control Events
        /// <summary>
        /// Shows or hides the advanced group, which holds the new and existing background choices
        /// and the collect-after-scan option.
        /// </summary>
        private void BtnAdvancedClick(object sender, EventArgs e)
        {
            groupAdvanced.Visible = !groupAdvanced.Visible;
        }

        private void BtnSaveAsClick(object sender, EventArgs e)
        {
            _backgroundPresenter.SaveAs();
        }

        /// <summary>
        /// Wired to the clicks of pictureBox1, 2 and 5, and sender is cast to PictureBox, so it
        /// must only be attached to picture boxes. It shows the same tip text for Duration (2000
        /// ms) at this control's Location.
        /// </summary>
        private void ShowPictureBox(object sender, EventArgs e)
        {

            if (toolTip1 != null)
                toolTip1.Show(toolTip1.GetToolTip((PictureBox)sender), (IWin32Window)sender, Location, Duration);
        }

        private void BtnSelectClick(object sender, EventArgs e)
        {
            _backgroundPresenter.OpenBackgroundDlg();
        }

        /// <summary>
        /// Lets the presenter enable or disable its buttons to match the new check state.
        /// </summary>
        private void CollectBackgoundAfterCheckedChanged(object sender, EventArgs e)
        {
            _backgroundPresenter.EnableDisableButton(
                collectBackgoundAfterScanCheckBox.Checked);
        }

        #endregion

        public string labelBkgFileNameText
        {
            set { labelBkgFileName.Text = value; }
        }

        private void UseCurrentButtonClick(object sender, EventArgs e)
        {
            _backgroundPresenter.UseCurrentDocumentForBackground();
        }

        public bool EnabledDualADC
        {
            get { return this.Enabled; }
            set { this.Enabled = value; }
        }

        /// <summary>
        /// Passes back the presenter's SaveAs result to the caller.
        /// </summary>
        public bool SetAndVerifyBackgroundFileName()
        {
            return _backgroundPresenter.SaveAs();
        }

        #region IMethodSubPageView Members


        Control IMethodSubPageView.Parent
        {
            get { return Parent; }
            set { Parent = value; }
        }

        /// <summary>
        /// The getter reports whether the Advanced button is shown. Setting it to true moves the
        /// existing-background box out of the advanced group onto that group's parent, at the
        /// button's position, so the box stays visible once the group and button are hidden.
        /// Setting it to false does nothing.
        /// </summary>
        public bool ImagingView
        {
            get { return btnAdvanced.Visible; }
            set 
            {
                if(value)
                {
                    existingBackgroundGroupBox.Parent = groupAdvanced.Parent;
                    existingBackgroundGroupBox.Top = btnAdvanced.Top;
                    existingBackgroundGroupBox.Left= btnAdvanced.Left;
                    btnAdvanced.Visible = false;
                    groupAdvanced.Visible = false;
                }
            }
        }


        #endregion
    }
}
