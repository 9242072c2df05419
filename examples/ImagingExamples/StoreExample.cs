/*
 * Builds an optics description and a calibration record from defaults, which up to five numeric
 * arguments override. It writes both through CalibrationData, prints what reads back for the same
 * optics, and then reads the stored values again through the COM wrapper.
 */
using System;
using System.Globalization;
using Agilent.Ftir.Imaging.CommonInfrastructure;
using ImagingData;

namespace ImagingExamples
{
    /// <summary>
    /// 018: ImagingExamples store [originX originY rotation lengthX lengthY] writes the current optics
    /// and a calibration record for them, then reads them back, also through the COM wrapper.
    /// Both XML files must stand in the ImagingEnhancement data folder (018 ships them in data/).
    /// </summary>
    static class StoreExample
    {
        public static void Run(string[] args)
        {
            // These are the defaults for origin X, origin Y, rotation, length X and length Y. For
            // example, "store 120 90" changes only the origin, and arguments past the fifth are
            // ignored. A non-numeric argument throws FormatException.
            double[] values = { 100, 80, 0, 256, 192 };
            for (int i = 0; i < args.Length && i < 5; i++)
                values[i] = double.Parse(args[i], CultureInfo.InvariantCulture);
            var optics = new VisIrCalibrationOptics
            {
                VisibleObjective = "15x", IRObjective = "15x", Mode = "Transmission", HighMagnification = "False",
                FPA = "128", IRFov = "704", IRPixelSize = 5.5.ToString(), VisPixelSize = 1.375.ToString()
            };
            var record = new VisIrCalibrationData
            {
                OriginX = values[0], OriginY = values[1], RotationAngle = values[2], LengthX = values[3], LengthY = values[4],
                VisStageHorizontalAlignmentSize = 1.111, VisStageVerticalAlignmentSize = 1.111,
                IrStageHorizontalAlignmentSize = 1, IrStageVerticalAlignmentSize = 1
            };

            ICalibrationData store;
            try
            {
                // Built inside the try so that missing XML files end the example with a hint
                // before anything is written.
                store = new CalibrationData();
            }
            catch (System.IO.FileNotFoundException ex)
            {
                Console.WriteLine(ex.Message + " (copy 018_ImagingData/data/*.xml there)");
                return;
            }
            store.WriteCalibrationOptics(optics);
            // The optics are written first, and the record is written against those same optics.
            store.WriteCalibration(record, optics);
            Console.Write(store.ReadCalibrationOptics());
            // Reads the optics back and uses them to look up the record just written.
            Console.Write(store.ReadCalibration(store.ReadCalibrationOptics()));

            var wrapper = new CalibrationDataWrapper();
            int originX, originY, lengthX, lengthY;
            double angle, microns;
            // Origin and lengths come back as integers here, unlike the doubles written above.
            wrapper.ReadCalImageOffsets(out originX, out originY, out angle);
            wrapper.ReadCalImageScales(out lengthX, out lengthY);
            wrapper.ReadCalVisImageSizeMicrons(out microns);
            Console.WriteLine("COM wrapper: origin {0}, {1}; length {2} x {3} pixels; visible image {4} microns wide",
                originX, originY, lengthX, lengthY, microns);
        }
    }
}
