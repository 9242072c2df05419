/*
 * Loads one binary image file into memory and serves per-pixel or per-frame slices of it. The
 * constructor reads three 16-bit header values at fixed byte offsets: the frame count, Xsize and
 * Ysize. It then seeks to a fixed data offset and reads Xsize*Ysize*Nframes 32-bit floats, and
 * closes the file before returning. All accessors then work only on the in-memory array. The array
 * is frame-major: every frame is stored whole, row by row, before the next frame starts.
 */
using System.IO;
using Peltetec.FTIR.PerformanceValidationTest.Properties;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    class ImageDataForPT
    {
        // File stream and binary readers
        private FileStream fs;
        private BinaryReader binR;

        //Out data in an array
        private int FrameElementCount;
        /// <summary>
        /// Holds all frames back to back. The value for frame f, row r and column c is at
        /// f*Xsize*Ysize + r*Xsize + c. The accessors below recompute FrameElementCount locally
        /// rather than use this field.
        /// </summary>
        private float[] ImageDataArray;

        // Internal storage for the number of points in a frame
        protected int mXsize;
        protected int mYsize;
        protected int mNframes;
        public int Xsize
        {
            get { return mXsize; }
            set { mXsize = value; }
        }
        public int Ysize
        {
            get { return mYsize; }
            set { mYsize = value; }
        }
        public int Nframes
        {
            get { return mNframes; }
            set { mNframes = value; }
        }

        /// <summary>
        /// Byte offsets from the start of the file. Each header value is read with
        /// BinaryReader.ReadInt16, so it is taken as little-endian.
        /// </summary>
        private enum ImageHeader
        {
            posNumPoints = 9,        // # of low-byte
            posXsize = 24,
            posYsize = 26,
            posStartData = 1020       // # of low-byte
        }

        public ImageDataForPT(string filename)
        {
            fs = null;
            binR = null;

            fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
            binR = new BinaryReader(fs);

            // The header has to be read first, because the sizes it sets decide how many floats
            // ReadImageData reads.
            ReadHeaderInfo();

            FrameElementCount = Xsize * Ysize;

            ReadImageData();

            binR.Close();
            binR = null;
            fs.Close();
            fs.Dispose();
            fs = null;
        }

        private void ReadHeaderInfo()
        {
            // Each read does an absolute seek, so the order of these three calls doesn't matter.
            Nframes = ReadInt16FromFile((int)ImageHeader.posNumPoints);
            Xsize = ReadInt16FromFile((int)ImageHeader.posXsize);
            Ysize = ReadInt16FromFile((int)ImageHeader.posYsize);
        }

        private short ReadInt16FromFile(int position)
        {
            fs.Seek(position, System.IO.SeekOrigin.Begin);
            return binR.ReadInt16();
        }

        /// <summary>
        /// Reads exactly Xsize*Ysize*Nframes floats. If the file is shorter, BinaryReader throws
        /// EndOfStreamException, and the exception leaves the constructor.
        /// </summary>
        private void ReadImageData()
        {
            int i, j;
            int Nelements = Xsize * Ysize * Nframes;

            ImageDataArray = new float[Nelements];

            i = (int)ImageHeader.posStartData;
            fs.Seek(i, System.IO.SeekOrigin.Begin);

            for (j = 0; j < Nelements; j++)
            {
                ImageDataArray[j] = binR.ReadSingle();
            }
        }

        /// <summary>
        /// Returns false and a null Data when the pixel is outside the image. Otherwise Data holds
        /// one value per frame. For example, with Xsize 4 and Ysize 3, row 1 and column 2 give base
        /// index 6, and frame 2 of that pixel is at 6 + 2*12 = 30.
        /// </summary>
        public bool GetPixelData(out float[] Data, int Row, int Column)
        {
            Data = null;

            if (Row < 0 || Column < 0 || Row >= Ysize || Column >= Xsize)
            {
                return false;
            }

            Data = new float[Nframes];

            int FrameElementCount = Xsize * Ysize;

            int ArrayIndex = Row * Xsize + Column;

            for (int iframe = 0; iframe < Nframes; iframe++)
            {
                Data[iframe] = ImageDataArray[ArrayIndex + iframe * FrameElementCount];
            }

            return true;
        }

        /// <summary>
        /// Same traversal as GetPixelData, but each float is widened to a double.
        /// </summary>
        public bool GetDoublePixelData(out double[] Data, int Row, int Column)
        {
            Data = null;

            if (Row < 0 || Column < 0 || Row >= Ysize || Column >= Xsize)
            {
                return false;
            }

            Data = new double[Nframes];

            int FrameElementCount = Xsize * Ysize;

            int ArrayIndex = Row * Xsize + Column;

            for (int iframe = 0; iframe < Nframes; iframe++)
            {
                Data[iframe] = ImageDataArray[ArrayIndex + iframe * FrameElementCount];
            }

            return true;
        }

        /// <summary>
        /// Returns Npts consecutive frames of one pixel, starting at FirstFrameIndex. With
        /// FirstFrameIndex 2 and Npts 3, LastFrameIndex is 4, so Nframes must be at least 5.
        /// Because LastFrameIndex has to exceed FirstFrameIndex, Npts below 2 is rejected.
        /// </summary>
        public bool GetDoublePixelData(out double[] Data, int Row, int Column, int FirstFrameIndex, int Npts)
        {
            Data = null;

            if (Row < 0 || Column < 0 || Row >= Ysize || Column >= Xsize)
            {
                return false;
            }

            int LastFrameIndex = FirstFrameIndex + Npts - 1;
            if ((FirstFrameIndex < 0) || (FirstFrameIndex >= Nframes))
            {
                return false;
            }
            if ((LastFrameIndex <= FirstFrameIndex) || (LastFrameIndex >= Nframes))
            {
                return false;
            }

            Data = new double[Npts];

            int FrameElementCount = Xsize * Ysize;

            // The window's first element is FirstFrameIndex whole frames past the pixel's frame-0
            // position. Each further point steps one more frame.
            int ArrayIndex = FirstFrameIndex * FrameElementCount + (Row * Xsize + Column);

            for (int iframe = 0; iframe < Npts; iframe++)
            {
                Data[iframe] = ImageDataArray[ArrayIndex + iframe * FrameElementCount];
            }

            return true;
        }

        /// <summary>
        /// Copies one contiguous frame, Xsize*Ysize values in row-major order. Returns false with a
        /// null Data when the frame index is out of range.
        /// </summary>
        public bool GetFrameData(out float[] Data, int FrameIndex)
        {
            Data = null;
            if (FrameIndex < 0 || FrameIndex >= Nframes)
            {
                return false;
            }

            int FrameElementCount = Xsize * Ysize;

            Data = new float[FrameElementCount];

            int StartIndex = FrameIndex * FrameElementCount;

            for (int i = 0; i < FrameElementCount; i++)
            {
                Data[i] = ImageDataArray[StartIndex + i];
            }

            return true;
        }


    }
}
