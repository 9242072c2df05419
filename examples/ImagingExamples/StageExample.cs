using System;
using System.IO;
using Peltetec.FTIR.ApplicationDirectories;
using StageCalibrationWrapper;

namespace ImagingExamples
{
    /// <summary>
    /// 028 over 015: ImagingExamples stage [upperLeft upperRight lowerRight lowerLeft centre] calibrates
    /// the stage from five 640 x 480 bitmaps, logs and reads the alignment, and crops the centre
    /// image into its four quadrants as composite pieces. Without arguments it makes the five views
    /// of a scene with the stage moving 0.9 of half a field to each corner (sizes 1 / 0.9 = 1.111).
    /// </summary>
    static class StageExample
    {
        public static void Run(string[] args)
        {
            string[] views = args.Length >= 5 ? Array.ConvertAll(args, Path.GetFullPath) : new string[5];
            string[] names = { "upperLeft.bmp", "upperRight.bmp", "lowerRight.bmp", "lowerLeft.bmp", "centre.bmp" };
            int[,] steps = { { -1, -1 }, { 1, -1 }, { 1, 1 }, { -1, 1 }, { 0, 0 } };
            for (int i = 0; i < 5 && args.Length < 5; i++)
                views[i] = Images.Save(names[i], 640, 480, 640 + steps[i, 0] * 288, 480 + steps[i, 1] * 216, 1, 8);
            // The calibrator writes its debug images and PVWLog.txt to the working folder.
            Environment.CurrentDirectory = Images.Folder;

            var calibration = new StageCalibration();
            int result;
            calibration.CalibrateVisStage(views[0], views[1], views[2], views[3], views[4], 1, 0, 1, 0, out result);
            double hs, ho, vs, vo;
            calibration.ReadParameters(out hs, out ho, out vs, out vo);
            Console.WriteLine("Result {0}: horizontal size {1:F4} offset {2:F4}, vertical size {3:F4} offset {4:F4}", result, hs, ho, vs, vo);

            Directory.CreateDirectory(DataDirectories.ImagingEnhancementFolder);
            calibration.LogAlignmentValues(hs, ho, vs, vo);
            Console.WriteLine("Logged to " + DataDirectories.ImagingEnhancementFolder + "\\stage.txt");
            for (int where = 0; where < 4; where++)
            {
                string piece = Path.Combine(Images.Folder, "composite" + where + ".bmp");
                Console.WriteLine("Quadrant {0} of the centre: {1} {2}", where, piece, calibration.CropImageAndSaveToFile(views[4], piece, where));
            }
        }
    }
}
