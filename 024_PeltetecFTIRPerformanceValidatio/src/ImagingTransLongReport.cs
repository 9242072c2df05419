/*
 * Transmission-mode imaging report built with the two-minute signal-to-noise resource names;
 * IsShortSpec returns false, so CalcPassFail applies the one-minute limits.
 */
namespace Peltetec.FTIR.PerformanceValidationTest
{
    public class ImagingTransLongReport : ImagingEnergyTestReport
    {
        public ImagingTransLongReport()
            : base(Properties.Resources.TwoMinuteSigNoisePeakToPeak,
            Properties.Resources.TwoMinuteSigNoiseRMS,
            Properties.Resources.ReportNameImagingTransLong)
        {
            OpticsMode = "Transmission";
        }
         protected override bool IsShortSpec()
        {
            return false;
        }
    }
}
