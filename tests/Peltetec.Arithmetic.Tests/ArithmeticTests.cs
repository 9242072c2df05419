/*
 * Checks the numeric helpers. These are a least-squares fit with intercept and its weighted form,
 * including collinear input and too few points, then mean and deviations of an array, a comparison
 * of doubles by representable steps, and the full width at half height of a peak found by linear
 * interpolation.
 */
using System.Collections;
using NUnit.Framework;

namespace Peltetec.Arithmetic.Tests
{
	[TestFixture]
	public class ArithmeticTests
	{
		[Test]
		public void LinearFitRecoversParabola()
		{
			var fit = new LinearFit(2, true);
			// Six exact points of y = 1 + 2x + 3x² are used, with x and x² as the two variables,
			// so the fit is exact. At x = 10 it gives 1 + 20 + 300 = 321.
			for (int x = -2; x <= 3; x++)
				fit.AddPoint(1 + 2 * x + 3 * x * x, x, x * x);
			Assert.IsTrue(fit.CalculateFit());
			Assert.AreEqual(2.0, fit.GetCoefficient(0), 1e-9);
			Assert.AreEqual(3.0, fit.GetCoefficient(1), 1e-9);
			Assert.AreEqual(1.0, fit.GetIntercept(), 1e-9);
			Assert.AreEqual(1 + 2 * 10 + 3 * 100, fit.Evaluate(10, 100), 1e-7);
		}

		[Test]
		public void WeightedFitIsPulledByHeavyPoint()
		{
			// Three points on y = x and one at (3, 0): the weighted fit passes near the heavy point.
			LinearFit plain = new LinearFit(1, true), weighted = new WeightedLinearFit(1, true);
			// For the unweighted fit, the means are 1.5 and 0.75, Sxy = 0.5 and Sxx = 5. That
			// gives a slope of 0.1 and an intercept of 0.6, so the fit is 0.9 at x = 3.
			double[] ys = { 0, 1, 2, 0 }, weights = { 1, 1, 1, 1e6 };
			for (int i = 0; i < ys.Length; i++)
			{
				plain.AddPoint(ys[i], i);
				weighted.AddPoint(ys[i], new double[] { i }, weights[i]);
			}
			Assert.IsTrue(plain.CalculateFit() && weighted.CalculateFit());
			Assert.AreEqual(0.0, weighted.Evaluate(3), 1e-3);
			Assert.AreEqual(0.9, plain.Evaluate(3), 1e-9);
		}

		[Test]
		public void LinearFitWithCollinearVariablesStaysFinite()
		{
			// The second variable is half the first, so only their combination is determined.
			var fit = new LinearFit(2, true);
			// Along these points x2 = x1 / 2 and y = 1 + 3·x1. At (0.5, 0.25) any split of the
			// coefficients with a + b/2 = 3 gives 2.5.
			for (int k = 0; k < 5; k++)
				fit.AddPoint(1 + 0.3 * k, 0.1 * k, 0.05 * k);
			Assert.IsTrue(fit.CalculateFit());
			Assert.AreEqual(2.5, fit.Evaluate(0.5, 0.25), 1e-9);
		}

		[Test]
		public void FitWithTooFewPointsFails()
		{
			var tooFew = new LinearFit(1, true);
			// One point cannot fix both a slope and an intercept, and after the failed fit
			// Evaluate returns 0.
			tooFew.AddPoint(1, 1.0);
			Assert.IsFalse(tooFew.CalculateFit());
			Assert.AreEqual(0.0, tooFew.Evaluate(5));
		}

		[Test]
		public void StatisticsOfArray()
		{
			// The mean is 50/10 = 5 and the squared deviations sum to 64. That gives a sample
			// deviation of sqrt(64/9) = 8/3 and a population deviation of sqrt(6.4).
			double[] data = { 2, 4, 4, 4, 5, 5, 7, 9, 1, 9 };
			var stat = new Statistical(data);
			Assert.AreEqual(5.0, stat.Average, 1e-12);
			Assert.AreEqual(8.0 / 3, stat.StandardDeviation, 1e-12);
			Assert.AreEqual(5.0, Arrays.Mean(data), 1e-12);
			Assert.AreEqual(System.Math.Sqrt(6.4), Arrays.Stdevp(data), 1e-12);
			Assert.AreEqual(1.0, data.MinInArray());
			Assert.AreEqual(9.0, data.MaxInArray());
			// The value 9 occurs at indexes 7 and 9, and the first index is returned.
			Assert.AreEqual(7, Arrays.IndexOfMax(data));
		}

		[Test]
		public void DoubleComparerCountsRepresentableSteps()
		{
			// 0.1 + 0.2 is one representable step away from 0.3, so it counts as equal, and so do
			// both signs of zero.
			Assert.IsTrue(DoubleComparer.AreEqual(0.1 + 0.2, 0.3));
			Assert.IsTrue(DoubleComparer.AreEqual(0.0, -0.0));
			// 1e-12 above 1.0 is about 4500 steps, far beyond the default tolerance.
			Assert.AreEqual(-1, DoubleComparer.Compare(1.0, 1.0 + 1e-12));
			Assert.AreEqual(1, DoubleComparer.Compare(-1.0, -2.0));
			long difference;
			// For a positive double, adding 4 to its bit pattern gives the value four
			// representable steps higher.
			double fourStepsUp = System.BitConverter.Int64BitsToDouble(System.BitConverter.DoubleToInt64Bits(1.0) + 4);
			// With a tolerance of 3, four steps count as unequal, and the difference comes back
			// signed as -4.
			Assert.AreEqual(-1, DoubleComparer.Compare(1.0, fourStepsUp, 3, out difference));
			Assert.AreEqual(-4, difference);
			Assert.AreEqual(0, ((IComparer)new DoubleComparer()).Compare(1.0, fourStepsUp));
			// The IComparer form places null before any number.
			Assert.AreEqual(-1, ((IComparer)new DoubleComparer()).Compare(null, 1.0));
		}

		[Test]
		public void FullWidthHalfHeightInterpolatesBothEdges()
		{
			double[] peak = { 0, 1, 3, 7, 9, 10, 8, 5, 2, 1, 0 };
			// Half height 5: rising edge at 2 + 2/4, falling edge at 7.
			Assert.AreEqual(4.5, Geometric.FullWidthHalfHeight(peak, 0, 0, 5, 10), 1e-12);
			// Above a baseline of 2 the half height is 6: 2.75 and 6 + 2/3.
			Assert.AreEqual(6 + 2.0 / 3 - 2.75, Geometric.FullWidthHalfHeight(peak, 0, 2, 5, 10), 1e-12);
			int left, right;
			// Each edge is reported as the lower index of the pair that brackets the level 5. That
			// is 2–3 (3 to 7) on the rising side and 6–7 (8 to 5) on the falling side.
			Geometric.TransectionXValues(peak, 5, 5, 10, 0, 10, out left, out right);
			Assert.AreEqual(2, left);
			Assert.AreEqual(6, right);
		}

		[Test]
		public void FullWidthHalfHeightWithoutFallingEdgeThrows()
		{
			// The values never fall back below half height after the maximum, so there is no
			// falling edge to find.
			double[] rising = { 1, 2, 3, 4, 5 };
			Assert.Throws<HalfHeightException>(() => Geometric.FullWidthHalfHeight(rising, 0, 0, 4, 5));
		}
	}
}
