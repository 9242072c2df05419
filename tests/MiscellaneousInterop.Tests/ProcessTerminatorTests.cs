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
            // A shell under a name no other process has. It ignores the close request (SIGTERM
            // under Mono), as a program showing a modal dialog would, so it has to be killed.
            string program = Path.Combine(Path.GetTempPath(), "ftirtestsleep");
            File.Copy("/bin/bash", program, true);
            Process process = Process.Start(program, "-c \"trap '' TERM; sleep 60 & wait\"");
            Thread.Sleep(200);
            IProcessTerminator terminator = new ProcessTerminator();

            Assert.IsTrue(terminator.IsProcessRunning("ftirtestsleep"));
            Assert.IsFalse(terminator.IsProcessRunning(null));

            terminator.ShutDownProcessWithUI(new[] { "ftirtestsleep" });
            Assert.IsTrue(process.WaitForExit(5000));
            Thread.Sleep(100);
            Assert.IsFalse(terminator.IsProcessRunning("ftirtestsleep"));

            // One that takes a second to close after the request is given that second.
            process = Process.Start(program, "-c \"trap 'sleep 1; exit 3' TERM; while :; do sleep 0.1; done\"");
            Thread.Sleep(200);
            terminator.ShutDownProcessWithUI(new[] { "ftirtestsleep" });
            Assert.IsTrue(process.WaitForExit(5000));
            Assert.AreEqual(3, process.ExitCode, "it closed itself and was not killed");
            File.Delete(program);
        }
    }
}
