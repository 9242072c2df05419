/*
 * Fits how an infrared image maps into a visible image and reports the result as an origin,
 * rotation and extent in visible pixels. CalculateCalibration stores both images, runs
 * VisIRCalibration with the mean of the two nominal pixel-size ratios, and judges success from the
 * correlation and the parameter proportions. ReadCalImageOffsets, ReadCalImageScales and
 * ImageMatchMetric read that stored result, so they need a prior call. With Debug on, each pass
 * also writes overlay bitmaps and log lines.
 */
using System;
using System.IO;
using System.Linq;
using Agilent.MolecularSpectroscopy.FtirOpticsCalibrationInterface;

namespace Agilent.MolecularSpectroscopy.FtirOpticsCalibration {
	public class FtirVisIRCalibrator : IFtirVisIRCalibrator {
		private VisIRCalibration _visIrCal;
		private FtirImage _irImage;
		private FtirImage _visibleImage;
		private bool _isSuccessful;
		public bool Debug { get; set; }
		public double CorrelationLimit { get; set; }

		public FtirVisIRCalibrator() {
			CorrelationLimit = 0.9;
			Debug = true;
		}

		private int passNumber = 1;
		public bool CalculateVisIrCalibration(int[] irIntensityData, int[] visIntensityData, double pixelSizeRatioIrToVisHorizontal, double pixelSizeRatioIrToVisVertical) {
			var irImage = new FtirImage(irIntensityData);
			var visImage = new FtirImage(visIntensityData);
			return CalculateCalibration(irImage, visImage, pixelSizeRatioIrToVisHorizontal, pixelSizeRatioIrToVisVertical);
		}

		public bool CalculateCalibration(FtirImage irImage, FtirImage visibleImage, double pixelSizeRatioIrToVisHorizontal, double pixelSizeRatioIrToVisVertical) {
			_irImage = irImage;
			_visibleImage = visibleImage;
			if (Debug) {
				visibleImage.SaveAsBitmap("VisImage" + passNumber + ".bmp");
				irImage.SaveAsBitmap("IRImage" + passNumber + ".bmp");
				// The before image places the IR data unrotated, scaled by the nominal ratios and
				// centred. A 64-wide IR image at ratio 5 in a 640-wide visible image spans 320
				// pixels from x = 160.
				var mergeImageBefore = GetMergeImage(pixelSizeRatioIrToVisHorizontal, pixelSizeRatioIrToVisVertical, 0,
					(visibleImage.LengthX - irImage.LengthX * pixelSizeRatioIrToVisHorizontal) / 2, (visibleImage.LengthY - irImage.LengthY * pixelSizeRatioIrToVisVertical) / 2,
					irImage.LengthX * pixelSizeRatioIrToVisHorizontal, irImage.LengthY * pixelSizeRatioIrToVisVertical);
				visibleImage.SaveAsBitmapWithOverlayImage("MergeImageBefore" + passNumber + ".bmp", mergeImageBefore);
			}
			_visIrCal = new VisIRCalibration(_visibleImage, _irImage, (pixelSizeRatioIrToVisHorizontal + pixelSizeRatioIrToVisVertical) / 2);
			bool isParamAtLimit = false;
			// Success needs all five proportions within [0.01, 0.99] and a correlation of at least
			// CorrelationLimit (0.9 unless changed).
			isParamAtLimit |= _visIrCal.AngleProportion < .01 || _visIrCal.AngleProportion > .99;
			isParamAtLimit |= _visIrCal.XOffsetProportion < .01 || _visIrCal.XOffsetProportion > .99;
			isParamAtLimit |= _visIrCal.YOffsetProportion < .01 || _visIrCal.YOffsetProportion > .99;
			isParamAtLimit |= _visIrCal.XScaleProportion < .01 || _visIrCal.XScaleProportion > .99;
			isParamAtLimit |= _visIrCal.YScaleProportion < .01 || _visIrCal.YScaleProportion > .99;
			_isSuccessful = _visIrCal.Correlation >= CorrelationLimit && !isParamAtLimit;
			if (Debug) {
				double originX, originY, rotationAngle, lengthX, lengthY;
				using (StreamWriter w = File.AppendText("PVWLog.txt")) {
					w.WriteLine("{0} VisIR Cal NominalXRatio {1:F3} NominalYRatio {2:F3}", passNumber, pixelSizeRatioIrToVisHorizontal, pixelSizeRatioIrToVisVertical);
					w.WriteLine("VisIR Cal Rotation {0:F3} XScale {1:F3} YScale {2:F3} XOffset {3:F3} YOffset {4:F3}", _visIrCal.Angle, _visIrCal.XScale, _visIrCal.YScale, _visIrCal.XOffset, _visIrCal.YOffset);
					// These values are read here only for the log and the after image.
					ReadCalImageOffsets(out originX, out originY, out rotationAngle);
					ReadCalImageScales(out lengthX, out lengthY);
					w.WriteLine("VisIR Cal Outputs Angle {0:F2} OriginX {1:F2} OriginY {2:F2} LengthX {3:F2} LengthY {4:F2} ImageMatchMetric {5:F4}", rotationAngle, originX, originY, lengthX, lengthY, ImageMatchMetric);
					if (isParamAtLimit) {
						w.WriteLine("Parameter at Limit: RProp {0:F3} XSProp {1:F3} YSProp {2:F3} XOProp {3:F3} YOProp {4:F3}", _visIrCal.AngleProportion, _visIrCal.XScaleProportion, _visIrCal.YScaleProportion, _visIrCal.XOffsetProportion, _visIrCal.YOffsetProportion);
					}
				}
				_visIrCal.Matcher.DebugImages.Last().SaveAsBitmap("IRXFormImage" + passNumber + ".bmp");
				var mergeImage = GetMergeImage(pixelSizeRatioIrToVisHorizontal, pixelSizeRatioIrToVisVertical, rotationAngle, originX, originY, lengthX, lengthY);
				// The outline sits at the maximum search offsets, converted to visible pixels with
				// the nominal ratios.
				visibleImage.SaveAsBitmapWithOverlayImage("MergeImage" + passNumber + ".bmp", mergeImage, _visIrCal.IsInverted, 
					(int)Math.Round(_visIrCal.MaxSearchXOffset * pixelSizeRatioIrToVisHorizontal), (int)Math.Round(_visIrCal.MaxSearchYOffset * pixelSizeRatioIrToVisVertical));
			}
			passNumber++;
			return _isSuccessful;
		}

