/*
 * Sets up the standard short energy test with suffix "Short", a short report built from its name
 * resource, and a default test time of 720; ClearReport rebuilds the report using the same name
 * resource.
 */
using Peltetec.FTIR.PerformanceValidationTest.Properties;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    public class EnergyMeasurementShort : EnergyMeasurement
    {
        public EnergyMeasurementShort()
            : base("Short", new EnergyTestShortReport(Resources.ReportNameEnergyShort))
        {
            mTreeNodeText = Resources.EnergyTestShortFiveSec;
            mTestName = "EnergyTest";
        }

        public override int DefaultTestTime { get { return 720; } }

        public override void ClearReport()
        {
            mBaseReport = new EnergyTestShortReport(Resources.ReportNameEnergyShort);
        }
    }
}
