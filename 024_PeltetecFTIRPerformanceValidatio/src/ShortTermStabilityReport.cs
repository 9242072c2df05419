/*
 * Holds short-term stability results for each specified wavenumber: the measured spread, a
 * pass/fail per entry and an overall verdict. It also fills the report template with them. The
 * result and pass arrays are sized from the specification in the constructor, so indexes line up
 * with the specification list.
 */
using System;
using System.Text;
using System.Collections.Generic;
using NLog;
using System.Drawing;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    public class ShortTermStabilityReport : BaseTestReport
    {
        protected static Logger logger = LogManager.GetLogger("PerformanceValidation");

        /// <summary>
        /// A list of points the report can plot; only the fake-data routine fills it here.
        /// </summary>
        public List<PointF> m100PercentLine;
        
        public TestPassed[] mPassFails;

        public TestDouble[] mResults;

        public ShortTermStabilityReport(ShortTermStabiltySpecification Specification, string reportTitle):base(reportTitle)
        {
            mSpecification = Specification;
            this.Specification.SetDefaults();            
            // Both arrays have one slot per specified wavenumber and share its indexes.
            mResults = new TestDouble[this.Specification.Specifications.Count];
            mPassFails = new TestPassed[this.Specification.Specifications.Count];

            m100PercentLine = new List<PointF>();
        }

        public override bool SpecPassFailHidden
        {
            // The flag is copied into every wavenumber entry so each one hides or shows its own
            // pass/fail.
            set
            {
                mSpecPassFailHidden = value;

                foreach (STSWavenumberSpecification wavenumberspec in Specification.Specifications)
                {
                    wavenumberspec.STSWaveNumberSpecPassFailHidden = mSpecPassFailHidden;
                }
            }
        }

        public ShortTermStabiltySpecification Specification
        {
            get { return (ShortTermStabiltySpecification)mSpecification; }
        }

        /// <summary>
        /// An entry passes only if its result is non-null and strictly below its limit. For
        /// example, 0.3 against 0.5 passes, while 0.5 against 0.5 fails. The overall verdict is the
        /// AND of all entries and stays true when there are none.
        /// </summary>
        internal void CalcPassFails()
        {
            ReportPassed = true;

            for (int i = 0; i < mResults.Length; i++)
            {
                mPassFails[i] = mResults[i] < Specification.Specifications[i].Specification && 
                    mResults[i] != null;

                ReportPassed = ReportPassed && mPassFails[i];
            }
        }

        /// <summary>
        /// Fills numbered placeholders per entry. For example, entry 0 replaces %Wavenumber0%,
        /// %Result0%, %Spec0% and %Pass0%. Any failure is logged and not rethrown, so unreplaced
        /// placeholders may remain.
        /// </summary>
        protected override void TransferResultsToReport(StringBuilder report)
        {
            string strIndex_Wavenumber = "%WavenumberXX%";
            string strIndex_Result = "%ResultXX%";
            string strIndex_Spec = "%SpecXX%";
            string strIndex_Pass = "%PassXX%";

            try
            {
                for (int i = 0; i < Specification.Specifications.Count; i++)
                {
                    report.Replace(strIndex_Wavenumber.Replace("XX", i.ToString()), Specification.Specifications[i].Wavenumber.ToString("F0"));
                    report.Replace(strIndex_Result.Replace("XX", i.ToString()), mResults[i].ToString("F2"));
                    report.Replace(strIndex_Spec.Replace("XX", i.ToString()), Specification.Specifications[i].Specification.ToString("F2"));
                    report.Replace(strIndex_Pass.Replace("XX", i.ToString()), mPassFails[i].ToString());
                }

                base.TransferResultsToReport(report);
            }
            catch (Exception e)
            {
                logger.ErrorException("ShortTermStabilityReport.TransferResultsToReport(): Transfer Results t oReport", e);
            }
        }

        /// <summary>
        /// Needs at least three specification entries. Entry 1 is set 0.1 above its limit so it
        /// fails, entry 2 is 0.1 below so it passes, and entry 0 is zero. The plot gets 99 points
        /// on the parabola (i − 50)², e.g. i = 0 gives 2500.
        /// </summary>
        public void ReportTestWithFakeData()
        {
            mResults[0] = 0;
            mResults[1] = Specification.Specifications[1].Specification + 0.1;
            mResults[2] = Specification.Specifications[2].Specification - 0.1;
            CalcPassFails();

            for (int i = 0; i < 99; i++)
            {
                PointF p = new PointF(i, (i - 50) * (i - 50));
                m100PercentLine.Add(p);
            }
        }
    }
}
