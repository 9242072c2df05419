/*
 * Declares the COM interop contracts through which managed code drives an external infrared
 * acquisition server. IScan carries scan and instrument settings plus save and method-file calls.
 * IStingrayRapidScan extends it with a rapid-scan object, file name and typed microscope.
 * IStingrayObj describes a camera and mosaic object reached only through dispatch. As ComImport
 * interfaces they are implemented by the server's COM objects, and the runtime marshals each call
 * across to the server.
 */
namespace WinIRPro
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Reflection;

    /// <summary>
    /// The server's interface is matched by this Guid. The Guid and every DispId must stay exactly
    /// as the server defines them.
    /// </summary>
    [Guid("9E416EC0-E76E-11CE-8766-0020AF35299A")]
    [ComImport,DefaultMember("DefaultValue")]
    public interface IScan : ITransform
    {
        /// <summary>
        /// IScan has no InterfaceType attribute, so the runtime treats it as dual, and early-bound
        /// calls use vtable slots in declaration order; members here must not be reordered,
        /// inserted or removed. Each string crosses as a BSTR, and the get and set of a property
        /// share one DispId, as COM property pairs do.
        /// </summary>
        string Aperture { [DispId(5)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(5)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        string Beam { [DispId(7)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(7)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        string Detector { [DispId(8)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(8)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        string Filter { [DispId(10)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(10)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        string GainRangeRadius { [DispId(11)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(11)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Numeric properties carry no MarshalAs: int crosses as a 32-bit integer and double as a
        /// 64-bit float.
        /// </summary>
        int InScanCoAddition { [DispId(12)] get; [DispId(12)] [param: In] set; }

        string Resolution { [DispId(13)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(13)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        string Signal { [DispId(14)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(14)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        string Source { [DispId(15)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(15)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// DispIds switch to hex from here; 0x10 is 16 and follows 15 on Source, so the run
        /// continues unbroken to 0x13 (19) on Sensitivity.
        /// </summary>
        string Speed { [DispId(0x10)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x10)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        string Symmetry { [DispId(0x11)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x11)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        string UnderSamplingRatio { [DispId(0x12)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x12)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        string Sensitivity { [DispId(0x13)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x13)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Decimal 20 equals 0x14, so Scans continues that run; BackgroundScans is 0x15 (21) and
        /// RangeStart jumps to 0x17 (23).
        /// </summary>
        int Scans { [DispId(20)] get; [DispId(20)] [param: In] set; }

        int BackgroundScans { [DispId(0x15)] get; [DispId(0x15)] [param: In] set; }

        double RangeStart { [DispId(0x17)] get; [DispId(0x17)] [param: In] set; }

        double RangeEnd { [DispId(0x18)] get; [DispId(0x18)] [param: In] set; }

        double NominalRangeStart { [DispId(0x19)] get; [DispId(0x19)] [param: In] set; }

        double NominalRangeEnd { [DispId(0x1a)] get; [DispId(0x1a)] [param: In] set; }

        double DelayBeforeStart { [DispId(0x1b)] get; [DispId(0x1b)] [param: In] set; }

        [DispId(0x1f)]
        void Save();

        string BeamAttenuator { [DispId(0x24)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x24)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        string Power { [DispId(0x68)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x68)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// The comment comes back through an out BSTR that the marshaller turns into a managed
        /// string, while filename only goes in.
        /// </summary>
        [DispId(0x69)]
        void LoadCLMFile([In, MarshalAs(UnmanagedType.BStr)] string filename, [Out, MarshalAs(UnmanagedType.BStr)] out string pComment);

        [DispId(0x6a)]
        void SaveCLMFile([In, MarshalAs(UnmanagedType.BStr)] string filename, [In, MarshalAs(UnmanagedType.BStr)] string comment);

        string BeamSplitter { [DispId(0x98)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x98)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        string ScanFileName { [DispId(0x9d)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x9d)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        string DualADC { [DispId(0xa5)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0xa5)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        // Members the callers (013, 024, 025) use beyond the ones above.
        object Operations(object which);
        /// <summary>
        /// Unlike the members above, these carry no DispId or MarshalAs attributes, so they rely on
        /// default COM marshalling, where strings are BSTRs. Being declared last, they still occupy
        /// vtable slots in exactly this order.
        /// </summary>
        void SetDefaultMethod();
        void SetScanRangeFromTruncate();
        void SetSetting(string key, string value);
        void SendSingleParameterToInstrument(string key, string value);
        int GetBackgroundAfter();
        void SetBackgroundAfter(int value);
        string SoftwareVersion { get; }
        object Microscope { get; }
        string DefaultScanName { get; set; }
        string DefaultBackgroundName { get; set; }
        string SampleComment { get; set; }
        string BackgroundComment { get; set; }
        string SelectedAperture { get; set; }
        string RamanEmissionAperture { get; set; }
        string SampleCompartmentAccessory { get; set; }
        string SampleCompartmentAccessoryID { get; set; }
        string DialogIfAccNotMatching { get; set; }
        int UtilizedRange { get; set; }
        int TotalNumberOfSpectra { get; set; }
        int AutoCaptureImage { get; set; }
        int PolyFlipperIn { get; set; }
        int TriggeredStart { get; set; }
        int TriggeredIn { get; set; }
        int TriggeredOut { get; set; }
        int MatchAppertureResolutionEnabled { get; set; }
        double DelayBetweenSpectra { get; set; }
        double EffectiveLaserWavenumber { get; set; }
        double TimeBeforeriggerOut { get; set; }
    }

    /// <summary>
    /// IStingrayObj is dispatch-only, so calls go through IDispatch::Invoke by DispId rather than
    /// vtable slots. Name has DispId 0, the COM default-value id, which matches
    /// DefaultMember("Name").
    /// </summary>
    [ComImport, Guid("48c5a672-ed06-4dc4-ad80-2443e3fa921b"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("Name")]
    public interface IStingrayObj
    {
        string Name { [DispId(0)] get; [DispId(0)] set; }

        /// <summary>
        /// Values that look numeric, such as sizes, temperature and integration time, are typed as
        /// string here.
        /// </summary>
        string FPACameraType { [DispId(1)] get; [DispId(1)] set; }

        string FPACameraSerialNumber { [DispId(2)] get; [DispId(2)] set; }

        string FPACameraSizeX { [DispId(3)] get; [DispId(3)] set; }

        string FPACameraSizeY { [DispId(4)] get; [DispId(4)] set; }

        string MosaicTilesX { [DispId(5)] get; [DispId(5)] set; }

        string MosaicTilesY { [DispId(6)] get; [DispId(6)] set; }

        string FPATemperature { [DispId(7)] get; [DispId(7)] set; }

        string FPAIntegrationTime { [DispId(8)] get; [DispId(8)] set; }

        string PixelAggregationSize { [DispId(9)] get; [DispId(9)] set; }

        string IsMosaic { [DispId(10)] get; [DispId(10)] set; }

        /// <summary>
        /// Typed object, so the value comes back as whatever the server places in the VARIANT.
        /// </summary>
        object MosaicObject { [DispId(11)] get; [DispId(11)] set; }

        /// <summary>
        /// PreserveSig keeps the signature as written, so a failing HRESULT is not turned into a
        /// managed exception; the new object returns as an IDispatch reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(13)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateNewMosaicObject();

        /// <summary>
        /// Uses the same PreserveSig handling as CreateNewMosaicObject and returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(14)]
        void DestroyMosaicObject();
    }

    /// <summary>
    /// Has its own Guid, so a cast from IScan succeeds only when the server's object answers
    /// QueryInterface for this Guid.
    /// </summary>
    [Guid("EA8A9EAD-89ED-4042-89B9-6B6BF9F4823C"), ComImport, DefaultMember("DefaultValue")]
    public interface IStingrayRapidScan : IScan, ITransform
    {
        /// <summary>
        /// Redeclared with the same DispId 0x1f as IScan.Save; a call made through this interface
        /// type binds to this declaration.
        /// </summary>
        [DispId(0x1f)]
        void Save();

        /// <summary>
        /// UnmanagedType.Struct marshals the returned object as a VARIANT.
        /// </summary>
        object StingrayObject { [DispId(0x2b)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        string StingrayFileName { get; set; }
        /// <summary>
        /// The new keyword hides IScan.Microscope, which is typed object, so through this interface
        /// the microscope comes back typed as IMicroscopeParms.
        /// </summary>
        new IMicroscopeParms Microscope { get; }
    }
}
