/*
 * Holds one NUnit test whose body is empty, so it always passes.
 */
using NUnit.Framework;

namespace Peltetec.FTIR.PerformanceValidationTest
{
    [TestFixture]
    public class TestCheckList
    {
        [Test]
        public void TestPromptStringsOK()
        {
        }
    }
}
