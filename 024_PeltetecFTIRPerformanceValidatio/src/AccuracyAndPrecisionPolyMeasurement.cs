/*
 * Runs the wavenumber accuracy-and-precision check on a polystyrene sample using only the base
 * calculation, with no resolution report. It sets PolyFlipperEnabled, builds its report from the
 * polystyrene spec node, grades it, and summarizes accuracy and precision in two HTML rows.
 */
namespace Peltetec.FTIR.PerformanceValidationTest
{
    using System;
    using System.Text;
    using System.Xml.Xsl;
    using System.Windows.Forms;

    using Peltetec.FTIR.TalkToResPro;

    using WinIRPro;

    public class AccuracyAndPrecisionPolyMeasurement : AccuracyAndPrecisionMeasurement
    {
        public AccuracyAndPrecisionPolyMeasurement()
        {
            mTestName = "AccuracyAndPrecisionTestPoly";
            mTreeNodeText = Peltetec.FTIR.PerformanceValidationTest.Properties.Resources.WaveNumerandPrecisionPolyTest;

            PolyFlipperEnabled = true;
        }

        public override void ClearReport()
        {
            mBaseReport = new AccuracyAndPrecisionTestReport(new AccuracyAndPrecisionPolySpecification(),
                Peltetec.FTIR.PerformanceValidationTest.Properties.Resources.ReportNameAccyPrecisionPoly);
        }

        protected override double HalfPeakWidthAtBaseline
        {
            // Ten here, against 1 for the CO bands.
            get { return 10; }
        }

        protected override string NameCell(int groupnumber)
        {
            // VB6 string indexes start at 1
            groupnumber++;
            return "Poly " + groupnumber;
        }

        protected override void  Calculate()
        {
            // Adds nothing to the base calculation.
            base.Calculate();
        }

        /// <summary>
        /// Only the accuracy report is graded; this test has no resolution report or graph.
        /// </summary>
        public override void CalculateReportResults()
        {
            // DoPassFail changes the pass/fail result clims on reports to good/not good respectively
            Report.DoPassFail();
        }

        public override string GetReportSummary()
        {
            StringBuilder sb = new StringBuilder();
            string resultFormat = "<tr><td>%Title%</td><td>%Pass%</td></tr>";

            // Two rows, accuracy then precision; each Replace hits only the newest row because the
            // earlier placeholders are already filled.
            sb.AppendLine(resultFormat);
            sb.Replace("%Title%", "Wavenumber Accuracy (MIR)");
            sb.Replace("%Pass%", Report.OverallAccuracyPass().ToString());

            sb.AppendLine(resultFormat);
            sb.Replace("%Title%", "Wavenumber Precision (MIR)");
            sb.Replace("%Pass%", Report.OverallPrecisionPass().ToString());

            return sb.ToString();
        }

    }
}
