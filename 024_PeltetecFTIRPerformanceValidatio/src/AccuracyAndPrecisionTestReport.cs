using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;

namespace Peltetec.FTIR.PerformanceValidationTest
{
	/// <summary>
	/// This class contains the report data and format information for the Megamil  
    /// accuracy and precision test.
	/// </summary>
	public class AccuracyAndPrecisionTestReport : BaseTestReport
	{
        /// <summary>
        /// results for each band
        /// </summary>
		protected List<BandResult> mBandResults = new List<BandResult>();
        protected List<PointF> mAccuracyAndPrecisionGraph;

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="reportTitle">title for report</param>
		public AccuracyAndPrecisionTestReport(AccuracyAndPrecisionSpecification specification, string reportTitle)
            : base(reportTitle)
		{
            mSpecification = specification;
            //create a result for each band
            foreach (double wavenumberSpec in specification.BandSpecs)
            {
                // One result per band specification, in the same order, so DoPassFail can pair
                // them by index. Each result starts empty until DoPassFail fills its reference and
                // limits.
                mBandResults.Add(new BandResult());
            }
		}

        /// <summary>
        /// Accuracy and precision test specific to access to base specification
        /// </summary>
        public AccuracyAndPrecisionSpecification Specification
        {
            get { return (AccuracyAndPrecisionSpecification)mSpecification; }
        }

		/// <summary>
		/// flag to hide spec pass fail if we are not doing the accuracy and precision test
		/// </summary>
		public override bool SpecPassFailHidden
		{
			set
			{
				mSpecPassFailHidden = value;
				// This goes through the property, so if COBandResults has been reassigned, the
				// flag reaches the new list rather than the one built in the constructor.
				foreach (BandResult bandResult in COBandResults)
				{
					bandResult.BandResultSpecPassFailHidden = value;
				}
			}
		}

		/// <summary>
		/// results from the test
		/// </summary>
        public List<BandResult> COBandResults
		{
			get { return mBandResults; }
			set { mBandResults = value; }
		}

        public List<PointF> AccuracyAndPrecisionGraph
        {
            get { return mAccuracyAndPrecisionGraph; }
            set { mAccuracyAndPrecisionGraph = value; }
        }


		/// <summary>
		/// test report with fake data
		/// </summary>
		public virtual void ReportTestWithFakeData()
		{
            // This writes to indices 0 to 2 directly, so the specification must have at least
            // three bands or it throws.
            mBandResults[0].ActualWavenumber = 2165.601;
            mBandResults[1].ActualWavenumber = 2170.650;
            mBandResults[2].ActualWavenumber = 2172.758;
            mBandResults[0].StdDevPeakPositions = 0.0003;
            mBandResults[1].StdDevPeakPositions = 0.0300;
            mBandResults[2].StdDevPeakPositions = 0.0002;
			// Pass/fail must be run after the values are set. Otherwise the flags and reference
			// fields keep their earlier values.
			DoPassFail();
		}

		/// <summary>
		/// do pass fail check for accuracy and precision test
		/// </summary>
		public virtual void DoPassFail()
		{
            for (int bandIndex = 0; bandIndex < mBandResults.Count; bandIndex++)
            {
                // BandSpecs and mBandResults are matched by index. If COBandResults is replaced
                // with a list longer than BandSpecs, this indexer throws.
                double reference = Specification.BandSpecs[bandIndex];
                BandResult COResult = mBandResults[bandIndex];
                // The limit is strict and two-sided: with reference 2165.600 and spec 0.01, a
                // reading of 2165.610 fails, while 2165.601 (difference 0.001) passes.
                COResult.mAccuracyPass = (Math.Abs(COResult.ActualWavenumber - reference) < Specification.AccuracySpec);
                COResult.mPrecisionPass = COResult.StdDevPeakPositions < Specification.PrecisionSpec;
                // The difference is signed (actual minus reference) for the report, whereas the
                // pass test above uses its absolute value.
                COResult.mAccuracyDifference = COResult.ActualWavenumber - reference;
                COResult.ReferenceWavenumber = reference;
                COResult.PrecisionSpec = Specification.PrecisionSpec;
                COResult.AccuracySpec = Specification.AccuracySpec;
            }
		}

