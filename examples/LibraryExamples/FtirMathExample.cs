/*
 * Builds an 80-point synthetic spectrum and prints noise, minimum, ratio and drift figures
 * computed from it by FTIRMath.
 */
using System;
using Peltetec.FTIR.Arithmetic;

namespace LibraryExamples
{
    /// <summary>
    /// 009: noise, single-beam shape and drift of a made-up spectrum from 400 to 4350 cm-1 in
    /// 50 cm-1 steps: a smooth hump with a small alternating ripple.
    /// </summary>
    static class FtirMathExample
    {
        public static void Run(string[] args)
        {
            const double start = 400, step = 50;
            // With 80 points the last index, 79, lands at 400 + 50 × 79 = 4350 cm-1.
            double[] spectrum = new double[80];
            for (int i = 0; i < spectrum.Length; i++)
            {
                double wavenumber = start + step * i;
                // This is a parabola that peaks at 1 at 2000 cm-1 (index 32, even, so 1.002). At
                // index 0 (400 cm-1) it gives 1 − (−1600 / 2500)² = 0.5904, plus 0.002 = 0.5924.
                // The ripple's sign flips on every point.
                spectrum[i] = 1 - Math.Pow((wavenumber - 2000) / 2500, 2) + (i % 2 == 0 ? 0.002 : -0.002);
            }
            Console.WriteLine("Peak to peak noise:      {0:G4} (100 / it: {1:G4})", FTIRMath.PeakToPeak(spectrum), FTIRMath.PeakToPeakPercent(spectrum));
            Console.WriteLine("RMS noise:               {0:G4} (100 / it: {1:G4})", FTIRMath.RMS(spectrum), FTIRMath.RMSPercent(spectrum));
            Console.WriteLine("Lowest value (igram):    {0:G4}", FTIRMath.IgramVoltage(spectrum));
            // Each call that takes wavenumbers also gets the start and step used to build the
            // array.
            Console.WriteLine("4000 / 2000 cm-1:        {0:G4}", FTIRMath.RatioTwoPointsInSpectrum(spectrum, start, step, 4000, 2000));
            Console.WriteLine("1000 cm-1 / maximum:     {0:G4}", FTIRMath.RatioPointToMaxInSpectrum(spectrum, start, step, 1000));
            Console.WriteLine("Line at 3000 cm-1 (+-3): {0:G4}", FTIRMath.Drift(spectrum, start, step, 3000, 3));
        }
    }
}
