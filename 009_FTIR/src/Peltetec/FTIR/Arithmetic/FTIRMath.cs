/*
 * Computes figures of merit for arrays of FTIR data: an interferogram voltage, noise as
 * peak-to-peak and standard deviation about a fitted parabola, ratios between spectrum points, and
 * a drift value read from a local straight-line fit. The spectrum methods map a wavenumber to an
 * array index by rounding (wavenumber - startwavenumber) / step. NUnit fixtures in the same
 * namespace build arrays with known shapes and check the results against hand-computed values.
 */
using System;

using Peltetec.Arithmetic;
using NUnit.Framework;

namespace Peltetec.FTIR.Arithmetic
{
    public class FTIRMath
    { 
        private static double[] GetDifferencesToLineOfBestFit(double[] myArray)
        {
            LinearFit myFit = new LinearFit(1, true);
            for (int n = myArray.GetLowerBound(0); n <= myArray.GetUpperBound(0); n ++)
            	myFit.AddPoint(myArray[n], (double)n);
            myFit.CalculateFit();
            double[] diff = new double[myArray.Length];
            for (int n = myArray.GetLowerBound(0); n <= myArray.GetUpperBound(0); n ++)
            	diff[n] = myArray[n] - myFit.Evaluate((double)n);
			return diff;
        }
        
        /// <summary>
        /// Fits the array values against the index n with regressors n and n², then returns each
        /// value minus the fitted parabola at its index, which removes any quadratic trend before
        /// noise is measured.
        /// </summary>
        private static double[] GetDifferencesToParabolaOfBestFit(double[] myArray)
        {
            LinearFit myFit = new LinearFit(2, true);
            for (int n = myArray.GetLowerBound(0); n <= myArray.GetUpperBound(0); n ++)
            	myFit.AddPoint(myArray[n], (double)n, (double)n * (double)n);
            myFit.CalculateFit();
            double[] diff = new double[myArray.Length];
            for (int n = myArray.GetLowerBound(0); n <= myArray.GetUpperBound(0); n ++)
            	diff[n] = myArray[n] - myFit.Evaluate((double)n, ((double)n * (double)n));
			return diff;
        }
        
        /// <summary>
        /// Returns the smallest value in the array.
        /// </summary>
        public static double IgramVoltage(double[] myArray)
        {
            return Arrays.MinInArray<double >(myArray);
        }                

        /// <summary>
        /// Returns 100 divided by PeakToPeak, so a peak-to-peak of 20 gives 5.
        /// </summary>
        public static double PeakToPeakPercent(double[] myArray)
        {
            return 100 / PeakToPeak(myArray);
        }

        /// <summary>
        /// Spread of the residuals about the parabola of best fit, as their maximum minus their
        /// minimum.
        /// </summary>
        public static double PeakToPeak(double[] myArray)
        {
            double[] diff = GetDifferencesToParabolaOfBestFit(myArray);
            return Arrays.MaxInArray<double>(diff) - Arrays.MinInArray<double>(diff);
        }
        
        public static double RMSPercent(double[] myArray)
        {
            return 100 / RMS(myArray);
        }

        /// <summary>
        /// Standard deviation of the same parabola residuals that PeakToPeak uses.
        /// </summary>
        public static double RMS(double[] myArray)
        {
            double[] diff = GetDifferencesToParabolaOfBestFit(myArray);
			Statistical stat = new Statistical(diff);
            return stat.StandardDeviation;
        }

        /// <summary>
        /// Value at numeratorWavenumber divided by the array maximum. For example, start 100, step
        /// 50 and wavenumber 150 read index round(50 / 50) = 1.
        /// </summary>
        public static double RatioPointToMaxInSpectrum(double[] myArray, double startwavenumber, double step, double numeratorWavenumber)
        {
            if (startwavenumber + step * myArray.GetLength(0) < numeratorWavenumber)
                throw new Exception("Single beam shape spectrum out of range.");

            if (startwavenumber > numeratorWavenumber)
                throw new Exception(global::FTIR.Arithmetic.Properties.Resources.SingleBeamShapeFailed);

            int point = (int)Math.Round((numeratorWavenumber - startwavenumber) / step);
            return myArray[point] / Arrays.MaxInArray<double>(myArray);
        }

