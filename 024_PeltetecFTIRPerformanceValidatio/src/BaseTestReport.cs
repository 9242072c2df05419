/*
 * Base for the test reports: holds the title, subtitle, pass state and specification, and turns an
 * HTML template into report text. GetReportText finds the template beside the specification file,
 * reads it, and passes it to TransferResultsToReport. That method is virtual, so subclasses can
 * extend it to fill more placeholders.
 */
namespace Peltetec.FTIR.PerformanceValidationTest
{
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    public abstract class BaseTestReport
    {
        private readonly string mReportTitle;
        private string mReportSubtitle;
        protected bool mSpecPassFailHidden;

        protected TestPassed mReportPassed;

        protected BaseSpecification mSpecification;

        public BaseTestReport(string reportTitle)
        {
            mReportTitle = reportTitle;
        }

        public string ReportTitle
        {
            get { return mReportTitle; }
        }

        public string ReportSubtitle
        {
            get { return mReportSubtitle; }
            set { mReportSubtitle = value; }
        }

        public virtual bool SpecPassFailHidden
        {
            set { mSpecPassFailHidden = value; }
        }

        public virtual TestPassed ReportPassed
        {
            get { return mReportPassed; }
            set { mReportPassed = value; }
        }
        
        public BaseSpecification baseSpecification
        {
            get { return mSpecification; }
        }

        public string GetReportText(string reportType)
        {
            // Needs mSpecification to be set, because the template name comes from its node name.
            return GetReportText( mSpecification.m_sSpecXmlNodeName, reportType );
        }

        public string GetReportText(string name, string reportType)
        {
            // Tries name plus reportType first, such as "ResolutionCO" followed by the type, then
            // falls back to the template with the plain name.
            string reportFileLocation = XSpecifications.SpecificationFilePath + "\\" + name + reportType + ".html";

            if ( !File.Exists(reportFileLocation) )
            {
                reportFileLocation = XSpecifications.SpecificationFilePath + "\\" + name + ".html";
            }

            if ( !File.Exists( reportFileLocation ) )
            {
                // With no template, the user sees an error box and the report gets a red paragraph
                // with the same text in its place, so report building carries on.
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Report builder could not find html template.");
                sb.AppendLine(XSpecifications.SpecificationFilePath + "\\" + name + reportType + ".html");
                sb.AppendLine("TestReport type = " + this.GetType().Name);

                if (mSpecification != null)
                {
                    sb.AppendLine("xmlspecification.xml node = " + mSpecification.m_sSpecXmlNodeName);
                }

                MessageBox.Show(sb.ToString(), "Reporting Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return "<p><font color=\"red\">" + sb.Replace("\n", "") + "</font><p>";
            }

            // The whole template is read into memory before any placeholder is replaced.
            StreamReader reportFile = new StreamReader(reportFileLocation);
            string templateText = reportFile.ReadToEnd();
            reportFile.Close();

            StringBuilder finalText = new StringBuilder(templateText);
            TransferResultsToReport(finalText);

            return finalText.ToString();
        }

        protected virtual void TransferResultsToReport(StringBuilder report)
        {
            //replace titles with subtitles or just spaces
            report.Replace("%Title%", ReportTitle);
            report.Replace("%Subtitle%", ReportSubtitle);
        }
    }
}
