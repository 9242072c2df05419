/*
 * Sets up the energy test for the ATR setup, with suffix "ATR" and an ATR report; ClearReport
 * replaces that report with a new instance, and all scanning and analysis are inherited.
 */
using Peltetec.FTIR.PerformanceValidationTest.Properties;

namespace Peltetec.FTIR.PerformanceValidationTest
{
	/// <summary>
	/// Measurement routine for ATR setup
	/// </summary>
	public class EnergyMeasurementATR : EnergyMeasurement
	{
		public EnergyMeasurementATR() : base("ATR", new EnergyTestATRReport())
		{
			mTestName = "EnergyTest";
			mTreeNodeText = Resources.EnergyTestATR;
		}

		public override void ClearReport()
		{
			mBaseReport = new EnergyTestATRReport();
		}

	}
}
