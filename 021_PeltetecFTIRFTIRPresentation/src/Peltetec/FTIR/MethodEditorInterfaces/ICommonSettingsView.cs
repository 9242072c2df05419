/*
 * Common method-settings sub-page contract: scan counts for sample and background, resolution,
 * scan type, spectrum names, scan range, accessory comparison and header visibility. Captions come
 * from get-only string members, while several switches are write-only, so the presenter must track
 * those states itself.
 */
using System.Collections.Generic;
using Peltetec.FTIR.FTIRPresentation;
using Peltetec.FTIR.ResproInterfaces;

namespace Peltetec.FTIR.MethodEditorInterfaces
{
    public interface ICommonSettingsView : IMethodSubPageView
    {
        int SampleScanNumber { get; set; }
        int BackgroundScanNumber { get; set; }
        List<string> ResolutionsList { get; set; }
        string Resolution { get; set; }
        bool CanChangeScanType { set; }
        string[] ScanTypes { set; }
        ScanType SelectedScanType { get; set; }
        string SampleName { get; set; }
        string BackgroundName { get; set; }

        string headerTextControl1headerText { get; }
        string scansLabelText { get; }
        string NumericUPDownSampleScansNumberText { get; }
        string NumericUPDownBackGroundScansText { get; }
        string spectrumNameLabelText { get; }
        string resolutionLabelText { get; }
        string resolutionCboText { get; }
        string scanRangeLabelText { get; }
        /// <summary>
        /// ReadOnly, Enabled and Blank are write-only and separate from ScanRangeStart and
        /// ScanRangeEnd, whose ints are not checked against each other by this contract.
        /// </summary>
        bool ScanRangeReadOnly { set; }
        bool ScanRangeEnabled { set; }
        bool ScanRangeBlank { set; }
        int ScanRangeEnd { get; set; }
        int ScanRangeStart { get; set; }
        string UseableRangeLabelText { get; set; }
        string headerTextControl2headerText { get; }
        string CurrentAccessoryLabelText { get; }
        bool AccessoryFeatureVisible { set; }
        string CurrentAccessory { get; set; }
        string MethodAccessoryLabelText { get; }
        string MethodAccessory { get; set; }
        bool EnableMethodFilter { get; }
        bool NotifyDifferenceInAccessoriesChecked { get; set; }
        bool NotifyDifferenceInAccessoriesEnabled { get; set; }
        bool HeaderTextControlVisible { get; set; }

        /// <summary>
        /// DisableEvents and EnableEvents are separate calls; nothing in the contract ties one to
        /// the other.
        /// </summary>
        void DisableEvents();
        void EnableEvents();
        void EnableSetToCurrentButton(bool bEnable);
        bool BackGroundEnabled { get; set; }

        bool ImagingView
        {
            get;
            set;
        }
    }
}
