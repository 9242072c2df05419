/*
 * Holds a stage position as three coordinates in one unit; Clear sets all three back to zero.
 */
namespace Peltetec.FTIR.FTIRPresentation
{
    /// <summary>A stage position in micrometres.</summary>
    public class StageCoOrdinates
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public void Clear()
        {
            X = 0.0;
            Y = 0.0;
            Z = 0.0;
        }
    }
}
