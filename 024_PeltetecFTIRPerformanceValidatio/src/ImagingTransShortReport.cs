/*
 * Transmission-mode imaging report built with the five-second signal-to-noise resource names;
 * IsShortSpec returns true, so CalcPassFail applies the five-second limits.
 */
namespace Peltetec.FTIR.PerformanceValidationTest
{
    public class ImagingTransShortReport : ImagingEnergyTestReport
    {
        public ImagingTransShortReport()
            : base(Properties.Resources.FiveSecSigNoisePeakToPeak,
            Properties.Resources.FiveSecSigNoiseRMS,
            Properties.Resources.ReportNameImagingTransShort)
        {
            OpticsMode = "Transmission";
        }
         protected override bool IsShortSpec()
        {
            return true;
        }
    }

}
