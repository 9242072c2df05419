/*
 * Holds the long-term stability specification, the report built from it and the overall drift
 * result. The report's constructor creates the specification, which reads its values by name, and
 * gives the medium-term and long-term result lists one entry per scan group. CalcPassFails checks
 * each row against the limits, takes the spread of the long-term readings as the overall drift,
 * and sets the one-hour and eight-hour verdicts that ReportPassed combines.
 * TransferResultsToReport writes these values into placeholder tokens in the report text, so
 * CalcPassFails has to run before it.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    /// <summary>
    /// Holds the overall long-term drift: the spread between the highest and lowest long-term
    /// readings, set by CalcPassFails.
    /// </summary>
    public class OverallLTStabilityResult
    {
        /// <summary>
        /// This public field and the Result property read and write the same value.
        /// </summary>
        public double mResult;

        private TestPassed mPassFail;

        /// <summary>
        /// Set through the report's SpecPassFailHidden setter, together with the flags on every
        /// row.
        /// </summary>
        private bool mHidePassFailColum;

        public double Result
        {
            get
            {
                return mResult;
            }

            set
            {
                mResult = value;
            }
        }

        public TestPassed PassFail
        {
            get
            {
                return mPassFail;
            }

            set
            {
                mPassFail = value;
            }
        }

        public bool HidePassFailColum
        {
            get
            {
                return mHidePassFailColum;
            }

            set
            {
                mHidePassFailColum = value;
            }
        }
    }

    /// <summary>
    /// Limits for the stability test, filled by name from the "LongTermStability" specification.
    /// </summary>
    public class LongTermStabilitySpecification : BaseSpecification
    {
        /// <summary>
        /// Sets how many rows the report creates in each result list. It is cast from a double, so
        /// a fractional value is truncated; for example, 8.9 gives 8.
        /// </summary>
        public int ScanGroups;

        private double mLowerLimit;

        private double mUppperLimit;

        private double mMediumSpec;

        private double mWavenumber;

        private double mOverallStabilityLimit;


        public LongTermStabilitySpecification() : base("LongTermStability")
        {
            SetDefaults();
        }


        public double LowerLimit
        {
            get
            {
                return mLowerLimit;
            }
            set
            {
                mLowerLimit = value;
            }
        }

        public double UppperLimit
        {
            get
            {
                return mUppperLimit;
            }
            set
            {
                mUppperLimit = value;
            }
        }

        public double MediumSpec
        {
            get
            {
                return mMediumSpec;
            }
            set
            {
                mMediumSpec = value;
            }
        }

        public double Wavenumber
        {
            get
            {
                return mWavenumber;
            }
            set
            {
                mWavenumber = value;
            }
        }

        public double OverallStabilityLimit
        {
            get
            {
                return mOverallStabilityLimit;
            }
            set
            {
                mOverallStabilityLimit = value;
            }
        }


        /// <summary>
        /// Reads every limit by its property name. The keys must match the stored specification
        /// exactly, including the "UppperLimit" spelling.
        /// </summary>
        public override void SetDefaults()
        {
            ScanGroups = (int) GetDouble("ScanGroups");
            LowerLimit = GetDouble("LowerLimit");
            UppperLimit = GetDouble("UppperLimit");
            MediumSpec = GetDouble("MediumSpec");
            Wavenumber = GetDouble("Wavenumber");
            OverallStabilityLimit = GetDouble("OverallStabilityLimit");


        }
    }

    /// <summary>
    /// Long-term readings are judged against a drift band, and medium-term readings against a
    /// single upper bound.
    /// </summary>
    public class LongTermStabilityReport : BaseTestReport
    {
        public LongTermStabilityReport() : base("Long Term Stability Report")
        {
            // The specification must be assigned first, because the loop below reads ScanGroups
            // through Specification.
            mSpecification = new LongTermStabilitySpecification();

            // The lists are built by field initializers that run before this body, so they already
            // exist here. Both lists get the same count, ScanGroups.
            for (int ii = 0; ii < Specification.ScanGroups; ii++)
            {
            
                mLongTermStabilityTimeResults.Add(new StabilityTimeResult());
                mMediumTermStabilityTimeResults.Add(new StabilityTimeResult());
            }
        }



        public override TestPassed ReportPassed
        {
            get
            {
                // The report passes only when both the one-hour (medium-term) verdict and the
                // eight-hour (long-term) verdict pass.
                return (TestPassed)(OneHourPassFail && EightHourPass);
            }
        }

        /// <summary>
        /// Write-only. The flag is pushed to every row in both lists and to the overall result.
        /// Rows added later do not get it.
        /// </summary>
        public override bool SpecPassFailHidden
        {
            set 
            {
                foreach (StabilityTimeResult str in MediumTermStabilityTimeResults)
                {
                    str.HidePassFailColumns = value;
                }

                foreach (StabilityTimeResult str in LongTermStabilityTimeResults)
                {
                    str.HidePassFailColumns = value;
                }

                OLTStabilityResult.HidePassFailColum = value;

            }
        }

        // Getters and setters
        public LongTermStabilitySpecification Specification
        {
            get
            {
                return (LongTermStabilitySpecification) this.mSpecification;
            }
        }

        private OverallLTStabilityResult mOverallLTStabilityResult = new OverallLTStabilityResult();
        public OverallLTStabilityResult OLTStabilityResult
        {
            get
            {
                return mOverallLTStabilityResult;
            }
            set
            {
                mOverallLTStabilityResult = value;
            }
        }

        /// <summary>
        /// The setter can replace this list with one whose count differs from ScanGroups.
        /// </summary>
        private List<StabilityTimeResult> mLongTermStabilityTimeResults = new List<StabilityTimeResult>();
        public List<StabilityTimeResult> LongTermStabilityTimeResults
        {
            get
            {
                return mLongTermStabilityTimeResults;
            }
            set
            {
                mLongTermStabilityTimeResults = value;
            }
        }

        private List<StabilityTimeResult> mMediumTermStabilityTimeResults = new List<StabilityTimeResult>();
        public List<StabilityTimeResult> MediumTermStabilityTimeResults
        {
            get
            {
                return mMediumTermStabilityTimeResults;
            }
            set
            {
                mMediumTermStabilityTimeResults = value;
            }
        }

        /// <summary>
        /// Needs at least three long-term rows and eight medium-term rows; fewer causes an index
        /// exception. Every long-term row starts at 101.0 before the first three are overwritten.
        /// </summary>
        internal void ReportTestWithFakeData()
        {
            foreach (StabilityTimeResult str in LongTermStabilityTimeResults)
            {
                str.ResultTime = DateTime.Now.ToString();
                str.Result = 101.0;
            }
            // Midpoint of the band. With limits 99 and 103 this row is 101, which passes.
            LongTermStabilityTimeResults[0].Result = (Specification.UppperLimit + Specification.LowerLimit) / 2.0;
            // One above the upper limit, so this row always fails, and the eight-hour verdict
            // fails with it.
            LongTermStabilityTimeResults[1].Result = Specification.UppperLimit + 1.0;
            // With the example limits this gives 101.05, inside the band, so the row passes.
            LongTermStabilityTimeResults[2].Result = LongTermStabilityTimeResults[0].Result + 0.05;

            this.MediumTermStabilityTimeResults[0].Result = 0.134719;
            this.MediumTermStabilityTimeResults[1].Result = 0.062489;
            this.MediumTermStabilityTimeResults[2].Result = 0.069881;
            this.MediumTermStabilityTimeResults[3].Result = 0.139722;
            this.MediumTermStabilityTimeResults[4].Result = 0.077931;
            this.MediumTermStabilityTimeResults[5].Result = 0.222742;
            this.MediumTermStabilityTimeResults[6].Result = 0.035863;
            this.MediumTermStabilityTimeResults[7].Result = 0.065464;          


            foreach (StabilityTimeResult str in MediumTermStabilityTimeResults)
            {
                str.ResultTime = DateTime.Now.ToString();
            }

            // Pass flags are worked out only after every value and time has been set.
            CalcPassFails();
        }

        /// <summary>
        /// Needs a non-empty long-term list, because min and max start from element 0. Each verdict
        /// starts true and is cleared by any failing check.
        /// </summary>
        public void CalcPassFails()
        {

            mEightHourPassFail = true;
            double min = LongTermStabilityTimeResults[0].Result;
            double max = LongTermStabilityTimeResults[0].Result;
                
            for (int ii = 0; ii < LongTermStabilityTimeResults.Count; ii++)
            {
                StabilityTimeResult str = LongTermStabilityTimeResults[ii];
                // Both bounds are strict, so a reading exactly equal to either limit fails.
                str.PassFail = (str.Result > Specification.LowerLimit && str.Result < Specification.UppperLimit);
                mEightHourPassFail &= str.PassFail;

                if (str.Result > max)
                {
                    max = str.Result;
                }
                if (str.Result < min)
                {
                    min = str.Result;
                }

            }

            // The drift is the range of the long-term readings. With the fake data and limits 99
            // and 103, max is 104 and min is 101, so the drift is 3.0.
            mOverallLTStabilityResult.Result = max - min;
            // A drift of exactly 0 fails, as does one equal to the limit, so identical readings
            // never pass.
            mOverallLTStabilityResult.PassFail = (mOverallLTStabilityResult.Result > 0) && (mOverallLTStabilityResult.Result < Specification.OverallStabilityLimit);

            // The eight-hour verdict also needs the overall drift to pass, on top of every row
            // passing.
            mEightHourPassFail &= mOverallLTStabilityResult.PassFail;

            mOneHourPassFail = true;

            for (int ii = 0; ii < MediumTermStabilityTimeResults.Count; ii++)
            {
                StabilityTimeResult str = MediumTermStabilityTimeResults[ii];
                // Medium-term rows only have an upper bound, and it is strict: a value equal to
                // MediumSpec fails.
                str.PassFail = (str.Result < Specification.MediumSpec);

                mOneHourPassFail &= str.PassFail;
            }
               
        }

        #region local only
        /// <summary>
        /// Set only by CalcPassFails.
        /// </summary>
        TestPassed mEightHourPassFail;
        internal TestPassed EightHourPass
        {
            get
            {
                return mEightHourPassFail;
            }
        }
        TestPassed mOneHourPassFail;
        internal TestPassed OneHourPassFail
        {
            get
            {
                return mOneHourPassFail;
            }
        }

        #endregion

        #region HTML report creation
        /// <summary>
        /// Replaces tokens in the template. The XX in each token name becomes the row index, so row
        /// 3 fills %MResult3%. Tokens with no matching row stay unchanged.
        /// </summary>
        protected override void TransferResultsToReport(StringBuilder report)
        {

            // F0 rounds the specification values to whole numbers in the report; for example, 99.6
            // is shown as 100.
            report.Replace("%MWavenumber%", Specification.Wavenumber.ToString("F0"));
            report.Replace("%MSpecification%", Specification.MediumSpec.ToString("F0"));

            string nameToken = "%MNameXX%";
            string nameTime = "%MResultTimeXX%";
            string nameResult = "%MResultXX%";
            string namePassFail = "%MPassXX%";

            for (int ii = 0; ii < mMediumTermStabilityTimeResults.Count; ii++)
            {
                report.Replace(nameToken.Replace("XX", ii.ToString()), mMediumTermStabilityTimeResults[ii].Name);
                report.Replace(nameTime.Replace("XX", ii.ToString()), mMediumTermStabilityTimeResults[ii].ResultTime);
                // Readings are shown with two decimals, so 0.134719 appears as 0.13.
                report.Replace(nameResult.Replace("XX", ii.ToString()), mMediumTermStabilityTimeResults[ii].Result.ToString("F2"));
                report.Replace(namePassFail.Replace("XX", ii.ToString()), mMediumTermStabilityTimeResults[ii].PassFail.ToString());
            }

            report.Replace("%MPass%", mOneHourPassFail.ToString());


            // Long term
            report.Replace("%Wavenumber%", Specification.Wavenumber.ToString("F0"));
            // Unlike the medium-term tokens, the long-term tokens have no M prefix.
            report.Replace("%DriftLowerLimit%", Specification.LowerLimit.ToString("F0"));
            report.Replace("%DriftUpperLimit%", Specification.UppperLimit.ToString("F0"));
            report.Replace("%Specification%", Specification.OverallStabilityLimit.ToString("F0"));

            nameToken = "%NameXX%";
            nameTime = "%ResultTimeXX%";
            nameResult = "%ResultXX%";
            namePassFail = "%PassXX%";

            for (int ii = 0; ii < mLongTermStabilityTimeResults.Count; ii++)
            {
                report.Replace(nameToken.Replace("XX", ii.ToString()), mLongTermStabilityTimeResults[ii].Name);
                report.Replace(nameTime.Replace("XX", ii.ToString()), mLongTermStabilityTimeResults[ii].ResultTime);
                report.Replace(nameResult.Replace("XX", ii.ToString()), mLongTermStabilityTimeResults[ii].Result.ToString("F2"));
                report.Replace(namePassFail.Replace("XX", ii.ToString()), mLongTermStabilityTimeResults[ii].PassFail.ToString());
            }

            // The overall drift is written with two decimals, next to its pass flag.
            report.Replace("%Result%", OLTStabilityResult.Result.ToString("F2"));
            report.Replace("%Pass%", OLTStabilityResult.PassFail.ToString());

            // The base implementation is called only after all stability tokens have been filled.
            base.TransferResultsToReport(report);
        }
        #endregion


    }
}
