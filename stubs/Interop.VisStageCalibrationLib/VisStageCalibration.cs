// Stands in for the out-of-process visible stage calibration program (VisStageCalibrationLib,
// process "VisStageCalibration"), which drives the stage and the camera: no stage here, so the
// tiles are the field sizes it is given with no offsets, and its composite bitmap is the visible
// camera stand-in's view. See README.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Interop.VisStageCalibrationLib
{
    public class VisStageCalibration
    {
        private double _tileSizeHorizontal;

        private double _offsetHorizontalUp;

        private double _tileSizeVertical;

        private double _offsetVerticalRight;

        /// <summary>The composite bitmap written by the last CalibrateVisStage.</summary>
        public string CompositeFileName { get; private set; }

        public bool CalibrateVisStage(double horizontalSize, double horizontalOffset, double verticalSize, double verticalOffset)
        {
            _tileSizeHorizontal = horizontalSize;
            _offsetHorizontalUp = 0.0;
            _tileSizeVertical = verticalSize;
            _offsetVerticalRight = 0.0;
            string composite = Path.Combine(Path.GetTempPath(), "VisStageComposite.bmp");
            using (Bitmap view = Interop.VisImageCaptureLib.VisCapture.GrabFrame())
            {
                using (Stream file = File.Create(composite)) view.Save(file, ImageFormat.Bmp);
            }
            CompositeFileName = composite;
            return true;
        }

        public double GetTileSizeHorizontal()
        {
            return _tileSizeHorizontal;
        }

        public double GetOffsetHorizontalUp()
        {
            return _offsetHorizontalUp;
        }

        public double GetTileSizeVertical()
        {
            return _tileSizeVertical;
        }

        public double GetOffsetVerticalRight()
        {
            return _offsetVerticalRight;
        }
    }
}
