// Stands in for the host application's automation types (namespace WinIRPro): the application
// object, its model flags and its list of open documents. Plain behaviour only; see README.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Interop.VORTEXHARDWARELib;

namespace WinIRPro
{
    /// <summary>
    /// The stand-in's settings, read from environment variables.
    /// </summary>
    internal static class HostSettings
    {
        /// <summary>
        /// Folder of two-column text files (wavenumber, value) that scans read in turn.
        /// </summary>
        public static string ScanFolder
        {
            get { return Environment.GetEnvironmentVariable("WINIRPRO_SCAN_FOLDER"); }
        }

        /// <summary>
        /// Words naming the instrument, e.g. "640 Vortex": each word turns on the flag Is&lt;word&gt;.
        /// </summary>
        public static string Instrument
        {
            get { return Environment.GetEnvironmentVariable("WINIRPRO_INSTRUMENT") ?? "640 Vortex"; }
        }

        /// <summary>
        /// The serial number the instrument's electronics report, as the host stamps it on the
        /// spectra it collects.
        /// </summary>
        public static string SerialNumber
        {
            get
            {
                var versionNumbers = new VERSION_NUMBERS();
                new HardwareConfigClass().GetVersioNumbers(ref versionNumbers);
                return new string(versionNumbers.SerialNumberValue.Select(c => (char)c).ToArray());
            }
        }

        /// <summary>
        /// The host's current method file: new scans report it as their ScanFileName.
        /// </summary>
        public static string MethodFile
        {
            get { return Environment.GetEnvironmentVariable("WINIRPRO_METHOD"); }
        }

        private static int _nextFile;
        private static readonly Dictionary<string, int> NextFileOf = new Dictionary<string, int>();

        /// <summary>
        /// Reads the next text file of the scan folder (in name order, starting again after the
        /// last) into a new spectrum.
        /// </summary>
        public static SpectrumObject ReadNextScan(string name)
        {
            var folder = ScanFolder;
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                throw new DirectoryNotFoundException("Scan folder not found (WINIRPRO_SCAN_FOLDER): " + folder);
            var files = Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal).ToArray();
            if (files.Length == 0) throw new FileNotFoundException("No scan files in " + folder);
            return ReadScanFile(name, files[_nextFile++ % files.Length]);
        }

        /// <summary>
        /// A document whose file name (without extension) names a subfolder of the scan folder
        /// collects from that subfolder: backgrounds from its files named *background*, samples from
        /// the others (one kind alone serves both), each in name order, starting again after the
        /// last. Other documents read the scan folder itself.
        /// </summary>
        public static SpectrumObject ReadNextScan(string name, string documentName, bool background)
        {
            var folder = ScanFolder;
            var documentFolder = string.IsNullOrEmpty(folder) || string.IsNullOrEmpty(documentName) ? null
                : Path.Combine(folder, Path.GetFileNameWithoutExtension(documentName.Replace('\\', '/')));
            if (documentFolder == null || !Directory.Exists(documentFolder)) return ReadNextScan(name);
            var files = Directory.GetFiles(documentFolder).OrderBy(f => f, StringComparer.Ordinal).ToArray();
            var backgrounds = files.Where(f => Path.GetFileName(f).IndexOf("background", StringComparison.OrdinalIgnoreCase) >= 0).ToArray();
            var samples = files.Except(backgrounds).ToArray();
            var kind = background ? (backgrounds.Length > 0 ? backgrounds : samples) : (samples.Length > 0 ? samples : backgrounds);
            if (kind.Length == 0) throw new FileNotFoundException("No scan files in " + documentFolder);
            var key = documentFolder + (background ? "|B" : "|S");
            int next;
            NextFileOf.TryGetValue(key, out next);
            NextFileOf[key] = next + 1;
            return ReadScanFile(name, kind[next % kind.Length]);
        }

