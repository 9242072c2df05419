/*
 * Instrument and microscope configuration sub-page contract covering beam path, beam splitter, IR
 * source, detector, attenuator, apertures, source power and microscope optics mode. Choice lists
 * are pushed in as write-only List<string> members. Each choice is read back either as an int
 * selected index or through a get-only string, so the view exposes no list the presenter can read.
 */
using System.Collections.Generic;
using Peltetec.FTIR.FTIRPresentation;

namespace Peltetec.FTIR.FTIRPresentation
{
    public interface IConfigureView : IMethodSubPageView
    {
        string MicroscopeDetectorPositionLabelText { get; }
        /// <summary>
        /// MicroscopeOpticsModeSelected and MicroscopeDetectorSelected carry a choice as text, next
        /// to the int OpticsModeSelectedIndex and MicroscopeDetectorSelectedIndex, so a selection
        /// can be written either as text or as an index.
        /// </summary>
        string MicroscopeOpticsModeSelected { get; set; }
        bool PassThrough { get; set; }
        string PassThroughCheckBoxText { get; set; }
        string opticsModeLabelText { get; set; }
        string AutoCaptureImageCheckBoxText { get; set; }
        string SourceAperture { get; }
        string RamanAperture { get; }
        int SourceApertureSelectedIndex { get; set; }
        int RamanEmissionApertureSelectedIndex { get; set; }
        bool UsingSourceAperture { get; set; }
        int MicroscopeDetectorSelectedIndex { get; set; }
        string MicroscopeDetectorSelected { get; set; }
        int OpticsModeSelectedIndex { get; set; }
        string SidePort { get; set; }
        bool AutoCaptureImage { get; set; }
        /// <summary>
        /// No getter exists, so a presenter that needs the current entries must keep its own copy
        /// of the list it assigned. SourceApertureSelectedIndex is an int position, not the
        /// aperture text.
        /// </summary>
        List<string> SourceApertureList { set; }
        List<string> BeamPathList { set; }
        int BeamPathSelectedIndex { get; set; }
        List<string> AttenuatorList { set; }
        int AttenuatorSelectedIndex { get; set; }
        string BeamPathLabelText { get; }
        string BeamPath { get; }
        string BeamSplitterLabelText { get; }
        string BeamSplitter { get; }
        List<string> BeamSplitterList { set; }
        int BeamSplitterSelectedIndex { get; set; }
        string MicroscopeControlHeaderText { get; }
        string InstrumentConfigurationHeaderText { get; }
        string ApertureHeaderText { get; }
        string IrSourceLabelText { get; }
        string IrSource { get; }
        string DetectorLabelText { get; }
        string Detector { get; }
        string InsertPolystyeneSampleLabelText { get; }
        bool InsertPolystyeneSample { get; set; }
        string BeamAttenuatorLabelText { get; }
        string BeamAttenuator { get; }
        List<string> IRSourceList { set; }
        int IRSourceSelectedIndex { get; set; }
        List<string> DetectorList { set; }
        int DetectorSelectedIndex { get; set; }
        bool HighSourcePower { get; set; }
        string SourcePowerLabelText { get; }
        string SourcePower { get; }
        bool SourcePowerVisible { get; set; }
        bool EnableBeamAttenuatorComboBox { get; set; }
        List<string> RamanEmissionApertureList { set; }
        bool MatchAppertureResolutionEnabled { get; set; }
    }
}
