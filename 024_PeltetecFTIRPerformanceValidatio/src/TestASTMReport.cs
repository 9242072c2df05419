/*
 * Checks that an energy row's Reference keeps the value assigned to it, and that after
 * reassignment it differs from an unrelated value.
 */
using NUnit.Framework;

namespace Peltetec.FTIR.PerformanceValidationTest
{
	[TestFixture]
	public class TestASTMReport
	{
		[Test]
		public void Refe4000E2000Test()
		{
			var report = new ASTMTestReport();
			report.EnergyResults[0].Reference = 5.05;
			Assert.AreEqual(report.EnergyResults[0].Reference, 5.05);
			report.EnergyResults[0].Reference = -2.05;
			Assert.AreNotEqual(report.EnergyResults[0].Reference, -1.005);
		}
	}
}
