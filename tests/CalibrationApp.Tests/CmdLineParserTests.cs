using CalibrationApp;
using NUnit.Framework;

namespace CalibrationApp.Tests
{
    /// <summary>
    /// The command line 021 starts the wizard with: ATR mode keeps the first three pages, debug
    /// mode tolerates a missing microscope, manual mode lets pages pass without results.
    /// </summary>
    [TestFixture]
    public class CmdLineParserTests
    {
        [Test]
        public void EachFormOfEachFlagIsRecognised()
        {
            foreach (string atr in new[] { "--atr", "-atr", "/atr", "atr" })
            {
                CmdLineParser.Parse(new[] { @"C:\CalibrationApp.exe", atr });
                Assert.IsTrue(CmdLineParser.IsATRMode, atr);
                Assert.IsFalse(CmdLineParser.IsDebug || CmdLineParser.IsManualMode, atr);
            }
            foreach (string debug in new[] { "-d", "/d" })
            {
                CmdLineParser.Parse(new[] { debug });
                Assert.IsTrue(CmdLineParser.IsDebug, debug);
            }
            foreach (string manual in new[] { "-m", "--manual", "/manual", "/m" })
            {
                CmdLineParser.Parse(new[] { manual });
                Assert.IsTrue(CmdLineParser.IsManualMode, manual);
            }
        }

        [Test]
        public void FlagsCombineAndAreResetByTheNextParse()
        {
            CmdLineParser.Parse(new[] { " -atr ", "-d", "--manual", "--imaging" });
            Assert.IsTrue(CmdLineParser.IsATRMode && CmdLineParser.IsDebug && CmdLineParser.IsManualMode);

            // Matching is exact: other case and 021's own flags are not this program's.
            CmdLineParser.Parse(new[] { "--ATR", "--debug", "-M" });
            Assert.IsFalse(CmdLineParser.IsATRMode || CmdLineParser.IsDebug || CmdLineParser.IsManualMode);
        }
    }
}
