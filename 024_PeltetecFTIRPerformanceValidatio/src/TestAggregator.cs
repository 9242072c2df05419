/*
 * Groups one test per repeat setting into a single test. The constructor builds one throwaway
 * instance to borrow its report, name and tree text. SetRepeats then creates one initialised
 * sub-test per repeat from the specification. Running, stopping, reprocessing, mode changes and
 * reporting are passed on to the sub-tests, while the aggregator's own collect and calculate steps
 * do nothing. SetRepeats must be called before most members, since they iterate the sub-test
 * array.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Peltetec.FTIR.PerformanceValidationTest.Properties;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    public class TestAggregator<TestType, ReportType> : PerformanceValidationMeasurement
        where TestType : PerformanceValidationMeasurement, IAggregatableTest, new()
        where ReportType : BaseTestReport
    {
        /// <summary>
        /// Stays null until SetRepeats runs. ClearReport guards against that, but the other members
        /// that loop over it do not.
        /// </summary>
        public TestType[] tests;

        public TestAggregator()
        {
            // This instance only supplies the shared report, test name and tree text; it is never
            // run.
            TestType t = new TestType();
            t.Initialize();
            mBaseReport = t.BaseReport;
            mTestName = t.TestName;
            mTreeNodeText = t.TreeNodeText;
        }

        /// <summary>
        /// Sets the list of repeat methods with their repeat method name from mode
        /// </summary>
        /// <param name="mode"></param>
        public void SetRepeats(bool mode)
        {
            // The mode is set first because the list of repeats is read from the same
            // specification right after.
            mBaseReport.baseSpecification.FactoryMode = mode;
            List<Dictionary<string, string>> repeats = mBaseReport.baseSpecification.GetRepeats;
            tests = new TestType[repeats.Count];
            for (int i = 0; i < tests.Length; i++)
            {
                tests[i] = new TestType();
                tests[i].Initialize();
                // Initialize is called before the repeat settings are assigned.
                tests[i].RepeatMethod = repeats[i];
            }
        }
        public override void ClearReport()
        {
            if (tests != null)
            {
                foreach (TestType t in tests)
                {
                    t.ClearReport();
                }
            }
        }

        /// <summary>
        /// The hook methods below are empty because each sub-test's own Run does the work.
        /// </summary>
        protected override void PreCollect()
        {
            
        }

        protected override void PostCollect()
        {
       
        }

        protected override void Calculate()
        {
         
        }

        public override void CalculateReportResults()
        {
          
        }

        protected override void Collect()
        {
           
        }

        /// <summary>
        /// Sub-tests run in order until a stop is requested. The flag is then cleared so the next
        /// run starts fresh.
        /// </summary>
        public override void Run(string strBSPOutputFolder)
        {
            foreach (TestType test in tests)
            {
                if (!mStopTest)
                {
                    test.Run(strBSPOutputFolder);
                }
            }

            mStopTest = false;
        }

        /// <summary>
        /// Every sub-test must have reprocess data. An empty array returns true.
        /// </summary>
        public override bool ReprocessTestExists(string bspPath)
        {
            foreach (TestType test in tests)
            {
                if (!test.ReprocessTestExists(bspPath))
                {
                    return false;
                }
            }
            return true;
        }

        public override void ReprocessTest(string bspPath)
        {
            foreach (TestType test in tests)
            {
                test.ReprocessTest(bspPath);
            }
        }

        /// <summary>
        /// Each sub-test's report is cast to ReportType, so a mismatched type throws
        /// InvalidCastException.
        /// </summary>
        public ReportType[] Reports 
        { 
            get
            {
                ReportType[] reports = new ReportType[tests.Length];
                for(int i = 0; i < tests.Length; i++)
                {
                    reports[i] = (ReportType)tests[i].BaseReport;
                }
                return reports;
            }
        }

        /// <summary>
        /// Change PMA mode (service or factory)
        /// </summary>
        public override void ChangeMode(bool mode)
        {
            foreach (TestType test in tests)
            {
                test.ChangeMode(mode);
            }
        }

        public override void StopScan()
        {
            base.StopScan();
            foreach (TestType test in tests)
            {
                test.StopScan();
            }
        }

        #region Reporting
        /// <summary>
        /// Concatenates the reports from each test
        /// </summary>
        public override string GetReportText(string reportType)
        {
            StringBuilder report = new StringBuilder();
            foreach(TestType test in tests)
            {
                report.AppendLine(test.GetReportText(reportType));
            }
            return report.ToString();
        }

        /// <summary>
        /// Gets the summary of each test in the list, with indentation on subtests. The name and status of each test in the list is included in the summary
        /// </summary>
        public override string GetReportSummary()
        {
            StringBuilder sb = new StringBuilder(base.GetReportSummary());
            
            foreach (TestType test in tests)
            {
                sb.AppendLine("<tr><td>  -%Title%</td><td>%Pass%</td></tr>");
                sb.Replace("%Title%", test.BaseReport.ReportSubtitle);
                sb.Replace("%Pass%", test.ReportPassed.ToString());
            }

            return sb.ToString();
        }

        /// <summary>
        /// This test has passed if all the sub-tests passed
        /// </summary>
        public override TestPassed ReportPassed
        {
            get
            {
                bool passed = true;
                foreach (TestType test in tests)
                {
                    passed = passed && test.ReportPassed;
                }
                return passed;
            }
        }
        #endregion

        #region Data
        /// <summary>
        /// Reads only the first sub-test, so at least one repeat must exist.
        /// </summary>
        public override bool HasModelName(ref string modelname)
        {
            return tests[0].HasModelName(ref modelname);
        }

        public override bool HasSerialNumber(ref string serialnumber)
        {
            return tests[0].HasSerialNumber(ref serialnumber);
        }

        /// <summary>
        /// Unavailable versions are skipped and the first available one is kept. For example, X,
        /// unavailable, X gives X, and X, Y gives the differing-versions text. If none are
        /// available, the result is NotAvailable.
        /// </summary>
        public override string GetVersionNumberFromBSP()
        {
            string versionNumber = Resources.NotAvailable;
            string temp;

            foreach (TestType test in tests)
            {
                temp = test.GetVersionNumberFromBSP();
                if (temp != Resources.NotAvailable)
                {
                    if (versionNumber == Resources.NotAvailable)
                        versionNumber = temp;
                    else if (versionNumber != temp)
                        return Resources.DifferentDataVersionNumbers;
                }
            }
            return versionNumber;
        }
        #endregion
    }
}
