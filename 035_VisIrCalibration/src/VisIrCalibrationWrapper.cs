/*
 * Adapts a visible/IR image calibrator to the IVisIrCalibation interface by forwarding each call
 * and property to one FtirVisIRCalibrator instance, which holds the correlation limit, match
 * metric and computed calibration.
 */
using Agilent.Ftir.Imaging.CommonInfrastructure;
using Agilent.MolecularSpectroscopy.FtirOpticsCalibration;
using Agilent.MolecularSpectroscopy.FtirOpticsCalibrationInterface;

namespace VisIrCalibration
{
    public class VisIrCalibrationWrapper : IVisIrCalibation
    {
        private readonly IFtirStageCalibrator _ftirStageCalibrator = new FtirStageCalibrator();

        /// <summary>
        /// Every interface member forwards to this one instance, so a CorrelationLimit set here and
        /// the offsets or scales read later share its state.
        /// </summary>
        private readonly IFtirVisIRCalibrator _ftirVisIRCalibrator =
            new FtirVisIRCalibrator();

        #region IVisIrCalibation

        public VisIrCalibrationWrapper()
        {
            Init();
        }

        private void Init()
        { }

        public double CorrelationLimit
        {
            get { return _ftirVisIRCalibrator.CorrelationLimit; }
            set { _ftirVisIRCalibrator.CorrelationLimit = value; }
        }

        public double ImageMatchMetric
        {
            get { return _ftirVisIRCalibrator.ImageMatchMetric; }
        }

        /// <summary>
        /// Passes both intensity arrays and both pixel size ratios unchanged and returns the
        /// calibrator's success flag.
        /// </summary>
        public bool CalculateVisIrCalibration(int[] irIntensityData, int[] visIntensityData,
            double pixelSizeRatioIrToVisHorizontal, double pixelSizeRatioIrToVisVertical)
        {
            return _ftirVisIRCalibrator.CalculateVisIrCalibration(irIntensityData, visIntensityData,
                pixelSizeRatioIrToVisHorizontal, pixelSizeRatioIrToVisVertical);
        }

        /// <summary>
        /// Maps onto ReadCalImageOffsets.
        /// </summary>
        public void ReadCalOffsets(out double originX, out double originY, out double rotationAngle)
        {
            _ftirVisIRCalibrator.ReadCalImageOffsets(out originX, out originY, out rotationAngle);
        }

        /// <summary>
        /// Maps onto ReadCalImageScales.
        /// </summary>
        public void ReadCalScales(out double lengthX, out double lengthY)
        {
            _ftirVisIRCalibrator.ReadCalImageScales(out lengthX, out lengthY);
        }

        #endregion
    }
}
