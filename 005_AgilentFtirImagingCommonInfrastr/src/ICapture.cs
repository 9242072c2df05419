/*
 * Contract for an image-capture device: previewing, configuring, shutting down, saving frames to
 * bitmaps, and reading raw frames and intensity arrays.
 */
using System;

namespace Agilent.Ftir.Imaging.CommonInfrastructure
{
    public interface ICapture
    {
        void Preview();

        void PreviewScaled();

        void ShutDown();

        void SaveToBitMap(string fullpathname, ref bool result);

        /// <summary>
        /// Returns a 2-D intensity array and reports its column and row counts through the out
        /// parameters.
        /// </summary>
        int[,] GetIntensityData(string bitmapfullpathname, out int colLength, out int rowLength);
        int[] GetFrameAndIntensityData(string bitmapfullpathname);

        void Configure();

        System.Array GetFrame();

        int GetRawImageSizeX();

        int GetRawImageSizeY();
    }

}
