/*
 * Named positions for four stage images, usable as array indices 0 to 3, with ImageCount giving
 * the size such an array needs.
 */
namespace Agilent.MolecularSpectroscopy.FtirOpticsCalibration
{
    public static class StageImageIndices
    {
        #region Public Fields

        public const int UpperLeft = 0;

        public const int UpperRight = 1;

        public const int LowerLeft = 2;

        public const int LowerRight = 3;

        public const int ImageCount = 4;

        #endregion
    }
}
