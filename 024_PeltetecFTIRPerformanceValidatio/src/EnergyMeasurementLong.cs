/*
 * Sets up the long energy test with suffix "Long", a long-test report, and a default test time of
 * 3600 that overrides the base value; ClearReport swaps in a new report, and everything else is
 * inherited.
 */
using Peltetec.FTIR.PerformanceValidationTest.Properties;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    public class EnergyMeasurementLong : EnergyMeasurement
    {
        public EnergyMeasurementLong()
            : base("Long", new EnergyTestLongReport())
        {
            mTestName = "EnergyTest";
            mTreeNodeText = Resources.EnergyTestLongOneMin;
        }

        public override int DefaultTestTime { get { return 3600; } }

        #region base methods

        public override void ClearReport()
        {
            mBaseReport = new EnergyTestLongReport();
        }
        #endregion base methods
    }
}
