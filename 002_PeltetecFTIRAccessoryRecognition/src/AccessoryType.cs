namespace Peltetec.FTIR.AccessoryRecognition
{
    /// <summary>
    /// Stored by XmlSerializer as member names, so renaming a member breaks existing files, while
    /// reordering changes sort by type.
    /// </summary>
    public enum AccessoryType : int
    {
        Aperture,
        Attenuator,
        BeamSplitter,
        Bearing,
        Detector,
        DualADC,
        Flipper,
        SampleCompartmentAccessory,//For accessories in the sample compartment
        Source,
        Unidentified,
        Accessory_AdvancedAccessory,//Carries the InvertedIgram flag
        Type_BenchResolution//Carries the bench's Resolution
    }

}
