/*
 * Fits a stage transform from four corner images and a centre image. It scores the supplied
 * estimate once, then has a downhill simplex vary an angle and two scales, scoring each candidate
 * through StageImageMatcher. It keeps the best result as a transform built from those three
 * values.
 */
using System;
using DalriVio.Utilities;

namespace Agilent.MolecularSpectroscopy.FtirOpticsCalibration {
	public class StageCalibration {
		public Transform2 BestTransform;
		public DownhillSimplex Optimizer;
		private readonly double _initialMatch;

		public StageCalibration(FtirImage[] cornerImages, FtirImage centreImage, Transform2 imageTransform) {
			var matcher = new StageImageMatcher(cornerImages, centreImage, imageTransform);
			_initialMatch = matcher.EvaluateParameterEstimate(imageTransform);
			// The parameter order is angle, x scale, y scale, and BestTransform is built in the
			// same order.
			Optimizer = new DownhillSimplex(parameters => matcher.EvaluateParameterEstimate(new Transform2(parameters[0], parameters[1], parameters[2])), true);
			// The angle is set up from ±10 degrees in radians, and each scale from 85% and 115% of
			// the estimate's matching diagonal entry.
			Optimizer.AddParameter(-10*Math.PI/180, 10*Math.PI/180, 1.0/128/100);
			Optimizer.AddParameter(imageTransform[0,0] * 0.85, imageTransform[0, 0] * (1+0.15), imageTransform[0, 0] * 0.0001);
			Optimizer.AddParameter(imageTransform[1,1] * 0.85, imageTransform[1, 1] * (1 + 0.15), imageTransform[1, 1] * 0.0001);
			var bestFound = Optimizer.Optimize();
			BestTransform = new Transform2(bestFound[0], bestFound[1], bestFound[2]);
		}

		public double InitialMatch { get { return _initialMatch; } }
	}
}