        private static SpectrumObject ReadScanFile(string name, string file)
        {
            var spectrum = new SpectrumObject(name, YData.ReadTwoColumns(file));
            spectrum.Properties["Source File"] = file;
            return spectrum;
        }
    }

    public interface IBCApplication
    {
        int Visible { get; set; }
        int SaveAsDlgFromME { get; set; }
        object get_Documents();
        object Document();
        object CreateScan(string scanType);
        void CloseAll();
        void ResetSpectrometer();
        void ShowApplicationHelp(uint helpId);
        string FileSelectDialog(object filter, object initialFile);
        void InitializeStingrayObject();
        int FindCenterburst();
    }

    /// <summary>
    /// One host per process: every instance shares the same documents.
    /// </summary>
    public class BCApplicationClass : IBCApplication
    {
        private static readonly Documents OpenDocuments = new Documents();

        public int Visible { get; set; }
        public int SaveAsDlgFromME { get; set; }

        public object get_Documents() { return OpenDocuments; }

        /// <summary>
        /// The active document, or null when none is open.
        /// </summary>
        public object Document() { return OpenDocuments.Active; }

        /// <summary>
        /// "RapidStingray" gives a scan with an FPA (Stingray) object; any other name a plain scan.
        /// </summary>
        public object CreateScan(string scanType)
        {
            return new ScanClass(scanType == "RapidStingray");
        }

        public void CloseAll() { OpenDocuments.CloseAll(); }

        // There is no spectrometer to reset and no help file to show.
        public void ResetSpectrometer() { }
        public void ShowApplicationHelp(uint helpId) { }

        /// <summary>
        /// Asks the user for a file; an empty string when cancelled.
        /// </summary>
        public string FileSelectDialog(object filter, object initialFile)
        {
            using (var dialog = new OpenFileDialog())
            {
                if (filter != null) dialog.Filter = filter.ToString();
                if (initialFile != null) dialog.FileName = initialFile.ToString();
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : "";
            }
        }

        public void InitializeStingrayObject() { }

        /// <summary>
        /// Reads the next interferogram of the scan folder; -1 (found) when it holds data, else 0.
        /// </summary>
        public int FindCenterburst()
        {
            try
            {
                return HostSettings.ReadNextScan("Centerburst").Data.Npts > 0 ? -1 : 0;
            }
            catch (IOException)
            {
                return 0;
            }
        }

        /// <summary>
        /// The licence check: the stand-in accepts no serial number.
        /// </summary>
        public int IsSerialNumberValid(string serialNumber) { return 0; }

        /// <summary>
        /// Software options the host is licensed for, not parts of the instrument: always no.
        /// </summary>
        private static readonly string[] LicensedOptions = { "DemoVersion", "SoftwareUpgrade", "OQ", "Scripting", "GalacticPartialLeastSquares" };

        /// <summary>
        /// -1 (yes) when the instrument setting holds the word, else 0.
        /// </summary>
        private static int Flag(string word)
        {
            if (LicensedOptions.Contains(word))
                return 0;
            var words = HostSettings.Instrument.Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            return words.Contains(word, StringComparer.OrdinalIgnoreCase) ? -1 : 0;
        }

        public int IsSwordSeries { get { return Flag("SwordSeries"); } }
        public int IsICS { get { return Flag("ICS"); } }
        public int IsResolutions { get { return Flag("Resolutions"); } }
        public int IsPro { get { return Flag("Pro"); } }
        public int IsFixedAperture { get { return Flag("FixedAperture"); } }
        public int IsDessicated { get { return Flag("Dessicated"); } }
        public int Is40 { get { return Flag("40"); } }
        public int Is60 { get { return Flag("60"); } }
        public int IsFTS800 { get { return Flag("FTS800"); } }
        public int IsFTS1000 { get { return Flag("FTS1000"); } }
        public int IsFTS2000 { get { return Flag("FTS2000"); } }
        public int IsPharmalyzer { get { return Flag("Pharmalyzer"); } }
        public int Is3000 { get { return Flag("3000"); } }
        public int Is3100 { get { return Flag("3100"); } }
        public int Is3500 { get { return Flag("3500"); } }
        public int Is3600 { get { return Flag("3600"); } }
        public int Is4000 { get { return Flag("4000"); } }
        public int Is4100 { get { return Flag("4100"); } }
        public int IsDispersiveRaman { get { return Flag("DispersiveRaman"); } }
        public int IsExcalibur { get { return Flag("Excalibur"); } }
        public int IsDemoVersion { get { return Flag("DemoVersion"); } }
        public int Is6000 { get { return Flag("6000"); } }
        public int Is6000e { get { return Flag("6000e"); } }
        public int Is7000 { get { return Flag("7000"); } }
        public int Is7000e { get { return Flag("7000e"); } }
        public int IsFTIRSpectrometer { get { return Flag("FTIRSpectrometer"); } }
        public int IsCentury { get { return Flag("Century"); } }
        public int IsFTS175 { get { return Flag("FTS175"); } }
        public int IsFTS375 { get { return Flag("FTS375"); } }
        public int IsFTS575 { get { return Flag("FTS575"); } }
        public int Is640 { get { return Flag("640"); } }
        public int Is660 { get { return Flag("660"); } }
        public int Is670 { get { return Flag("670"); } }
        public int Is680 { get { return Flag("680"); } }
        public int IsVortex { get { return Flag("Vortex"); } }
        public int IsWorkstation { get { return Flag("Workstation"); } }
        public int IsEasyID { get { return Flag("EasyID"); } }
        public int IsOilAnalyzer { get { return Flag("OilAnalyzer"); } }
        public int IsJavelin { get { return Flag("Javelin"); } }
        public int IsLancer { get { return Flag("Lancer"); } }
        public int IsMosaic { get { return Flag("Mosaic"); } }
        public int IsStingrayStepScan { get { return Flag("StingrayStepScan"); } }
        public int IsStingrayRapidScan { get { return Flag("StingrayRapidScan"); } }
        public int IsStingrayKinetics { get { return Flag("StingrayKinetics"); } }
        public int IsM400 { get { return Flag("M400"); } }
        public int IsM500 { get { return Flag("M500"); } }
        public int IsM600 { get { return Flag("M600"); } }
        public int IsAutoSampler { get { return Flag("AutoSampler"); } }
        public int IsOMSStage { get { return Flag("OMSStage"); } }
        public int IsPriorStage { get { return Flag("PriorStage"); } }
        public int IsVidWinImageCapture { get { return Flag("VidWinImageCapture"); } }
        public int IsSoftwareUpgrade { get { return Flag("SoftwareUpgrade"); } }
        public int IsOQ { get { return Flag("OQ"); } }
        public int IsStage { get { return Flag("Stage"); } }
        public int IsImageCapture { get { return Flag("ImageCapture"); } }
        public int IsScripting { get { return Flag("Scripting"); } }
        public int IsDSP1 { get { return Flag("DSP1"); } }
        public int IsDSP2 { get { return Flag("DSP2"); } }
        public int IsDSP3 { get { return Flag("DSP3"); } }
        public int IsSimple { get { return Flag("Simple"); } }
        public int IsFTRaman { get { return Flag("FTRaman"); } }
        public int IsGalacticPartialLeastSquares { get { return Flag("GalacticPartialLeastSquares"); } }
    }

    public interface IDocuments
    {
        int Count { get; }
        object Add(string pathName);
        object Open(string pathName);
        object Item(object index);
    }

    /// <summary>
    /// The open documents, in the order they were opened; the last one is active.
    /// </summary>
    internal class Documents : IDocuments
    {
        private readonly List<BCStdDoc> _docs = new List<BCStdDoc>();

        public int Count { get { return _docs.Count; } }

        public BCStdDoc Active { get { return _docs.LastOrDefault(); } }

        /// <summary>
        /// A new empty document named by the path; nothing is written until it is saved.
        /// </summary>
        public object Add(string pathName)
        {
            return Register(new BCStdDoc(pathName, this));
        }

        /// <summary>
        /// Opens a document file, or a method file as an empty document using that method.
        /// </summary>
        public object Open(string pathName)
        {
            return Register(BCStdDoc.Load(pathName, this));
        }

        /// <summary>
        /// A 0-based position or a document name.
        /// </summary>
        public object Item(object index)
        {
            var name = index as string;
            return name != null ? _docs.First(d => d.Name == name) : _docs[Convert.ToInt32(index)];
        }

        public void Close(BCStdDoc doc) { _docs.Remove(doc); }

        public void CloseAll() { _docs.Clear(); }

        private BCStdDoc Register(BCStdDoc doc)
        {
            _docs.Add(doc);
            return doc;
        }
    }
}
