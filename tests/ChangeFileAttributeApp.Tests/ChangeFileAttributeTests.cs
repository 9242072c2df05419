/*
 * Calls the program's non-public static Main by reflection with a missing file followed by a
 * read-only one. It checks that the read-only flag is cleared, which shows the missing first file
 * does not stop the run.
 */
using System.IO;
using System.Reflection;
using NUnit.Framework;

namespace ChangeFileAttributeApp.Tests
{
    [TestFixture]
    public class ChangeFileAttributeTests
    {
        [Test]
        public void ClearsReadOnlyAndSkipsMissingFiles()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ChangeFileAttributeTests");
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "setup.ini");
            File.WriteAllText(file, "x");
            File.SetAttributes(file, FileAttributes.ReadOnly);

            Assembly.Load("ChangeFileAttributeApp").GetType("ChangeFileAttributeApp.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new[] { Path.Combine(folder, "missing.ini"), file } });

            Assert.AreEqual(0, (int)(File.GetAttributes(file) & FileAttributes.ReadOnly));
            // Writing to the file only succeeds because the read-only flag is gone.
            File.WriteAllText(file, "written after the change");
            Directory.Delete(folder, true);
        }
    }
}
