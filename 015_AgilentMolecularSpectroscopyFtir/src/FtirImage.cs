/*
 * Holds a two-dimensional grid of doubles and can fill it from sizes, arrays, a flattened int
 * payload, or a tab-separated or binary file. It can turn the grid back into a payload, a
 * row-major array or a bitmap. ImageMatch finds where another image overlaps this one at a
 * fractional offset on each axis and resamples this image's overlap linearly, so both windows line
 * up pixel for pixel. It then passes the two flattened windows to a correlator. OverlapRange
 * supplies the window bounds, and GetSubRange with the + operator does the resampling.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using DalriVio.Drift;

namespace Agilent.MolecularSpectroscopy.FtirOpticsCalibration {
	public class FtirImage {
		/// <summary>
		/// Indexed [y, x]: the first dimension is rows (LengthY) and the second is columns
		/// (LengthX).
		/// </summary>
		public double[,] Data;

		#region Constructors
		public FtirImage(int dx, int dy) {
			Data = new double[dy, dx];
		}

		public FtirImage(double[,] initialData) {
			Data = initialData;
		}

		public FtirImage(int[,] initialData, int dx, int dy)
			: this(dx, dy) {
			for (int y = 0; y < dy; y++) {
				for (int x = 0; x < dx; x++) {
					Data[y, x] = initialData[y, x];
				}
			}
		}

		/// <summary>
		/// The payload layout is [rows, columns, then the values row by row]. For a 2x3 image, the
		/// value at row 1, column 2 sits at 2 + 1*3 + 2 = 7, and GetFlattenedImage writes the same
		/// layout.
		/// </summary>
		public FtirImage(int[] flattenedImage) {
			int dy = flattenedImage[0];
			int dx = flattenedImage[1];
			Data = new double[dy, dx];
			for (int y = 0; y < dy; y++) {
				for (int x = 0; x < dx; x++) {
					Data[y, x] = flattenedImage[2 + y * dx + x];
				}
			}
		}

		public int[] GetFlattenedImage() {
			var result = new List<int>();
			result.Add(Data.GetLength(0));
			result.Add(Data.GetLength(1));
			for (int y = 0; y < Data.GetLength(0); y++) {
				for (int x = 0; x < Data.GetLength(1); x++) {
					// Values are rounded to the nearest integer, so fractions are lost in a round
					// trip through the payload.
					result.Add((int)Math.Round(Data[y, x]));
				}
			}
			return result.ToArray();
		}

		public FtirImage(string fileName, bool isBinary = false) {
			List<double[]> data = new List<double[]>();
			if (isBinary) {
				using (var inputFile = new FileStream(fileName, FileMode.Open, FileAccess.Read))  {
					using (var bs = new BinaryReader(inputFile)) {
						// The first header value sets how many arrays are read and the second sets
						// how many ushorts each holds. PackData makes each array a row, so the
						// first value becomes the row count.
						ushort dimensionX = bs.ReadUInt16();
						ushort dimensionY = bs.ReadUInt16();
						for (int j = 0; j < dimensionX; j++) {	// Load data as arrays
							var pcnt = new double[dimensionY];
							for (int i = 0; i < dimensionY; i++) {
								var val = bs.ReadUInt16();
								pcnt[i] = val;
							}
							data.Add(pcnt);
						}
					}
				}
			}
			else {
				foreach (var line in File.ReadLines(fileName)) {
					var words = line.Split('\t');
					if (words.Length > 0) {
						// Each line becomes one row, and parsing uses the invariant culture so a
						// decimal point is expected on any locale.
						data.Add(words.Select(v => double.Parse(v, CultureInfo.InvariantCulture.NumberFormat)).ToArray());
					}
				}
			}
			PackData(data);
		}

		/// <summary>
		/// The column count comes from the first row. Longer rows are cut to it, while a shorter
		/// row or an empty list throws on indexing.
		/// </summary>
		private void PackData(IList<double[]> data) {
			int dx = data[0].Length;
			int dy = data.Count;
			Data = new double[dy, dx];
			for (int y = 0; y < dy; y++) {
				for (int x = 0; x < dx; x++) {
					Data[y, x] = data[y][x];
				}
			}
		}
		#endregion

		#region Image Matching
		/// <summary>
		/// Pixel j of otherImage sits at this image's coordinate j + offset. For widths 10 and 8
		/// with xOffset 2.3, this image keeps columns 2..9 (8 columns) against other columns 0..6
		/// (7 columns), with Interp 0.3. Blending 0.7 times columns 2..8 with 0.3 times columns
		/// 3..9 samples this image at 2.3..8.3, which lines up with those 7 columns. An integer
		/// offset gives equal lengths and skips blending.
		/// </summary>
		public double ImageMatch(FtirImage otherImage, double xOffset, double yOffset) {
			var xRange = new OverlapRange(Data.GetLength(1), otherImage.Data.GetLength(1), xOffset);
			var yRange = new OverlapRange(Data.GetLength(0), otherImage.Data.GetLength(0), yOffset);
			var thisImage = GetSubRange(xRange.I1Start, xRange.I1Length, yRange.I1Start, yRange.I1Length);
			if (xRange.I1Length > xRange.I2Length) {
				thisImage = thisImage.GetSubRange(0, thisImage.LengthX - 1, 0, thisImage.LengthY, 1.0 - xRange.Interp) +
					thisImage.GetSubRange(1, thisImage.LengthX - 1, 0, thisImage.LengthY, xRange.Interp);
			}
			if (yRange.I1Length > yRange.I2Length) {
				thisImage = thisImage.GetSubRange(0, thisImage.LengthX, 0, thisImage.LengthY - 1, 1.0 - yRange.Interp) +
					thisImage.GetSubRange(0, thisImage.LengthX, 1, thisImage.LengthY - 1, yRange.Interp);
			}
			var fromThat = otherImage.GetSubRange(xRange.I2Start, xRange.I2Length, yRange.I2Start, yRange.I2Length);
			var matcher = new Correlator(new UniformWindowFunction());
			var result = matcher.PatternDifference(thisImage.ToArray(), fromThat.ToArray());
			return result;
		}
		#endregion

		#region Data Access Helpers
		public int LengthX { get { return Data.GetLength(1); } }
		public int LengthY { get { return Data.GetLength(0); } }
		/// <summary>
		/// The centre is in pixel-index coordinates, so a 64-wide image has x = 31.5, between its
		/// two middle pixels.
		/// </summary>
		public Vector2 ImageCentre { get { return new Vector2((LengthX - 1) / 2.0, (LengthY - 1) / 2.0); } }

		/// <summary>
		/// The window must lie inside Data or indexing throws. The factor weights the two shifted
		/// windows that ImageMatch adds together.
		/// </summary>
		public FtirImage GetSubRange(int xStart, int xLength, int yStart, int yLength, double factor = 1.0) {
			var subImage = new double[yLength, xLength];
			for (int y = 0; y < yLength; y++) {
				for (int x = 0; x < xLength; x++) {
					subImage[y, x] = Data[yStart + y, xStart + x] * factor;
				}
			}
			return new FtirImage(subImage);
		}

		/// <summary>
		/// This function stretches the image by the expansion factor. Each original pixel is preserved, and expanded factor * factor
		/// to preserve image centre.
		/// </summary>
		public FtirImage GetExpandedImage(int expansionFactor) {
			// Original pixel n lands at index n*expansionFactor. With width 3 and factor 4, the
			// width becomes 9, pixels land at 0, 4 and 8, and the centre moves from 1 to 4.
			int mx = (LengthX - 1) * expansionFactor + 1;
			int my = (LengthY - 1) * expansionFactor + 1;
			var expanded = new double[my, mx];
			for (int iy = 0; iy < LengthY - 1; iy++) {
				for (int ix = 0; ix < LengthX - 1; ix++) {
					// kx is the row offset and ky the column offset in the expanded grid.
					int kx = iy * expansionFactor;
					int ky = ix * expansionFactor;
					// Each cell shares its far edge with the next cell. The last cell in each
					// direction fills one more step so the final row and column get written.
					int stepx = iy == LengthY - 2 ? expansionFactor + 1 : expansionFactor;
					int stepy = ix == LengthX - 2 ? expansionFactor + 1 : expansionFactor;
					for (int j = 0; j < stepx; j++) {
						for (int i = 0; i < stepy; i++) {
							// offsetX is the fraction toward the next row and offsetY toward the
							// next column. These give bilinear weights that sum to 1 and reproduce
							// the original value at offset 0.
							double offsetX = j / (double)expansionFactor;
							double offsetY = i / (double)expansionFactor;
							expanded[kx + j, ky + i] = Data[iy, ix] * (1 - offsetX) * (1 - offsetY) +
								Data[iy, ix + 1] * (1 - offsetX) * (offsetY) +
								Data[iy + 1, ix] * (offsetX) * (1 - offsetY) +
								Data[iy + 1, ix + 1] * (offsetX) * (offsetY);
						}
					}
				}
			}
			return new FtirImage(expanded);
		}
		#endregion

		#region Math Operators
		/// <summary>
		/// The result takes im1's size, so im2 must be at least that large.
		/// </summary>
		public static FtirImage operator +(FtirImage im1, FtirImage im2) {
			var result = new double[im1.LengthY, im1.LengthX];
			for (int iy = 0; iy < im1.LengthY; iy++) {
				for (int ix = 0; ix < im1.LengthX; ix++) {
					result[iy, ix] = im1.Data[iy, ix] + im2.Data[iy, ix];
				}
			}
			return new FtirImage(result);
		}

		public static FtirImage operator -(FtirImage im1) {
			var result = new double[im1.LengthY, im1.LengthX];
			for (int iy = 0; iy < im1.LengthY; iy++) {
				for (int ix = 0; ix < im1.LengthX; ix++) {
					result[iy, ix] = -im1.Data[iy, ix];
				}
			}
			return new FtirImage(result);
		}
		#endregion

		public double[] ToArray() {
			double[] result = new double[LengthY * LengthX];
			for (int y = 0; y < LengthY; y++) {
				for (int x = 0; x < LengthX; x++) {
					result[y * LengthX + x] = Data[y, x];
				}
			}
			return result;
		}

		#region Bitmap Generation
		private int ConvertToColorIntensity(double value, double min, double max, bool isInverted = false) {
			// Clamps the value into [min, max] and maps it onto 1..254, so min gives 1 and max
			// gives 254; inverting yields 254..1. Callers keep max at least min + 1 so the divisor
			// is never zero.
			int result = 1 + (int)Math.Round(253.0 * (Math.Min(Math.Max(value, min), max) - min) / (max - min));
			return isInverted ? 255 - result : result;
		}

		public void SaveAsBitmap(string filename) {
			var values = ToArray();
			var max = values.Max();
			var min = values.Min();
			// A flat image would give max equal to min, so every pixel of an all-50 image maps to
			// 1.
			max = Math.Max(max, min + 1);
			var image = new Bitmap(LengthX, LengthY);
			for (int iy = 0; iy < LengthY; iy++) {
				for (int ix = 0; ix < LengthX; ix++) {
					int value = ConvertToColorIntensity(Data[iy, ix], min, max);
					image.SetPixel(ix, iy, Color.FromArgb(value, value, value));
				}
			}
			image.Save(filename);
		}

		// Adding 1 to ensure max is greate than min
		private void GetIntensityRange(out double min, out double max) {
			var values = ToArray().ToList();
			min = values.Min();
			max = values.Max();
			max = Math.Max(max, min + 1);
		}

		/// <summary>
		/// Red carries the overlay (optionally inverted), green carries this image, and blue marks
		/// the rows and columns at centre ± search distance. A distance of zero or less becomes
		/// twice the image size, which puts those lines outside the bitmap. The overlay is indexed
		/// with this image's size.
		/// </summary>
		public void SaveAsBitmapWithOverlayImage(string filename, FtirImage overlay, bool isInverted = false, int searchX = 0, int searchY = 0) {
			int centreX = LengthX / 2;
			int centreY = LengthY / 2;
			if (searchX <= 0) {
				searchX = LengthX * 2;
			}
			if (searchY <= 0) {
				searchY = LengthY * 2;
			}
			double min1, max1;
			GetIntensityRange(out min1, out max1);
			double min2, max2;
			overlay.GetIntensityRange(out min2, out max2);
			var overlayData = overlay.Data;
			var image = new Bitmap(LengthX, LengthY);
			for (int iy = 0; iy < LengthY; iy++) {
				for (int ix = 0; ix < LengthX; ix++) {
					int value1 = ConvertToColorIntensity(Data[iy, ix], min1, max1);
					int value2 = ConvertToColorIntensity(overlayData[iy, ix], min2, max2, isInverted);
					int value3 = (ix == centreX + searchX || ix == centreX - searchX || iy == centreY + searchY || iy == centreY - searchY) ? 255 : 0;
					image.SetPixel(ix, iy, Color.FromArgb(value2, value1, value3));
				}
			}
			image.Save(filename);
		}
		#endregion

		/// <summary>
		/// Gives the overlap of two 1-D extents where index p of the second sits at p + offset in
		/// the first. The first extent is rounded outward and the second inward, so a fractional
		/// offset leaves the first one sample longer for interpolation. Interp stays in [0, 1) even
		/// for negative offsets, so -1.4 gives 0.6.
		/// </summary>
		private class OverlapRange {
			public readonly int I1Start;
			public int I1Length;
			public readonly int I2Start;
			public int I2Length;
			public double Interp;

			public OverlapRange(int length1, int length2, double offset) {
				I1Start = (int)Math.Floor(Math.Max(0, offset));
				I1Length = (int)Math.Ceiling(Math.Min(length1, length2 + offset)) - I1Start;
				I2Start = (int)Math.Ceiling(Math.Max(0, -offset));
				I2Length = (int)Math.Floor(Math.Min(length2, length1 - offset)) - I2Start;
				Interp = offset - Math.Floor(offset);
			}
		}
	}
}
