/*
 * Step-scan variant of the short-term stability report: it fills the subtitle placeholder, then
 * defers to the base report transfer.
 */
namespace Peltetec.FTIR.PerformanceValidationTest
{
    public class ShortTermStabilityStepScanReport : ShortTermStabilityReport
    {
        public ShortTermStabilityStepScanReport(ShortTermStabiltySpecification Specification, string reportTitle) : base(Specification, reportTitle)
        {
        }

        protected override void TransferResultsToReport(System.Text.StringBuilder report)
        {
            // StringBuilder.Replace swaps every "%SubTitle%" occurrence before the base class
            // fills the rest.
            report.Replace("%SubTitle%", this.ReportSubtitle);
            base.TransferResultsToReport(report);
        }
    }
}
