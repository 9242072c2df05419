/*
 * Binds the spectrometer Configure page's WinForms controls to a ConfigurePresenter. The presenter
 * fills each combo box through the write-only list setters, picks entries through the index
 * setters, and reads back the chosen text and the label captions. User changes flow the other way:
 * the constructor routes source, detector, beam splitter and aperture-matching events to presenter
 * methods. Captions are read with trailing colons removed, and an index at or past the item count
 * becomes no selection. In imaging mode the microscope group is hidden.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Peltetec.FTIR.Common.MethodEditorInterfaces;
using Peltetec.FTIR.FTIRPresentation;
using Peltetec.FTIR.MethodEditorUI.Properties;
using Peltetec.FTIR.ResproInterfaces;

namespace Peltetec.FTIR.MethodEditorUI.MethodEditorPages
{
    /// <summary>
    /// The spectrometer Configure page: source, detector, beam splitter and path, attenuator,
    /// apertures and, in standard mode, the microscope controls.
    /// </summary>
    public partial class SetupPageConfigure : UserControl, IConfigureView, IMethodSubPageView, IUpdateSummaryPageHtml
    {
        /// <summary>
        /// Assigned once in the constructor; every event handler wired there calls into it.
        /// </summary>
        public readonly ConfigurePresenter ConfigurePresenter;

        public SetupPageConfigure(IScanResproService scanService, bool imagingMode)
        {
            InitializeComponent();
            _instrumentGroup.Text = Resources.SetupDlg_page_Config_InstConfig;
            _apertureGroup.Text = Resources.SetupDlg_page_Config_ApertAtten;
            _microscopeGroup.Text = Resources.SetupDlg_page_Config_Microscope;
            // Imaging mode drives the microscope from its own configuration page.
            _microscopeGroup.Visible = !imagingMode;
            _header.headerText = Resources.SetupDlg_page_Basic_SpecConfig;

            // Built after InitializeComponent and before the handlers below are attached, so the
            // field is already set by the time any selection event reaches a handler.
            ConfigurePresenter = new ConfigurePresenter(this, scanService, this, TalkToResPro.TalkToResProFactory.talkToResPro);
            _irSource.SelectedIndexChanged += (s, e) => ConfigurePresenter.IrSourceChanged();
            // Unlike the other handlers, a detector change is forwarded only when an entry is
            // selected. An index of -1, such as SetIndex leaves for an out-of-range value, is
            // ignored.
            _detector.SelectedIndexChanged += (s, e) => { if (_detector.SelectedIndex >= 0) ConfigurePresenter.DetectorChanged(); };
            _beamSplitter.SelectedIndexChanged += (s, e) => ConfigurePresenter.BeamSplitterChanged();
            _matchAperture.CheckedChanged += (s, e) => ConfigurePresenter.MatchApertureToResCheckBoxCheckedChanged();
        }

        /// <summary>
        /// Replaces the whole contents of the combo box with the given items, in list order. The
        /// earlier selection does not survive the Clear, so a selection must be set again through
        /// the matching index setter.
        /// </summary>
        private static void SetList(ComboBox combo, List<string> items)
        {
            combo.Items.Clear();
            combo.Items.AddRange(items.ToArray());
        }

        /// <summary>
        /// Only an index below the item count is applied, and anything at or past the count clears
        /// the selection. With three items, index 2 selects the last entry and index 3 becomes -1.
        /// </summary>
        private static void SetIndex(ComboBox combo, int index)
        {
            combo.SelectedIndex = index < combo.Items.Count ? index : -1;
        }

        /// <summary>
        /// Label text with every trailing colon removed: "Detector:" gives "Detector", while colons
        /// elsewhere in the text stay.
        /// </summary>
        private static string Caption(Control label)
        {
            return label.Text.TrimEnd(':');
        }

        public string MicroscopeDetectorPositionLabelText { get { return Caption(_microscopeDetectorLabel); } }
        public string MicroscopeOpticsModeSelected { get { return _opticsMode.Text; } set { _opticsMode.Text = value; } }
        public bool PassThrough { get { return _passThrough.Checked; } set { _passThrough.Checked = value; } }
        public string PassThroughCheckBoxText { get { return _passThrough.Text; } set { _passThrough.Text = value; } }
        /// <summary>
        /// The getter trims trailing colons but the setter writes the value as given, so a value
        /// set with a colon reads back without it.
        /// </summary>
        public string opticsModeLabelText { get { return Caption(_opticsModeLabel); } set { _opticsModeLabel.Text = value; } }
        public string AutoCaptureImageCheckBoxText { get { return _autoCapture.Text; } set { _autoCapture.Text = value; } }
        public string SourceAperture { get { return _sourceAperture.Text; } }
        public string RamanAperture { get { return _ramanAperture.Text; } }
        public int SourceApertureSelectedIndex { get { return _sourceAperture.SelectedIndex; } set { SetIndex(_sourceAperture, value); } }
        public int RamanEmissionApertureSelectedIndex { get { return _ramanAperture.SelectedIndex; } set { SetIndex(_ramanAperture, value); } }
        public bool UsingSourceAperture { get { return _usingSourceAperture.Checked; } set { _usingSourceAperture.Checked = value; } }
        public int MicroscopeDetectorSelectedIndex { get { return _microscopeDetector.SelectedIndex; } set { SetIndex(_microscopeDetector, value); } }
        public string MicroscopeDetectorSelected { get { return _microscopeDetector.Text; } set { _microscopeDetector.SelectedItem = value; } }
        public int OpticsModeSelectedIndex { get { return _opticsMode.SelectedIndex; } set { SetIndex(_opticsMode, value); } }
        public string SidePort { get { return _sidePort.Text; } set { _sidePort.Text = value; } }
        public bool AutoCaptureImage { get { return _autoCapture.Checked; } set { _autoCapture.Checked = value; } }
        /// <summary>
        /// Like the other list properties, this one is write-only and goes through SetList, so each
        /// assignment replaces all entries and drops the current selection.
        /// </summary>
        public List<string> SourceApertureList { set { SetList(_sourceAperture, value); } }
        public List<string> BeamPathList { set { SetList(_beamPath, value); } }
        public int BeamPathSelectedIndex { get { return _beamPath.SelectedIndex; } set { SetIndex(_beamPath, value); } }
        public List<string> AttenuatorList { set { SetList(_attenuator, value); } }
        public int AttenuatorSelectedIndex { get { return _attenuator.SelectedIndex; } set { SetIndex(_attenuator, value); } }
        public string BeamPathLabelText { get { return Caption(_beamPathLabel); } }
        public string BeamPath { get { return _beamPath.Text; } }
        public string BeamSplitterLabelText { get { return Caption(_beamSplitterLabel); } }
        public string BeamSplitter { get { return _beamSplitter.Text; } }
        public List<string> BeamSplitterList { set { SetList(_beamSplitter, value); } }
        public int BeamSplitterSelectedIndex { get { return _beamSplitter.SelectedIndex; } set { SetIndex(_beamSplitter, value); } }
        public string MicroscopeControlHeaderText { get { return _microscopeGroup.Text; } }
        public string InstrumentConfigurationHeaderText { get { return _instrumentGroup.Text; } }
        public string ApertureHeaderText { get { return _apertureGroup.Text; } }
        public string IrSourceLabelText { get { return Caption(_irSourceLabel); } }
        public string IrSource { get { return _irSource.Text; } }
        public string DetectorLabelText { get { return Caption(_detectorLabel); } }
        public string Detector { get { return _detector.Text; } }
        public string InsertPolystyeneSampleLabelText { get { return Caption(_polystyreneLabel); } }
        public bool InsertPolystyeneSample { get { return _polystyrene.Checked; } set { _polystyrene.Checked = value; } }
        public string BeamAttenuatorLabelText { get { return Caption(_attenuatorLabel); } }
        public string BeamAttenuator { get { return _attenuator.Text; } }
        public List<string> IRSourceList { set { SetList(_irSource, value); } }
        public int IRSourceSelectedIndex { get { return _irSource.SelectedIndex; } set { SetIndex(_irSource, value); } }
        public List<string> DetectorList { set { SetList(_detector, value); } }
        public int DetectorSelectedIndex { get { return _detector.SelectedIndex; } set { SetIndex(_detector, value); } }
        public bool HighSourcePower { get { return _highSourcePower.Checked; } set { _highSourcePower.Checked = value; } }
        public string SourcePowerLabelText { get { return Caption(_sourcePowerLabel); } }
        /// <summary>
        /// Only two levels are reported: "High" when the check box is ticked and "Medium"
        /// otherwise.
        /// </summary>
        public string SourcePower { get { return _highSourcePower.Checked ? "High" : "Medium"; } }
        public bool SourcePowerVisible
        {
            get { return _highSourcePower.Visible; }
            // The label is shown and hidden together with the check box here, while the getter
            // reads only the check box.
            set { _highSourcePower.Visible = value; _sourcePowerLabel.Visible = value; }
        }
        public bool EnableBeamAttenuatorComboBox { get { return _attenuator.Enabled; } set { _attenuator.Enabled = value; } }
        public List<string> RamanEmissionApertureList { set { SetList(_ramanAperture, value); } }
        public bool MatchAppertureResolutionEnabled { get { return _matchAperture.Checked; } set { _matchAperture.Checked = value; } }

        /// <summary>
        /// Explicit interface member that forwards to the control's own Parent, so setting it
        /// through the interface re-parents this page.
        /// </summary>
        Control IMethodSubPageView.Parent
        {
            get { return Parent; }
            set { Parent = value; }
        }

        /// <summary>
        /// The Configure page has no child pages, so there is no summary of its own to show.
        /// </summary>
        public void UpdateSummaryText(string htmlCode)
        {
        }
    }
}
