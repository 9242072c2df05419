/*
 * Calls the program's non-public static Main by reflection inside a temporary root, with PUBLIC
 * and ProgramData pointing under it. With three arguments, the program must delete the named file
 * and the shortcuts named by the last argument. These shortcuts sit on the public desktop and in
 * the two Start Menu folders named by the second argument. Other shortcuts must survive, and with
 * the wrong argument count nothing is deleted.
 */
using System;
using System.IO;
using System.Reflection;
using NUnit.Framework;

namespace DeleteFile.Tests
{
    [TestFixture]
    public class DeleteFileTests
    {
        private string root;
        private string startDirectory;

        [SetUp]
        public void SetUp()
        {
            root = Path.Combine(Path.GetTempPath(), "DeleteFileTests");
            Directory.CreateDirectory(root);
            // The original working directory is saved so TearDown can return to it before deleting
            // the root.
            startDirectory = Environment.CurrentDirectory;
            // The program strips leading slashes from its arguments, so the file is named relative to here.
            Environment.CurrentDirectory = root;
            Environment.SetEnvironmentVariable("PUBLIC", Path.Combine(root, "Public"));
            Environment.SetEnvironmentVariable("ProgramData", Path.Combine(root, "ProgramData"));
        }

        [TearDown]
        public void TearDown()
        {
            Environment.CurrentDirectory = startDirectory;
            Directory.Delete(root, true);
        }

        /// <summary>
        /// Writes a one-character file at the given path under the root, creating its folders
        /// first, and returns the full path.
        /// </summary>
        private string MakeFile(params string[] parts)
        {
            string path = Path.Combine(root, Path.Combine(parts));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "x");
            return path;
        }

        private static void RunProgram(params string[] args)
        {
            // The argument array is wrapped in an object array because Main takes it as its single
            // parameter.
            Assembly.Load("DeleteFile").GetType("DeleteFile.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { args });
        }

        [Test]
        public void DeletesTheShortcutsAndThenTheFile()
        {
            string[] files =
            {
                MakeFile("Public", "Desktop", "App.lnk"),
                MakeFile("ProgramData", "Microsoft", "Windows", "Start Menu", "Vendor", "App.lnk"),
                MakeFile("ProgramData", "Microsoft", "Windows", "Start Menu", "Programs", "Vendor", "App.lnk"),
                MakeFile("app.exe")
            };
            // A shortcut with a different name in the same folder must survive.
            string other = MakeFile("Public", "Desktop", "Other.lnk");

            // The arguments are the file with a leading slash, the Start Menu folder name and the
            // shortcut name.
            RunProgram("/app.exe", "Vendor", "App");

            foreach (string file in files)
                Assert.IsFalse(File.Exists(file), file);
            Assert.IsTrue(File.Exists(other));
        }

        [Test]
        public void WrongArgumentCountDeletesNothing()
        {
            string shortcut = MakeFile("Public", "Desktop", "App.lnk");
            string file = MakeFile("app.exe");

            // Two arguments instead of three leave both files in place.
            RunProgram("/app.exe", "App");

            Assert.IsTrue(File.Exists(shortcut));
            Assert.IsTrue(File.Exists(file));
        }
    }
}
