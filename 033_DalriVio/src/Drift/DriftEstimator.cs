/*
 * Finds the drift of the second pattern against the first by one-dimensional minimisation. Each
 * candidate drift resamples pattern2 and compares it with the matching stretch of pattern1 through
 * the differencer. A three-point bracket is widened until its middle point has the lowest
 * difference, then narrowed by golden-section steps. The patterns are held in fields during a
 * call, so one instance serves one EstimateDrift at a time.
 */
using System;
using DalriVio.Interfaces;

namespace DalriVio.Drift
{
	/// <summary>
	/// Drift estimator based on "Drift and Noise Filters for Time-Domain Data Quality Improvement",
	/// Proceedings of the 59th ASMS Conference on Mass Spectometry, 2011.
	/// </summary>
	public class DriftEstimator : IDriftEstimator
	{
		const double searchResolution = 0.001;
		const int maxIterations = 100;

		readonly IPatternDifferencer differencer;
		readonly IResampler resampler;
		readonly double goldenRatio = (1 + Math.Sqrt (5)) / 2;
		/// <summary>
		/// The points are kept ordered by drift as left, middle and right.
		/// </summary>
		readonly SearchPoint[] searchPoints = new SearchPoint[3];

		double[] pattern1;
		double[] pattern2;

		public DriftEstimator (IPatternDifferencer differencer, IResampler resampler)
		{
			this.differencer = differencer;
			this.resampler = resampler;
		}


		public double EstimateDrift (double[] y1, double[] y2)
		{
			pattern1 = y1;
			pattern2 = y2;

			searchPoints [0] = Evaluate (-1.0);
			searchPoints [1] = Evaluate (0.0);
			searchPoints [2] = Evaluate (goldenRatio);
			ExpandSearchToBracketMinimum ();
			GoldenSectionSearch ();

			return searchPoints [1].drift;
		}


		void GoldenSectionSearch ()
		{
			int n = 0;
			while (searchPoints [2].drift - searchPoints [0].drift > searchResolution && n < maxIterations)
			{
				// The trial point is the mirror of the middle point inside the bracket. For -1, 0,
				// 1.618 the trial is 0.618.
				var newPoint = Evaluate (searchPoints [2].drift + searchPoints [0].drift - searchPoints [1].drift);
				// A better trial becomes the middle, and the old middle bounds the side it was on.
				// Otherwise the trial replaces the end on its own side.
				if (newPoint.distance < searchPoints [1].distance)
				{
					if (newPoint.drift > searchPoints [1].drift)
						searchPoints [0] = searchPoints [1];
					else
						searchPoints [2] = searchPoints [1];
					searchPoints [1] = newPoint;
				}
				else
				{
					if (newPoint.drift > searchPoints [1].drift)
						searchPoints [2] = newPoint;
					else
						searchPoints [0] = newPoint;
				}
				++n;
			}
		}


		void ExpandSearchToBracketMinimum ()
		{
			while (searchPoints[1].distance > searchPoints[0].distance ||
			       searchPoints[1].distance > searchPoints[2].distance)
			{
				if (searchPoints[1].distance > searchPoints[0].distance)
				{
					double previousDrift = searchPoints[2].drift;
					searchPoints[2] = searchPoints[1];
					searchPoints[1] = searchPoints[0];
					// The dropped end's spacing is mirrored outward, so -1, 0, 1.618 becomes
					// -2.618, -1, 0.
					searchPoints[0] = Evaluate(searchPoints[1].drift + searchPoints[2].drift - previousDrift);
				}
				else
				{
					double previousDrift = searchPoints[0].drift;
					searchPoints[0] = searchPoints[1];
					searchPoints[1] = searchPoints[2];
					searchPoints[2] = Evaluate(searchPoints[1].drift + searchPoints[0].drift - previousDrift);
				}
			}
		}

		private SearchPoint Evaluate(double drift)
		{
			SearchPoint searchPoint;
			var drifted1 = resampler.Resample(pattern2, drift);
			var pattern = new double[drifted1.Length];
			// A non-negative drift compares against the start of pattern1 and a negative drift
			// against its tail. The resampled length must not exceed pattern1's length.
			if (drift >= 0)
			{
				Array.Copy(pattern1, 0, pattern, 0, drifted1.Length);
			}
			else
			{
				Array.Copy(pattern1, pattern1.Length - drifted1.Length, pattern, 0, drifted1.Length);
			}
			searchPoint.drift = drift;
			searchPoint.distance = differencer.PatternDifference(pattern, drifted1);
			return searchPoint;
		}

		private struct SearchPoint
		{
			public double drift;
			public double distance;
		}
	}
}
