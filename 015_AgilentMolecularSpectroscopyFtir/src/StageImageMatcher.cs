/*
 * Scores a candidate stage transform by predicting where each corner image sits relative to the
 * centre image and summing the four ImageMatch results.
 */
using System.Collections.Generic;
using System.Linq;

namespace Agilent.MolecularSpectroscopy.FtirOpticsCalibration {
	public class StageImageMatcher {
		private readonly FtirImage[] _cornerImages;
		private readonly FtirImage _centreImage;
		private readonly Transform2 _imageTransform;
		/// <summary>
		/// These are half-image steps toward each corner, ordered like the corner array: index 0 is
		/// (+,+) and index 3 is (-,-).
		/// </summary>
		private readonly Vector2[] offsets = new Vector2[4];

		public StageImageMatcher(FtirImage[] cornerImages, FtirImage centreImage, Transform2 imageTransform) {
			_cornerImages = cornerImages;
			_centreImage = centreImage;
			_imageTransform = imageTransform;
			offsets[0] = new Vector2(.5, .5);
			offsets[1] = new Vector2(-.5, .5);
			offsets[2] = new Vector2(.5, -.5);
			offsets[3] = new Vector2(-.5, -.5);
		}

		public double EvaluateParameterEstimate(Transform2 estimatedTransform) {
			// Offsets are scaled to half the centre image size, mapped through the supplied
			// transform, then back through the estimate's inverse. If the estimate equals the
			// supplied transform, a 64x64 centre turns (0.5, 0.5) into (32, 32).
			var total = estimatedTransform.GetInverse().Multiply(_imageTransform).Multiply(new Transform2(_centreImage.LengthX, 0, 0, _centreImage.LengthY));
			var transformedOffsets = new Vector2[4];
			var results = new List<double>();
			for (int i = 0; i < 4; i++) {
				transformedOffsets[i] = total.TransformPoint(offsets[i]);
				results.Add(_cornerImages[i].ImageMatch(_centreImage, transformedOffsets[i].X, transformedOffsets[i].Y));
			}
			return results.Sum();
		}
	}
}
