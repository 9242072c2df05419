/*
 * Puts StageCalibration behind IFtirStageCalibrator. CalibrateStage turns five flattened payloads
 * into images, packs the four alignment values into a starting transform and runs the calibration,
 * and the properties then read back the fitted transform and score. With Debug on (the default),
 * each pass writes bitmaps and appends to PVWLog.txt in the working directory. These files are
 * named by a counter that advances only on success.
 */
using System;
using System.IO;
using Agilent.MolecularSpectroscopy.FtirOpticsCalibrationInterface;

namespace Agilent.MolecularSpectroscopy.FtirOpticsCalibration {
	public class FtirStageCalibrator : IFtirStageCalibrator {
		private StageCalibration _stageCalibration;
		public bool Debug { get; set; }

		public FtirStageCalibrator() {
			Debug = true;
		}

		private int passNumber = 1;
		public bool CalibrateStage(int[] upperLeftImage, int[] upperRightImage, int[] lowerRightImage, int[] lowerLeftImage, 
				int[] centerImage, double horizontalAlignmentSize, double horizontalAlignmentOffset, double verticalAlignmentSize, 
				double verticalAlignmentOffset) {
			try {
				// Slots run upper-left, upper-right, lower-left, lower-right, because
				// StageImageMatcher pairs them by index with its corner offsets.
				var round = new FtirImage[4];
				round[0] = new FtirImage(upperLeftImage);
				round[1] = new FtirImage(upperRightImage);
				round[3] = new FtirImage(lowerRightImage);
				round[2] = new FtirImage(lowerLeftImage);
				var middle = new FtirImage(centerImage);
				if (Debug) {
					round[0].SaveAsBitmap("UL" + passNumber + ".bmp");
					round[1].SaveAsBitmap("UR" + passNumber + ".bmp");
					round[3].SaveAsBitmap("LR" + passNumber + ".bmp");
					round[2].SaveAsBitmap("LL" + passNumber + ".bmp");
					middle.SaveAsBitmap("Mid" + passNumber + ".bmp");
				}
				// The values are packed so that the Hs, Ho, Vs and Vo properties return these four
				// inputs unchanged.
				var initialEstimate = new Transform2(horizontalAlignmentSize, -verticalAlignmentOffset, horizontalAlignmentOffset, verticalAlignmentSize);
				_stageCalibration = new StageCalibration(round, middle, initialEstimate);
				if (Debug) {
					using (StreamWriter w = File.AppendText("PVWLog.txt")) {
						w.WriteLine("{0} InitialTransform {1}", passNumber, initialEstimate);
						w.WriteLine(" CalibratedTransform {0} Best match {1} Initial match {2}", _stageCalibration.BestTransform, _stageCalibration.Optimizer.BestObjectiveValueFound, _stageCalibration.InitialMatch);
					}
				}
				passNumber++;
				return true;
			}
			catch (Exception ex) {
				// A failure inside the StageCalibration constructor leaves the previous result in
				// place.
				Console.WriteLine(ex);
			}
			return false;
		}

		/// <summary>
		/// These read the last calibration kept, and reading before any calibration throws. The
		/// fitted transform is built from an angle and two scales, so Ho and Vo come from the
		/// fitted rotation.
		/// </summary>
		public double HorizontalAlignmentSize { get { return _stageCalibration.BestTransform.Hs; } }
		public double HorizontalAlignmentOffset { get { return _stageCalibration.BestTransform.Ho; } }
		public double VerticalAlignmentSize { get { return _stageCalibration.BestTransform.Vs; } }
		public double VerticalalAlignmentOffset { get { return _stageCalibration.BestTransform.Vo; } }
		public double ImageMatchMetric { get { return _stageCalibration.Optimizer.BestObjectiveValueFound; } }
	}
}
