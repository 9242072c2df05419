/*
 * Specialises the phase-modulation energy report for step scans by filling the %SubTitle%
 * placeholder from the inherited ReportSubtitle before the base class fills its own placeholders,
 * and by reporting a single scan.
 */
using System.Text;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    public class EnergyTestPhaseModulationtStepScanReport : EnergyTestPhaseModulationReport
    {
        protected override void TransferResultsToReport(StringBuilder report)
        {
            report.Replace("%SubTitle%", ReportSubtitle);
            
            base.TransferResultsToReport(report);
        }

        public override int NumberOfScans { get { return 1; } }
    }
}
