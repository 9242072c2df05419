/*
 * Reflection-mode imaging report built with the five-second signal-to-noise resource names;
 * IsShortSpec returns true, so CalcPassFail applies the five-second limits.
 */
namespace Peltetec.FTIR.PerformanceValidationTest
{
    public class ImagingReflShortReport : ImagingEnergyTestReport
    {
        public ImagingReflShortReport()
            : base(Properties.Resources.FiveSecSigNoisePeakToPeak,
            Properties.Resources.FiveSecSigNoiseRMS,
            Properties.Resources.ReportNameImagingReflShort)
        {
            OpticsMode = "Reflection";
        }

        protected override bool IsShortSpec()
        {
           return true;
        }

    }
}
