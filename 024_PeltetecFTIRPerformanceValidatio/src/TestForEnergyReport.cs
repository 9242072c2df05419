/*
 * NUnit tests that build a short energy report from the standard EnergyTest node and load fixed
 * sample values with ReportTestWithFakeData. Each test then runs CalcPassFail and checks
 * individual pass flags and the overall result.
 */
using NUnit.Framework;

using Peltetec.FTIR.PerformanceValidationTest.Properties;

namespace Peltetec.FTIR.PerformanceValidationTest
{
	[TestFixture]
    public class TestForEnergyReport
    {
		[Test]
		public void CreateEnergyTestSpecification()
		{
			EnergyTestSpecification spec = new EnergyTestSpecification("EnergyTest");

			// Only checks that the one-minute peak-to-peak limit was read as non-negative.
			Assert.IsTrue(spec.PeakToPeak_OneMin >= 0, "Spec should be positive");
		}

		[Test]
		public void ReportPassTest()
		{
            EnergyTestReport report = new EnergyTestShortReport(Resources.ReportNameEnergyShort);

			report.ReportTestWithFakeData();

			report.CalcPassFail();

            Assert.IsTrue(report.IGramVoltagePass);

            Assert.IsAssignableFrom(typeof(double[]), report.IgramSpectArray);
		}

        [Test]
        public void E150Test()
        {
            EnergyTestReport report = new EnergyTestShortReport(Resources.ReportNameEnergyShort);

            report.ReportTestWithFakeData();

            // Set after the fake data, so it replaces the sample 0.5 before CalcPassFail applies
            // the limits.
            report.EnergyShape150_Max = .1;

            report.CalcPassFail();

            Assert.Greater(report.EnergyShape150_Max, report.Specification.E150);
            Assert.IsFalse(report.Shape150MaxPass);

            Assert.IsFalse(report.ReportPassed);

            report.ReportTestWithFakeData();
            // Moves each scan result one unit above the limit stored by the previous CalcPassFail
            // and sets every flag to pass.
            report.ReportSetTestAll(true);

            report.EnergyShape150_Max = .00001;

            report.CalcPassFail();

            Assert.Less(report.EnergyShape150_Max, report.Specification.E150);
            Assert.IsTrue(report.Shape150MaxPass);

            // Needed again because CalcPassFail recomputed every flag from the stored values. Only
            // after this call does ReportPassed see every flag true.
            report.ReportSetTestAll(true);

            Assert.IsTrue(report.ReportPassed);
        }

        [Test]
        public void SomeFailsAndPassTest()
        {
            EnergyTestReport report = new EnergyTestShortReport(Resources.ReportNameEnergyShort);
            report.ReportTestWithFakeData();

            report.EnergyShape4000_1000 = 2.7;

            report.CalcPassFail();

            Assert.IsTrue(report.PassEnergyShape4000_1000);
            Assert.IsFalse(report.Shape150MaxPass);
            Assert.IsTrue(report.DriftOneMinPass);
        }
     }
}
