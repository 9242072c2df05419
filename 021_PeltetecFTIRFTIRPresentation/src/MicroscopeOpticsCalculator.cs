using System;
using System.Globalization;

namespace Peltetec.FTIR.FTIRPresentation
{
    /// <summary>
    /// The microscope's sizes at the sample. The IR pixel is ReferenceIrPixelMicrons through the
    /// reference objective (15x), smaller in proportion to a stronger objective, by the high
    /// magnification factor, and by the ATR crystal's refractive index. The IR field of view is
    /// the FPA's pixel count times that pixel. A camera's CameraData size is its field of view
    /// through the reference objective.
    /// </summary>
    public static class MicroscopeOpticsCalculator
    {
        public const double ReferenceIrPixelMicrons = 5.5;
        public const double ReferenceObjective = 15.0;
        public const double HighMagnificationFactor = 5.0;
        public const double AtrRefractiveIndex = 4.0;

        public static string CalculateIRFieldOfView(string fpaX, HighMagMode highMag, bool atr, string objective)
        {
            double pixels = FpaPixels(fpaX);
            return Format(pixels * IrPixelSize(highMag, atr, objective));
        }

        public static string CalculateIRPixelSize(HighMagMode highMag, bool atr, string objective)
        {
            return Format(IrPixelSize(highMag, atr, objective));
        }

        public static string CalculateVisPixelSize(CameraData camera, string objective)
        {
            if (camera == null || camera.CamResolution.Width <= 0)
                throw new MicroscopeOpticsCalculatorException("No camera resolution to calculate the visible pixel size from.");
            double micronsPerPixel = (double)camera.CamSize.Width / camera.CamResolution.Width;
            return Format(micronsPerPixel * ReferenceObjective / Magnification(objective));
        }

        private static double IrPixelSize(HighMagMode highMag, bool atr, string objective)
        {
            if (highMag == HighMagMode.Unknown)
                throw new MicroscopeOpticsCalculatorException("The high magnification setting is not known.");
            double size = ReferenceIrPixelMicrons * ReferenceObjective / Magnification(objective);
            if (highMag == HighMagMode.HighMagOn)
                size /= HighMagnificationFactor;
            if (atr)
                size /= AtrRefractiveIndex;
            return size;
        }

        /// <summary>"15x" gives 15.</summary>
        private static double Magnification(string objective)
        {
            double mag;
            string text = (objective ?? "").Trim().TrimEnd('x', 'X');
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out mag) || mag <= 0)
                throw new MicroscopeOpticsCalculatorException("Unknown objective: '" + objective + "'");
            return mag;
        }

        /// <summary>"128" or "128x128" gives 128.</summary>
        private static double FpaPixels(string fpaX)
        {
            int pixels;
            string text = (fpaX ?? "").Split('x', 'X')[0].Trim();
            if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out pixels) || pixels <= 0)
                throw new MicroscopeOpticsCalculatorException("Unknown FPA size: '" + fpaX + "'");
            return pixels;
        }

        private static string Format(double value)
        {
            return value.ToString("0.##", CultureInfo.CurrentCulture);
        }
    }
}
