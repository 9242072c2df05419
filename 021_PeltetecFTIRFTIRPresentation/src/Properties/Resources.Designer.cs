namespace Peltetec.FTIR.FTIRPresentation.Properties {
    /// <summary>The presenters' strings (Resources.resx).</summary>
    public class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Peltetec.FTIR.FTIRPresentation.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        public static string AdjustStageDelta_Title { get { return ResourceManager.GetString("AdjustStageDelta_Title"); } }
        public static string AdjustStageDelta_XySensitivityLabel { get { return ResourceManager.GetString("AdjustStageDelta_XySensitivityLabel"); } }
        public static string AdjustStageDelta_ZsensitivityLabel { get { return ResourceManager.GetString("AdjustStageDelta_ZsensitivityLabel"); } }
        public static string AdvSetSummary { get { return ResourceManager.GetString("AdvSetSummary"); } }
        public static string AdvSetSummaryPage { get { return ResourceManager.GetString("AdvSetSummaryPage"); } }
        public static string AutoCollectBKGNo { get { return ResourceManager.GetString("AutoCollectBKGNo"); } }
        public static string AutoCollectBKGYes { get { return ResourceManager.GetString("AutoCollectBKGYes"); } }
        public static string BackgroundSaveAsDialgTitle { get { return ResourceManager.GetString("BackgroundSaveAsDialgTitle"); } }
        public static string BackgroundScan { get { return ResourceManager.GetString("BackgroundScan"); } }
        public static string BackgroundScanText { get { return ResourceManager.GetString("BackgroundScanText"); } }
        public static string Calibration { get { return ResourceManager.GetString("Calibration"); } }
        public static string CalibrationDoesExist { get { return ResourceManager.GetString("CalibrationDoesExist"); } }
        public static string CalibrationDoesNotExist { get { return ResourceManager.GetString("CalibrationDoesNotExist"); } }
        public static string Collect { get { return ResourceManager.GetString("Collect"); } }
        public static string CollectionSettingsText { get { return ResourceManager.GetString("CollectionSettingsText"); } }
        public static string CommonSettings { get { return ResourceManager.GetString("CommonSettings"); } }
        public static string CommonlyUsedSettingsText { get { return ResourceManager.GetString("CommonlyUsedSettingsText"); } }
        public static string DetectorSizeUnavalable { get { return ResourceManager.GetString("DetectorSizeUnavalable"); } }
        public static string DoesNotExist { get { return ResourceManager.GetString("DoesNotExist"); } }
        public static string ELWNChanged { get { return ResourceManager.GetString("ELWNChanged"); } }
        public static string EnableMultiScanText { get { return ResourceManager.GetString("EnableMultiScanText"); } }
        public static string Exists { get { return ResourceManager.GetString("Exists"); } }
        public static string FPALabel { get { return ResourceManager.GetString("FPALabel"); } }
        public static string FindCenterburst_CenterburstFound { get { return ResourceManager.GetString("FindCenterburst_CenterburstFound"); } }
        public static string FindCenterburst_CenterburstNotFound { get { return ResourceManager.GetString("FindCenterburst_CenterburstNotFound"); } }
        public static string FindCenterburst_CouldNotLoadMethod { get { return ResourceManager.GetString("FindCenterburst_CouldNotLoadMethod"); } }
        public static string FindCenterburst_LoadedFindCenterburstMethod { get { return ResourceManager.GetString("FindCenterburst_LoadedFindCenterburstMethod"); } }
        public static string FindCenterburst_LoadingFindCenterburstMethod { get { return ResourceManager.GetString("FindCenterburst_LoadingFindCenterburstMethod"); } }
        public static string FindCenterburst_Title { get { return ResourceManager.GetString("FindCenterburst_Title"); } }
        public static string HiMagOff { get { return ResourceManager.GetString("HiMagOff"); } }
        public static string HiMagOn { get { return ResourceManager.GetString("HiMagOn"); } }
        public static string IRFeildOfViewLabel { get { return ResourceManager.GetString("IRFeildOfViewLabel"); } }
        public static string IRPixelSizeLabel { get { return ResourceManager.GetString("IRPixelSizeLabel"); } }
        public static string ImagingMethodEditorTitle { get { return ResourceManager.GetString("ImagingMethodEditorTitle"); } }
        public static string ImagingScanTypes { get { return ResourceManager.GetString("ImagingScanTypes"); } }
        public static string LancerFpaConfig_Err_ApplicationDidNotCompleteExecution { get { return ResourceManager.GetString("LancerFpaConfig_Err_ApplicationDidNotCompleteExecution"); } }
        public static string LancerFpaConfig_Err_CameraDllNotInstalled { get { return ResourceManager.GetString("LancerFpaConfig_Err_CameraDllNotInstalled"); } }
        public static string LancerFpaConfig_Err_CouldNotTalkToCameraInterface { get { return ResourceManager.GetString("LancerFpaConfig_Err_CouldNotTalkToCameraInterface"); } }
        public static string LancerFpaConfig_Err_CouldNotWriteToRegistry { get { return ResourceManager.GetString("LancerFpaConfig_Err_CouldNotWriteToRegistry"); } }
        public static string LancerFpaConfig_Err_UnableToClearFpaConfigInfo { get { return ResourceManager.GetString("LancerFpaConfig_Err_UnableToClearFpaConfigInfo"); } }
        public static string LancerFpaConfig_Err_UnableToLoadFpaConfigInfo { get { return ResourceManager.GetString("LancerFpaConfig_Err_UnableToLoadFpaConfigInfo"); } }
        public static string LancerFpaConfig_GetFpaSizeErrorCaption { get { return ResourceManager.GetString("LancerFpaConfig_GetFpaSizeErrorCaption"); } }
        public static string MethodEditorPresenter_Err_FailedToLoadScanFile { get { return ResourceManager.GetString("MethodEditorPresenter_Err_FailedToLoadScanFile"); } }
        public static string MethodEditorPresenter_Err_ScanAndBkgMismatch { get { return ResourceManager.GetString("MethodEditorPresenter_Err_ScanAndBkgMismatch"); } }
        public static string MethodEditorPresenter_NoBackgroundFile { get { return ResourceManager.GetString("MethodEditorPresenter_NoBackgroundFile"); } }
        public static string MethodEditorPresenter_SaveClmFileError { get { return ResourceManager.GetString("MethodEditorPresenter_SaveClmFileError"); } }
        public static string MethodEditorPresenter_ScanFileErrorHeader { get { return ResourceManager.GetString("MethodEditorPresenter_ScanFileErrorHeader"); } }
        public static string MethodSaveAsDialogTitle { get { return ResourceManager.GetString("MethodSaveAsDialogTitle"); } }
        public static string MethodScansText { get { return ResourceManager.GetString("MethodScansText"); } }
        public static string MethodSetSummaryPage { get { return ResourceManager.GetString("MethodSetSummaryPage"); } }
        public static string MethodSumSettingsText { get { return ResourceManager.GetString("MethodSumSettingsText"); } }
        public static string MethodSummary { get { return ResourceManager.GetString("MethodSummary"); } }
        public static string MicroscopeConfiguration { get { return ResourceManager.GetString("MicroscopeConfiguration"); } }
        public static string MicroscopeConfigureHeadingText { get { return ResourceManager.GetString("MicroscopeConfigureHeadingText"); } }
        public static string MicroscopeDetector1 { get { return ResourceManager.GetString("MicroscopeDetector1"); } }
        public static string MicroscopeDetector2 { get { return ResourceManager.GetString("MicroscopeDetector2"); } }
        public static string MicroscopeReflect { get { return ResourceManager.GetString("MicroscopeReflect"); } }
        public static string MicroscopeTrans { get { return ResourceManager.GetString("MicroscopeTrans"); } }
        public static string MosaicDataSetPath_ErrorCaption { get { return ResourceManager.GetString("MosaicDataSetPath_ErrorCaption"); } }
        public static string MosaicDataSetPath_ErrorPathEmpty { get { return ResourceManager.GetString("MosaicDataSetPath_ErrorPathEmpty"); } }
        public static string MosaicDataSetPath_ErrorPathHasExistingData { get { return ResourceManager.GetString("MosaicDataSetPath_ErrorPathHasExistingData"); } }
        public static string MosaicDataSetPath_ErrorPathInvalid { get { return ResourceManager.GetString("MosaicDataSetPath_ErrorPathInvalid"); } }
        public static string NeedsCollection { get { return ResourceManager.GetString("NeedsCollection"); } }
        public static string No { get { return ResourceManager.GetString("No"); } }
        public static string NotInstalled { get { return ResourceManager.GetString("NotInstalled"); } }
        public static string Notes { get { return ResourceManager.GetString("Notes"); } }
        public static string OpenMethodDialogTitle { get { return ResourceManager.GetString("OpenMethodDialogTitle"); } }
        public static string OpticsConfigurationFileError { get { return ResourceManager.GetString("OpticsConfigurationFileError"); } }
        public static string OpticsModeFixedATR { get { return ResourceManager.GetString("OpticsModeFixedATR"); } }
        public static string OpticsModeMosaicATR { get { return ResourceManager.GetString("OpticsModeMosaicATR"); } }
        public static string OpticsModeNoAtr { get { return ResourceManager.GetString("OpticsModeNoAtr"); } }
        public static string OpticsModeReflection { get { return ResourceManager.GetString("OpticsModeReflection"); } }
        public static string OpticsModeReflectionResProReflectance { get { return ResourceManager.GetString("OpticsModeReflectionResProReflectance"); } }
        public static string OpticsModeTransmission { get { return ResourceManager.GetString("OpticsModeTransmission"); } }
        public static string OpticsObj15x { get { return ResourceManager.GetString("OpticsObj15x"); } }
        public static string OpticsObj25x { get { return ResourceManager.GetString("OpticsObj25x"); } }
        public static string OpticsObj40x { get { return ResourceManager.GetString("OpticsObj40x"); } }
        public static string OpticsObj4x { get { return ResourceManager.GetString("OpticsObj4x"); } }
        public static string SameScanTypeText { get { return ResourceManager.GetString("SameScanTypeText"); } }
        public static string ScanSaveAsDialogTitle { get { return ResourceManager.GetString("ScanSaveAsDialogTitle"); } }
        public static string ScanTypes { get { return ResourceManager.GetString("ScanTypes"); } }
        public static string SeeAlso { get { return ResourceManager.GetString("SeeAlso"); } }
        public static string SetupDlg_PageTip_Root { get { return ResourceManager.GetString("SetupDlg_PageTip_Root"); } }
        public static string SlowKinetics { get { return ResourceManager.GetString("SlowKinetics"); } }
        public static string SourceApertureLabelFIR { get { return ResourceManager.GetString("SourceApertureLabelFIR"); } }
        public static string SourceApertureLabelText { get { return ResourceManager.GetString("SourceApertureLabelText"); } }
        public static string SpectConfig { get { return ResourceManager.GetString("SpectConfig"); } }
        public static string SpectConfigSettingsText { get { return ResourceManager.GetString("SpectConfigSettingsText"); } }
        public static string SpectProcessing { get { return ResourceManager.GetString("SpectProcessing"); } }
        public static string Untitled { get { return ResourceManager.GetString("Untitled"); } }
        public static string UsableRange { get { return ResourceManager.GetString("UsableRange"); } }
        public static string VisibleImage { get { return ResourceManager.GetString("VisibleImage"); } }
        public static string VisibleImagePage_CaptureImageErrorHeader { get { return ResourceManager.GetString("VisibleImagePage_CaptureImageErrorHeader"); } }
        public static string VisibleImagePage_Err_CapturedImageFileDoesNotExist { get { return ResourceManager.GetString("VisibleImagePage_Err_CapturedImageFileDoesNotExist"); } }
        public static string VisibleImagePage_Err_ImageNotCaptured { get { return ResourceManager.GetString("VisibleImagePage_Err_ImageNotCaptured"); } }
        public static string VisibleImagePresenter_Err_UnableToCreateGarreno { get { return ResourceManager.GetString("VisibleImagePresenter_Err_UnableToCreateGarreno"); } }
        public static string VisibleImagePresenter_Err_UnableToCreateVisCapture { get { return ResourceManager.GetString("VisibleImagePresenter_Err_UnableToCreateVisCapture"); } }
        public static string VisibleImagePresenter_ZeroStageCoOrdinatesConfirm { get { return ResourceManager.GetString("VisibleImagePresenter_ZeroStageCoOrdinatesConfirm"); } }
        public static string VisibleImagePresenter_ZeroStageCoOrdinatesHeader { get { return ResourceManager.GetString("VisibleImagePresenter_ZeroStageCoOrdinatesHeader"); } }
        public static string VisibleImageText { get { return ResourceManager.GetString("VisibleImageText"); } }
        public static string Warning { get { return ResourceManager.GetString("Warning"); } }
        public static string Yes { get { return ResourceManager.GetString("Yes"); } }
    }
}
