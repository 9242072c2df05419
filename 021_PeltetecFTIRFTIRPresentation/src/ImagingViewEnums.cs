/*
 * Enumerations for microscope scan state, magnification, optics modes, time units, ATR modes and
 * camera kind.
 */
namespace Peltetec.FTIR.FTIRPresentation
{
    public enum MicroscopeScanningMode
    {
        StopScan,
        SetupScan,
        Background,
        Scan
    }

    public enum HighMagMode
    {
        Unknown = -1,
        HiMagOff = 0,
        HighMagOn = 1
    }

    public enum MicroscopeMode
    {
        /// <summary>
        /// Unknown and Transmission both equal 0 here and in OpticsMode, so a zero value reads as
        /// either name and cannot signal an unknown mode.
        /// </summary>
        Unknown = 0,
        Transmission = 0,
        Reflection = 1
    }

    public enum OpticsMode
    {
        Unknown = 0,
        Transmission = 0,
        Reflection = 1
    }

    public enum TIME_UNIT
    {
        Seconds = 0,
        Minutes
    }

    public enum AtrMode
    {
        NoATR,
        FixedATR,
        MosaicATR
    }

    internal enum Cameras
    {
        Legacy = 0,
        HighRes = 1
    }
}