        /// <summary>
        /// With start 100 and step 50, wavenumbers 4000 and 2000 map to indices round(3900 / 50) =
        /// 78 and round(1900 / 50) = 38, and the value at 78 is divided by the value at 38.
        /// </summary>
        public static double RatioTwoPointsInSpectrum(double[] myArray, double startwavenumber, double step, double numeratorWavenumber, double denominatorWavenumber)
        {
            if (startwavenumber + step * myArray.GetLength(0) < Math.Max(numeratorWavenumber, denominatorWavenumber))
                throw new Exception("Single beam shape spectrum out of range.");

            if (startwavenumber > Math.Min(numeratorWavenumber, denominatorWavenumber))
                throw new Exception(global::FTIR.Arithmetic.Properties.Resources.SingleBeamShapeFailed);

            int point1 = (int)Math.Round((numeratorWavenumber - startwavenumber) / step);
            int point2 = (int)Math.Round((denominatorWavenumber - startwavenumber) / step);
            return myArray[point1] / myArray[point2];
        }

        /// <summary>
        /// Fits a straight line to the wingPoints samples on each side of atWavenumber's index,
        /// plus that index itself, and returns the line's value at that index. The guard throws
        /// unless the whole window lies strictly inside the spectrum's wavenumber span.
        /// </summary>
        public static double Drift(double[] myArray, double startwavenumber, double step, double atWavenumber, int wingPoints)
        {
            if (startwavenumber >= atWavenumber - wingPoints * step || atWavenumber + wingPoints * step >= startwavenumber + step * myArray.GetLength(0))
                throw new Exception(global::FTIR.Arithmetic.Properties.Resources.DriftFailed);
            
            // With start 100, step 10, atWavenumber 200 and wingPoints 3, this gives index 10 and
            // a window from 7 to 13.
            int numPoints = (int)Math.Round((atWavenumber - startwavenumber) / step);
            int left = numPoints - wingPoints;
            int right = numPoints + wingPoints;

            LinearFit myFit = new LinearFit(1, true);
            for (int n = left; n <= right; n ++)
            	myFit.AddPoint(myArray[n], (double)n);
            myFit.CalculateFit();
            return myFit.Evaluate((double)numPoints);
        }

        public static double Resolution(double[] myArray, double startwavenumber, double step) 
        {
			return 0;
        }

    }

    [TestFixture]
    public class TestFTIRMath
    {
        /// <summary>
        /// Fills index i with -2x² + 5000x + 30000000, where x = 50i + 100, so the index matches
        /// wavenumber x for start 100 and step 50. The parabola peaks at x = 1250 (index 23) with
        /// value 33125000.
        /// </summary>
        static void GenerateTestArray(ref double[] myArray)
        {
            for (int i = myArray.GetLowerBound(0); i <= myArray.GetUpperBound(0); i ++)
            {
                int x = i * 50 + 100;
                myArray[i] = -2 * x * x + 5000 * x + 30000000;
            }
        }
        
        [Test]
        public void TestPeakToPeak()
        {
            double [] testpeaks = new double[10];
            CalcswithnoResprotypesTest.GenPeakandTrough( ref testpeaks );

            Assert.AreEqual(Math.Round(FTIRMath.PeakToPeak(testpeaks)), CalcswithnoResprotypesTest.PEAK_TO_PEAK);
            Assert.AreEqual(Math.Round(FTIRMath.PeakToPeakPercent(testpeaks)), 5d);
            Assert.AreEqual(Math.Round(FTIRMath.RMSPercent(testpeaks)), Math.Round( 100/FTIRMath.RMS(testpeaks)));
        }