		/// <summary>
		/// overall report pass
		/// </summary>
		public override TestPassed ReportPassed
		{
			get
			{
				// Accuracy and precision must both pass on every band for the report to pass.
				return OverallAccuracyPass() && OverallPrecisionPass();
			}
		}

		/// <summary>
		/// overall accuracy pass
		/// </summary>
		/// <returns>test pass</returns>
		public TestPassed OverallAccuracyPass()
		{
			TestPassed testPass = true;
            // With no bands the overall result stays true. Once a band fails, the short-circuit
            // keeps it false.
            for (int bandIndex = 0; bandIndex < mBandResults.Count; bandIndex++)
            {
                testPass = testPass && mBandResults[bandIndex].mAccuracyPass;
            }

			return testPass;
		}

		/// <summary>
		/// overall precision pass
		/// </summary>
		/// <returns>test pass</returns>
		public TestPassed OverallPrecisionPass()
		{
			TestPassed testPass = true;
            for (int bandIndex = 0; bandIndex < mBandResults.Count; bandIndex++)
            {
                testPass = testPass && mBandResults[bandIndex].mPrecisionPass;
            }

			return testPass;
		}

		/// <summary>
		/// fills the accuracy and precision results into the report
		/// </summary>
		/// <param name="report">report text</param>
		protected override void TransferResultsToReport(StringBuilder report)
		{
			{	// accuracy
				// Placeholders are per row: "XX" is replaced by the zero-based band index, so band
				// 0 fills "%AccRefPeak0%". With ten or more bands, "%AccRefPeak1%" is also a
				// prefix of "%AccRefPeak10%", so replacing row 1 first would corrupt the row 10
				// tag.
				string referenceWavenumberTag = "%AccRefPeakXX%";
				string actualPeakPositionTag = "%AccActualPeakXX%";
				string differenceTag = "%AccDiffXX%";
				string specificationTag = "%AccSpecificationXX%";
				string accuracyPassFieldTag = "%AccPassXX%";

                //Fill in the Accuracy fields in the header:
				for (int rowIndex = 0; rowIndex < mBandResults.Count; rowIndex++)
				{
                    report.Replace(referenceWavenumberTag.Replace("XX", rowIndex.ToString()),
                        mBandResults[rowIndex].ReferenceWavenumber.ToString("F4"));
                    
                    report.Replace(actualPeakPositionTag.Replace("XX", rowIndex.ToString()),
						mBandResults[rowIndex].ActualWavenumber.ToString("F4"));

                    report.Replace(differenceTag.Replace("XX", rowIndex.ToString()),
						mBandResults[rowIndex].AccuracyDifference.ToString("F4"));

					report.Replace(specificationTag.Replace("XX", rowIndex.ToString()),
						mBandResults[rowIndex].AccuracySpec.ToString("F4"));

					report.Replace(accuracyPassFieldTag.Replace("XX", rowIndex.ToString()),
						mBandResults[rowIndex].AccuracyPass.ToString());
				}
			}

			{	// precision
                string referenceWavenumberTag = "%PrecisionPeakXX%";
				string stdDevTag = "%PrecisionResultXX%";
				string specificationTag = "%PrecisionSpecificationXX%";
				string precisionPassFieldTag = "%PrecisionPassXX%";

                //Fill in the Precision fields in the header:
				for (int rowIndex = 0; rowIndex < mBandResults.Count; rowIndex++)
				{
                    report.Replace(referenceWavenumberTag.Replace("XX", rowIndex.ToString()),
                        mBandResults[rowIndex].ReferenceWavenumber.ToString("F4"));

					report.Replace(stdDevTag.Replace("XX", rowIndex.ToString()),
						mBandResults[rowIndex].StdDevPeakPositions.ToString("F6"));

					report.Replace(specificationTag.Replace("XX", rowIndex.ToString()),
						mBandResults[rowIndex].PrecisionSpec.ToString("F4"));
					
					report.Replace(precisionPassFieldTag.Replace("XX", rowIndex.ToString()),
						mBandResults[rowIndex].PrecisionPass.ToString());
				}
			}
			
			// Band tags are filled before the base class processes the rest of the report.
			base.TransferResultsToReport(report);
		}
	}
}
