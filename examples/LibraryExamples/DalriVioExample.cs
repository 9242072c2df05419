/*
 * Runs three DalriVio features on made-up data. It fits a quadratic calibration and inverts it for
 * an intensity of 30, estimates the shift between two Gaussian peaks by correlation and
 * resampling, and fits a Gaussian to the shifted peak with a background.
 */
using System;
using System.Globalization;
using System.Linq;
using DalriVio.CalibrationFits;
using DalriVio.Drift;
using DalriVio.Utilities;

namespace LibraryExamples
{
    /// <summary>
    /// 033: a quadratic calibration, the drift between two shifted peaks and a Gaussian fit (by
    /// downhill simplex) of a made-up peak.
    /// </summary>
    static class DalriVioExample
    {
        public static void Run(string[] args)
        {
            ICalibrationFunctionFit calibration = new QuadraticFit();
            // Intensity rises about 10 per concentration unit but reaches only 85.3 at 10, so the
            // quadratic term has a curve to fit.
            double[] concentrations = { 0, 1, 2, 5, 10 }, intensities = { 0.2, 10.1, 19.5, 46.0, 85.3 };
            for (int i = 0; i < concentrations.Length; i++)
                calibration.AddCalibrationPoint(concentrations[i], intensities[i], 0);
            calibration.Fit();
            Console.WriteLine("Calibration {0}: {1}", calibration.Status, calibration.GetEquationString(CultureInfo.InvariantCulture));
            Console.WriteLine("Intensity 30 is concentration {0:F3}", calibration.ConvertToConcentration(30));

            double[] before = Enumerable.Range(0, 64).Select(i => PeakFunctions.Gaussian(5, 8, 30, i)).ToArray();
            // Built like the first peak with 32.4 in place of 30, so the drift comes from that
            // difference alone.
            double[] after = Enumerable.Range(0, 64).Select(i => PeakFunctions.Gaussian(5, 8, 32.4, i)).ToArray();
            var estimator = new DriftEstimator(new Correlator(new UniformWindowFunction()), new Resampler(new ArrayLagrangeInterpolator(4)));
            Console.WriteLine("Drift between the peaks: {0:F3} points", estimator.EstimateDrift(before, after));

            double position, height, background, fwhm;
            // Each point is raised by 1, so the fitted background should come out near 1.
            new Peak(after.Select(y => y + 1).ToArray(), 1000, 2).GaussianFit(1000, 1126, 40, out position, out height, out background, out fwhm);
            Console.WriteLine("Gaussian fit: position {0:F2}, height {1:F3}, background {2:F3}, FWHM {3:F2}", position, height, background, fwhm);
        }
    }
}
