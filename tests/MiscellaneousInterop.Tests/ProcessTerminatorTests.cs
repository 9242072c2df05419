using System.Diagnostics;
using System.IO;
using System.Threading;
using NUnit.Framework;
using Peltetec.FTIR.Miscellaneous_Interop;

namespace MiscellaneousInterop.Tests
{
    [TestFixture]
    public class ProcessTerminatorTests
    {
        [Test]
        public void FindsARunningProcessAndShutsItDown()
        {
            // A copy of sleep under a name no other process has.
            string program = Path.Combine(Path.GetTempPath(), "ftirtestsleep");
            File.Copy("/bin/sleep", program, true);
            Process process = Process.Start(program, "60");
            IProcessTerminator terminator = new ProcessTerminator();

            Assert.IsTrue(terminator.IsProcessRunning("ftirtestsleep"));
            Assert.IsFalse(terminator.IsProcessRunning(null));

            terminator.ShutDownProcessWithUI(new[] { "ftirtestsleep" });
            Assert.IsTrue(process.WaitForExit(5000));
            Thread.Sleep(100);
            Assert.IsFalse(terminator.IsProcessRunning("ftirtestsleep"));
            File.Delete(program);
        }
    }
}
