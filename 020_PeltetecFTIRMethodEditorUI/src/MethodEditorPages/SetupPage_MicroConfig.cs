/*
 * Connects the imaging microscope configuration controls to a MicroScopeConfigPresenter, which
 * fills the four option combos and works out the optics readouts. Combo selections reach the
 * presenter only while LiveUpdate is true. The presenter reports back through its OnOpticsChanged
 * event, which refreshes the FPA size, IR field of view, IR pixel size and calibration status
 * labels. Both buttons start the presenter's calibration application, the second passing true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Peltetec.FTIR.Common.MethodEditorInterfaces;
using Peltetec.FTIR.FTIRPresentation;
using Peltetec.FTIR.MethodEditorUI.Properties;
using Peltetec.FTIR.ResproInterfaces;

namespace Peltetec.FTIR.MethodEditorUI.MethodEditorPages
{
    /// <summary>
    /// The imaging microscope configuration page: objectives, mode and high magnification, the FPA
    /// size and fields of view, the calibration status and the buttons that start CalibrationApp.exe.
    /// </summary>
    public partial class SetupPage_MicroConfig : UserControl, IMicroscopeConfigView, IMethodSubPageView, IUpdateSummaryPageHtml
    {
        /// <summary>
        /// Assigned once in the constructor, before the combo handlers are attached.
        /// </summary>
        public readonly MicroScopeConfigPresenter microScopeConfigPresenter;

        public SetupPage_MicroConfig(IScanResproService scanService, LancerFpaConfig lancerFpaConfig)
        {
            InitializeComponent();
            _opticsGroup.Text = Resources.SetupDlg_page_Config_Microscope;
            _header.headerText = Resources.MicroscopeConfiguration;

            microScopeConfigPresenter = new MicroScopeConfigPresenter(this, scanService, this, lancerFpaConfig);
            // The presenter fills the combos itself. LiveUpdate is still false at this point, so
            // selection changes made while filling are not sent back to it.
            microScopeConfigPresenter.InitializeVisObjectiveCombo(_visibleObjective);
            microScopeConfigPresenter.InitializeIRObjectiveCombo(_irObjective);
            microScopeConfigPresenter.InitializeModeCombo(_mode);
            microScopeConfigPresenter.InitializeHiMagCombo(_hiMagnification);
            microScopeConfigPresenter.OnOpticsChanged += OpticsChanged;

            // Each combo forwards its text to the matching presenter property, but only while
            // LiveUpdate is set. Until then, selections made in code, such as through the string
            // setters, stay on the page.
            _visibleObjective.SelectedIndexChanged += (s, e) => { if (LiveUpdate) microScopeConfigPresenter.VisibleObjective = VisibleObjective; };
            _irObjective.SelectedIndexChanged += (s, e) => { if (LiveUpdate) microScopeConfigPresenter.InfraredObjective = IRObjective; };
            _mode.SelectedIndexChanged += (s, e) => { if (LiveUpdate) microScopeConfigPresenter.MicroscopeMode = Mode; };
            _hiMagnification.SelectedIndexChanged += (s, e) => { if (LiveUpdate) microScopeConfigPresenter.HighMagnification = HiMagnification; };
            _calibrate.Click += (s, e) => microScopeConfigPresenter.StartCalibrationApplication();
            // Same call as the button above, with true passed for the manual button.
            _manualCalibrate.Click += (s, e) => microScopeConfigPresenter.StartCalibrationApplication(true);
            // Fills the readout labels once at start-up, before any optics change is reported;
            // OpticsChanged does not read its argument.
            OpticsChanged(false);
        }

        /// <summary>
        /// Shows what the presenter has worked out from the optics just chosen.
        /// </summary>
        private void OpticsChanged(bool calIsOk)
        {
            // The visible field-of-view label is not refreshed here; it changes only through the
            // VisFieldOfView setter.
            _fpaSize.Text = microScopeConfigPresenter.FPASize;
            _irFieldOfView.Text = microScopeConfigPresenter.IRFieldOfView;
            _irPixelSize.Text = microScopeConfigPresenter.IrPixelSize;
            _calibrationStatus.Text = microScopeConfigPresenter.CalibrationStatusText;
            _calibrationStatus.ForeColor = microScopeConfigPresenter.CalibrationStatusColour;
        }

        private static string Caption(Control label)
        {
            // Removes every trailing colon, so "Mode:" becomes "Mode".
            return label.Text.TrimEnd(':');
        }

        /// <summary>
        /// The string setters select by matching item. A change of selection fires
        /// SelectedIndexChanged, which reaches the presenter only if LiveUpdate is on.
        /// </summary>
        public string VisibleObjective { get { return _visibleObjective.Text; } set { _visibleObjective.SelectedItem = value; } }
        public string VisibleObjectiveText { get { return Caption(_visibleObjectiveLabel); } }
        public string IRObjective { get { return _irObjective.Text; } set { _irObjective.SelectedItem = value; } }
        public string IRObjectiveText { get { return Caption(_irObjectiveLabel); } }
        public string Mode { get { return _mode.Text; } set { _mode.SelectedItem = value; } }
        public string ModeText { get { return Caption(_modeLabel); } }
        public string HiMagnification { get { return _hiMagnification.Text; } set { _hiMagnification.SelectedItem = value; } }
        public string HiMagnificationText { get { return Caption(_hiMagnificationLabel); } }
        public string FPASizeText { get { return Caption(_fpaLabel); } }
        public string FPASize { get { return _fpaSize.Text; } set { _fpaSize.Text = value; } }
        public string VisFieldOfView { get { return _visFieldOfView.Text; } set { _visFieldOfView.Text = value; } }
        public string IRFieldOfView { get { return _irFieldOfView.Text; } set { _irFieldOfView.Text = value; } }
        /// <summary>
        /// Defaults to false, so the page sends no selections to the presenter until a caller turns
        /// it on.
        /// </summary>
        public bool LiveUpdate { get; set; }

        /// <summary>
        /// Explicit interface member forwarding to the control's own Parent, so assigning it
        /// re-parents this page.
        /// </summary>
        Control IMethodSubPageView.Parent
        {
            get { return Parent; }
            set { Parent = value; }
        }

        /// <summary>
        /// The microscope configuration page has no child pages, so there is no summary of its own to show.
        /// </summary>
        public void UpdateSummaryText(string htmlCode)
        {
        }
    }
}
