/*
 * Builds folder paths for an installed application from its startup location, the common
 * application data folder and registry values, and builds a version string from an executable's
 * file version plus a number read from a text file. RunDirectories and ResolutionVersionNumber
 * both start from the install directory held in the local-machine registry. DataDirectories nests
 * its folders under ResolutionsFolder. The NUnit tests check these results against the
 * installation on the machine running them.
 */
using Microsoft.Win32;
using NUnit.Framework;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Peltetec.FTIR.ApplicationDirectories
{
    public static class RunDirectories
    {
        private const string cPerformanceValidation = "\\Resolutions\\Performance Tests";
        private const string cPeltetecResolutionsInterface = "\\Peltetec Resolutions Interface";

        /// <summary>
        /// Set once when the type initializes: the parent of the executable's folder, kept
        /// unnormalized, so "C:\App\bin" gives "C:\App\bin\..". Assigning ApplicationFolder changes
        /// every path derived from it.
        /// </summary>
        private static string mStartupPath = Application.StartupPath + "\\..";
        public static string ApplicationFolder
        {
            get { return mStartupPath; }
            set { mStartupPath = value; }
        }
        public static String ValidationFolder
        {
            get { return ApplicationFolder + cPerformanceValidation; }
        }
        public static String ValidationMethodsFolder
        {
            get { return ValidationFolder + "\\Methods"; }
        }
        public static String ValidationSpecificationsFolder
        {
            get { return "\\..\\Resolutions\\Performance Tests\\Specifications"; }
        }

        public static String GetResolutionsPathFromRegistry()
        {
            // OpenSubKey gives null when the key is absent, which this method passes on as null; a
            // missing value also comes back null from GetValue.
            RegistryKey register = Registry.LocalMachine.OpenSubKey(@"Software\Elviro\Resolutions");
            if (register == null)
            {
                return null;
            }
            String resPro = (String)register.GetValue("INSTALL DIRECTORY");

            return resPro;
        }

        public static string PeltetecResolutionsInterfaceDir()
        {
            var dir = GetResolutionsPathFromRegistry();
            // Replace swaps every occurrence of "\Resolutions" in the path, so "C:\Program
            // Files\X\Resolutions" becomes "C:\Program Files\X\Peltetec Resolutions Interface".
            dir = dir.Replace("\\Resolutions", cPeltetecResolutionsInterface);
            return dir;
        }
    }

    public static class DataDirectories
    {
        public static String ImagingEnhancementFolder
        {
            get { return ResolutionsFolder + "\\ImagingEnhancement"; }
        }
        public static String MethodEditorFolder
        {
            get { return ResolutionsFolder + "\\MethodEditor"; }
        }

        public static String ResolutionsFolder
        {
            get { return System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Agilent\\Resolutions"; }
        }
        public static String ValidationFolder
        {
            get { return ResolutionsFolder + "\\Performance tests"; }
        }
        public static String ASTMValidationFolder
        {
            get { return ValidationFolder + "\\ASTM";  }
        }
        public static String GetResolutionExperimentDirectory()
        {
            RegistryKey register = Registry.CurrentUser.OpenSubKey(@"Software\Elviro\Resolutions");
            String exptFolder = register == null ? null : (String)register.GetValue("Experiment Directory");
            // Directory.Exists is false for null, so a missing key, a missing value or a folder
            // that no longer exists all fall back to the user's Personal (documents) folder.
            if (!Directory.Exists(exptFolder))
            {
                exptFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            return exptFolder;
        }
        public static String GetResolutionSampleDataPath()
        {
            String sampleDataPath = ResolutionsFolder + "\\Sample Data";
            return sampleDataPath;
        }
    }

    public static class ResolutionVersionNumber
    {
        public static String GetVersionNumber()
        {
            // When the registry lookup gives null, string concatenation treats it as empty,
            // leaving "\bin".
            String folder = RunDirectories.GetResolutionsPathFromRegistry() + "\\bin";

            int cdNumber = GetCDNumber(folder + "\\cdnumber.txt");
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(folder + "\\ResPro.exe");
            String major = versionInfo.FileMajorPart.ToString();
            String minor = versionInfo.FileMinorPart.ToString();

            return major + "." + minor + ".0." + cdNumber.ToString();
        }
        private static int GetCDNumber(String filename)
        {
            string[] lines = File.ReadAllLines(filename);
            // Only the first line is used; ReadAllLines throws if the file is missing, and
            // int.Parse throws on non-numeric text.
            return int.Parse(lines[0]);
        }
    }

    [TestFixture]
    public class ApplicationDirectoriesTest
    {
        [Test]
        public void GetResolutionsPathFromRegistryTest()
        {
            String name = "C:\\Program Files\\Agilent\\Resolutions";
            // Passes only where the registry value matches this exact path.
            Assert.AreEqual(name, RunDirectories.GetResolutionsPathFromRegistry());
        }

        [Test]
        public void TestVersionNumber()
        {
            // Compares the first character of the version string, so it accepts any major version
            // beginning with the digit 5.
            Assert.AreEqual('5', ResolutionVersionNumber.GetVersionNumber()[0]);
        }
    }
}
