/*
 * Holds a camera's physical sensor size in microns and its pixel resolution; the constructor
 * writes all four numbers into the two Size fields.
 */
using System.Drawing;

namespace Peltetec.FTIR.FTIRPresentation
{
    #region Camera info

    public class CameraData
    {
        public Size CamSize;
        public Size CamResolution;

        public CameraData(int horzMicrons, int vertMicrons, int hozResPix, int vertResPix)
        {
            CamSize.Width = horzMicrons;
            CamSize.Height = vertMicrons;
            CamResolution.Width = hozResPix;
            CamResolution.Height = vertResPix;
        }
    }

    #endregion Camera info
}
