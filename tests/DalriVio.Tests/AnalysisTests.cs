/*
 * Checks numerical tools on synthetic data. These are drift estimation between shifted Gaussian
 * patterns, three minimisers and a root finder on known functions, and a genetic algorithm on a
 * count-of-ones problem. It also covers peak measurements on a sampled Gaussian and an enhancement
 * model built from measurements on known curves. The Gaussian helper makes noise-free samples, so
 * each expected value can be worked out by hand.
 */
using System;
using System.Collections;
using System.Linq;
using NUnit.Framework;
using DalriVio.Drift;
using DalriVio.EIE;
using DalriVio.Interfaces;
using DalriVio.Utilities;

namespace DalriVio.Tests
{
	[TestFixture]
	public class AnalysisTests
	{
		/// <summary>
		/// Samples the peak at integer indices 0 to count-1 and adds a constant background; for
		/// example, count 41 with centre 20.3 puts the top between samples 20 and 21.
		/// </summary>
		static double[] Gaussian(int count, double height, double fwhm, double centre, double background)
		{
			return Enumerable.Range(0, count).Select(i => background + PeakFunctions.Gaussian(height, fwhm, centre, i)).ToArray();
		}

		[Test]
		public void DriftEstimatorFindsShiftOfPattern()
		{
			var estimator = new DriftEstimator(new Correlator(new RaisedCosineWindowFunction()),
				new Resampler(new ArrayLagrangeInterpolator(4)));
			// The second centre is 3.3 samples later, so the drift is +3.3 one way round and -3.3
			// with the arguments swapped, a value that falls between whole samples.
			double[] pattern = Gaussian(100, 10, 12, 50, 0), shifted = Gaussian(100, 10, 12, 53.3, 0);
			Assert.AreEqual(3.3, estimator.EstimateDrift(pattern, shifted), 0.01);
			Assert.AreEqual(-3.3, estimator.EstimateDrift(shifted, pattern), 0.01);
		}

		[Test]
		public void MinimisersFindMinimum()
		{
			// A bowl whose minimum value, 2, is at (1.5, -0.5).
			SearchObjectiveFunction bowl = p => Math.Pow(p[0] - 1.5, 2) + Math.Pow(p[1] + 0.5, 2) + 2;

			var simplex = new DownhillSimplex(bowl);
			simplex.AddParameter(-5, 5, 1e-6);
			simplex.AddParameter(-5, 5, 1e-6);
			var best = simplex.Optimize();
			Assert.AreEqual(1.5, best[0], 1e-5);
			Assert.AreEqual(-0.5, best[1], 1e-5);
			Assert.AreEqual(2.0, simplex.BestObjectiveValueFound, 1e-9);

			// Steps of 0.25 from -2 land exactly on 1.5 and -0.5, so the grid search returns the
			// exact minimum.
			var exhaustive = new ExhaustiveSearch(bowl);
			exhaustive.AddParameter(-2, 2, 0.25);
			exhaustive.AddParameter(-2, 2, 0.25);
			CollectionAssert.AreEqual(new[] { 1.5, -0.5 }, exhaustive.Optimize());
			Assert.AreEqual(2.0, exhaustive.BestObjectiveValueFound);

			// Over 0 to 6, cosine has its single minimum, -1, at pi.
			var golden = new GoldenSectionSearch(p => Math.Cos(p[0]));
			golden.AddParameter(0, 6, 1e-6);
			Assert.AreEqual(Math.PI, golden.Optimize()[0], 1e-5);
			Assert.AreEqual(-1.0, golden.BestObjectiveValueFound, 1e-9);
			// A second parameter on the golden section search throws, and so does optimising a
			// simplex that has no parameters.
			Assert.Throws<ResearchInvalidOperationException>(() => golden.AddParameter(0, 1, 0.1));
			Assert.Throws<ResearchInvalidOperationException>(() => new DownhillSimplex(bowl).Optimize());
		}

		[Test]
		public void NewtonRaphsonZeroFindsRootInBracket()
		{
			var zero = new NewtonRaphsonZero(x => x * x - 2);
			// x² - 2 changes sign between 0 and 2, so the root found is the square root of 2;
			// between 2 and 3 it stays positive and the call throws.
			Assert.AreEqual(Math.Sqrt(2), zero.Optimize(0, 2, 1e-9), 1e-9);
			Assert.Throws<ResearchInvalidOperationException>(() => zero.Optimize(2, 3, 1e-9));
		}

