/*
 * Declares the service contract for setting up and running scans: scan counts, scan range,
 * resolution, scan type, names and notes, optics and accessory choices, trigger timing, imaging
 * and mosaic options, plus operations to load, save and collect. Most settings are exposed as
 * strings, even where the value is numeric. The interface itself imposes no call order and no
 * validation.
 */
namespace Peltetec.FTIR.ResproInterfaces
{
    public interface IScanResproService
    {
        int SampleScanNumber { get; set; }

        int BackgroundScanNumber { get; set; }

        int ScanRangeStart { get; set; }

        int ScanRangeEnd { get; set; }

        /// <summary>
        /// The nominal range ends are read-only here, unlike ScanRangeStart and ScanRangeEnd, which
        /// callers can set.
        /// </summary>
        int NominalRangeEnd { get; }

        int NominalRangeStart { get; }

        System.Collections.Generic.List<string> ResolutionsList { get; }

        /// <summary>
        /// The parameterised counterpart of ResolutionsList; the bool chooses the symmetry case for
        /// which the list is built.
        /// </summary>
        System.Collections.Generic.List<string> GetResolutionsList(bool symmetry);

        string Resolution { get; set; }

        int ScanTo { get; set; }

        ScanType ScanType { get; set; }

        System.Collections.Generic.List<string> ProcessingHistory { get; }

        string SampleName { get; set; }

        string BackgroundName { get; set; }

        string MethodNotes { get; set; }

        string SampleNotes { get; set; }

        string BackgroundNotes { get; set; }

        void CollectSetupScope();

        string BackgroundFileName { get; set; }

        string SpectrumProperties { get; }

        bool BackgroundAfterMode { get; set; }

        int NoOfSpectraToCollect { get; set; }

        double TimeResolution { get; set; }

        double InitialDelay { get; set; }

        string UDR { get; set; }

        string Speed { get; set; }

        bool Symmetric { get; set; }

        string FilterChoice { get; set; }

        double ELWN { get; set; }

        string FpaFov { get; set; }

        string MicroscopeDetector { get; set; }

        string OpticsMode { get; set; }

        string AtrMode { get; set; }

        string VisScopeObjective { get; set; }

        string IrScopeObjective { get; set; }

        string SidePort { get; set; }

        bool AutoCaptureImage { get; set; }

        bool PassThrough { get; set; }

        string Sensitivity { get; set; }

        bool UsingSourceAperture { get; set; }

        string SourceApertureSelected { get; set; }

        string RamanEmissionApertureSelected { get; set; }

        string BeamPathSelected { get; set; }

        string BeamSplitter { get; set; }


        string IRSourceSelected { get; set; }

        string AttenuatorSelected { get; set; }

        void InitializeMethod();

        void Load();

        void Save();

        void SaveToResPro();

        void CollectBackGround();

        /// <summary>
        /// synchronous defaults to false, so a bare CollectScan() call takes the non-synchronous
        /// path unless the caller passes true.
        /// </summary>
        bool CollectScan(bool synchronous = false);

        void CollectSetupScan();

        void LoadMethod(string name);

        void CreateCLMFile(string name);

        string RemoveIdFromFileName(string filename);

        void OpenBackgroundDlg();

        bool LoadCenterBurstMethod(string filename);

        bool FindCenterburst();

        void ShowTransformSetupDialog(int i);

        void SetDefaultMethod();

        void SetScanRangeFromTruncate();

        bool MethodDoesATruncate { get; }

        string SignalPath { get; set; }

        string GainRangeRadius { get; set; }

        bool InsertPolystyeneSample { get; set; }

        string SourcePower { get; set; }

        string SampleAccessoryName { get; set; }

        uint SampleAccessoryID { get; set; }

        string DetectorSelected { get; set; }

        bool NotifyChangeWarning { get; set; }

        string ScanFileName { get; set; }

        string StingrayFileName { get; set; }

        /// <summary>
        /// Write-only: callers can set the document file name but cannot read it back through this
        /// interface.
        /// </summary>
        string DocFileName { set; }

        void LoadBspFile(string name);

        void LoadBspFileToResPro(string name);

        /// <summary>
        /// Exposes the range calculator so callers can feed it per-component values and compute a
        /// usable start and end; the lowercase name is part of the contract.
        /// </summary>
        IUsableScanRangeCalculator usableScanRangeCalculator { get; }

        bool ButtonStart { get; set; }

        bool TriggeredIn { get; set; }

        bool TriggeredOut { get; set; }

        double TimeBeforeTriggerOut { get; set; }

        string DualADCEnabled { get; set; }

        bool MatchAppertureResolutionEnabled { get; set; }

        void SendSingleParamToInstrument(string key, string value);

        /// <summary>
        /// Both arguments are typed only as System.Type and System.Object, so the interface places
        /// no constraint on which class or instance is passed.
        /// </summary>
        void SetImagingFixedParameters(System.Type fixedParameters, System.Object toClass);

        string ZeroFillingFactor { get; }

        /// <summary>
        /// Create, Get and Destroy form a trio for the mosaic object, though nothing in the
        /// interface enforces their order.
        /// </summary>
        void CreateMosaicObject();

        void GetMosaicObject();

        void DestroyMosaicObject();


        // Read-only data post-collection

        string StingRayName { get; }

        /// <summary>
        /// Every FPA camera value in this group is a read-only string, including pixel counts,
        /// temperature and integration time.
        /// </summary>
        string FpaCameraType { get; }

        string FpaCameraSerialNumber { get; }

        string FpaCameraPixelsX { get; }

        string FpaCameraPixelsY { get; }

        string FpaTemperatureDegC { get; }

        string FpaIntegrationTimeMs { get; }


        // Mosaic collection options

        string MosaicTilesX { get; set; }

        /// <summary>
        /// Tile counts are strings with getters and setters, like the X count above.
        /// </summary>
        string MosaicTilesY { get; set; }

        string PixelAggregationSize { get; set; }

        // Mosaic dataset location options

        string IsMosaic { get; }

        /// <summary>
        /// File counts and the dataset path are settable, while IsMosaic above is read-only.
        /// </summary>
        string MosaicFilesX { get; set; }

        string MosaicFilesY { get; set; }

        string MosaicDatasetFullPath { get; set; }
        void SaveStingRayParameters();
        /// <summary>
        /// These four background values are read-only strings, as is BackgroundStatus.
        /// </summary>
        string BackgroundUdr {get;}
        string BackgroundRes {get;}
        string BackgroundZff {get;}
        string BackgroundStatus {get;}
    }
}
