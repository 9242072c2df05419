/*
 * Runs the arithmetic library on small fixed data. It fits an ordinary line and a weighted line
 * through five points, prints their statistics and a floating-point comparison, and measures the
 * width of a peak.
 */
using System;
using Peltetec.Arithmetic;

namespace LibraryExamples
{
    /// <summary>
    /// 032: a least-squares line, a weighted one, statistics and the full width at half height of
    /// a small made-up peak.
    /// </summary>
    static class ArithmeticExample
    {
        public static void Run(string[] args)
        {
            double[] ys = { 1.1, 2.9, 5.2, 6.8, 12.0 };
            // The last point, 12.0, lies well above the trend of the others, so its weight of 0.01
            // lets the weighted line follow the first four points.
            double[] weights = { 1, 1, 1, 1, 0.01 };
            // One variable with an offset, giving y = c x + intercept.
            LinearFit fit = new LinearFit(1, true);
            LinearFit weighted = new WeightedLinearFit(1, true);
            for (int x = 0; x < ys.Length; x++)
            {
                // The plain fit uses the scalar overload; the weighted fit needs the array form to
                // pass a weight.
                fit.AddPoint(ys[x], x);
                weighted.AddPoint(ys[x], new double[] { x }, weights[x]);
            }
            fit.CalculateFit();
            weighted.CalculateFit();
            Console.WriteLine("Fit:            y = {0:G4} x + {1:G4}", fit.GetCoefficient(0), fit.GetIntercept());
            Console.WriteLine("Weighted fit:   y = {0:G4} x + {1:G4} (last point weighs 0.01)", weighted.GetCoefficient(0), weighted.GetIntercept());
            Statistical stat = new Statistical(ys);
            Console.WriteLine("Mean {0:G4}, SD {1:G4}, min {2}, max {3}", stat.Average, stat.StandardDeviation, ys.MinInArray(), ys.MaxInArray());
            Console.WriteLine("0.1 + 0.2 equals 0.3 within 3 steps: " + DoubleComparer.AreEqual(0.1 + 0.2, 0.3));
            double[] peak = { 0, 1, 3, 7, 9, 10, 8, 5, 2, 1, 0 };
            Console.WriteLine("Full width at half height of {0}: {1} points",
                string.Join(" ", peak), Geometric.FullWidthHalfHeight(peak, 0, 0, 5, 10));
        }
    }
}
