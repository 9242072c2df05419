/*
 * Visible-image sub-page contract exposing live and captured WinForms picture boxes, stage
 * coordinates as display text, a mosaic grid descriptor and two mosaic corner button states.
 */
using System.Windows.Forms;

namespace Peltetec.FTIR.FTIRPresentation
{
    public interface IVisibleImageView : IMethodSubPageView
    {
        bool MosaicCollect { get; set; }
        PictureBox LiveImagePictureBox { get; }
        PictureBox CapturedImagePictureBox { get; }
        string LiveStageCoOrdinatesDisplay { get; set; }
        string CapturedStageCoOrdinatesDisplay { get; set; }
        DrawMosaicGrid VisibleMosaicDrawMosaicGridDescriptor { get; set; }
        /// <summary>
        /// Write-only like Xsize and Ysize, so scale information can be pushed in but not queried
        /// from the view.
        /// </summary>
        bool HaveScaleInfo { set; }
        double Xsize { set; }
        double Ysize { set; }
        bool SetCorner1VisibleMosaicCheckButtonState { get; set; }
        bool SetCorner2VisibleMosaicCheckButtonState { get; set; }

        void InvalidateCapturedImage();
    }
}