        [Test]
        public void SingleBeamShapeTest()
        {
            double[] myArray = new double[100];
            GenerateTestArray(ref myArray);

            // At 4000 the value is 18000000 and at 2000 it is 32000000, giving 0.5625. At 1000 it
            // is 33000000, so fff is 32 / 33.
            double eee = FTIRMath.RatioTwoPointsInSpectrum(myArray, 100, 50, 4000, 2000);
            double fff = FTIRMath.RatioTwoPointsInSpectrum(myArray, 100, 50, 2000, 1000);
            // Index 1 (x = 150) holds 30705000, and 30705000 / 33125000 gives the expected
            // 0.92694...
            double gg = FTIRMath.RatioPointToMaxInSpectrum(myArray, 100, 50, 150);
            Assert.IsTrue(DoubleComparer.AreEqual(eee, 0.5625));
            Assert.IsTrue(DoubleComparer.AreEqual(fff, 0.9696969696969697));
            Assert.IsTrue(DoubleComparer.AreEqual(gg, 0.9269433962264151));
        }

        [Test]
        public void SingleBeamShapeTest150NotThereFailure()
        {
            double[] myArray = new double[100];
            // Start 200 lies above 150, so the lower-bound check throws.
            Assert.Throws<Exception>(() => FTIRMath.RatioPointToMaxInSpectrum(myArray, 200, 50, 150));
        }

        [Test]
        public void SingleBeamShapeTest4000NotThereFailure()
        {
            double[] myArray = new double[10];
            // Ten points from 100 in steps of 50 reach only 600, so 4000 is out of range.
            Assert.Throws<Exception>(() => FTIRMath.RatioTwoPointsInSpectrum(myArray, 100, 50, 4000, 2000));
        }
    }

    [TestFixture]
    public class TestDrift
    {
        /// <summary>
        /// Sets index i to 300 - 10i, a straight line with slope -10 per index.
        /// </summary>
        static void GenerateTestArray(ref double[] myArray)
        {
            for (int i = myArray.GetLowerBound(0); i <= myArray.GetUpperBound(0); i ++)
            {
                // negative gradient
                myArray[i] = -1 * (i * 10 + 100) + 400;
            }
        }
        
        [Test]
        public void TestDriftValue()
        {
            double[] myArray = new double[21];
            GenerateTestArray(ref myArray);
			
            // Index 10 with 3 wing points fits a line over indices 7 to 13. Because the data is
            // already linear, the result is about 300 - 100 = 200.
            double f = FTIRMath.Drift(myArray, 100, 10, 200, 3);
            double f1 = 199.99999999999966;
			Assert.IsTrue(DoubleComparer.AreEqual(f, f1));  
        }
        
        [Test]
        public void DriftLeftWingNotCateredFor()
        {
            double[] myArray = new double[11];
            // The left edge 200 - 3 * 10 = 170 is not above the start of 200, so the call throws.
            Assert.Throws<Exception>(() => FTIRMath.Drift(myArray, 200, 10, 200, 3));
        }

        [Test]
        public void DriftRightWingNotCateredFor()
        {
            double[] myArray = new double[11];
            // The right edge 230 is not below the end of 100 + 10 * 11 = 210, so the call throws.
            Assert.Throws<Exception>(() => FTIRMath.Drift(myArray, 100, 10, 200, 3));
        }
    }
    
    class CalcswithnoResprotypesTest
    {
        private const double MAX_PEAK = 10;
        private const double MIN_PEAK = -10;
        public const double PEAK_TO_PEAK = 20;
        
        /// <summary>
        /// Uses the midpoint (upper - lower) / 2 of the array, which is 4 for ten elements. It
        /// writes +10 at that index and -10 just after it, so this adjacent peak and trough give a
        /// spread of 20.
        /// </summary>
        public static void GenPeakandTrough (ref double[] testpeaks)
        {
            int PEAKLIMIT = (testpeaks.GetUpperBound(0) - testpeaks.GetLowerBound(0)) / 2;
            for (int i = 0 ; i < testpeaks.GetUpperBound(0) ; i++)
            {
                testpeaks[i]=0;
            }
            testpeaks[PEAKLIMIT] = MAX_PEAK;
            testpeaks[PEAKLIMIT + 1] = MIN_PEAK ;
        }
    }
}
