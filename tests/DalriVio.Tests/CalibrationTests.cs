/*
 * Checks calibration fits that turn standards' concentrations and intensities into coefficients,
 * an equation string and conversions in both directions. It also checks the status each fit
 * reports when it cannot fit, and a resloper that corrects a linear calibration from a blank and
 * one standard. Fitted adds points with zero standard deviation and then calls Fit, so each test
 * only has to choose a curve and exact data.
 */
using System;
using System.Globalization;
using NUnit.Framework;
using DalriVio.CalibrationFits;
using DalriVio.Interfaces;

namespace DalriVio.Tests
{
	[TestFixture]
	public class CalibrationTests
	{
		/// <summary>
		/// Equation strings are compared in the invariant culture, so the decimal separator does
		/// not depend on the machine.
		/// </summary>
		static readonly IFormatProvider Invariant = CultureInfo.InvariantCulture;

		static T Fitted<T>(T fit, double[] concentrations, Func<double, double> intensity) where T : ICalibrationFunctionFit
		{
			foreach (var c in concentrations)
				fit.AddCalibrationPoint(c, intensity(c), 0);
			fit.Fit();
			return fit;
		}

		[Test]
		public void LinearFitsGiveEquationAndConvert()
		{
			// Points 1, 2 and 4 on 5c - 2 give slope 5 and offset -2. Intensity 23 converts to 5,
			// concentration 3 converts to 13, and the top standard, 4, gives the maximum fitted
			// intensity of 18.
			var linear = Fitted(new SimpleLinearFit(), new double[] { 1, 2, 4 }, c => 5 * c - 2);
			Assert.AreEqual(CalibrationFunctionStatus.Successful, linear.Status);
			var k = linear.GetCoefficients();
			Assert.AreEqual(5.0, k[1], 1e-9);
			// A negative offset is printed as a minus sign followed by its size.
			Assert.AreEqual(string.Format(Invariant, "Intensity = {0} * Concentration - {1}", k[1], -k[0]), linear.GetEquationString(Invariant));
			Assert.AreEqual(5.0, linear.ConvertToConcentration(23), 1e-9);
			Assert.AreEqual(13.0, linear.ConvertToIntensity(3), 1e-9);
			Assert.AreEqual(18.0, linear.MaxFittedIntensity, 1e-9);

			// Through the blank: the offset is the blank itself, the slope fits (1, 6) and (2, 9).
			var thruBlank = new LinearFitThruBlank();
			thruBlank.AddBlankPoint(10, 0);
			thruBlank.AddCalibrationPoint(1, 16, 0);
			thruBlank.AddCalibrationPoint(2, 19, 0);
			thruBlank.Fit();
			Assert.AreEqual(10.0, thruBlank.GetCoefficients()[0]);
			// With the offset fixed at the blank, least squares through the origin gives (1×6 +
			// 2×9)/(1² + 2²) = 24/5 = 4.8.
			Assert.AreEqual(4.8, thruBlank.GetCoefficients()[1], 1e-9);
		}

		[Test]
		public void QuadraticFitExtrapolatesLinearly()
		{
			// Exact points on 1 + 2c + 0.5c² at concentrations 0 to 4.
			var quadratic = Fitted(new QuadraticFit(), new double[] { 0, 1, 2, 3, 4 }, c => 1 + 2 * c + 0.5 * c * c);
			var k = quadratic.GetCoefficients();
			Assert.AreEqual(0.5, k[2], 1e-9);
			Assert.AreEqual(string.Format(Invariant, "Intensity = {0} + {1} * Concentration + {2} * Concentration²", k[0], k[1], k[2]),
				quadratic.GetEquationString(Invariant));
			Assert.AreEqual(2.5, quadratic.ConvertToConcentration(quadratic.ConvertToIntensity(2.5)), 1e-9);
			// Beyond the top standard (17 at 4) the curve continues with the slope there, 6.
			Assert.AreEqual(23.0, quadratic.ConvertToIntensity(5), 1e-9);
			// The inverse uses the same straight continuation, so 23 maps back to 5.
			Assert.AreEqual(5.0, quadratic.ConvertToConcentration(23), 1e-9);
		}

		[Test]
		public void RationalFitsRecoverCurve()
		{
			var concentrations = new double[] { 0, 1, 2, 4, 8 };
			// Coefficients appear in the order numerator constant 1, numerator slope 2,
			// denominator slope 0.1, matching the equation string checked below.
			Func<double, double> curve = c => (1 + 2 * c) / (1 + 0.1 * c);
			// Both variants must recover the same coefficients; the standard at 0 lies on the
			// curve at intensity 1.
			foreach (var fit in new ICalibrationFunctionFit[] { new RationalFit(), new RationalFitThruBlank() })
			{
				Fitted(fit, concentrations, curve);
				Assert.AreEqual(CalibrationFunctionStatus.Successful, fit.Status, fit.GetType().Name);
				var k = fit.GetCoefficients();
				Assert.AreEqual(1, k[0], 1e-9);
				Assert.AreEqual(2, k[1], 1e-9);
				Assert.AreEqual(0.1, k[2], 1e-9);
				Assert.AreEqual(3.0, fit.ConvertToConcentration(curve(3)), 1e-9);
			}
			// A constant of -1 makes the equation print a minus sign, as in the linear case.
			var rational = Fitted(new RationalFit(), concentrations, c => (2 * c - 1) / (1 + 0.1 * c));
			var r = rational.GetCoefficients();
			Assert.AreEqual(-1, r[0], 1e-9);
			Assert.AreEqual(string.Format(Invariant, "Intensity = ({0} * Concentration - {1}) / (1 + {2} * Concentration)", r[1], -r[0], r[2]),
				rational.GetEquationString(Invariant));
		}