		class CountOnes : IGeneticProblem
		{
			public double EvalFitness(BitArray genotype) { return genotype.Cast<bool>().Count(b => b); }
			public int GetGenotypeLength() { return 24; }
		}

		[Test]
		public void GeneticAlgorithmBreedsFitterPopulation()
		{
			var problem = new CountOnes();
			// The population is 40, and the count starts at 1 for the initial population, so 100
			// regenerations give 101.
			var algorithm = new GeneticAlgorithm(40, problem);
			double firstAverage = algorithm.AverageFitness();
			for (int generation = 0; generation < 100; generation++)
				algorithm.RegeneratePopulation();
			Assert.AreEqual(101, algorithm.GenerationCount);
			// The average must rise by more than 6 set bits out of 24, and the best genotype must
			// have at least 23 bits set.
			Assert.Greater(algorithm.AverageFitness(), firstAverage + 6);
			Assert.GreaterOrEqual(problem.EvalFitness(algorithm.Best), 23);
		}

		[Test]
		public void PeakMeasuresPositionWidthAndHeight()
		{
			// FWHM 6 samples centred at index 20.3, on x = 100 + 0.5 i: centre 110.15, width 3.
			var peak = new Peak(Gaussian(41, 10, 6, 20.3, 1), 100, 0.5);
			Assert.IsTrue(peak.HasPeak);
			// MaxPosition is the x of the highest sample, index 20, so 100 + 0.5 × 20 = 110.
			// Interpolation recovers 110.15, and height 10 on background 1 gives a maximum of 11.
			Assert.AreEqual(110.0, peak.MaxPosition);
			Assert.AreEqual(110.15, peak.GetInterpolatedPeakPosition(), 0.05);
			Assert.AreEqual(11.0, peak.GetInterpolatedPeakMaximum(), 0.02);
			Assert.AreEqual(3.0, peak.GetInterpolatedFwhm(), 0.05);
			// The half-height positions on either side are 3 apart, the same as the interpolated
			// FWHM.
			Assert.AreEqual(3.0, peak.GetRightSidePosition(50) - peak.GetLeftSidePosition(50), 0.1);

			double position, height, background, fwhm;
			// Unlike the interpolated maximum of 11, the fit separates height 10 from background
			// 1.
			peak.GaussianFit(100, 120, 10, out position, out height, out background, out fwhm);
			Assert.AreEqual(110.15, position, 1e-3);
			Assert.AreEqual(10.0, height, 1e-2);
			Assert.AreEqual(1.0, background, 1e-2);
			Assert.AreEqual(3.0, fwhm, 1e-3);
		}

		[Test]
		public void EieModelPredictsSingleAndMixedInterferents()
		{
			var model = new EieModel();
			foreach (var c in new double[] { 1, 2, 4, 8 })
			{
				// Na follows (1 + 0.5c)/(1 + 0.1c) and K follows 1 + 0.2c, each measured at 1, 2,
				// 4 and 8; Na at 3 gives 2.5/1.3.
				model.AddEnhancementMeasurement((1 + 0.5 * c) / (1 + 0.1 * c), "Na", c);
				model.AddEnhancementMeasurement(1 + 0.2 * c, "K", c);
			}
			Assert.AreEqual(2.5 / 1.3, model.PredictEnhancement("Na", 3), 1e-9);
			Assert.AreEqual(3.0, model.ConcFromEnhancement("Na", 2.5 / 1.3), 1e-9);
			Assert.AreEqual(2.0, model.PredictEnhancement("K", 5), 1e-9);
			// K at 5 acts like Na at 10/3, so the mixture is Na at 3 + 10/3.
			double mixedNa = 3 + 10.0 / 3;
			// K at 5 gives 2; solving (1 + 0.5c)/(1 + 0.1c) = 2 gives 0.3c = 1, so c = 10/3.
			Assert.AreEqual((1 + 0.5 * mixedNa) / (1 + 0.1 * mixedNa),
				model.PredictEnhancement(new EieModel.InterferentConc("Na", 3), new EieModel.InterferentConc("K", 5)), 1e-9);
			// An interferent with no measurements predicts an enhancement of 1.
			Assert.AreEqual(1.0, model.PredictEnhancement("Ca", 5));

			// A rejected measurement leaves the model as it was.
			Assert.IsFalse(model.AddEnhancementMeasurement(9, "Li", -1));
			Assert.AreEqual(2.5 / 1.3, model.PredictEnhancement(new EieModel.InterferentConc("Na", 3)), 1e-9);
		}
	}
}
