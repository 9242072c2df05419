/*
 * Defines a report type that adds no members and takes all its behavior from
 * AccuracyAndPrecisionTestReport.
 */
using System.Windows.Forms;
using System.Security.Permissions;
using NLog;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    public class AccuracyAndPrecisionNIRTestReport : AccuracyAndPrecisionTestReport
    {
        /// <summary>
        /// Passes both arguments unchanged to the base constructor.
        /// </summary>
        public AccuracyAndPrecisionNIRTestReport(AccuracyAndPrecisionSpecification specification, string ReportName) : base(specification, ReportName)
       {
       }
    }
}