		/// <summary>
		/// Paints each IR pixel into a blank visible-sized image at its rotated, scaled position,
		/// as a block the size of the rounded ratio (at least 1x1). Parts outside the image are
		/// clipped, and later pixels overwrite earlier ones. rotationAngle is in degrees.
		/// </summary>
		private FtirImage GetMergeImage(double pixelSizeRatioIrToVisHorizontal, double pixelSizeRatioIrToVisVertical, double rotationAngle, double originX, double originY, double lengthX, double lengthY) {
			var mergedImage = new FtirImage(_visibleImage.LengthX, _visibleImage.LengthY);
			double sr = Math.Cos(rotationAngle * Math.PI / 180);
			double sn = Math.Sin(rotationAngle * Math.PI / 180);
			int dx = (int)Math.Max(Math.Round(pixelSizeRatioIrToVisHorizontal), 1);
			int dy = (int)Math.Max(Math.Round(pixelSizeRatioIrToVisVertical), 1);
			for (int iy = 0; iy < _irImage.LengthY; iy++) {
				for (int ix = 0; ix < _irImage.LengthX; ix++) {
					// Each IR column step moves lengthX / IR width visible pixels along the
					// rotated axis. With lengthX 320, width 64 and no rotation, ix = 10 lands at
					// originX + 50.
					int x = (int)Math.Round(originX + ix * lengthX * sr / _irImage.LengthX - iy * lengthY * sn / _irImage.LengthY);
					int y = (int)Math.Round(originY + iy * lengthY * sr / _irImage.LengthY + ix * lengthX * sn / _irImage.LengthX);
					for (int sx = x; sx < x + dx; sx++) {
						for (int sy = y; sy < y + dy; sy++) {
							if (sx >= 0 && sx < mergedImage.LengthX && sy >= 0 && sy < mergedImage.LengthY) {
								mergedImage.Data[sy, sx] = _irImage.Data[iy, ix];
							}
						}
					}
				}
			}
			return mergedImage;
		}

		public bool ReadCalImageOffsets(out double originX, out double originY, out double rotationAngle) {
			// Inverting the rotation with reciprocal scales yields a map that scales IR offsets by
			// XScale and YScale and turns them back by the fitted angle.
			var irToVisTransform = new Transform2(_visIrCal.Angle, 1 / _visIrCal.XScale, 1 / _visIrCal.YScale).GetInverse();
			// Subtracting the IR center and adding the vis center gives me the origin of the mapped image but not the vis coordinates of the IR center
			var origin = irToVisTransform.TransformPoint(-_irImage.ImageCentre - new Vector2(_visIrCal.XOffset, _visIrCal.YOffset)) + _visibleImage.ImageCentre;
			// Map the top left corner of the IR image
			var posTopLeft = irToVisTransform.TransformPoint(new Vector2(-0.5, -0.5)) + origin + new Vector2(0.5, 0.5);
			// The angle is reported in degrees with its sign reversed, so 0.01 rad gives about
			// -0.573.
			rotationAngle = -_visIrCal.Angle * 180 / Math.PI;
			originX = posTopLeft.X;
			originY = posTopLeft.Y;
			// The outputs are filled even after a failed calibration, and the return value carries
			// only the success flag.
			return _isSuccessful;
		}

		public bool ReadCalImageScales(out double lengthX, out double lengthY) {
			// This is the IR image's extent in visible pixels, so XScale 5.2 over 64 columns gives
			// 332.8.
			lengthX = _visIrCal.XScale * _irImage.LengthX;
			lengthY = _visIrCal.YScale * _irImage.LengthY;
			return _isSuccessful;
		}

		/// <summary>
		/// The metric is 1 before any calibration, otherwise 1 minus the correlation, so 0.93 gives
		/// 0.07.
		/// </summary>
		public double ImageMatchMetric { get { return _visIrCal == null ? 1.0 : 1 - _visIrCal.Correlation; } }
	}
}
