/*
 * Two enums: the optics path (visible or infrared) and the capture mode.
 */
namespace Agilent.Ftir.Imaging.CommonInfrastructure
{
    public enum OpticsPath { Visible, Infrared};

    public enum CaptureState { Bitmap, LiveImage };


}
