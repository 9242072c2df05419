/*
 * Defines the step-scan energy test and its report. The report uses a single scan and fills the
 * %SubTitle% placeholder. The measurement builds that report, derives its subtitle from the repeat
 * settings' Speed value, and names its results file from the test name plus every repeat value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Peltetec.FTIR.PerformanceValidationTest.Properties;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    public class EnergyTestStepScanReport : EnergyTestReport
    {
        public EnergyTestStepScanReport() :
            base(Resources.FiveSecSigNoisePeakToPeak, Resources.FiveSecSigNoiseRMS, Resources.ReportNameEnergyStepScanShort)
        {
            mSpecification = new EnergyTestStepScanSpecification();
        }

        public EnergyTestStepScanSpecification Specification
        {
            get { return (EnergyTestStepScanSpecification)mSpecification; }
        }

        /// <summary>
        /// A step-scan run always takes exactly one scan.
        /// </summary>
        public override int NumberOfScans
        {
            get { return 1; }
        }


        /// <summary>
        /// %SubTitle% is replaced before the base class fills the remaining placeholders.
        /// </summary>
        protected override void TransferResultsToReport(System.Text.StringBuilder report)
        {            
            report.Replace("%SubTitle%", ReportSubtitle);
            base.TransferResultsToReport(report);
        }
    }

    public class EnergyMeasurementStepScanSingle : EnergyMeasurement, IAggregatableTest
    {
        public EnergyMeasurementStepScanSingle()
            : base("", new EnergyTestStepScanReport())
        {
            mTestName = "EnergyTestStepScan";
            mTreeNodeText = Resources.EnergyTestStepScan;
        }

        /// <summary>
        /// Each call starts a fresh report. The subtitle is only set when repeat settings exist,
        /// and they must contain a "Speed" key.
        /// </summary>
        public override void ClearReport()
        {
            mBaseReport = new EnergyTestStepScanReport();

            if (mRepeatMethod != null)
            {
                // For example, "5HZ" becomes "5 Hz scan speed".
                mBaseReport.ReportSubtitle = mRepeatMethod["Speed"].Replace("HZ", " Hz scan speed");
            }
        }

        /// <summary>
        /// Concatenates the test name, each repeat value in enumeration order and the BSP
        /// extension. For example, values "5HZ" give "EnergyTestStepScan5HZ" plus the extension.
        /// Throws if no repeat settings were assigned.
        /// </summary>
        public override string ResultsFileName()
        {
            string fileName = TestName;

            foreach (KeyValuePair<string, string> kvp in mRepeatMethod)
            {
                fileName = fileName + kvp.Value;
            }

            fileName = fileName + BSP_FILE_EXT;
            return fileName;
        }

        public EnergyTestStepScanReport Report
        {
            get { return (EnergyTestStepScanReport)mBaseReport; }
        }

        public Dictionary<string, string> RepeatMethod
        {
            set { mRepeatMethod = value; }
        }

        /// <summary>
        /// The fixed key selects the step-scan report template.
        /// </summary>
        public override string GetReportText(string reportType)
        {
            return mBaseReport.GetReportText("EnergyTestStepScan", reportType);
        }
    }
}
