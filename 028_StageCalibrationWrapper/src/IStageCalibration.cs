using System.Runtime.InteropServices;
namespace StageCalibrationWrapper
{
    /// <summary>
    /// Interface for stage calibration.
    /// </summary>
    [Guid("F17065CD-64D0-4CCD-8D17-8F207D3939E1")]
    [ComVisible(true)]
    public interface IStageCalibration
    {
        /// <summary>
        /// Calibrates the stage with the given intensity data and alignment values.
        /// </summary>
        /// <param name="upperLeftIntensityDataPath">upperLeftIntensityDataPath</param>
        /// <param name="upperRightIntensityDataPath">upperRightIntensityDataPath</param>
        /// <param name="lowerRightIntensityDataPath">lowerRightIntensityDataPath</param>
        /// <param name="lowerLeftIntensityDataPath">lowerLeftIntensityDataPath</param>
        /// <param name="centerIntensityDataPath">centerIntensityDataPath</param>
        /// <param name="horizAlignmentSize">horizAlignmentSize</param>
        /// <param name="horizAlignmentOffset">horizAlignmentOffset</param>
        /// <param name="vertAlignmentSize">vertAlignmentSize</param>
        /// <param name="vertAlignmentOffset">vertAlignmentOffset</param>
        void CalibrateStage([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int[] upperLeftIntensityDataPath,
                                [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int[] upperRightIntensityDataPath,
                                [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int[] lowerRightIntensityDataPath,
                                [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int[] lowerLeftIntensityDataPath,
                                [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int[] centerIntensityDataPath,
                            double horizAlignmentSize, double horizAlignmentOffset, double vertAlignmentSize, double vertAlignmentOffset, out int result);

        /// <summary>
        /// Reads the parameters
        /// </summary>
        /// <param name="horizAlignmentSize">horizAlignmentSize</param>
        /// <param name="horizAlignmentOffset">horizAlignmentOffset</param>
        /// <param name="vertAlignmentSize">vertAlignmentSize</param>
        /// <param name="vertAlignmentOffset">vertAlignmentOffset</param>
        void ReadParameters(out double horizAlignmentSize, out double horizAlignmentOffset, out double vertAlignmentSize, out double vertAlignmentOffset);

        /// <summary>
        /// Logs the calibration alignment.
        /// </summary>
        /// <param name="horizAlignmentSize">horizAlignmentSize</param>
        /// <param name="horizAlignmentOffset">horizAlignmentOffset</param>
        /// <param name="vertAlignmentSize">vertAlignmentSize</param>
        /// <param name="vertAlignmentOffset">vertAlignmentOffset</param>
        void LogAlignmentValues(double horizAlignmentSize, double horizAlignmentOffset, double vertAlignmentSize, double vertAlignmentOffset);

        /// <summary>
        /// Create intensity data from bitmap of int type
        /// </summary>
        bool CreateIntensityDataFromBitmap([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int[] intensitydata, string bitmapFilePath);

        /// <summary>
        /// Calibrates visible image with the given alignment values and the bitmap(images) taken at edges  and the center
        /// </summary>
        void CalibrateVisStage(string upperLeftBitmapPath, string upperRightBitmapPath, string lowerRightBitmapPath, string lowerLeftBitmapPath, string centerBitmapPath,
                                        double horizAlignmentSize, double horizAlignmentOffset, double vertAlignmentSize, double vertAlignmentOffset, out int result);
        
        /// <summary>
        /// where picks the quadrant to crop: 0 lower right, 1 lower left, 2 upper right, 3 upper
        /// left. Returns false when bitmapFilePath does not exist or the crop or save fails, and
        /// those other failures are shown in a message box. Each int[] in this interface crosses
        /// COM as a SAFEARRAY of VT_I4. Because the interface has a fixed GUID, changing a member's
        /// signature or order changes the layout that existing COM clients were built against.
        /// </summary>
        bool CropImageAndSaveToFile(string bitmapFilePath, string createdBitmapPath, int where);
    }
}
