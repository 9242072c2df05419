/*
 * Checks how the directory helpers build install, run and data folder paths from registry values
 * and special folders, and how the version string is built from files in the install folder. SetUp
 * points the machine-wide install-directory value at a temporary folder that has a bin subfolder,
 * and remembers any earlier value. TearDown puts that value back, or removes it if there was none,
 * and deletes the temporary tree. So every test starts from the same registry state whatever an
 * earlier test changed.
 */
using System;
using System.IO;
using Microsoft.Win32;
using NUnit.Framework;
using Peltetec.FTIR.ApplicationDirectories;

namespace ApplicationDirectories.Tests
{
    [TestFixture]
    public class ApplicationDirectoriesJobsTests
    {
        private const string Key = @"Software\Elviro\Resolutions";
        private string install;
        /// <summary>
        /// Holds the install-directory value found before the test, or null when there was none, so
        /// TearDown can tell whether to restore the value or delete it.
        /// </summary>
        private object savedInstall;

        [SetUp]
        public void SetUp()
        {
            // The host's installer writes its folder here; a run on this machine points it at a temporary one.
            install = Path.Combine(Path.GetTempPath(), "Elviro", "Resolutions");
            Directory.CreateDirectory(Path.Combine(install, "bin"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Key))
            {
                savedInstall = key.GetValue("INSTALL DIRECTORY");
                key.SetValue("INSTALL DIRECTORY", install);
            }
        }

        [TearDown]
        public void TearDown()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Key))
            {
                if (savedInstall == null) key.DeleteValue("INSTALL DIRECTORY", false);
                else key.SetValue("INSTALL DIRECTORY", savedInstall);
            }
            // Deletes the parent of the install folder, one level above the folder SetUp made, so
            // the bin folder and any files the version test copied go with it.
            Directory.Delete(Path.Combine(Path.GetTempPath(), "Elviro"), true);
        }

        [Test]
        public void RunAndDataFolders()
        {
            Assert.AreEqual(install, RunDirectories.GetResolutionsPathFromRegistry());
            // Replaces the temporary value for the rest of this test; TearDown still restores the
            // original afterwards.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Key))
                key.SetValue("INSTALL DIRECTORY", @"C:\Program Files\Elviro\Resolutions");
            // With the install directory set to a Resolutions folder under Program Files, the
            // interface folder is a sibling folder under the same parent, not a subfolder of the
            // install directory.
            Assert.AreEqual(@"C:\Program Files\Elviro\Peltetec Resolutions Interface", RunDirectories.PeltetecResolutionsInterfaceDir());
            // Only the end is checked, and it keeps the literal .. step, so this path is returned
            // without being normalised.
            StringAssert.EndsWith("\\..\\Resolutions\\Performance Tests\\Methods", RunDirectories.ValidationMethodsFolder);

            // The data folders are fixed under the machine-wide common application data folder and
            // do not depend on the install value set above.
            string common = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            Assert.AreEqual(common + "\\Agilent\\Resolutions\\ImagingEnhancement", DataDirectories.ImagingEnhancementFolder);
            Assert.AreEqual(common + "\\Agilent\\Resolutions\\Performance tests\\ASTM", DataDirectories.ASTMValidationFolder);
            Assert.AreEqual(common + "\\Agilent\\Resolutions\\Sample Data", DataDirectories.GetResolutionSampleDataPath());
        }

        [Test]
        public void ExperimentFolderFallsBackToDocumentsWhenTheSettingIsStale()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key))
            {
                key.SetValue("Experiment Directory", install);
                Assert.AreEqual(install, DataDirectories.GetResolutionExperimentDirectory());
                key.SetValue("Experiment Directory", Path.Combine(install, "gone"));
                Assert.AreEqual(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    DataDirectories.GetResolutionExperimentDirectory());
                key.DeleteValue("Experiment Directory");
            }
        }

        [Test]
        public void VersionNumberFromTheHostExecutableAndTheCdNumber()
        {
            File.WriteAllLines(Path.Combine(install, "bin", "cdnumber.txt"), new[] { "417" });
            // Any executable with a version resource stands for the host's; NUnit's is 3.14.
            File.Copy(typeof(Assert).Assembly.Location, Path.Combine(install, "bin", "ResPro.exe"), true);

            Assert.AreEqual("3.14.0.417", ResolutionVersionNumber.GetVersionNumber());
        }
    }
}
