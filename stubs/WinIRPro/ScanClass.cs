// Stands in for the host application's automation types (namespace WinIRPro): a scan (method)
// whose settings are kept per scan object and written to method files in the stand-in's own
// plain format; see README.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace WinIRPro
{
    public interface Scan : IScan
    {
    }

    public interface IMicroscopeParms
    {
        string FpaFov { get; set; }
        string MicroscopeDetector { get; set; }
        string OpticsMode { get; set; }
        string AtrMode { get; set; }
        string SidePort { get; set; }
        string VisScopeObjective { get; set; }
        string IRScopeObjective { get; set; }
        string PassThrough { get; set; }
    }

    public interface IMosaicObject
    {
        string Name { get; set; }
        string MosaicExtentX { get; set; }
        string MosaicExtentY { get; set; }
        string GroupID { get; set; }
        string DatasetFullName { get; set; }
    }

    /// <summary>
    /// A scan and its operations (Method, Compute, Ratio; 0 is the collection itself) share one
    /// settings table: the typed properties, SetSetting and the method file all read and write it.
    /// A method file may name another chain in its setting Scan.Operations (e.g.
    /// "Method,Compute,Ratio,Truncate").
    /// </summary>
    public class ScanClass : Scan, IStingrayRapidScan
    {
        private const string MethodHeader = "WinIRPro method";
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
        private readonly SettingsTable _settings;
        private List<TransformBase> _operations;
        private readonly MicroscopeParms _microscope;
        private readonly StingrayObj _stingray;

        public ScanClass() : this(false) { }

        internal ScanClass(bool stingray)
        {
            _settings = new SettingsTable(_values, "Scan");
            _microscope = new MicroscopeParms(_values);
            _stingray = stingray ? new StingrayObj(_values) : null;
            SetDefaultMethod();
            if (!string.IsNullOrEmpty(HostSettings.MethodFile)) ScanFileName = HostSettings.MethodFile;
        }

        /// <summary>
        /// Clears every setting; counts start at 1, the accessory ID at 0, speed 5 kHz, UDR 2,
        /// resolution 4, gain ranging radius 0, mosaic off.
        /// </summary>
        public void SetDefaultMethod()
        {
            _values.Clear();
            Scans = BackgroundScans = InScanCoAddition = 1;
            SampleCompartmentAccessoryID = "0";
            // The Method Editor shows these as numbers, so a new method starts with the host's usual ones.
            Speed = "5KHZ";
            GainRangeRadius = "0";
            UnderSamplingRatio = "2";
            Resolution = "4";
            if (_stingray != null)
            {
                _stingray.IsMosaic = "No";
                _stingray.MosaicTilesX = _stingray.MosaicTilesY = _stingray.PixelAggregationSize = "1";
            }
            BuildOperations();
        }

        private void BuildOperations()
        {
            var chain = _settings.Get("Operations");
            _operations = (chain.Length > 0 ? chain : "Method,Compute,Ratio").Split(',').Select(t => TransformBase.Create(t.Trim(), _values)).ToList();
        }

        public void SetSetting(string key, string value) { _settings.Set(key, value); }

        // No instrument: a parameter sent to it is kept as a setting.
        public void SendSingleParameterToInstrument(string key, string value) { SetSetting(key, value); }

        // Settings are held here as they are set, so there is nothing more to save.
        public void Save() { }

        public void ShowSetupDialog() { }

        /// <summary>
        /// null gives the Method operation, a name the first operation of that name, a number the
        /// operation at that place (0 = Method).
        /// </summary>
        public object Operations(object which)
        {
            if (which == null) return _operations[0];
            var name = which as string;
            return name != null ? _operations.FirstOrDefault(o => o.TypeName == name) : _operations[Convert.ToInt32(which)];
        }

        /// <summary>
        /// Takes the scan range from the first Truncate operation, if any, and uses it.
        /// </summary>
        public void SetScanRangeFromTruncate()
        {
            var truncate = _operations.OfType<TruncateTransform>().FirstOrDefault();
            if (truncate == null) return;
            UtilizedRange = 1;
            RangeStart = truncate.Low;
            RangeEnd = truncate.High;
        }

        public int GetBackgroundAfter() { return _settings.GetInt("BackgroundAfter"); }
        public void SetBackgroundAfter(int value) { _settings.Set("BackgroundAfter", value); }

        public void SaveCLMFile(string filename, string comment)
        {
            var lines = new List<string> { MethodHeader, "Comment\t" + Escape(comment) };
            lines.AddRange(_values.Select(v => v.Key + "\t" + Escape(v.Value)));
            File.WriteAllLines(filename, lines);
        }

        public void LoadCLMFile(string filename, out string pComment)
        {
            var lines = File.ReadAllLines(filename);
            if (lines.FirstOrDefault() != MethodHeader) throw new InvalidDataException("Not a method file: " + filename);
            _values.Clear();
            pComment = "";
            foreach (var parts in lines.Skip(1).Select(l => l.Split(new[] { '\t' }, 2)).Where(p => p.Length == 2))
            {
                if (parts[0] == "Comment") pComment = Unescape(parts[1]);
                else _values[parts[0]] = Unescape(parts[1]);
            }
            BuildOperations();
        }

        private static string Escape(string text)
        {
            return (text ?? "").Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n").Replace("\t", "\\t");
        }

        private static string Unescape(string text)
        {
            return Regex.Replace(text, @"\\(.)", m => m.Groups[1].Value == "r" ? "\r" : m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value);
        }

        public string SoftwareVersion { get { return GetType().Assembly.GetName().Version.ToString(); } }

        public IMicroscopeParms Microscope { get { return _microscope; } }
        object IScan.Microscope { get { return _microscope; } }

        /// <summary>
        /// The FPA camera object of a "RapidStingray" scan; null for other scans.
        /// </summary>
        public object StingrayObject { get { return _stingray; } }

        public string Aperture { get { return _settings.Get("Aperture"); } set { _settings.Set("Aperture", value); } }
        public string Beam { get { return _settings.Get("Beam"); } set { _settings.Set("Beam", value); } }
        public string Detector { get { return _settings.Get("Detector"); } set { _settings.Set("Detector", value); } }
        public string Filter { get { return _settings.Get("Filter"); } set { _settings.Set("Filter", value); } }
        public string GainRangeRadius { get { return _settings.Get("GainRangeRadius"); } set { _settings.Set("GainRangeRadius", value); } }
        public string Resolution { get { return _settings.Get("Resolution"); } set { _settings.Set("Resolution", value); } }
        public string Signal { get { return _settings.Get("Signal"); } set { _settings.Set("Signal", value); } }
        public string Source { get { return _settings.Get("Source"); } set { _settings.Set("Source", value); } }
        public string Speed { get { return _settings.Get("Speed"); } set { _settings.Set("Speed", value); } }
        public string Symmetry { get { return _settings.Get("Symmetry"); } set { _settings.Set("Symmetry", value); } }
        public string UnderSamplingRatio { get { return _settings.Get("UnderSamplingRatio"); } set { _settings.Set("UnderSamplingRatio", value); } }
        public string Sensitivity { get { return _settings.Get("Sensitivity"); } set { _settings.Set("Sensitivity", value); } }
        public string BeamAttenuator { get { return _settings.Get("BeamAttenuator"); } set { _settings.Set("BeamAttenuator", value); } }
        public string Power { get { return _settings.Get("Power"); } set { _settings.Set("Power", value); } }
        public string BeamSplitter { get { return _settings.Get("BeamSplitter"); } set { _settings.Set("BeamSplitter", value); } }
        public string ScanFileName { get { return _settings.Get("ScanFileName"); } set { _settings.Set("ScanFileName", value); } }
        public string DualADC { get { return _settings.Get("DualADC"); } set { _settings.Set("DualADC", value); } }
        public string DefaultScanName { get { return _settings.Get("DefaultScanName"); } set { _settings.Set("DefaultScanName", value); } }
        public string DefaultBackgroundName { get { return _settings.Get("DefaultBackgroundName"); } set { _settings.Set("DefaultBackgroundName", value); } }
        public string SampleComment { get { return _settings.Get("SampleComment"); } set { _settings.Set("SampleComment", value); } }
        public string BackgroundComment { get { return _settings.Get("BackgroundComment"); } set { _settings.Set("BackgroundComment", value); } }
        public string SelectedAperture { get { return _settings.Get("SelectedAperture"); } set { _settings.Set("SelectedAperture", value); } }
        public string RamanEmissionAperture { get { return _settings.Get("RamanEmissionAperture"); } set { _settings.Set("RamanEmissionAperture", value); } }
        public string SampleCompartmentAccessory { get { return _settings.Get("SampleCompartmentAccessory"); } set { _settings.Set("SampleCompartmentAccessory", value); } }
        public string SampleCompartmentAccessoryID { get { return _settings.Get("SampleCompartmentAccessoryID"); } set { _settings.Set("SampleCompartmentAccessoryID", value); } }
        public string DialogIfAccNotMatching { get { return _settings.Get("DialogIfAccNotMatching"); } set { _settings.Set("DialogIfAccNotMatching", value); } }
        public string StingrayFileName { get { return _settings.Get("StingrayFileName"); } set { _settings.Set("StingrayFileName", value); } }
        public int InScanCoAddition { get { return _settings.GetInt("InScanCoAddition"); } set { _settings.Set("InScanCoAddition", value); } }
        public int Scans { get { return _settings.GetInt("Scans"); } set { _settings.Set("Scans", value); } }
        public int BackgroundScans { get { return _settings.GetInt("BackgroundScans"); } set { _settings.Set("BackgroundScans", value); } }
        public int UtilizedRange { get { return _settings.GetInt("UtilizedRange"); } set { _settings.Set("UtilizedRange", value); } }
        public int TotalNumberOfSpectra { get { return _settings.GetInt("TotalNumberOfSpectra"); } set { _settings.Set("TotalNumberOfSpectra", value); } }
        public int AutoCaptureImage { get { return _settings.GetInt("AutoCaptureImage"); } set { _settings.Set("AutoCaptureImage", value); } }
        public int PolyFlipperIn { get { return _settings.GetInt("PolyFlipperIn"); } set { _settings.Set("PolyFlipperIn", value); } }
        public int TriggeredStart { get { return _settings.GetInt("TriggeredStart"); } set { _settings.Set("TriggeredStart", value); } }
        public int TriggeredIn { get { return _settings.GetInt("TriggeredIn"); } set { _settings.Set("TriggeredIn", value); } }
        public int TriggeredOut { get { return _settings.GetInt("TriggeredOut"); } set { _settings.Set("TriggeredOut", value); } }
        public int MatchAppertureResolutionEnabled { get { return _settings.GetInt("MatchAppertureResolutionEnabled"); } set { _settings.Set("MatchAppertureResolutionEnabled", value); } }
        public double RangeStart { get { return _settings.GetDouble("RangeStart"); } set { _settings.Set("RangeStart", value); } }
        public double RangeEnd { get { return _settings.GetDouble("RangeEnd"); } set { _settings.Set("RangeEnd", value); } }
        public double NominalRangeStart { get { return _settings.GetDouble("NominalRangeStart"); } set { _settings.Set("NominalRangeStart", value); } }
        public double NominalRangeEnd { get { return _settings.GetDouble("NominalRangeEnd"); } set { _settings.Set("NominalRangeEnd", value); } }
        public double DelayBeforeStart { get { return _settings.GetDouble("DelayBeforeStart"); } set { _settings.Set("DelayBeforeStart", value); } }
        public double DelayBetweenSpectra { get { return _settings.GetDouble("DelayBetweenSpectra"); } set { _settings.Set("DelayBetweenSpectra", value); } }
        public double EffectiveLaserWavenumber { get { return _settings.GetDouble("EffectiveLaserWavenumber"); } set { _settings.Set("EffectiveLaserWavenumber", value); } }
        public double TimeBeforeriggerOut { get { return _settings.GetDouble("TimeBeforeriggerOut"); } set { _settings.Set("TimeBeforeriggerOut", value); } }
    }

    internal class MicroscopeParms : SettingsTable, IMicroscopeParms
    {
        public MicroscopeParms(IDictionary<string, string> values) : base(values, "Microscope") { }
        public string FpaFov { get { return Get("FpaFov"); } set { Set("FpaFov", value); } }
        public string MicroscopeDetector { get { return Get("MicroscopeDetector"); } set { Set("MicroscopeDetector", value); } }
        public string OpticsMode { get { return Get("OpticsMode"); } set { Set("OpticsMode", value); } }
        public string AtrMode { get { return Get("AtrMode"); } set { Set("AtrMode", value); } }
        public string SidePort { get { return Get("SidePort"); } set { Set("SidePort", value); } }
        public string VisScopeObjective { get { return Get("VisScopeObjective"); } set { Set("VisScopeObjective", value); } }
        public string IRScopeObjective { get { return Get("IRScopeObjective"); } set { Set("IRScopeObjective", value); } }
        public string PassThrough { get { return Get("PassThrough"); } set { Set("PassThrough", value); } }
    }

    /// <summary>
    /// The FPA camera and mosaic settings of a Stingray scan; IsMosaic follows the mosaic object.
    /// </summary>
    internal class StingrayObj : SettingsTable, IStingrayObj
    {
        public StingrayObj(IDictionary<string, string> values) : base(values, "Stingray") { }
        public string Name { get { return Get("Name"); } set { Set("Name", value); } }
        public string FPACameraType { get { return Get("FPACameraType"); } set { Set("FPACameraType", value); } }
        public string FPACameraSerialNumber { get { return Get("FPACameraSerialNumber"); } set { Set("FPACameraSerialNumber", value); } }
        public string FPACameraSizeX { get { return Get("FPACameraSizeX"); } set { Set("FPACameraSizeX", value); } }
        public string FPACameraSizeY { get { return Get("FPACameraSizeY"); } set { Set("FPACameraSizeY", value); } }
        public string MosaicTilesX { get { return Get("MosaicTilesX"); } set { Set("MosaicTilesX", value); } }
        public string MosaicTilesY { get { return Get("MosaicTilesY"); } set { Set("MosaicTilesY", value); } }
        public string FPATemperature { get { return Get("FPATemperature"); } set { Set("FPATemperature", value); } }
        public string FPAIntegrationTime { get { return Get("FPAIntegrationTime"); } set { Set("FPAIntegrationTime", value); } }
        public string PixelAggregationSize { get { return Get("PixelAggregationSize"); } set { Set("PixelAggregationSize", value); } }
        public string IsMosaic { get { return Get("IsMosaic"); } set { Set("IsMosaic", value); } }
        public object MosaicObject { get; set; }

        public object CreateNewMosaicObject()
        {
            MosaicObject = new MosaicObj();
            IsMosaic = "Yes";
            return MosaicObject;
        }

        public void DestroyMosaicObject()
        {
            MosaicObject = null;
            IsMosaic = "No";
        }
    }

    internal class MosaicObj : IMosaicObject
    {
        public string Name { get; set; }
        public string MosaicExtentX { get; set; }
        public string MosaicExtentY { get; set; }
        public string GroupID { get; set; }
        public string DatasetFullName { get; set; }
    }
}
