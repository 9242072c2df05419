// Stands in for the host application's automation types (namespace WinIRPro): the transforms and
// scan operations, doing the plain arithmetic their names say; see README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace WinIRPro
{
    public interface ITransform
    {
        void ShowSetupDialog();
    }

    public interface IMethod : ITransform
    {
        int ScanTo { get; set; }
    }

    public interface IRatio : ITransform
    {
        int To { get; set; }
        string BackgroundFilename { get; set; }
        string NoiseLevelRatio { get; set; }
    }

    public interface ICompute : ITransform
    {
        int ApodizationType { get; set; }
        int GenerateImaginaryOutput { get; set; }
        int GenerateMagnitudeOutput { get; set; }
        int GenerateRealOutput { get; set; }
        string IncludedFrequency { get; set; }
        int PhaseApodization { get; set; }
        int PhaseCorrection { get; set; }
        string PhaseSize { get; set; }
        int StorePhase { get; set; }
        double TrapezoidalApodizationBreakPoint { get; set; }
        string ZeroFillingFactor { get; set; }
    }

    public interface ITruncate : ITransform
    {
        void Edges(double edge1, double edge2);
    }

    public interface IZap : ITransform
    {
        void Edges(double edge1, double edge2);
    }

    public interface ISubDragHandler : ITransform
    {
        string ReferenceSpectrumFilename { get; set; }
    }

    public interface IScalarXform : ITransform
    {
        double ScalarValue { get; set; }
        /// <summary>0 add, 1 subtract, 2 multiply, 3 divide.</summary>
        int Operation { get; set; }
    }

    public interface IFilterAut : ITransform
    {
        int type { get; set; }
        double BandEdge1 { get; set; }
        double BandEdge2 { get; set; }
        double TransitionBandWidth { get; set; }
    }

    public interface IUnaryXform : ITransform
    {
        int Operation { get; set; }
    }

    public enum dcApodization { dcApodizationTypeBoxcar }
    public enum dcPhaseApodization { dcPhaseApodConstant }
    public enum dcPhaseCorrection { dcMertzCorrection }
    public enum SpecTriState { wnFalse = 0, wnTrue = -1 }

    /// <summary>
    /// Settings kept as text under "prefix.name" in a table, so that a scan and its operations
    /// share one table, which a method file holds.
    /// </summary>
    internal class SettingsTable
    {
        internal readonly IDictionary<string, string> Values;
        internal readonly string TypeName;

        public SettingsTable(IDictionary<string, string> values, string typeName)
        {
            Values = values;
            TypeName = typeName;
        }

        public string Get(string name)
        {
            string value;
            return Values.TryGetValue(TypeName + "." + name, out value) ? value : "";
        }

        public void Set(string name, object value)
        {
            Values[TypeName + "." + name] = Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public int GetInt(string name)
        {
            int value;
            int.TryParse(Get(name), NumberStyles.Any, CultureInfo.InvariantCulture, out value);
            return value;
        }

        public double GetDouble(string name)
        {
            double value;
            double.TryParse(Get(name), NumberStyles.Any, CultureInfo.InvariantCulture, out value);
            return value;
        }
    }

    internal abstract class TransformBase : SettingsTable, ITransform
    {
        protected TransformBase(IDictionary<string, string> values, string typeName) : base(values, typeName) { }

        // The host's setup dialogs are not rebuilt.
        public void ShowSetupDialog() { }

        /// <summary>
        /// Changes the points in place; a transform with no arithmetic here leaves them as they are.
        /// </summary>
        internal virtual void Apply(YData data, BCStdDoc doc) { }

        /// <summary>
        /// Applies f to each point with the reference point at the same wavenumber; points the
        /// reference does not cover are left as they are.
        /// </summary>
        protected static void Combine(YData data, string reference, BCStdDoc doc, Func<double, double, double> f)
        {
            var other = ((SpectrumObject)doc.GetSpectrumFromBSPFile(reference)).Data;
            for (var i = 0; i < data.Npts; i++)
            {
                var j = data.StartPt + i - other.StartPt;
                if (j >= 0 && j < other.Npts) data.Values[i] = f(data.Values[i], other.Values[j]);
            }
        }

        internal static TransformBase Create(string transformType, IDictionary<string, string> values)
        {
            switch (transformType)
            {
                case "Method": return new MethodTransform(values);
                case "Ratio": return new RatioTransform(values);
                case "Compute": return new ComputeTransform(values);
                case "Truncate": return new TruncateTransform(values);
                case "Zap": return new ZapTransform(values);
                case "Subtract": return new SubtractTransform(values);
                case "Scalar": return new ScalarTransform(values);
                case "Filter": return new FilterTransform(values);
                case "Unary": return new UnaryTransform(values);
                case "A2T": return new AbsorbanceToTransmittance(values);
                default: throw new ArgumentException("Unknown transform " + transformType);
            }
        }
    }

    internal class MethodTransform : TransformBase, IMethod
    {
        public MethodTransform(IDictionary<string, string> values) : base(values, "Method") { }
        public int ScanTo { get { return GetInt("ScanTo"); } set { Set("ScanTo", value); } }
    }

    /// <summary>
    /// Sample over background: To 0 gives absorbance, any other To percent transmittance.
    /// </summary>
    internal class RatioTransform : TransformBase, IRatio
    {
        public RatioTransform(IDictionary<string, string> values) : base(values, "Ratio") { }
        public int To { get { return GetInt("To"); } set { Set("To", value); } }
        public string BackgroundFilename { get { return Get("BackgroundFilename"); } set { Set("BackgroundFilename", value); } }
        public string NoiseLevelRatio { get { return Get("NoiseLevelRatio"); } set { Set("NoiseLevelRatio", value); } }

        internal override void Apply(YData data, BCStdDoc doc)
        {
            var absorbance = To == 0;
            Combine(data, BackgroundFilename, doc, (s, b) => absorbance ? -Math.Log10(s / b) : 100 * s / b);
        }
    }

    internal class ComputeTransform : TransformBase, ICompute
    {
        public ComputeTransform(IDictionary<string, string> values) : base(values, "Compute") { }
        public int ApodizationType { get { return GetInt("ApodizationType"); } set { Set("ApodizationType", value); } }
        public int GenerateImaginaryOutput { get { return GetInt("GenerateImaginaryOutput"); } set { Set("GenerateImaginaryOutput", value); } }
        public int GenerateMagnitudeOutput { get { return GetInt("GenerateMagnitudeOutput"); } set { Set("GenerateMagnitudeOutput", value); } }
        public int GenerateRealOutput { get { return GetInt("GenerateRealOutput"); } set { Set("GenerateRealOutput", value); } }
        public string IncludedFrequency { get { return Get("IncludedFrequency"); } set { Set("IncludedFrequency", value); } }
        public int PhaseApodization { get { return GetInt("PhaseApodization"); } set { Set("PhaseApodization", value); } }
        public int PhaseCorrection { get { return GetInt("PhaseCorrection"); } set { Set("PhaseCorrection", value); } }
        public string PhaseSize { get { return Get("PhaseSize"); } set { Set("PhaseSize", value); } }
        public int StorePhase { get { return GetInt("StorePhase"); } set { Set("StorePhase", value); } }
        public double TrapezoidalApodizationBreakPoint { get { return GetDouble("TrapezoidalApodizationBreakPoint"); } set { Set("TrapezoidalApodizationBreakPoint", value); } }
        public string ZeroFillingFactor { get { return Get("ZeroFillingFactor"); } set { Set("ZeroFillingFactor", value); } }
    }

    /// <summary>
    /// A transform over a band given by two edges (in either order).
    /// </summary>
    internal abstract class BandTransform : TransformBase
    {
        protected BandTransform(IDictionary<string, string> values, string typeName) : base(values, typeName) { }

        public void Edges(double edge1, double edge2)
        {
            Set("Low", Math.Min(edge1, edge2));
            Set("High", Math.Max(edge1, edge2));
        }

        internal double Low { get { return GetDouble("Low"); } }
        internal double High { get { return GetDouble("High"); } }
    }

    /// <summary>
    /// Keeps the points whose wavenumber lies between the two edges.
    /// </summary>
    internal class TruncateTransform : BandTransform, ITruncate
    {
        public TruncateTransform(IDictionary<string, string> values) : base(values, "Truncate") { }

        internal override void Apply(YData data, BCStdDoc doc)
        {
            var first = Math.Max(data.IndexOf(Low), 0);
            var last = Math.Min(data.IndexOf(High), data.Npts - 1);
            data.Values = data.Values.Skip(first).Take(Math.Max(last - first + 1, 0)).ToArray();
            data.StartPt += first;
        }
    }

    internal class ZapTransform : BandTransform, IZap
    {
        public ZapTransform(IDictionary<string, string> values) : base(values, "Zap") { }
    }

    /// <summary>
    /// Subtracts the reference spectrum point by point.
    /// </summary>
    internal class SubtractTransform : TransformBase, ISubDragHandler
    {
        public SubtractTransform(IDictionary<string, string> values) : base(values, "Subtract") { }
        public string ReferenceSpectrumFilename { get { return Get("ReferenceSpectrumFilename"); } set { Set("ReferenceSpectrumFilename", value); } }

        internal override void Apply(YData data, BCStdDoc doc)
        {
            Combine(data, ReferenceSpectrumFilename, doc, (s, r) => s - r);
        }
    }

    internal class ScalarTransform : TransformBase, IScalarXform
    {
        public ScalarTransform(IDictionary<string, string> values) : base(values, "Scalar") { }
        public double ScalarValue { get { return GetDouble("ScalarValue"); } set { Set("ScalarValue", value); } }
        public int Operation { get { return GetInt("Operation"); } set { Set("Operation", value); } }

        internal override void Apply(YData data, BCStdDoc doc)
        {
            var k = ScalarValue;
            Func<double, double>[] operations = { v => v + k, v => v - k, v => v * k, v => v / k };
            data.Values = data.Values.Select(operations[Operation]).ToArray();
        }
    }

    internal class FilterTransform : TransformBase, IFilterAut
    {
        public FilterTransform(IDictionary<string, string> values) : base(values, "Filter") { }
        public int type { get { return GetInt("type"); } set { Set("type", value); } }
        public double BandEdge1 { get { return GetDouble("BandEdge1"); } set { Set("BandEdge1", value); } }
        public double BandEdge2 { get { return GetDouble("BandEdge2"); } set { Set("BandEdge2", value); } }
        public double TransitionBandWidth { get { return GetDouble("TransitionBandWidth"); } set { Set("TransitionBandWidth", value); } }
    }

    internal class UnaryTransform : TransformBase, IUnaryXform
    {
        public UnaryTransform(IDictionary<string, string> values) : base(values, "Unary") { }
        public int Operation { get { return GetInt("Operation"); } set { Set("Operation", value); } }
    }

    /// <summary>
    /// Absorbance to percent transmittance: 100 * 10^-A.
    /// </summary>
    internal class AbsorbanceToTransmittance : TransformBase
    {
        public AbsorbanceToTransmittance(IDictionary<string, string> values) : base(values, "A2T") { }

        internal override void Apply(YData data, BCStdDoc doc)
        {
            data.Values = data.Values.Select(a => 100 * Math.Pow(10, -a)).ToArray();
        }
    }
}
