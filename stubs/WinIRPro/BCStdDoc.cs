// Stands in for the host application's automation types (namespace WinIRPro): a document holding
// spectra in memory, saved and read in the stand-in's own plain text format; see README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace WinIRPro
{
    public interface IStdDoc
    {
        string Name { get; }
        object Spectrum { get; }
        object get_Spectra(object nameOrIndex);
        object GetSpectrumFromBSPFile(string fileName);
        int Count();
        int SelCount();
        void Select(object nameOrIndex, object addOrRemove);
        void SelectAll(int select);
        void Cut();
        void Copy();
        void Paste();
        object CreateTransform(string transformType);
        int Transform(object transform, int flag);
        void SetScan(object scan);
        void SetBlockForScan(int block);
        int SetupScan(object scan);
        int SetupScope();
        int Background(object scan, string backgroundFileName);
        int Scan(object scan);
        void AbortScan();
        string ErrorString();
        int ErrorNumber();
        void Save(object fileName, object overwrite);
        void CloseDoc(int saveChanges, string fileName);
    }

    /// <summary>
    /// Spectra are numbered from 1; each new spectrum (scan, background, paste) goes in at 1.
    /// </summary>
    public class BCStdDoc : IStdDoc
    {
        private const string DocumentHeader = "WinIRPro document";
        private static readonly List<SpectrumObject> Clipboard = new List<SpectrumObject>();
        private readonly List<SpectrumObject> _spectra = new List<SpectrumObject>();
        private readonly List<SpectrumObject> _selected = new List<SpectrumObject>();
        private readonly Documents _owner;
        private string _path;
        private int _nextId = 1;
        private string _error = "";

        internal BCStdDoc(string path, Documents owner)
        {
            _path = path;
            _owner = owner;
        }

        /// <summary>
        /// The document's file name, without its folder.
        /// </summary>
        public string Name { get { return Path.GetFileName(_path.Replace('\\', '/')); } }

        /// <summary>
        /// The scan the document collects with (set by SetScan or by opening a method file).
        /// </summary>
        internal object CurrentScan { get; private set; }

        /// <summary>
        /// The newest spectrum, at position 1; null when the document is empty.
        /// </summary>
        public object Spectrum { get { return _spectra.FirstOrDefault(); } }

        public object get_Spectra(object nameOrIndex) { return Find(nameOrIndex); }

        public int Count() { return _spectra.Count; }

        public int SelCount() { return _selected.Count; }

        /// <summary>
        /// addOrRemove true adds to the selection, false removes; null selects this one only.
        /// </summary>
        public void Select(object nameOrIndex, object addOrRemove)
        {
            var spectrum = Find(nameOrIndex);
            if (addOrRemove == null) _selected.Clear();
            _selected.Remove(spectrum);
            if (addOrRemove == null || Convert.ToBoolean(addOrRemove)) _selected.Add(spectrum);
        }

        public void SelectAll(int select)
        {
            _selected.Clear();
            if (select != 0) _selected.AddRange(_spectra);
        }

        public void Cut()
        {
            Copy();
            _spectra.RemoveAll(_selected.Contains);
            _selected.Clear();
        }

        public void Copy()
        {
            Clipboard.Clear();
            Clipboard.AddRange(_spectra.Where(_selected.Contains).Select(s => s.Clone(0)));
        }

        /// <summary>
        /// Inserts copies of the clipboard before the first selected spectrum (else at 1) and
        /// selects them.
        /// </summary>
        public void Paste()
        {
            var at = _selected.Count == 0 ? 0 : _spectra.IndexOf(_selected.First());
            var pasted = Clipboard.Select(s => s.Clone(_nextId++)).ToList();
            _spectra.InsertRange(Math.Max(at, 0), pasted);
            _selected.Clear();
            _selected.AddRange(pasted);
        }

        public object CreateTransform(string transformType)
        {
            return TransformBase.Create(transformType, new Dictionary<string, string>());
        }

        /// <summary>
        /// Applies the transform to the selected spectra, or to spectrum 1 when none is selected:
        /// in place, or with flag 0 to a copy (same name) that goes in at 1, leaving the source as
        /// it was. Returns 0, or 1 with ErrorString.
        /// </summary>
        public int Transform(object transform, int flag)
        {
            return Run(() =>
            {
                var targets = _selected.Count > 0 ? _selected.ToList() : new List<SpectrumObject> { Find(1) };
                foreach (var spectrum in targets)
                {
                    var output = flag == 0 ? spectrum.Clone(_nextId++) : spectrum;
                    ((TransformBase)transform).Apply(output.Data, this);
                    if (flag == 0) _spectra.Insert(0, output);
                }
            });
        }

        public void SetScan(object scan) { CurrentScan = scan; }

        // Scans complete before returning, so blocking, aborting and monitoring have nothing to do.
        public void SetBlockForScan(int block) { }
        public void AbortScan() { }
        public int SetupScope() { return 0; }

        public int SetupScan(object scan)
        {
            SetScan(scan);
            return 0;
        }

        /// <summary>
        /// Adds the next scan file as a background spectrum named by the scan's
        /// DefaultBackgroundName ("Background" when empty).
        /// </summary>
        public int Background(object scan, string backgroundFileName)
        {
            var name = ((IScan)scan).DefaultBackgroundName;
            return Collect((IScan)scan, string.IsNullOrEmpty(name) ? "Background" : name, true);
        }

        /// <summary>
        /// Adds the next scan file as a sample spectrum named by the scan's DefaultScanName
        /// ("Sample" when empty).
        /// </summary>
        public int Scan(object scan)
        {
            var name = ((IScan)scan).DefaultScanName;
            return Collect((IScan)scan, string.IsNullOrEmpty(name) ? "Sample" : name, false);
        }

        public string ErrorString() { return _error; }

        public int ErrorNumber() { return _error.Length == 0 ? 0 : 1; }

        /// <summary>
        /// Writes the document; a null or empty name keeps the document's own file, another name
        /// renames it. With overwrite false an existing file is an error.
        /// </summary>
        public void Save(object fileName, object overwrite)
        {
            var path = string.IsNullOrEmpty(fileName as string) ? _path : (string)fileName;
            if (!Convert.ToBoolean(overwrite) && File.Exists(path))
                throw new IOException("File exists: " + path);
            var lines = new List<string> { DocumentHeader };
            foreach (var s in _spectra)
            {
                lines.Add("Spectrum\t" + s._Identifier + "\t" + s.Name);
                lines.AddRange(s.Properties.Select(p => "Property\t" + p.Key + "\t" + p.Value));
                lines.Add("Points\t" + s.Data.StartPt + "\t" + s.Data.PtSep.ToString("R", CultureInfo.InvariantCulture));
                lines.Add("Data\t" + string.Join(" ", s.Data.Values.Select(v => v.ToString("R", CultureInfo.InvariantCulture))));
            }
            File.WriteAllLines(path, lines);
            _path = path;
        }

        public void CloseDoc(int saveChanges, string fileName)
        {
            if (saveChanges != 0) Save(fileName, true);
            _owner.Close(this);
        }

        /// <summary>
        /// A spectrum named "file(n)" (n-th spectrum of a saved document, from 1; "file" alone is
        /// its first) or "CURRENT(id)" (this document's spectrum with that _Identifier).
        /// </summary>
        public object GetSpectrumFromBSPFile(string fileName)
        {
            var match = Regex.Match(fileName, @"^(.*?)(?:\((\d+)\))?$");
            var file = match.Groups[1].Value;
            var number = match.Groups[2].Success ? int.Parse(match.Groups[2].Value) : 1;
            if (file.Equals("CURRENT", StringComparison.OrdinalIgnoreCase))
                return _spectra.First(s => s._Identifier == number);
            return Load(file, null).Find(number);
        }

        internal SpectrumObject Find(object nameOrIndex)
        {
            var name = nameOrIndex as string;
            if (name == null) return _spectra[Convert.ToInt32(nameOrIndex) - 1];
            var found = _spectra.FirstOrDefault(s => s.Name == name);
            if (found == null) throw new ArgumentException("No spectrum named " + name);
            return found;
        }

        private int Collect(IScan scan, string name, bool background)
        {
            return Run(() =>
            {
                var spectrum = HostSettings.ReadNextScan(name, Name, background);
                spectrum._Identifier = _nextId++;
                spectrum.Properties["Time"] = DateTime.Now.ToString(CultureInfo.InvariantCulture);
                spectrum.Properties["Spectrometer Model"] = HostSettings.Instrument;
                spectrum.Properties["Spectrometer Serial Number"] = HostSettings.SerialNumber;
                spectrum.Properties["RES"] = scan.Resolution;
                spectrum.Properties["UDR"] = scan.UnderSamplingRatio;
                var compute = scan.Operations("Compute") as ICompute;
                if (compute != null) spectrum.Properties["Zero Filling Factor"] = compute.ZeroFillingFactor;
                _spectra.Insert(0, spectrum);
            });
        }

        private int Run(Action action)
        {
            try
            {
                action();
                _error = "";
                return 0;
            }
            catch (Exception ex)
            {
                _error = ex.Message;
                return 1;
            }
        }

        /// <summary>
        /// Reads a document written by Save, or a method file as an empty document using it.
        /// </summary>
        internal static BCStdDoc Load(string path, Documents owner)
        {
            var doc = new BCStdDoc(path, owner);
            var lines = File.ReadAllLines(path);
            if (lines.FirstOrDefault() != DocumentHeader)
            {
                var scan = new ScanClass(false);
                string comment;
                scan.LoadCLMFile(path, out comment);
                doc.SetScan(scan);
                return doc;
            }
            SpectrumObject spectrum = null;
            foreach (var parts in lines.Skip(1).Select(l => l.Split(new[] { '\t' }, 3)))
            {
                switch (parts[0])
                {
                    case "Spectrum":
                        spectrum = new SpectrumObject(parts[2], new YData()) { _Identifier = int.Parse(parts[1]) };
                        doc._spectra.Add(spectrum);
                        doc._nextId = Math.Max(doc._nextId, spectrum._Identifier + 1);
                        break;
                    case "Property":
                        spectrum.Properties[parts[1]] = parts[2];
                        break;
                    case "Points":
                        spectrum.Data.StartPt = int.Parse(parts[1]);
                        spectrum.Data.PtSep = double.Parse(parts[2], CultureInfo.InvariantCulture);
                        break;
                    case "Data":
                        spectrum.Data.Values = parts[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                            .Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                        break;
                }
            }
            return doc;
        }
    }
}
