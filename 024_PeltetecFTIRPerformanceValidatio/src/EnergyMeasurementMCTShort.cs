using Peltetec.FTIR.PerformanceValidationTest.Properties;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    /// <summary>
    /// energy for MCT, a fake version of energy short for NIR
    /// </summary>
    public class EnergyMeasurementMCTShort : EnergyMeasurement
    {
        /// <summary>
        /// Uses the default mid-IR shape points and the base default test time, and differs only by
        /// report type and method name.
        /// </summary>
        public EnergyMeasurementMCTShort()
            : base("Short", new EnergyTestShortMCTReport(Resources.ReportNameEnergyMCTShort))
        {
            mTestName = "EnergyTestMCT";
            mTreeNodeText = Resources.EnergyTestShortFiveSec;
        }

        public override void ClearReport()
        {
            // The report is recreated with the MCT type so that the MCT specification still
            // applies.
            mBaseReport = new EnergyTestShortMCTReport(Resources.ReportNameEnergyMCTShort);
        }
    }
}
