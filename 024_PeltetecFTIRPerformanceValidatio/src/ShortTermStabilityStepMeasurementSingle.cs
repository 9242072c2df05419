/*
 * Runs the short-term stability test in step-scan form as one repeat of an aggregated test. It
 * reuses the parent's collection and calculation and changes only the report type, the subtitle
 * taken from the repeat settings' Speed value and the results file name.
 */
using System;
using Peltetec.FTIR.PerformanceValidationTest.Properties;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    public class ShortTermStabilityStepMeasurementSingle : ShortTermStabilityMeasurement, IAggregatableTest
    {
        #region Initialisation
        public ShortTermStabilityStepMeasurementSingle()
        {
            mTestName = "ShortTermStabilityStep";
            mTreeNodeText = Resources.ShortTermStabilityStepScan;
        }

        public override void ClearReport()
        {
            // The specification is keyed by this test's name rather than the parent's fixed one.
            mBaseReport = new ShortTermStabilityStepScanReport(new ShortTermStabiltySpecification(TestName), "Short Term Stability Step Scan");

            if (mRepeatMethod != null)
            {
                // For example, "5HZ" becomes "5 Hz scan speed".
                mBaseReport.ReportSubtitle = mRepeatMethod["Speed"].Replace("HZ", " Hz scan speed");
            }
        }

        public System.Collections.Generic.Dictionary<string, string> RepeatMethod
        {
            set { mRepeatMethod = value; }
        }

        /// <summary>
        /// The name is the test name plus each repeat value in enumeration order plus the BSP
        /// extension. Throws if RepeatMethod was never assigned.
        /// </summary>
        public override string ResultsFileName()
        {
            string fileName = TestName;

            foreach (System.Collections.Generic.KeyValuePair<string, string> kvp in mRepeatMethod)
            {
                fileName = fileName + kvp.Value;
            }

            fileName = fileName + BSP_FILE_EXT;
            return fileName;
        }
        #endregion    
    }
}
