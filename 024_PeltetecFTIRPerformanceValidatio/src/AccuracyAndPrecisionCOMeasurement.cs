/*
 * Runs the mid-infrared wavenumber accuracy-and-precision check on a CO cell and adds a resolution
 * result beside it. ClearReport builds an accuracy report and a separate resolution report.
 * Calculate lets the base class fill the accuracy results, then averages each peak's resolution
 * over every scan. CalculateReportResults grades both reports and draws the resolution graph. The
 * base class drives the sequence, prompting through FillSampleCompartmentMessage before collection
 * and calling PostCollect afterwards.
 */
namespace Peltetec.FTIR.PerformanceValidationTest
{
    using System;
    using System.Text;
    using System.Windows.Forms;

    using Peltetec.Arithmetic;
    using Peltetec.FTIR.TalkToResPro;

    using WinIRPro;
    using VerifyUserWrapper;

    public class AccuracyAndPrecisionCOMeasurement : AccuracyAndPrecisionMeasurement
    {
        public AccuracyAndPrecisionCOMeasurement()
        {
            mTestName = "AccuracyAndPrecisionTest";
            mTreeNodeText = Peltetec.FTIR.PerformanceValidationTest.Properties.Resources.WaveNumerandPrecisionCOTest;

        }

        public override void ClearReport()
        {
            // Creating both reports here discards results from any earlier run; the other members
            // of this class dereference mResolutionReport, which this class assigns only here.
            mBaseReport = new AccuracyAndPrecisionTestReport(new AccuracyAndPrecisionCOSpecification(),
                Peltetec.FTIR.PerformanceValidationTest.Properties.Resources.ReportNameAccyPrecisionMIRCO);
            mResolutionReport = new ResolutionTestReport("AccuracyAndPrecisionCO", "Resolution");
        }

        public override bool SpecPassFailHidden
        {
            set
            {
                // The hide flag goes to both reports so the resolution and accuracy sections show
                // or hide pass/fail together.
                mResolutionReport.SpecPassFailHidden = value;
                Report.SpecPassFailHidden = value;
            }
        }

        public override void ChangeMode(bool mode)
        {
            // Toggles factory mode on both specifications; in BaseSpecification an actual change
            // reloads the spec file and re-reads the defaults.
            Report.Specification.FactoryMode = mode;
            theResolutionReport.Resolution.FactoryMode = mode;
        }

        protected override double HalfPeakWidthAtBaseline
        {
            // Half peak width at baseline for CO bands; the polystyrene test returns 10 instead.
            get { return 1; }
        }

        protected override void  Calculate()
        {
            base.Calculate();

            // Zeroing first is required because the scan loop below adds into mResult rather than
            // assigning it.
            foreach (ResolutionResult rr in mResolutionReport.ReportList)
            {
                rr.mResult = (TestDouble)0;
            }

            // Each scan's resolution array is added element by element to the matching report row,
            // then divided by the scan count. For example, 3 scans giving 1.1, 1.0 and 0.9 for a
            // row leave 1.0. The array is indexed against ReportList, so it must not be longer
            // than that list.
            for (int i = 0; i < mNumberofScans; i++)
            {
                double[] resultArray = CalculateResolution(NameCell(i));

                for (int rrIndex = 0; rrIndex < resultArray.Length; rrIndex++)
                {
                    mResolutionReport.ReportList[rrIndex].mResult = mResolutionReport.ReportList[rrIndex].mResult.Value + resultArray[rrIndex];
                }
            }

            foreach (ResolutionResult rr in mResolutionReport.ReportList)
            {
                rr.mResult = (rr.mResult.Value / mNumberofScans);
            }
        }

        protected override string NameCell(int groupnumber)
        {
            // VB6 string indexes start at 1
            groupnumber++;
            return "CO " + groupnumber;
        }

        public override void CalculateReportResults()
        {
            // DoPassFail changes the pass/fail result clims on reports to good/not good respectively
            Report.DoPassFail();
            mResolutionReport.DoPassFail();

            // Draws the graph from the spectrum data held on the resolution report after both
            // reports are graded.
            PerformanceValidationMeasurement.GenerateGraph(mResolutionReport.ResolutionGraph,
                mResolutionReport.SpectArray, mResolutionReport.PointSeparation, mResolutionReport.StartWavenumber);
        }

        protected override MeasurementEventArgs FillSampleCompartmentMessage()
        {
            VerifyUser verifyuser = new VerifyUser();
            string promptMessage;
            // These instrument models get the sample-holder screen prompt; every other model gets
            // the CO cell installation text.
            if (verifyuser.Is4100 || verifyuser.Is7000 || verifyuser.Is7000e)
            {
                promptMessage = Peltetec.FTIR.PerformanceValidationTest.Properties.Resources.SampleHolderWithATNScreen;
            }
            else
            {
                promptMessage = Properties.Resources.COCellInstallationText;
            }

            return new MeasurementEventArgs(promptMessage,
                            Peltetec.FTIR.PerformanceValidationTest.Properties.Resources._AccuracyAndPrecision);
        }

        protected override void PostCollect()
        {
            // The finally block shows the follow-up sample-compartment prompt even when Calculate
            // throws; the exception still propagates after the prompt.
            try
            {
                Calculate();
            }
            finally
            {
                VerifyUser verifyuser = new VerifyUser();
                string promptMessage;
                if (verifyuser.Is4100 || verifyuser.Is7000 || verifyuser.Is7000e)
                {
                    promptMessage = Peltetec.FTIR.PerformanceValidationTest.Properties.Resources.SampleHolderWithOutATNScreen;
                }
                else
                {
                    promptMessage = Properties.Resources._EmptySampleCompartmentText;
                }

                MeasurementEventArgs args = new MeasurementEventArgs(promptMessage,
                                                                     Properties.Resources._AccuracyAndPrecision);
                DoPrompt(args);
            }
        }

        public override string GetReportText(string reportType)
        {
            // The combined report is the accuracy template followed by the resolution template,
            // each looked up by its own name plus reportType.
            return mBaseReport.GetReportText("AccuracyAndPrecisionCO", reportType) +
                mResolutionReport.GetReportText("ResolutionCO", reportType);
        }

        public override string GetReportSummary()
        {
            StringBuilder sb = new StringBuilder();
            string resultFormat = "<tr><td>%Title%</td><td>%Pass%</td></tr>";

            // Each row's placeholders are replaced before the next template row is appended, so
            // Replace over the whole builder changes only the newest row. The result is three HTML
            // table rows, with resolution first.
            sb.AppendLine(resultFormat);
            sb.Replace("%Title%", "Wavenumber Resolution (MIR)");
            sb.Replace("%Pass%", mResolutionReport.ReportPassed.ToString());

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
