/*
 * NUnit checks that the report builds its specification and result lists, that CalcPassFails sets
 * the verdicts for the fake data, and that the report can be XML-serialized.
 * SpecInitialisesProperly depends on the stored limits placing 100 inside the band.
 */
using NUnit.Framework;

using System.Xml.Serialization;
using System.IO;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    [TestFixture]
    public class LongTermStabilityReportTest
    {
        [Test]
        public void CreateLongTermStabilitySpecification()
        {
            LongTermStabilitySpecification testSpec = new LongTermStabilitySpecification();
        }

        [Test]
        public void SpecInitialisesProperly()
        {
            LongTermStabilityReport testReport = new LongTermStabilityReport();
            Assert.IsNotNull(testReport.Specification);
            Assert.IsTrue(testReport.Specification.UppperLimit > 100);
            Assert.IsTrue(testReport.Specification.LowerLimit < 100);
            Assert.IsTrue(testReport.LongTermStabilityTimeResults.Count == testReport.Specification.ScanGroups);
            Assert.IsTrue(testReport.MediumTermStabilityTimeResults.Count == testReport.Specification.ScanGroups);
        }

        [Test]
        public void SomePassSomeFail()
        {
            LongTermStabilityReport testReport = new LongTermStabilityReport();
            testReport.ReportTestWithFakeData();

            // Rows 0 and 2 lie inside the band and row 1 lies above it, so the eight-hour verdict
            // has to fail.
            Assert.IsTrue(testReport.LongTermStabilityTimeResults[0].PassFail);
            Assert.IsFalse(testReport.LongTermStabilityTimeResults[1].PassFail);
            Assert.IsTrue(testReport.LongTermStabilityTimeResults[2].PassFail);
            // Passes only if all eight fake medium-term values are below the configured
            // MediumSpec.
            Assert.IsTrue(testReport.OneHourPassFail);
            Assert.IsFalse(testReport.EightHourPass);
        }

        [Test]
        public void SerialiseReport()
        {
            LongTermStabilityReport testReport = new LongTermStabilityReport();


            // XmlSerializer needs the report's public parameterless constructor. The output is
            // written to testLTS.xml in the working directory.
            XmlSerializer x = new XmlSerializer( testReport.GetType());

            TextWriter w = new StreamWriter("testLTS.xml");
            x.Serialize(w, testReport);
            w.Close();


        }

    }
}
