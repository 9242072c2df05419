/*
 * Reflection-mode imaging report built with the two-minute signal-to-noise resource names;
 * IsShortSpec returns false, so CalcPassFail applies the one-minute limits.
 */
namespace Peltetec.FTIR.PerformanceValidationTest
{
    public class ImagingReflLongReport : ImagingEnergyTestReport
    {
        public ImagingReflLongReport()
            : base(Properties.Resources.TwoMinuteSigNoisePeakToPeak,
            Properties.Resources.TwoMinuteSigNoiseRMS,
            Properties.Resources.ReportNameImagingReflLong)
        {
            OpticsMode = "Reflection";
        }

        protected override bool IsShortSpec()
        {
            return false;
        }

    }

}
