using System;
using NUnit.Framework;
using Peltetec.FTIR.PerformanceValidationTest.Properties;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    /// <summary>
    /// test the summary report overall pass fail
    /// </summary>
    [TestFixture]
    public class TestSummaryReport
    {
        /// <summary>
        /// make a PerformanceValidationReport, fill it with fake data,
        /// call CalcPassFails and check the overall result with various
        /// values. To test the class Pass(Object) versions
        /// </summary>
        [Test]
        public void TestSummarary()
        {
            // test PerformanceValidationReport
            PerformanceValidationReport x = new PerformanceValidationReport();
            // make a fake report for a 1 min energy test report that fails
            x.ReportTestWithFakeData();
            // CalcPassFails must run before OverallPass or any report's ReportPassed is read,
            // since those are only set by it.
            x.CalcPassFails();
            // should have an overall failure
            Assert.IsFalse((bool)x.EnergyTestShortReport.ReportPassed);
            // One failing sub-report is enough to make the overall result a failure.
            Assert.AreEqual(x.OverallPass, PassFail.Pass(false));
            // Pass on a report object must give the same result as Pass on its boolean outcome.
            Assert.AreEqual(x.OverallPass, PassFail.Pass(x.EnergyTestShortReport));
            // a null report is not available
            Assert.AreEqual(Resources.NotAvailable, PassFail.Pass((BaseTestReport)null));
        }
    }
}
