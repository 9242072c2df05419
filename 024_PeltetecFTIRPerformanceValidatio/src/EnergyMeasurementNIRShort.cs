/*
 * Sets up the NIR short energy test under the name "EnergyTestNIR", so its method file differs
 * from the standard short test even though the same "Short" suffix names its spectra.
 */
using Peltetec.FTIR.PerformanceValidationTest.Properties;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    public class EnergyMeasurementNIRShort : EnergyMeasurement
    {
        public EnergyMeasurementNIRShort()
            : base("Short", new EnergyTestShortNIRReport(Resources.ReportNameEnergyNIRShort))
        {
            mTestName = "EnergyTestNIR";
            mTreeNodeText = Resources.EnergyTestShortFiveSec;
        }

        /// <summary>
        /// Moves the shape points into the NIR range: CalcShape compares 6666.67 with 5000, 4000
        /// with 2000, and 2000 with the maximum.
        /// </summary>
        protected override void GetShapeParameters(out double first, out double second, out double third, out double fourth, out double fifth)
        {
            first = 6666.67;
            second = 5000.00;
            third = 5000.00;
            fourth = 4000.00;
            fifth = 2000.00;
        }        

        public override void  ClearReport()
        {
            mBaseReport = new EnergyTestShortNIRReport(Resources.ReportNameEnergyNIRShort);
        }
    }
}
