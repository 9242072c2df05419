/*
 * Contract for calibrating a visible image against an infrared one, using intensity arrays and
 * IR-to-visible pixel size ratios, and for reading back the offsets, rotation angle and scales.
 */
namespace Agilent.Ftir.Imaging.CommonInfrastructure
{
    public interface IVisIrCalibation
    {
        /// <summary>
        /// The bool return reports the outcome; offsets and scales are read by separate calls.
        /// </summary>
        bool CalculateVisIrCalibration(int[] irIntensityData, 
            int[] visIntensityData, double pixelSizeRatioIrToVisHorizontal, double pixelSizeRatioIrToVisVertical);

        void ReadCalOffsets(out double originX, out double originY, out double rotationAngle);

        void ReadCalScales(out double lengthX, out double lengthY);

        double ImageMatchMetric { get; }  

        double CorrelationLimit { get; set; }
    }
}
