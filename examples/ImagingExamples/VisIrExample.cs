using System;
using System.Globalization;
using System.IO;
using Agilent.Ftir.Imaging.CommonInfrastructure;
using VisIrCalibration;

namespace ImagingExamples
{
    /// <summary>
    /// 035 over 015: ImagingExamples visir [irBitmap visibleBitmap ratioH ratioV] registers the IR
    /// image onto the visible one; without arguments it makes a 640 x 480 visible image and a
    /// 64 x 48 IR image of its area from (100, 80), four visible pixels an IR pixel.
    /// </summary>
    static class VisIrExample
    {
        public static void Run(string[] args)
        {
            string ir = args.Length >= 2 ? Path.GetFullPath(args[0]) : Images.Save("ir.bmp", 64, 48, 100, 80, 4, 1);
            string visible = args.Length >= 2 ? Path.GetFullPath(args[1]) : Images.Save("visible.bmp", 640, 480, 0, 0, 1, 1);
            double ratioH = args.Length >= 4 ? double.Parse(args[2], CultureInfo.InvariantCulture) : 4;
            double ratioV = args.Length >= 4 ? double.Parse(args[3], CultureInfo.InvariantCulture) : 4;
            // The calibrator writes its debug images and PVWLog.txt to the working folder.
            Environment.CurrentDirectory = Images.Folder;

            IVisIrCalibation calibration = new VisIrCalibrationWrapper();
            bool passed = calibration.CalculateVisIrCalibration(Images.IntensityData(ir), Images.IntensityData(visible), ratioH, ratioV);
            double originX, originY, angle, lengthX, lengthY;
            calibration.ReadCalOffsets(out originX, out originY, out angle);
            calibration.ReadCalScales(out lengthX, out lengthY);
            Console.WriteLine("IR image {0} on visible image {1}", ir, visible);
            Console.WriteLine("Origin X {0:F2} Y {1:F2}, rotation {2:F3} degrees", originX, originY, angle);
            Console.WriteLine("Length X {0:F2} Y {1:F2} visible pixels", lengthX, lengthY);
            Console.WriteLine("Match metric {0:F4} against correlation limit {1}: {2}", calibration.ImageMatchMetric,
                calibration.CorrelationLimit, passed ? "pass" : "fail");
            Console.WriteLine("Debug images and PVWLog.txt in " + Images.Folder);
        }
    }
}
