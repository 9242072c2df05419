namespace Agilent.MolecularSpectroscopy.FtirOpticsCalibrationInterface {
	/// <summary>
	/// Stage calibration from four corner images and a centre image; the alignment values are
	/// read after a successful CalibrateStage.
	/// </summary>
	public interface IFtirStageCalibrator {
		bool CalibrateStage(int[] upperLeftImage, int[] upperRightImage, int[] lowerRightImage, int[] lowerLeftImage,
				int[] centerImage, double horizontalAlignmentSize, double horizontalAlignmentOffset, double verticalAlignmentSize,
				double verticalAlignmentOffset);
		double HorizontalAlignmentSize { get; }
		double HorizontalAlignmentOffset { get; }
		double VerticalAlignmentSize { get; }
		double VerticalalAlignmentOffset { get; }
	}

	/// <summary>
	/// Registration of the visible image onto the IR image; offsets, scales and the match metric
	/// describe the last CalculateVisIrCalibration.
	/// </summary>
	public interface IFtirVisIRCalibrator {
		double CorrelationLimit { get; set; }
		double ImageMatchMetric { get; }
		bool CalculateVisIrCalibration(int[] irIntensityData, int[] visIntensityData, double pixelSizeRatioIrToVisHorizontal, double pixelSizeRatioIrToVisVertical);
		bool ReadCalImageOffsets(out double originX, out double originY, out double rotationAngle);
		bool ReadCalImageScales(out double lengthX, out double lengthY);
	}
}
