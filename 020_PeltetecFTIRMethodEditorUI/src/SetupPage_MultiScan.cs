using System;
using System.Windows.Forms;
using Peltetec.FTIR.FTIRPresentation;
using Peltetec.FTIR.Common.CommonLib;

namespace Peltetec.FTIR.MethodEditorUI
{
    /// <summary>
    /// Control for setting up multiple scans
    /// </summary>
    public partial class SetupPage_MultiScan : UserControl, IMultiScanView, IMethodSubPageView
    {
        /// <summary>
        /// Multi Scan Presenter
        /// </summary>
        public MultiScanPresenter MultiScanPresenter;
        /// <summary>
        /// Milliseconds a clicked help icon keeps its tooltip open. The tooltip's own AutoPopDelay
        /// only applies when hovering.
        /// </summary>
        private readonly int duration = 2000;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="resproservice"></param>
        public SetupPage_MultiScan(ResproInterfaces.IScanResproService resproservice)
        {
            InitializeComponent();
            MultiScanPresenter = new MultiScanPresenter(this, resproservice,this);
            // Replaces the empty header text set by the designer.
            userControlHeaderText1.headerText = Properties.Resources.SetupDlg_page_MultiScan;
        }

        private void SetupPageMultiScanLoad(object sender, EventArgs e)
        {
            // If Checked is never changed, CheckedChanged never fires, so this call applies the
            // initial checkbox state once on load.
            Toolbox.CheckedGroup_EnableDisable(MultiScanCbx);
        }

        private void MultiScanCbxCheckedChanged(object sender, EventArgs e)
        {
            Toolbox.CheckedGroup_EnableDisable(MultiScanCbx);
        }


        /// <summary>
        /// getter/setter of Time Resolution
        /// </summary>
        public double TimeResolution
        {
            get { return Convert.ToDouble(timeResolution.Value); }
            set { SetControlWithValidation.SetValue(timeResolution, value); }
        }

        /// <summary>
        /// getter/setter of Time Resolution Unit 
        /// </summary>
        public TIME_UNIT TimeResolutionTimeUnit
        {
            // The cast relies on the unit list order matching TIME_UNIT. With nothing selected the
            // index is -1.
            get { return (TIME_UNIT)TimeResolutionUnit.SelectedIndex; }
            // The list holds two units, so only 0 and 1 are valid here. Other values throw
            // ArgumentOutOfRangeException.
            set { TimeResolutionUnit.SelectedIndex = (int)value; }
        }

        /// <summary>
        /// getter/setter of Initial Delay Before Start
        /// </summary>
        public double InitialDelay
        {
            get { return Convert.ToDouble(InitialDelaySpin.Value); }
            set { SetControlWithValidation.SetValue(InitialDelaySpin, value); }
        }

        /// <summary>
        /// getter/setter of Initial Delay Before Start Unit
        /// </summary>
        public TIME_UNIT InitialDelayTimeUnit
        {
            get { return (TIME_UNIT)InitialDelayUnitsCbo.SelectedIndex; }
            set { InitialDelayUnitsCbo.SelectedIndex = (int)value; }
        }

        /// <summary>
        /// getter/setter of Number of Spectra 
        /// </summary>
        public int NoOfSpectraToCollect
        {
            get { return Convert.ToInt32(noOfSpectraToCollect.Value); }
            set { SetControlWithValidation.SetValue(noOfSpectraToCollect, value); }
        }

        /// <summary>
        /// getter/setter of MultiScan
        /// </summary>
        public bool MultiScanChecked
        {
            get { return MultiScanCbx.Checked; }
            set { MultiScanCbx.Checked = value; }
        }

        /// <summary>
        /// getter for MultiScan text
        /// </summary>
        public string MultiScanCbxText
        {
            // Strips mnemonic ampersands so the text reads as shown, e.g. "&Multi" becomes
            // "Multi".
            get { return MultiScanCbx.Text.Replace("&", ""); }
        }

        /// <summary>
        /// getter for no of spectra label text
        /// </summary>
        public string numberOfSpectraLabelText
        {
            get { return numberOfSpectraLabel.Text; }
        }

        /// <summary>
        /// getter for the initial delay label text
        /// </summary>
        public string initialDelayLabelText
        {
            get { return initialDelayLabel.Text.Replace("&",""); }
        }

        /// <summary>
        /// getter for the timeResolutionLabel text
        /// </summary>
        public string timeResolutionLabelText
        {
            get { return timeResolutionLabel.Text; }
        }

        /// <summary>
        /// getter for the noOfSpectraToCollectText.Text
        /// </summary>
        public int noOfSpectraToCollectText
        {
            get { return (int)noOfSpectraToCollect.Value; }
        }

        /// <summary>
        /// getter for the InitialDelaySpin.Text
        /// </summary>
        public int InitialDelaySpinText
        {
            // The cast truncates the two-decimal value, e.g. 2.75 gives 2.
            get { return (int)InitialDelaySpin.Value; }
        }

        /// <summary>
        /// getter for the timeResolution.Text
        /// </summary>
        public string timeResolutionText
        {
            get { return timeResolution.Text; }
        }

        /// <summary>
        /// getter for the InitialDelayUnitsCbo.Text
        /// </summary>
        public string InitialDelayUnitsCboText
        {
            get { return InitialDelayUnitsCbo.Text.Replace("&",""); }
        }

        /// <summary>
        /// getter for the TimeResolutionUnit.Text
        /// </summary>
        public string TimeResolutionUnitText
        {
            get { return TimeResolutionUnit.Text; }
        }

        private void ShowPictureBox (object sender, EventArgs e)
        {
            if (toolTip1 != null)
            {
                // This Click handler is shared by the three help icons, so the cast to PictureBox
                // holds. It re-shows the text already assigned to the clicked icon, and the point
                // is taken relative to that icon.
                toolTip1.Show(toolTip1.GetToolTip((PictureBox)sender), (PictureBox)sender, this.Location, duration);
            }
        }

        /// <summary>
        /// event when initial delay change
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">event handler</param>
        private void OnDelayBeforeStartChanged(object sender, EventArgs e)
        {
            // Both the delay value and its unit list raise this, so a change to either reaches the
            // presenter.
            MultiScanPresenter.OnInitialDelayChanged();
        }

        /// <summary>
        /// getter/setter of the parent control
        /// </summary>
        Control IMethodSubPageView.Parent
        {
            get { return this.Parent; }
            set { this.Parent = value; }
        }
    }
}
