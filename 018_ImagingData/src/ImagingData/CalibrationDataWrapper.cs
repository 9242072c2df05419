using System;
using System.Runtime.InteropServices;
using Agilent.Ftir.Imaging.CommonInfrastructure;
namespace ImagingData {
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("2551D77C-3B8C-4EA3-9DBF-A7A8EA06E8CD")]
    public class CalibrationDataWrapper
    {
        #region Member Variables
        /// <summary>
        /// This instance is created together with the wrapper, so a missing calibration or optics
        /// file makes creation of the COM object fail with the exception thrown by CalibrationData.
        /// </summary>
        private CalibrationData mcaldata = new CalibrationData();
        #endregion

        /// <summary>
        /// Read image display calibration parameters: Origin, RotationAngle
        /// </summary>
        [ComVisible(true)]
        public bool ReadCalImageOffsets(out int OriginX, out int OriginY, out double RotationAngle)
        {
            double originX,originY;
            bool success = mcaldata.ReadCalImageOffsets(out originX, out originY, out RotationAngle);
            // Convert.ToInt32 rounds to the nearest integer with ties going to even, so 12.5
            // becomes 12 and 13.5 becomes 14. A value outside the int range throws
            // OverflowException, which is not caught here. The rotation angle stays a double.
            OriginX = Convert.ToInt32(originX);
            OriginY = Convert.ToInt32(originY);
            return success;
        }

        /// <summary>
        /// Read image display calibration parameters: x, y scales
        /// </summary>
        /// <param name="lengthX">X scale</param>
        /// <param name="lengthY">Y scale</param>
        [ComVisible(true)]
        public bool ReadCalImageScales(out int lengthX, out int lengthY)
        {
            double lx, ly;
            var success = mcaldata.ReadCalImageScales(out lx, out ly);
            lengthX = Convert.ToInt32(lx);
            lengthY = Convert.ToInt32(ly);
            return success;
        }

        [ComVisible(true)]
        public bool ReadVisStageAlign(out double horzAlignSize, out double horzAligOffset, out double vertAligSize, out double vertAligOffset)
        {
            return mcaldata.ReadVisStageAlign(out horzAlignSize, out horzAligOffset, out vertAligSize, out vertAligOffset);
        }

        [ComVisible(true)]
        public bool ReadIrStageAlign(out double horzAlignSize, out double horzAligOffset, out double vertAligSize, out double vertAligOffset)
        {
            return mcaldata.ReadIrStageAlign(out horzAlignSize, out horzAligOffset, out vertAligSize, out vertAligOffset);
        }

        #region Single pixel measurement calibration

        [ComVisible(true)]
        public bool ReadCalIrPixelSizeMicrons(out double irsizeX)
        {
            var optics = mcaldata.ReadCalibrationOptics();
            // The string is parsed with the current culture. A null or unparsable string returns
            // false with the output set to 0, and exceptions from reading the optics propagate to
            // the caller.
            bool ok = Double.TryParse(optics.IRPixelSize, out irsizeX);
            return ok; 
        }
        [ComVisible(true)]
        public bool ReadCalVisPixelSizeMicrons(out double visPixelsizeX)
        {
            var optics = mcaldata.ReadCalibrationOptics();
            bool ok = Double.TryParse(optics.VisPixelSize, out visPixelsizeX);
            return ok;
        }
        [ComVisible(true)]
        public bool ReadCalVisImageSizeMicrons(out double visXsize)
        {
            visXsize = 0.0; 
            var optics = mcaldata.ReadCalibrationOptics();
            double visSizeX, visHorzScale,visVerticalScale;
            // ReadCalImageScales reads the optics again internally. Here the scale stays an
            // unrounded double, unlike in this wrapper's own ReadCalImageScales.
            bool ok = mcaldata.ReadCalImageScales(out visHorzScale, out visVerticalScale); // pixels
            if (ok)
            {
                ok = Double.TryParse(optics.VisPixelSize, out visSizeX); //microns
                if (ok)
                {
                    // The image width in microns is the horizontal scale in pixels times the
                    // visible pixel size; for example, 640 pixels times 2.5 microns gives 1600.
                    visXsize = visHorzScale * visSizeX;
                }
            }
            return ok;
        }
        #endregion
    }
}
