/*
 * Checks the data folder methods through the IDataDirectories interface. The install path comes
 * from a machine-wide registry value, and the application data and sample data folders are fixed
 * under common application data. The experiment folder comes from a current-user value, and the
 * documents folder is returned when that value is absent.
 */
using System;
using System.IO;
using Microsoft.Win32;
using NUnit.Framework;
using Agilent.Ftir.ConfigurationHelper;

namespace ConfigurationHelper.Tests
{
    [TestFixture]
    public class DataDirectoriesTests
    {
        private const string Key = @"Software\Elviro\Resolutions";

        [Test]
        public void DataFoldersThroughTheInterface()
        {
            IDataDirectories directories = new DataDirectories();
            string install = Path.GetTempPath();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Key))
            {
                // Any existing install value is kept so it can be put back after the check, or
                // removed if there was none.
                object saved = key.GetValue("INSTALL DIRECTORY");
                key.SetValue("INSTALL DIRECTORY", install);
                Assert.AreEqual(install, directories.GetResolutionsPathFromRegistry());
                if (saved == null) key.DeleteValue("INSTALL DIRECTORY");
                else key.SetValue("INSTALL DIRECTORY", saved);
            }

            string common = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            Assert.AreEqual(common + @"\Agilent\Resolutions", directories.GetResolutionsApplicationDataFolder());
            Assert.AreEqual(common + @"\Agilent\Resolutions\Sample Data", directories.GetResolutionSampleDataPath());

            string documents = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key))
            {
                key.SetValue("Experiment Directory", install);
                Assert.AreEqual(install, directories.GetResolutionExperimentDirectory());
                key.DeleteValue("Experiment Directory");
                // With the value deleted, the documents folder is the result.
                Assert.AreEqual(documents, directories.GetResolutionExperimentDirectory());
            }
        }
    }
}
