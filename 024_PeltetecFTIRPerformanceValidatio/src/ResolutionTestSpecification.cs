/*
 * Holds the limits for a resolution test: the constructor calls SetDefaults, which loads the
 * resolution limit, range bounds, reference wavenumbers and per-peak X/Y pairs through GetDouble
 * and GetDoubleArray lookups keyed by paths such as Ranges/X.
 */
using System.Drawing;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    public class ResolutionTestSpecification : BaseSpecification
    {
        public double Resolution;
        public double RangeMinimum;
        public double RangeMaximum;
        public double [] NominalPeaks;
        public PointF [] Ranges;

        public ResolutionTestSpecification(string rootNodeName)
            : base(rootNodeName)
        {
            SetDefaults();
        }

        public string ResolutionSpec()
        {
            // Formats the limit as a less-than text, so a Resolution of 4 gives "<4".
            return "<" + Resolution;
        }

        public override void SetDefaults()
        {
            Resolution = GetDouble("Resolution");
            RangeMinimum = GetDouble("Ranges/Minimum");
            RangeMaximum = GetDouble("Ranges/Maximum");
            NominalPeaks = GetDoubleArray("Ranges/ReferenceWavenumber");
            Ranges = new PointF[NominalPeaks.Length];

            double[] x_values = GetDoubleArray("Ranges/X");
            double[] y_values = GetDoubleArray("Ranges/Y");
            // The pair count follows NominalPeaks, so the X and Y arrays must each hold at least
            // that many entries or indexing throws.
            for (int i = 0; i < NominalPeaks.Length; i++)
            {
                Ranges[i].X = (float)x_values[i];
                Ranges[i].Y = (float)y_values[i];
            }                        
        }
    }
}
