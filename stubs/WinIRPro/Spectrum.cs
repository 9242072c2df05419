// Stands in for the host application's automation types (namespace WinIRPro): spectra, their
// points, properties and peaks, measured plainly on the data; see README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace WinIRPro
{
    public interface ISpectrum
    {
        string Name { get; set; }
        int _Identifier { get; }
        string SoftwareVersion { get; }
        object Spectrum { get; }
        object IGram();
        object Peaks(object index);
        object get_Properties(string name);
        object GetScanProperties();
    }

    /// <summary>
    /// Evenly spaced points: point i lies at wavenumber (StartPt + i) * PtSep.
    /// </summary>
    public interface IYData
    {
        int Npts { get; }
        double PtSep { get; }
        int StartPt { get; set; }
        object get_DataArray(object start = null, object end = null);
        double get_Value(double wavenumber);
        double get_ValueAtIndex(int index);
    }

    public interface IProperty
    {
        object Value { get; }
    }

    public interface IPeaks
    {
        object Add(double center);
    }

    public interface IPeak
    {
        string Name { get; set; }
        int Mode { get; set; }
        int BaselineType { get; set; }
        double Center { get; }
        object get_GetPoint(object which);
    }

    public interface IPeakPoint
    {
        int DefiningMethod { get; set; }
        double LowerBound { get; set; }
        double UpperBound { get; set; }
        double X { get; }
    }

    public enum PeakMode { Gaussian }
    public enum IR_PEAK_MODE { IR_PEAK_MODE_MEASURE }
    public enum PeakBaselineType { Linear, Straight }
    public enum PeakGetPoint { Signal, BaselineLeft, BaselineRight, PeakPointCenter, PeakPointLeft, PeakPointRight, PeakPointLeftFoot, PeakPointRightFoot }

    /// <summary>
    /// How a peak point finds its X: the picked center, the highest point between the bounds, or
    /// the bound itself. The two enums share these values.
    /// </summary>
    public enum PEAK_POINT_DEFINING_METHOD { PEAK_POINT_DEFINING_METHOD_PICKED, PEAK_POINT_DEFINING_METHOD_USER_RANGE, PEAK_POINT_DEFINING_METHOD_USER_WAVELENGTH }
    public enum PeakPointDefiningMethod { UpperAndLowerBounds = 1, Wavenumber = 2 }

    internal class SpectrumObject : ISpectrum
    {
        internal readonly Dictionary<string, string> Properties = new Dictionary<string, string>();
        private readonly List<Peak> _peaks = new List<Peak>();

        internal SpectrumObject(string name, YData data)
        {
            Name = name;
            Data = data;
        }

        public string Name { get; set; }
        public int _Identifier { get; internal set; }
        internal YData Data { get; private set; }

        public string SoftwareVersion { get { return typeof(SpectrumObject).Assembly.GetName().Version.ToString(); } }

        public object Spectrum { get { return Data; } }

        /// <summary>
        /// The interferogram the spectrum comes from, as the cosine transform of its points:
        /// point k is the mean over the spectrum of S(j) cos(pi j k / N), so the centerburst (k 0)
        /// is the spectrum's mean.
        /// </summary>
        public object IGram()
        {
            var n = Data.Npts;
            var igram = new double[n];
            for (var k = 0; k < n; k++)
            {
                double sum = 0;
                for (var j = 0; j < n; j++) sum += Data.Values[j] * Math.Cos(Math.PI * j * k / n);
                igram[k] = sum / n;
            }
            return new YData { PtSep = 1, Values = igram };
        }

        public object Peaks(object index) { return new Peaks(this); }

        public object get_Properties(string name)
        {
            string value;
            if (!Properties.TryGetValue(name, out value)) throw new ArgumentException("No property " + name);
            return new Property(value);
        }

        /// <summary>
        /// The properties as "key = value" lines.
        /// </summary>
        public object GetScanProperties()
        {
            return Properties.Select(p => p.Key + " = " + p.Value).ToArray();
        }

        internal List<Peak> PeakList { get { return _peaks; } }

        internal SpectrumObject Clone(int identifier)
        {
            var copy = new SpectrumObject(Name, new YData { StartPt = Data.StartPt, PtSep = Data.PtSep, Values = Data.Values.ToArray() });
            copy._Identifier = identifier;
            foreach (var p in Properties) copy.Properties[p.Key] = p.Value;
            return copy;
        }
    }

    internal class YData : IYData
    {
        internal double[] Values = new double[0];

        public int Npts { get { return Values.Length; } }
        public double PtSep { get; internal set; }
        public int StartPt { get; set; }

        /// <summary>
        /// All points; the range arguments are accepted and not used.
        /// </summary>
        public object get_DataArray(object start = null, object end = null) { return Values.ToArray(); }

        public double get_Value(double wavenumber) { return Values[IndexOf(wavenumber)]; }

        public double get_ValueAtIndex(int index) { return Values[index]; }

        internal int IndexOf(double wavenumber)
        {
            return (int)Math.Round(wavenumber / PtSep) - StartPt;
        }

        /// <summary>
        /// Reads "wavenumber value" lines (space, tab or comma separated) of evenly spaced points,
        /// in either order.
        /// </summary>
        internal static YData ReadTwoColumns(string file)
        {
            var points = File.ReadAllLines(file)
                .Select(l => l.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(p => p.Length >= 2)
                .Select(p => new[] { double.Parse(p[0], CultureInfo.InvariantCulture), double.Parse(p[1], CultureInfo.InvariantCulture) })
                .OrderBy(p => p[0]).ToList();
            if (points.Count < 2) throw new InvalidDataException("Fewer than two points in " + file);
            var ptSep = points[1][0] - points[0][0];
            return new YData
            {
                PtSep = ptSep,
                StartPt = (int)Math.Round(points[0][0] / ptSep),
                Values = points.Select(p => p[1]).ToArray()
            };
        }
    }

    internal class Property : IProperty
    {
        public Property(object value) { Value = value; }
        public object Value { get; private set; }
    }

    internal class Peaks : IPeaks
    {
        private readonly SpectrumObject _spectrum;

        public Peaks(SpectrumObject spectrum) { _spectrum = spectrum; }

        public object Add(double center)
        {
            var peak = new Peak(_spectrum.Data, center);
            _spectrum.PeakList.Add(peak);
            return peak;
        }
    }

    internal class Peak : IPeak
    {
        private readonly Dictionary<PeakGetPoint, PeakPoint> _points = new Dictionary<PeakGetPoint, PeakPoint>();
        private readonly YData _data;

        public Peak(YData data, double center)
        {
            _data = data;
            Center = center;
        }

        public string Name { get; set; }
        public int Mode { get; set; }
        public int BaselineType { get; set; }
        public double Center { get; private set; }

        public object get_GetPoint(object which)
        {
            var key = (PeakGetPoint)Convert.ToInt32(which);
            PeakPoint point;
            if (!_points.TryGetValue(key, out point)) _points[key] = point = new PeakPoint(this);
            return point;
        }

        internal double Measure(PeakPoint point)
        {
            switch ((PEAK_POINT_DEFINING_METHOD)point.DefiningMethod)
            {
                case PEAK_POINT_DEFINING_METHOD.PEAK_POINT_DEFINING_METHOD_USER_RANGE:
                    var from = Math.Max(_data.IndexOf(Math.Min(point.LowerBound, point.UpperBound)), 0);
                    var to = Math.Min(_data.IndexOf(Math.Max(point.LowerBound, point.UpperBound)), _data.Npts - 1);
                    var best = from;
                    for (var i = from; i <= to; i++) if (_data.Values[i] > _data.Values[best]) best = i;
                    return (best + _data.StartPt) * _data.PtSep;
                case PEAK_POINT_DEFINING_METHOD.PEAK_POINT_DEFINING_METHOD_USER_WAVELENGTH:
                    return point.LowerBound;
                default:
                    return Center;
            }
        }
    }

    internal class PeakPoint : IPeakPoint
    {
        private readonly Peak _peak;

        public PeakPoint(Peak peak) { _peak = peak; }

        public int DefiningMethod { get; set; }
        public double LowerBound { get; set; }
        public double UpperBound { get; set; }
        public double X { get { return _peak.Measure(this); } }
    }
}