		[Test]
		public void WeightedFitFavoursPreciseStandards()
		{
			// Three precise standards on 1 + 2c, one imprecise standard far off the line.
			double[] c = { 1, 2, 3, 4 }, y = { 3, 5, 7, 20 }, sd = { 0.01, 0.01, 0.01, 10 };
			ICalibrationFunctionFit weighted = new WeightedLinearFit(), plain = new SimpleLinearFit();
			for (int i = 0; i < c.Length; i++)
			{
				weighted.AddCalibrationPoint(c[i], y[i], sd[i]);
				plain.AddCalibrationPoint(c[i], y[i], sd[i]);
			}
			weighted.Fit();
			plain.Fit();
			Assert.AreEqual(2.0, weighted.GetCoefficients()[1], 0.05);
			// Unweighted, the mean c is 2.5 and the mean y is 8.75, Sxy is 26.5 and Sxx is 5, so
			// the slope is 5.3.
			Assert.AreEqual(5.3, plain.GetCoefficients()[1], 1e-9);
		}

		[Test]
		public void StandardAdditionsUseZeroAdditionAndBlank()
		{
			var fit = new StandardAdditionsFit();
			// The blank intensity of 5 is given before the additions are fitted.
			fit.AddBlankPoint(5, 0);
			Fitted(fit, new double[] { 0, 1, 2, 3 }, c => 50 + 10 * c);
			var k = fit.GetCoefficients();
			Assert.AreEqual(5.0, k[0]);
			Assert.AreEqual(string.Format(Invariant, "Intensity = {0} * Concentration + 5", k[1]), fit.GetEquationString(Invariant));
			// Intensity 50 minus the blank 5, divided by slope 10, gives 4.5.
			Assert.AreEqual(4.5, fit.ConvertToConcentration(50), 1e-9);
		}

		[Test]
		public void FitsReportWhyTheyFailed()
		{
			// One point is too few for a line; the failed fit throws on conversion and its
			// equation reads Uncalibrated.
			var one = Fitted(new SimpleLinearFit(), new double[] { 1 }, c => c);
			Assert.AreEqual(CalibrationFunctionStatus.NotEnoughPoints, one.Status);
			Assert.Throws<ResearchInvalidOperationException>(() => one.ConvertToConcentration(1));
			Assert.AreEqual("Uncalibrated", one.GetEquationString(Invariant));
			// Only blanks: nothing to fit a slope to.
			Assert.AreEqual(CalibrationFunctionStatus.NotEnoughDifferentConcentrations,
				Fitted(new SimpleLinearFit(), new double[] { 0, 0, 0 }, c => 1).Status);
			// Intensity that falls as concentration rises, 10 - c, is rejected.
			Assert.AreEqual(CalibrationFunctionStatus.NonPositiveSlope,
				Fitted(new SimpleLinearFit(), new double[] { 1, 2, 3 }, c => 10 - c).Status);
			// A parabola turning back inside the standards.
			Assert.AreEqual(CalibrationFunctionStatus.CurveTypeUnsuitable,
				Fitted(new QuadraticFit(), new double[] { 0, 1, 2, 3, 4 }, c => 8 * c - c * c).Status);
			// With no blank added, three additions are reported as not enough points.
			Assert.AreEqual(CalibrationFunctionStatus.NotEnoughPoints,
				Fitted(new StandardAdditionsFit(), new double[] { 1, 2, 3 }, c => c).Status);
		}

		[Test]
		public void ResloperCorrectsOffsetAndSlope()
		{
			// The original calibration is 10 + 5c.
			var original = Fitted(new SimpleLinearFit(), new double[] { 0, 1, 2, 4 }, c => 10 + 5 * c);
			var resloper = new CalibrationResloper();
			resloper.AddReslopeBlankPoint(12);
			resloper.AddReslopeCalibrationPoint(2, 22.4);
			// Correction 2 + 0.2c is 2.4 at c = 2 on a rise of 10: 24 %.
			resloper.FitReslope(original, 30);
			Assert.AreEqual(ReslopeStatus.Successful, resloper.Status);
			Assert.AreEqual(24.0, resloper.PercentSlopeDifference, 1e-9);
			// The resloped intensity adds 2 + 0.2c to the reading, so 20 at 2 becomes 22.4 and 29
			// at 4 becomes 31.8.
			Assert.AreEqual(22.4, resloper.GetReslopedIntensity(2, 20), 1e-9);
			Assert.AreEqual(31.8, resloper.GetReslopedIntensity(4, 29), 1e-9);

			// A limit of 20 is below the 24 % difference, so the same data now fail where a limit
			// of 30 passed.
			resloper.FitReslope(original, 20);
			Assert.AreEqual(ReslopeStatus.ReslopeSlopeTooDifferent, resloper.Status);
			// An unfitted calibration is reported as not provided, and after that the resloper
			// throws instead of converting.
			resloper.FitReslope(new SimpleLinearFit(), 30);
			Assert.AreEqual(ReslopeStatus.CalibrationNotProvided, resloper.Status);
			Assert.Throws<ResearchInvalidOperationException>(() => resloper.GetReslopedIntensity(2, 20));
		}
	}
}
