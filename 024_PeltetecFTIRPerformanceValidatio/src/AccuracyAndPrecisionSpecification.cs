/*
 * Loads the accuracy and precision limits and the band ranges from one named node of the
 * specification XML. Each concrete class only chooses the node name and reads its values at
 * construction.
 */
namespace Peltetec.FTIR.PerformanceValidationTest
{
    using System.Drawing;

    using Peltetec.FTIR.ApplicationDirectories;

    using VerifyUserWrapper;

    public abstract class AccuracyAndPrecisionSpecification : BaseSpecification
    {
        public double RangeMinimum;
        public double RangeMaximum;
        public double[] BandSpecs;
        public double AccuracySpec;
        public double PrecisionSpec;
	    public PointF[] Ranges;

        public AccuracyAndPrecisionSpecification( string rootNodeName )
            : base( rootNodeName )
        {
        }

        /// <summary>
        /// Called again whenever FactoryMode changes, so every field is re-read from the newly
        /// loaded file.
        /// </summary>
        public override void SetDefaults()
        {
            AccuracySpec = GetDouble("Accuracy");
            PrecisionSpec = GetDouble("Precision");

            RangeMinimum = GetDouble("Ranges/Minimum");
            RangeMaximum = GetDouble("Ranges/Maximum");
            BandSpecs = GetDoubleArray("Ranges/ReferenceWavenumber");

            // Sized from the reference wavenumbers, so Ranges/X and Ranges/Y need at least that
            // many entries; any extra entries are ignored.
            Ranges = new PointF[BandSpecs.Length];
            double[] rangesX = GetDoubleArray("Ranges/X");
            double[] rangesY = GetDoubleArray("Ranges/Y");
            for (int i = 0; i < Ranges.Length; i++)
            {
                Ranges[i].X = (float)rangesX[i];
                Ranges[i].Y = (float)rangesY[i];
            }
        }
    }

    public class AccuracyAndPrecisionCOSpecification : AccuracyAndPrecisionSpecification
    {
        public AccuracyAndPrecisionCOSpecification()
            : base( "AccuracyAndPrecisionCO" )
        {
            // Can run here because the base constructor has already loaded the file and set the
            // node name.
            SetDefaults();
        }
    }

    public class AccuracyAndPrecisionPolySpecification : AccuracyAndPrecisionSpecification
    {
        public AccuracyAndPrecisionPolySpecification()
            : base( "AccuracyAndPrecisionPolystyrene" )
        {
            SetDefaults();
        }
    }

    public class AccuracyAndPrecisionNIRCOSpecification : AccuracyAndPrecisionSpecification
    {
        public AccuracyAndPrecisionNIRCOSpecification()
            : base( "AccuracyAndPrecisionCONIR" )
        {
            SetDefaults();
        }
    }
}
